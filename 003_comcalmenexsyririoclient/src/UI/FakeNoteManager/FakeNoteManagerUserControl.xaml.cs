/*
 * Lets the user view and edit a blacklist of currency numbers and view or delete an alarm list,
 * each read from SQLite and shown as one FakeManagerInfo per alarm id. Each loader queries on a
 * background thread, merges adjacent rows with the same alarmid into one entry whose CurrencyNO
 * joins the numbers with two spaces, and posts the result and the busy-indicator reset through the
 * Dispatcher. Add, modify and delete handlers open a modal dialog or run SQL, then reload their
 * list. Tab changes and the Loaded event pick the visible grid and the list to load, guided by the
 * static isCreatedByMain flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using com.calmenex.syririo.client.Common;
using com.calmenex.syririo.client.Common.DataBean;
using com.calmenex.syririo.client.Common.Enums;
using log4net;
using EvroRel;
using EvroRel.Common.DataBeans;

namespace com.calmenex.syririo.client.UI.FakeNoteManager
{
    /// <summary>
    /// FakeNoteManagerUserControl.xaml 的交互逻辑
    /// </summary>
    public partial class FakeNoteManagerUserControl : UserControl
    {
        /// <summary>
        /// One logger, looked up by the name "syririoLogger" and shared by all instances; every
        /// loader and handler logs progress and caught exceptions through it.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger("syririoLogger");
        /// <summary>
        /// Static, so it is shared by every instance of the control: each constructor overwrites
        /// it, and FakeNoteManagerUserControl_Loaded reads it to decide whether to load the
        /// blacklist and then clears it.
        /// </summary>
        private static bool isCreatedByMain = true;

        /// <summary>
        /// isFromMain true makes the first Loaded event on the blacklist tab skip the blacklist
        /// query; false lets that Loaded event run it.
        /// </summary>
        public FakeNoteManagerUserControl(Boolean isFromMain)
        {
            this.InitializeComponent();
            isCreatedByMain = isFromMain;
        }

        /// <summary>
        /// 冠字号码黑名单显示
        /// </summary>
        private void currencyNOBlacklistDisplay()
        {
            // Clears the list, then runs the blacklist query on a background thread and rebuilds
            // the ListView from the result; the caller gets control back at once with the busy
            // indicator showing.
            log.Info("冠字号码黑名单显示开始");

            lvwCurrencyNOBlacklist.ItemsSource = null;
            string strSql = string.Format(ConstsSQL.SQL_SELECT_CURRENCYNO_BLACKLIST);

            // The thread touches no controls directly; every UI change is posted with
            // Dispatcher.BeginInvoke, because WPF controls may only be changed on the thread that
            // owns them.
            Thread currencyNOBankPayThread = new Thread(() =>
            {
                try
                {
                    log.Info("冠字号码黑名单显示线程开始");

                    DataSet dataSetFakeNoteInfo = new DataSet();
                    dataSetFakeNoteInfo = SQLiteDBManager.Query(strSql);
                    // No data set, no table or no rows: only the busy indicator is reset, and the
                    // list stays empty because ItemsSource was already set to null.
                    if (dataSetFakeNoteInfo == null || dataSetFakeNoteInfo.Tables.Count == 0
                        || dataSetFakeNoteInfo.Tables[0].Rows.Count == 0)
                    {
                        this.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            BusyIndicator.IsBusy = false;
                        }), null);
                        return;
                    }

                    // Rows are folded into one entry per alarm id. This relies on the query
                    // returning rows with the same alarmid next to each other; an id that
                    // reappears after a different id starts a second entry.
                    List<FakeManagerInfo> listFakeManageInfo = new List<FakeManagerInfo>();
                    int tempAlarmID = 0;
                    int intNum = 0;
                    foreach (DataRow dsFakeNoteInfo in dataSetFakeNoteInfo.Tables[0].Rows)
                    {
                        // alarmid is compared in string form with the id of the previous entry.
                        // Example: rows (7,"A"), (7,"B"), (9,"C") give entry 1 for id 7 with
                        // CurrencyNO "A  B" and entry 2 for id 9 with "C".
                        if (dsFakeNoteInfo["alarmid"].ToString() != tempAlarmID.ToString())
                        {
                            intNum += 1;
                            FakeManagerInfo fakeManagerInfo = new FakeManagerInfo();
                            fakeManagerInfo.AlarmID = Convert.ToInt32(dsFakeNoteInfo["alarmid"]);
                            fakeManagerInfo.AlarmType = dsFakeNoteInfo["alarmtype"].ToString();
                            // Number is the 1-based position shown in the list, not the alarm id.
                            fakeManagerInfo.Number = intNum.ToString();
                            // Only entries with AlarmType "4" have their name and prompt looked up
                            // as resource keys; other types show the stored text as is.
                            fakeManagerInfo.AlarmName = (fakeManagerInfo.AlarmType == "4") ? ConvertUtils.GetResource(dsFakeNoteInfo["alarmname"].ToString()) : dsFakeNoteInfo["alarmname"].ToString();
                            fakeManagerInfo.AlarmPrompt = (fakeManagerInfo.AlarmType == "4") ? ConvertUtils.GetResource(dsFakeNoteInfo["alarmprompt"].ToString()) : dsFakeNoteInfo["alarmprompt"].ToString();
                            fakeManagerInfo.CurrencyNO = dsFakeNoteInfo["currencyno"].ToString();
                            listFakeManageInfo.Add(fakeManagerInfo);
                            tempAlarmID = Convert.ToInt32(dsFakeNoteInfo["alarmid"]);
                        }
                        else
                        {
                            // Same alarm id as the previous row: the number is appended to the
                            // last entry (index intNum - 1) after two spaces, a separator that
                            // btnDeleteBlacklist_Click later splits on.
                            listFakeManageInfo[intNum - 1].CurrencyNO = listFakeManageInfo[intNum - 1].CurrencyNO.ToString() + "  " + dsFakeNoteInfo["currencyno"].ToString();
                        }
                    }
                    // ItemsSource and the busy flag are set together on the UI thread only once
                    // the whole list is built.
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        lvwCurrencyNOBlacklist.ItemsSource = listFakeManageInfo;
                        BusyIndicator.IsBusy = false;
                    }), null);
                    log.Info("冠字号码黑名单显示线程结束");
                }
                catch (Exception ex)
                {
                    // Exceptions from the query or the row conversion are logged here and not
                    // rethrown, so none leaves the thread.
                    log.Error("冠字号码黑名单异常", ex);
                }
            });

            // A background thread does not keep the process alive when the application shuts down.
            currencyNOBankPayThread.IsBackground = true;
            currencyNOBankPayThread.Start();
            // Set after Start, yet still before any reset from the thread takes effect: the reset
            // goes through BeginInvoke, which queues it on this UI thread to run after the current
            // handler returns.
            BusyIndicator.IsBusy = true;
        }

        /// <summary>
        /// 报警列表显示
        /// </summary>
        private void alarmListDisplay()
        {
            // Alarm-list counterpart of currencyNOBlacklistDisplay with the same background-thread
            // pattern, except that the joined currency numbers of each alarm are capped and built
            // in a StringBuilder.
            log.Info("报警列表更新显示开始");

            lvwAlarmList.ItemsSource = null;
            string strSql = String.Format(ConstsSQL.SQL_SELECT_CURRENCYNO_ALARMLIST);

            // Maximum number of currency numbers kept per alarm, read from the
            // FAKEMMANAGER_ALARMLIST_MAX system parameter on the UI thread with 2000 passed as the
            // default; the lambda captures the value.
            int intMaxAlarmList = ConvertUtils.StrToInt(GlobalsVars.getSysParameter(SysParametersType.FAKEMMANAGER_ALARMLIST_MAX), 2000);

            Thread alarmListThread = new Thread(() =>
            {
                try
                {
                    log.Info("报警列表更新显示线程开始");
                    DataSet dsGetAlarmData = new DataSet();
                    dsGetAlarmData = SQLiteDBManager.Query(strSql);
                    if (dsGetAlarmData == null || dsGetAlarmData.Tables.Count == 0
                       || dsGetAlarmData.Tables[0].Rows.Count == 0)
                    {
                        this.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            BusyIndicator.IsBusy = false;
                        }), null);
                        return;
                    }

                    List<FakeManagerInfo> listAlarmList = new List<FakeManagerInfo>();

                    // -1 marks that there is no previous alarm yet, so the first row always starts
                    // a new entry.
                    int tempAlarmID = -1;
                    int intAlarmID = 0;
                    int intNum = 0;
                    int currencyno_count = 0;
                    StringBuilder sbCurrencyNO = null;
                    foreach (DataRow dsAlarmInfo in dsGetAlarmData.Tables[0].Rows)
                    {
                        intAlarmID = Convert.ToInt32(dsAlarmInfo["alarmid"]);

                        if (intAlarmID != tempAlarmID)
                        {
                            // Before a new entry starts, the numbers gathered for the previous one
                            // are written into it; intNum > 0 skips this on the first row, when
                            // sbCurrencyNO is still null.
                            if (intNum > 0)
                            {
                                listAlarmList[listAlarmList.Count - 1].CurrencyNO = sbCurrencyNO.ToString();
                            }

                            intNum = intNum + 1;
                            // The first number of an alarm counts as 1 toward the cap.
                            currencyno_count = 1;

                            sbCurrencyNO = new StringBuilder();
                            sbCurrencyNO.Append(dsAlarmInfo["currencyno"].ToString());

                            FakeManagerInfo fakeManagerInfo = new FakeManagerInfo();
                            fakeManagerInfo.AlarmID = Convert.ToInt32(dsAlarmInfo["alarmid"]);
                            fakeManagerInfo.Number = intNum.ToString();
                            // Name and prompt are treated as resource keys only for AlarmID 1; for
                            // other ids the stored text is shown.
                            fakeManagerInfo.AlarmName = (fakeManagerInfo.AlarmID == 1) ? ConvertUtils.GetResource(dsAlarmInfo["alarmname"].ToString()) : dsAlarmInfo["alarmname"].ToString();
                            fakeManagerInfo.AlarmPrompt = (fakeManagerInfo.AlarmID == 1) ? ConvertUtils.GetResource(dsAlarmInfo["alarmprompt"].ToString()) : dsAlarmInfo["alarmprompt"].ToString();
                            // Interim value; it is replaced by the StringBuilder contents when the
                            // next alarm starts or after the loop.
                            fakeManagerInfo.CurrencyNO = dsAlarmInfo["currencyno"].ToString();
                            listAlarmList.Add(fakeManagerInfo);
                            tempAlarmID = intAlarmID;
                        }
                        else
                        {
                            currencyno_count = currencyno_count + 1;
                            // Numbers beyond the cap are counted but dropped. Example: with a cap
                            // of 2, rows (5,"A"), (5,"B"), (5,"C") give counts 1, 2, 3, so
                            // CurrencyNO becomes "A  B" and "C" is left out.
                            if (currencyno_count <= intMaxAlarmList)
                            {
                                sbCurrencyNO.Append("  ");
                                sbCurrencyNO.Append(dsAlarmInfo["currencyno"].ToString());
                            }
                        }
                    }

                    // The loop writes an entry's numbers only when the next id appears, so the
                    // last entry is written here. The list cannot be empty at this point, because
                    // an empty result returned earlier.
                    if (listAlarmList.Count > 0)
                    {
                        listAlarmList[listAlarmList.Count - 1].CurrencyNO = sbCurrencyNO.ToString();
                    }
                    // The builder and the data set are released on the background thread before
                    // the list is handed to the UI.
                    sbCurrencyNO.Clear();
                    sbCurrencyNO = null;
                    dsGetAlarmData.Dispose();
                    dsGetAlarmData = null;

                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        lvwAlarmList.ItemsSource = listAlarmList;
                        BusyIndicator.IsBusy = false;
                    }), null);

                    log.Info("报警列表更新显示线程结束");
                }
                catch (Exception ex)
                {
                    log.Error("报警列表更新异常", ex);
                }
                finally
                {
                    // Runs on every exit path, including the early return and any exception, so
                    // the indicator is reset even when nothing was loaded; on success it repeats
                    // the reset queued above.
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        BusyIndicator.IsBusy = false;
                    }), null);
                }
            });

            alarmListThread.IsBackground = true;
            alarmListThread.Start();
            BusyIndicator.IsBusy = true;
            log.Info("报警列表更新显示结束");
        }

        /// <summary>
        /// Opens the modal add dialog, seeded with the last blacklist entry or with a blank
        /// FakeManagerInfo when the list is empty, then reloads the blacklist.
        /// </summary>
        private void btnAddBlacklist_Click(object sender, RoutedEventArgs e)
        {
            // Tab switching is turned off while the modal dialog is open and turned back on once
            // the reload has been started.
            GlobalsVars.SetChangeTabIsEnable(false);
            FakeManagerInfo fakemanager = new FakeManagerInfo();
            if (lvwCurrencyNOBlacklist.Items.Count != 0)
            {
                fakemanager = (FakeManagerInfo)lvwCurrencyNOBlacklist.Items[lvwCurrencyNOBlacklist.Items.Count - 1];
            }
            else
            {
                fakemanager = new FakeManagerInfo();
            }

            AddModifyFakeNoteWindow addWindow = new AddModifyFakeNoteWindow("ADD", fakemanager,MainWindow.dblTop, MainWindow.dblLeft);
            // ShowDialog blocks until the dialog closes, so the text box is cleared and the list
            // reloaded only afterwards, whether or not anything was saved.
            addWindow.ShowDialog();
            txtBlacklistCurrencyNO.Text = string.Empty;
            currencyNOBlacklistDisplay();

            GlobalsVars.SetChangeTabIsEnable(true);
        }

        private void btnModifyBlacklist_Click(object sender, RoutedEventArgs e)
        {
            // Only a selected entry can be edited; without one a warning box is shown and nothing
            // else changes.
            if (lvwCurrencyNOBlacklist.SelectedItem != null)
            {
                GlobalsVars.SetChangeTabIsEnable(false);
                FakeManagerInfo fakemanager = new FakeManagerInfo();
                fakemanager = (FakeManagerInfo)lvwCurrencyNOBlacklist.SelectedItem;
                // The selected item itself is passed to the dialog in MODIFY mode.
                AddModifyFakeNoteWindow modWindow = new AddModifyFakeNoteWindow("MODIFY", fakemanager,MainWindow.dblTop, MainWindow.dblLeft);
                modWindow.ShowDialog();
                currencyNOBlacklistDisplay();
                txtBlacklistCurrencyNO.Text = string.Empty;

                GlobalsVars.SetChangeTabIsEnable(true);
                return;
            }
            MessageBox.Show(ConvertUtils.GetResource("WARN_MSG_NO_SELECT"), ConvertUtils.GetResource("TITLE_WARING"), MessageBoxButton.OK, MessageBoxImage.Warning);
        }

        /// <summary>
        /// Deletes the selected blacklist entries after an OK/Cancel confirmation; whatever the
        /// answer, the text box is cleared and the blacklist reloaded afterwards.
        /// </summary>
        private void btnDeleteBlacklist_Click(object sender, RoutedEventArgs e)
        {
            GlobalsVars.SetChangeTabIsEnable(true);

            if (lvwCurrencyNOBlacklist.SelectedItems.Count == 0)
            {
                MessageBox.Show(ConvertUtils.GetResource("WARN_MSG_NO_SELECT"), ConvertUtils.GetResource("TITLE_WARING"), MessageBoxButton.OK, MessageBoxImage.Warning);
                GlobalsVars.SetChangeTabIsEnable(true);
                return;
            }
            // The confirmation text is a resource format string filled with the number of selected
            // entries.
            string Msg = string.Format(ConvertUtils.GetResource("FAKEMMANAGER_CONFIRMDELETE"), lvwCurrencyNOBlacklist.SelectedItems.Count.ToString());

            if (Convert.ToBoolean(MessageBox.Show(Msg, ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK))
            {
                List<string> deleteTrendBlackList = new List<string>();
                foreach (FakeManagerInfo fakemanage in lvwCurrencyNOBlacklist.SelectedItems)
                {
                    // Only entries with AlarmType "3" are deleted; every other selected entry
                    // produces its own warning box and is kept.
                    if (fakemanage.AlarmType!=null && fakemanage.AlarmType == "3")
                    {
                        // The deletes for one entry run together through ExecuteSqlTran: its
                        // currency numbers first, if it has any, then the blacklist item itself,
                        // both keyed by AlarmID.
                        ArrayList SQLStringList = new ArrayList();
                        string strSql = "";
                        if (fakemanage.CurrencyNO != null && fakemanage.CurrencyNO != "")
                        {
                            strSql = String.Format(ConstsSQL.SQL_DELETE_CURRENCYNO_IN_BLACKCURRENCYLIST, fakemanage.AlarmID);
                            SQLStringList.Add(strSql);
                        }

                        strSql = String.Format(ConstsSQL.SQL_DELETE_ITEM_IN_BLACKLIST, fakemanage.AlarmID);
                        SQLStringList.Add(strSql);
                        if (SQLStringList != null && SQLStringList.Count != 0)
                        {
                            SQLiteDBManager.ExecuteSqlTran(SQLStringList);
                        }
                        
                        // Recovers the individual numbers from the joined CurrencyNO by splitting
                        // on spaces, ASCII and full-width commas, CR and LF and dropping empty
                        // pieces, so the two-space separator yields no empty entries.
                        string[] currnoList = fakemanage.CurrencyNO.Split(" ,，\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        List<MyAlarm> alarmList = new List<MyAlarm>();
                        foreach (string item in currnoList)
                        {
                            deleteTrendBlackList.Add(item);
                            // Each number is paired with the entry's alarm id as a MyAlarm for
                            // BlackListCheck.DelBlackList.
                            alarmList.Add(new MyAlarm { alarmId = fakemanage.AlarmID, alarmName = item });
                        }
                        BlackListCheck.DelBlackList(alarmList);
                    }
                    else
                    {
                        MessageBox.Show(fakemanage.AlarmName + ConvertUtils.GetResource("FAKEMMANAGER_ISNOTUSERDEFINEDTYPE"), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                }

                // Called once after all selected entries, with the numbers of every deleted entry
                // together; reached only when OK was chosen.
                CommonFunction.UpdateTrendBlackList(true, deleteTrendBlackList);
            }

            txtBlacklistCurrencyNO.Text = string.Empty;
            currencyNOBlacklistDisplay();
            GlobalsVars.SetChangeTabIsEnable(true);
        }

        /// <summary>
        /// Deletes the selected alarm-list entries after confirmation, and reloads the alarm list
        /// only when OK was chosen.
        /// </summary>
        private void btnDeleteAlarmlist_Click(object sender, RoutedEventArgs e)
        {
            GlobalsVars.SetChangeTabIsEnable(true);

            if (lvwAlarmList.SelectedItems.Count == 0)
            {
                MessageBox.Show(ConvertUtils.GetResource("WARN_MSG_NO_SELECT"), ConvertUtils.GetResource("TITLE_WARING"), MessageBoxButton.OK, MessageBoxImage.Warning);
                GlobalsVars.SetChangeTabIsEnable(true);
                return;
            }
            string Msg = string.Format(ConvertUtils.GetResource("FAKEMMANAGER_CONFIRMDELETE"), lvwAlarmList.SelectedItems.Count.ToString());

            if (Convert.ToBoolean(MessageBox.Show(Msg, ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK))
            {
                // Each entry is deleted by its own ExecuteSql call keyed by AlarmID, not inside
                // one transaction.
                foreach (FakeManagerInfo fakemanage in lvwAlarmList.SelectedItems)
                {
                    string strSql = "";
                    strSql = String.Format(ConstsSQL.SQL_DELETE_CURRENCYNO_ALARMLIST, fakemanage.AlarmID);
                    SQLiteDBManager.ExecuteSql(strSql);
                }
                alarmListDisplay();
            }
            GlobalsVars.SetChangeTabIsEnable(true);
        }

        /// <summary>
        /// Shows the joined currency numbers of the selected blacklist entry in
        /// txtBlacklistCurrencyNO.
        /// </summary>
        private void lvwCurrencyNOBlacklist_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (lvwCurrencyNOBlacklist.ItemsSource != null
                && lvwCurrencyNOBlacklist.SelectedIndex != -1)
            {
                FakeManagerInfo fakemanage = new FakeManagerInfo();
                fakemanage = (FakeManagerInfo)lvwCurrencyNOBlacklist.SelectedItem;
                txtBlacklistCurrencyNO.Text = fakemanage.CurrencyNO.ToString();
                // Marking the event handled keeps it from bubbling up to
                // tabControlVessel_SelectionChanged, which would otherwise clear this text box
                // again.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Loads the individual records of the selected alarm into listViewMoney synchronously on
        /// the UI thread; any failure is logged, and the busy flag is reset in finally.
        /// </summary>
        private void lvwAlarmList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (lvwAlarmList.ItemsSource != null)
            {
                try
                {
                    BusyIndicator.IsBusy = true;
                    // listViewMoney is filled through its Items collection rather than
                    // ItemsSource, so it is cleared here first.
                    listViewMoney.Items.Clear();

                    int intAlarmID = 0;
                    string strAlarmName = "";
                    FakeManagerInfo fakemanage = new FakeManagerInfo();
                    fakemanage = (FakeManagerInfo)lvwAlarmList.SelectedItem;
                    intAlarmID = fakemanage.AlarmID;
                    strAlarmName = fakemanage.AlarmName;

                    string strSql = "";
                    strSql = String.Format(ConstsSQL.SQL_SELECT_CURRENCYNO_ALARMLIST_INFO, intAlarmID);

                    DataSet dsFakeNoteInfo = SQLiteDBManager.Query(strSql);
                    if (dsFakeNoteInfo != null && dsFakeNoteInfo.Tables.Count > 0 && dsFakeNoteInfo.Tables[0].Rows.Count > 0)
                    {
                        for (int i = 0; i < dsFakeNoteInfo.Tables[0].Rows.Count; i++)
                        {
                            // Number is the 1-based row index padded to four digits, so row 0
                            // gives "0001". Date and Time are the first and second space-separated
                            // parts of currencycountdate. CurrencyType uses currencytype as an
                            // index into GlobalsVars.CommonCurrency, or "--" when that is null.
                            // BusinessType "2" shows the collect text and any other value the pay
                            // text.
                            MoneyInfo items = new MoneyInfo()
                            {
                                Number = (i + 1).ToString("0000"),
                                Date = dsFakeNoteInfo.Tables[0].Rows[i]["currencycountdate"].ToString().Split(' ')[0],
                                Time = dsFakeNoteInfo.Tables[0].Rows[i]["currencycountdate"].ToString().Split(' ')[1],
                                DateTime = dsFakeNoteInfo.Tables[0].Rows[i]["currencycountdate"].ToString(),
                                CurrencyType = GlobalsVars.CommonCurrency == null ? "--" : GlobalsVars.CommonCurrency[int.Parse(dsFakeNoteInfo.Tables[0].Rows[i]["currencytype"].ToString())].currencyname,
                                CurrencyValue = dsFakeNoteInfo.Tables[0].Rows[i]["currencyvalue"].ToString(),
                                BusinessType = (dsFakeNoteInfo.Tables[0].Rows[i]["businesstype"].ToString() == "2") ? ConvertUtils.GetResource("BUSINESSTYPE_COLLECT") : ConvertUtils.GetResource("BUSINESSTYPE_PAY"),
                                CurrencyNO = dsFakeNoteInfo.Tables[0].Rows[i]["currencyno"].ToString(),
                                RealMoney = (dsFakeNoteInfo.Tables[0].Rows[i]["realfakeflag"].ToString() == "0") ? ConvertUtils.GetResource("REALNOTE") : ConvertUtils.GetResource("FAKENOTE"),
                                WaringCode = (dsFakeNoteInfo.Tables[0].Rows[i]["realfakeflag"].ToString() == "0") ? "--" : (intAlarmID > 1) ? strAlarmName:
                                           ConvertUtils.GetResource("WARINGCODE_" + int.Parse(dsFakeNoteInfo.Tables[0].Rows[i]["realfakeflag"].ToString()).ToString("X2")),
                                OperatorID = dsFakeNoteInfo.Tables[0].Rows[i]["nickname"].ToString()
                            };

                            // WaringCode above is "--" when realfakeflag is "0", the alarm name
                            // for alarm ids above 1, and otherwise a resource keyed by the flag as
                            // two hex digits; for example flag 10 gives "WARINGCODE_0A".
                            listViewMoney.Items.Add(items);
                        }
                    }
                    // Set once the records are loaded, so the event does not bubble to
                    // tabControlVessel_SelectionChanged, which would clear listViewMoney again.
                    e.Handled = true;
                }

                catch (Exception ex)
                {
                    log.Error("获取报警冠字号码失败：" ,ex);
                }

                finally
                {
                    BusyIndicator.IsBusy = false;
                }
            }
        }

        /// <summary>
        /// Switches the visible grids and loads data for the chosen tab: index 1 is the alarm list,
        /// and any other index is the blacklist view.
        /// </summary>
        private void tabControlVessel_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged bubbles up from child selectors; events coming from listViewMoney
            // are ignored so that selecting a record there does not clear the list and reload.
            if (((System.Windows.FrameworkElement)((e.Source))).Name == "listViewMoney")
            {
                return;
            }
            // Every tab change that gets this far clears the blacklist text box and the record
            // list.
            txtBlacklistCurrencyNO.Text = string.Empty;
            listViewMoney.Items.Clear();

            if (tabControlVessel.SelectedIndex == 1)
            {
                gridFloat.Visibility = Visibility.Hidden;

                // The alarm-list grid is visible only when the logged-in operator id equals the
                // administrator operator id; the alarm list is loaded in either case.
                if (GlobalsVars.AdminOperatorid == GlobalsVars.LoginInfo.Operatorid)
                {
                    gridAlarmList.Visibility = Visibility.Visible;
                }
                else
                {
                    gridAlarmList.Visibility = Visibility.Hidden;
                }
                alarmListDisplay();
            }
            else
            {
                // Returning to the blacklist tab shows gridFloat and clears the selection without
                // reloading the blacklist.
                gridFloat.Visibility = Visibility.Visible;
                gridAlarmList.Visibility = Visibility.Hidden;
                lvwCurrencyNOBlacklist.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Repeats the tab setup for whichever tab is selected when the control loads, after
        /// checking tabControlVessel for null.
        /// </summary>
        private void FakeNoteManagerUserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (tabControlVessel != null)
            {
                if (tabControlVessel.SelectedIndex == 1)
                {
                    gridFloat.Visibility = Visibility.Hidden;
                    if (GlobalsVars.AdminOperatorid == GlobalsVars.LoginInfo.Operatorid)
                    {
                        gridAlarmList.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        gridAlarmList.Visibility = Visibility.Hidden;
                    }
                    
                    alarmListDisplay();
                }
                else
                {
                    // The blacklist loads here only if the constructor got isFromMain false or an
                    // earlier Loaded event already cleared the flag; from then on the flag stays
                    // false, so later Loaded events load it.
                    if(!isCreatedByMain)
                        currencyNOBlacklistDisplay();

                    isCreatedByMain = false;
                }
            }
        }
    }
}
