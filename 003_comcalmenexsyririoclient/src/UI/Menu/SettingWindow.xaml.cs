/*
 * Settings dialog that loads stored system parameters into check boxes and radio groups, then
 * turns the choices back into SQL statements and runs them together. init fills the controls when
 * the window opens. btnConfirm_Click reads the controls back and asks the user to confirm a
 * lowered deletion limit, a language switch or a changed duplicate flag. It then either applies
 * the new values in place or saves and restarts the client through RestartClient. A language
 * change is also sent to the server by switchLangToServer before it is saved locally. The dialog
 * also copies the database file to a chosen folder and compacts it on a background thread held in
 * threadZip.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Microsoft.Win32; //添加系统注册
using com.calmenex.syririo.client.Net;
using com.calmenex.syririo.client.Common;
using com.calmenex.syririo.client.Common.DataBean;
using log4net;
using com.calmenex.syririo.client.Common.Enums;
using com.calmenex.syririo.client.UI.ExchangeRate;
using System.IO;
using Consts = com.calmenex.syririo.client.Common.Consts;
using System.Threading;
using System.Diagnostics;
using System.ComponentModel;

namespace com.calmenex.syririo.client.UI.Menu
{
    /// <summary>
    /// SettingWindow.xaml 的交互逻辑
    /// </summary>
    public partial class SettingWindow
    {
        /// <summary>
        /// Thread of the running compaction. DBZip sets it and OnClosing checks it, so closing the
        /// window can stop a compaction in progress.
        /// </summary>
        private Thread threadZip;
        /// <summary>
        /// Shared logger for save and compaction failures.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger("syririoLogger");

        public SettingWindow(double top, double left)
        {
            InitializeComponent();
            // Centres the dialog over a 900 by 672 area whose top-left corner is (left, top). For
            // example, top 100 and Height 400 give Top = 100 + (672 - 400) / 2 = 236.
            this.Top = top + (672 - this.Height) / 2;
            this.Left = left + (900 - this.Width) / 2;
            // init sets controls created by InitializeComponent, so it comes last.
            this.init();
        }

        #region "--->初始化方法"

        //初始化方法
        private void init()
        {

            // Copies each stored parameter into its control. A flag is checked only when the
            // stored text is exactly "Y"; any other value, including a missing one, unchecks it.
            if ("Y" == GlobalsVars.getSysParameter(SysParametersType.CURRENCYCOUNTINFO_REMOVE_DUPLICATE))
            {
                cbRemoveDuplicate.IsChecked = true;
            }
            else
            {
                cbRemoveDuplicate.IsChecked = false;
            }

            if ("Y" == GlobalsVars.getSysParameter(SysParametersType.OPEN_ALARM_SOUND))
            {
                cbAlarmSound.IsChecked = true;
            }
            else
            {
                cbAlarmSound.IsChecked = false;
            }

             
            //将默认删除数量单选按钮置为选中
            switch (ConvertUtils.StrToInt(GlobalsVars.getSysParameter(SysParametersType.DELETE_CURRENCYCOUNTINFO_MAX), 5000000))
            {
                // The stored count is parsed with 5000000 passed as the default, which is the same
                // starting value btnConfirm_Click saves when no button is checked. A stored value
                // outside these four cases leaves every button in the group unchecked.
                case 3000000:
                    rbCUR1.IsChecked = true;
                    break;
                case 5000000:
                    rbCUR2.IsChecked = true;
                    break;
                case 10000000:
                    rbCUR3.IsChecked = true;
                    break;
                case 15000000:
                    rbCUR4.IsChecked = true;
                    break;
                default:
                    break;
            }

            //将默认删除时间单选按钮置为选中
            switch (ConvertUtils.StrToInt(GlobalsVars.getSysParameter(SysParametersType.DELETE_EXCHANGERATE_MAXDAY), 30))
            {
                // Same pattern for the day count, with 30 passed as the default; only 30, 60 and
                // 90 select a button.
                case 30:
                    rbEXCH1.IsChecked = true;
                    break;
                case 60:
                    rbEXCH2.IsChecked = true;
                    break;
                case 90:
                    rbEXCH3.IsChecked = true;
                    break;
                default:
                    break;
            }

            //将默认分页条目数单选按钮置为选中
            switch (ConvertUtils.StrToInt(GlobalsVars.getSysParameter(SysParametersType.DATASEARCH_PAGEQUERY_EACHPAGE),50))
            {
                // Page size of 50, 100, 150 or 200 rows, with 50 passed as the default.
                case 50:
                    rbEACHPAGE1.IsChecked = true;
                    break;
                case 100:
                    rbEACHPAGE2.IsChecked = true;
                    break;
                case 150:
                    rbEACHPAGE3.IsChecked = true;
                    break;
                case 200:
                    rbEACHPAGE4.IsChecked = true;
                    break;
                default:
                    break;
            }


            //将默认数据导出条目数单选按钮置为选中
            switch (ConvertUtils.StrToInt(GlobalsVars.getSysParameter(SysParametersType.DATASEARCH_DATAEXPORT_MAX), 1000000))
            {
                // Export limit, with 1000000 passed as the default; any other stored value leaves
                // the whole group unchecked.
                case 100000:
                    rbEXPORT1.IsChecked = true;
                    break;
                case 500000:
                    rbEXPORT2.IsChecked = true;
                    break;
                case 1000000:
                    rbEXPORT3.IsChecked = true;
                    break;
                case 2000000:
                    rbEXPORT4.IsChecked = true;
                    break;
                    
                default:
                    break;
            }

            // 将默认屏幕语言按钮 一并置为选中
            switch (GlobalsVars.Langcd)
            {
                // Only the two culture codes the dialog offers select a language button; any other
                // Langcd leaves both unchecked.
                case "zh-CN":
                    rbLang1.IsChecked = true;
                    break;
                case "en-US":
                    rbLang2.IsChecked = true;
                    break;
                    
                default:
                    break;
            }

            //将默认程序自启动按钮置为选中
            string value = GlobalsVars.getSysParameter(SysParametersType.ISAUTORUN);
            // A missing auto-start parameter counts as enabled, so when nothing is stored the
            // dialog shows auto-start switched on.
            if (value == null || value == "Y")
            {
                value = "Y";
                rbAutoTrue.IsChecked = true;
            }
            else
            {
                rbAutoFalse.IsChecked = true;
            }
        }

        #endregion

        #region "--->鼠标移动操作"

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
          // Moves the window while the left mouse button is held down on it.
          DragMove();
        }

        #endregion

        #region "--->按钮点击操作"
        //取消按钮点击操作
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Discards the edits; statements are only executed from btnConfirm_Click, so nothing
            // is written here.
            this.Close();
        }

        //确定按钮点击操作
        private void btnConfirm_Click(object sender, RoutedEventArgs e)
        {
            // Statements are collected here and passed as one list to
            // SQLiteDBManager.ExecuteSqlTran. Nothing reaches the database until one of those
            // calls runs.
            ArrayList sqlList = new ArrayList();
            string updateSql = "";

            // These starting values match the defaults init passes to StrToInt. They are what gets
            // saved when no button in a group is checked.
            int deleteValue = 5000000;
            int exchangeValue = 30;
            int pageQueryValue = 50;
            int dataExportValue = 1000000;
            string langcd = "zh-CN";
            // Holds the local time to the hour, e.g. "yyyy-MM-dd HH". It becomes the Updatedate
            // sent to the server.
            string countrycd = DateTime.Now.ToString("yyyy-MM-dd HH");
            // isChanged becomes false when the user rejects the deletion-limit or duplicate-flag
            // prompt, and then nothing is saved. langCountryChange records an accepted language
            // switch, which makes the save end in a restart.
            bool isChanged = true;
            bool langCountryChange = false;

            try
            {
                //保存自动去重标识
                updateSql = string.Format(ConstsSQL.SQL_UPDATE_PARAMETER, (cbRemoveDuplicate.IsChecked.GetValueOrDefault() && cbRemoveDuplicate.IsChecked!= null ) ? "Y" : "N", SysParametersType.CURRENCYCOUNTINFO_REMOVE_DUPLICATE.ToString());
                sqlList.Add(updateSql);

                //保存声音警报标识
                updateSql = string.Format(ConstsSQL.SQL_UPDATE_PARAMETER, (cbAlarmSound.IsChecked.GetValueOrDefault() && cbAlarmSound.IsChecked != null) ? "Y" : "N", SysParametersType.OPEN_ALARM_SOUND.ToString());
                sqlList.Add(updateSql);
                
                //保存默认删除数量
                if (rbCUR1.IsChecked.GetValueOrDefault() && rbCUR1.IsChecked != null)
                {
                    deleteValue = 3000000;
                }
                if (rbCUR2.IsChecked.GetValueOrDefault() && rbCUR2.IsChecked != null)
                {
                    deleteValue = 5000000;
                }
                if (rbCUR3.IsChecked.GetValueOrDefault() && rbCUR3.IsChecked != null)
                {
                    deleteValue = 10000000;
                }
                if (rbCUR4.IsChecked.GetValueOrDefault() && rbCUR4.IsChecked != null)
                {
                    deleteValue = 15000000;
                }
                updateSql = string.Format(ConstsSQL.SQL_UPDATE_PARAMETER, deleteValue.ToString(), SysParametersType.DELETE_CURRENCYCOUNTINFO_MAX.ToString());
                sqlList.Add(updateSql);

                //保存默认时间
                if (rbEXCH1.IsChecked.GetValueOrDefault() && rbEXCH1.IsChecked != null)
                {
                    exchangeValue = 30;
                }
                if (rbEXCH2.IsChecked.GetValueOrDefault() && rbEXCH2.IsChecked != null)
                {
                    exchangeValue = 60;
                }
                if (rbEXCH3.IsChecked.GetValueOrDefault() && rbEXCH3.IsChecked != null)
                {
                    exchangeValue = 90;
                }
                updateSql = string.Format(ConstsSQL.SQL_UPDATE_PARAMETER, exchangeValue.ToString(), SysParametersType.DELETE_EXCHANGERATE_MAXDAY.ToString());
                sqlList.Add(updateSql);

                //保存默认分页条目数
                if (rbEACHPAGE1.IsChecked.GetValueOrDefault() && rbEACHPAGE1.IsChecked != null)
                {
                    pageQueryValue = 50;
                }
                if (rbEACHPAGE2.IsChecked.GetValueOrDefault() && rbEACHPAGE2.IsChecked != null)
                {
                    pageQueryValue = 100;
                }
                if (rbEACHPAGE3.IsChecked.GetValueOrDefault() && rbEACHPAGE3.IsChecked != null)
                {
                    pageQueryValue = 150;
                }
                if (rbEACHPAGE4.IsChecked.GetValueOrDefault() && rbEACHPAGE4.IsChecked != null)
                {
                    pageQueryValue = 200;
                }
                updateSql = string.Format(ConstsSQL.SQL_UPDATE_PARAMETER, pageQueryValue.ToString(), SysParametersType.DATASEARCH_PAGEQUERY_EACHPAGE.ToString());
                sqlList.Add(updateSql);

                //保存默认数据导出条目数
                if (rbEXPORT1.IsChecked.GetValueOrDefault() && rbEXPORT1.IsChecked != null)
                {
                    dataExportValue = 100000;
                }
                if (rbEXPORT2.IsChecked.GetValueOrDefault() && rbEXPORT2.IsChecked != null)
                {
                    dataExportValue = 500000;
                }
                if (rbEXPORT3.IsChecked.GetValueOrDefault() && rbEXPORT3.IsChecked != null)
                {
                    dataExportValue = 1000000;
                }
                if (rbEXPORT4.IsChecked.GetValueOrDefault() && rbEXPORT4.IsChecked != null)
                {
                    dataExportValue = 2000000;
                }
                updateSql = string.Format(ConstsSQL.SQL_UPDATE_PARAMETER, dataExportValue.ToString(), SysParametersType.DATASEARCH_DATAEXPORT_MAX.ToString());
                sqlList.Add(updateSql);

                //保存删除异常条数  提示确认框
                if (deleteValue < ConvertUtils.StrToInt(GlobalsVars.getSysParameter(SysParametersType.DELETE_CURRENCYCOUNTINFO_MAX),5000000))
                {
                    string wanNumber = deleteValue.ToString().Substring(0, deleteValue.ToString().Length - 4);
                    if (MessageBox.Show(string.Format(ConvertUtils.GetResource("SETTING_SAVE_ATTENTION"), wanNumber), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.YesNo, MessageBoxImage.Asterisk) == MessageBoxResult.No)
                    {
                        isChanged = false;
                    }
                }

                //保存程序自启动
                string valueRun = "Y";
                // Auto-start is saved through a different statement from the other parameters, one
                // that also takes a description text.
                if (!rbAutoTrue.IsChecked.Value)
                {
                    valueRun = "N";
                }
                string runSql = string.Format(ConstsSQL.SQL_REPLACE_PARAMETER, valueRun, SysParametersType.ISAUTORUN, "程序自启动标识");
                sqlList.Add(runSql);

                //保存语言切换标识
                if (rbLang1.IsChecked.GetValueOrDefault() && rbLang1.IsChecked != null)
                {
                    langcd = "zh-CN";
                }
                if (rbLang2.IsChecked.GetValueOrDefault() && rbLang2.IsChecked != null)
                {
                    langcd = "en-US";

                }

                //选择语言 且确定语言变更
                if (langcd != GlobalsVars.Langcd)
                {
                    if (MessageBox.Show(string.Format(ConvertUtils.GetResource("SETTING_SAVE_LANG_CHANGE"), deleteValue.ToString().Substring(0, 3)), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.YesNo, MessageBoxImage.Asterisk) == MessageBoxResult.Yes)
                    {
                        switchLangToServer(langcd,countrycd);
                        updateSql = string.Format(ConstsSQL.SQL_UPDATE_TURNSWITCH, langcd, SysParametersType.CURRENT_LANGCD);
                        sqlList.Add(updateSql);
                        //修改用户信息表语言
                        updateSql = string.Format(ConstsSQL.SQL_UPDATE_SHOPINFO_LANGCOUNTRY, langcd, GlobalsVars.Countrycd, GlobalsVars.AdminOperatorid);
                        sqlList.Add(updateSql);
                        langCountryChange = true;
                    }
                    else
                    {
                        switch (GlobalsVars.Langcd)
                        {
                            case "zh-CN":
                                rbLang1.IsChecked = true;
                                break;
                            case "en-US":
                                rbLang2.IsChecked = true;
                                break;
                            default:
                                break;
                        }
                        langCountryChange = false;

                        return;
                    }
                }

                //去设置数据
                if (isChanged)
                {
                    //判断重启标识，制定修改策略
                    string dupValue = cbRemoveDuplicate.IsChecked.GetValueOrDefault() && cbRemoveDuplicate.IsChecked != null ? "Y" : "N";
                    if (dupValue != GlobalsVars.getSysParameter(SysParametersType.CURRENCYCOUNTINFO_REMOVE_DUPLICATE))
                    {
                        if (MessageBox.Show(string.Format(ConvertUtils.GetResource("SETTING_SAVE_CHANGED"), deleteValue.ToString().Substring(0, 3)), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.YesNo, MessageBoxImage.Asterisk) == MessageBoxResult.No)
                        {
                            isChanged = false;
                        }
                        else
                        {
                            SQLiteDBManager.ExecuteSqlTran(sqlList);
                            RestartClient();
                        }
                    }
                    else
                    {
                        // Without a duplicate-flag change, an accepted language switch still saves
                        // the batch and then restarts.
                        if (langCountryChange)
                        {
                            SQLiteDBManager.ExecuteSqlTran(sqlList);
                            RestartClient();
                        }
                        else
                        {
                            // This path applies the settings without a restart.
                            // setSysParametersToGlobal runs only after the batch has been
                            // executed. SetAutoRun then gets the executable path followed by an
                            // "autorun" argument.
                            SQLiteDBManager.ExecuteSqlTran(sqlList);
                            GlobalValuesManager.setSysParametersToGlobal();
                            GlobalsVars.SetAutoRun(Consts.currentDir + "syririo.exe autorun");

                            // The exchange-rate tab is reloaded by calling its Loaded handler
                            // directly. If MainWindow is not open, the refresh is skipped and the
                            // save still counts as successful.
                            Window exitWindow = null;
                            foreach (Window win in Application.Current.Windows)
                            {
                                if (win.GetType() == typeof(MainWindow))
                                {
                                    exitWindow = win;
                                    break;
                                }
                            }
                            if (exitWindow != null)
                            {
                                MainWindow mw = exitWindow as MainWindow;

                                // Tab names are "tab_" followed by the MenuID number; the last tab
                                // is "hidetab".
                                for (int i = 0; i < mw.calmenexTabControl.Items.Count; i++)
                                {
                                    TabItem item = mw.calmenexTabControl.Items[i] as TabItem;
                                    if (item.Name == "tab_" + (int)MenuID.ExchangeRate)
                                    {
                                        // The control must be the first child of the tab's Grid.
                                        // If the content is not a Grid, or that child is not the
                                        // exchange-rate control, the loop stops without a refresh.
                                        Grid grid = item.Content as Grid;
                                        if (grid == null)
                                        {
                                            break;
                                        }
                                        ExchangeRateUserControl userControl = grid.Children[0] as ExchangeRateUserControl;
                                        if (userControl == null)
                                        {
                                            break;
                                        }
                                        userControl.UserControl_Loaded(null, null);
                                        break;
                                    }
                                }
                            }

                            // Success is reported and the dialog closes only on this path; the
                            // restart paths close every window themselves.
                            MessageBox.Show(ConvertUtils.GetResource("SETTING_SAVE_SUCCESS"), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Asterisk);
                            Close();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception raised while building or running the batch is logged and reported,
                // and the dialog stays open.
                log.Error("【设置界面】保存失败！", ex);
                MessageBox.Show(ConvertUtils.GetResource("SETTING_SAVE_ERROR"), ConvertUtils.GetResource("TITLE_WARING"), MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }


        /// <summary>
        /// 将变更更新入库并重启程序
        /// </summary>
        private void RestartClient()
        {
            //保存首页信息
            GlobalValuesManager.insertMoneyInfoToDB();
            // Together with the call above, this writes the in-memory home page data, including
            // today's total for the client's open date, before any window closes.
            GlobalValuesManager.SaveDuplicateData();
            GlobalValuesManager.saveTodayTotal(GlobalsVars.ClientOpendDate);

            // Closes the tray icon of MainWindow before the windows go away.
            foreach (Window win in Application.Current.Windows)
            {
                if (win.GetType() == typeof(MainWindow))
                {
                    (win as MainWindow).CloseNotifyIcon();
                    break;
                }
            }

            //为确保退出，屏蔽所有的窗口
            foreach (Window win in Application.Current.Windows)
            {
                if (win != this)
                {
                    win.Close();
                }
            }

            this.Close();
            // The relaunch thread below is a foreground thread, so it keeps the process alive
            // after Shutdown until it has started the new instance.
            Application.Current.Shutdown();

            Thread th = new Thread(() =>
            {
                // Waits 500 ms, then starts syririo.exe from the program directory with the
                // "restart" argument.
                Thread.Sleep(500);
                string syririoPath = Consts.currentDir + "syririo.exe";
                Process p = System.Diagnostics.Process.Start(syririoPath, "restart");

            });
            th.Start();
        }

        //压缩数据库
        private void btnDBZip_Click(object sender, RoutedEventArgs e)
        {
            // isNoZip stays true unless the freelist query reports free pages.
            bool isNoZip = true;
            //压缩数据库
            DataSet ds = SQLiteDBManager.Query(ConstsSQL.SQL_PRAGMA_FREELIST_COUNT);
            // freelist_count is the number of unused pages in the SQLite file. Compaction is
            // offered only when the query returns exactly one row with a count above zero; a count
            // of 0 shows the nothing-to-compact message instead.
            if (ds != null && ds.Tables[0].Rows.Count == 1 && int.Parse(ds.Tables[0].Rows[0]["freelist_count"].ToString()) > 0)
            {
                isNoZip = false;
                DBZip();
            }

            if (isNoZip)
            {
                MessageBox.Show(ConvertUtils.GetResource("SETTING_DBZIP_NONE"), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }

        //导出备份按钮点击事件
        private void btnExport_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A Windows Forms folder picker chooses the target folder; cancelling it does
                // nothing.
                System.Windows.Forms.FolderBrowserDialog f = new System.Windows.Forms.FolderBrowserDialog();

               if(f.ShowDialog() ==System.Windows.Forms.DialogResult.OK)
               {
                 // The source is the db file under the program directory.
                 string path = Consts.currentDir + "db\\syririo.db";
                 // Always names the backup syririo.db. The true argument overwrites an existing
                 // file of that name in the chosen folder.
                 string exportPath = f.SelectedPath + "\\syririo.db";

                 File.Copy(path, exportPath,true);

                 MessageBox.Show(ConvertUtils.GetResource("SETTING_EXPORTSUCCESS"), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Asterisk);
               }
            }
            catch (Exception)
            {
                // Any exception from the picker or the copy shows the export-failed message; the
                // exception itself is not logged.
                MessageBox.Show(ConvertUtils.GetResource("SETTING_EXPORTFAIL"), ConvertUtils.GetResource("TITLE_ERROR"), MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Asks for confirmation, shows the busy indicator and runs SQLiteDBManager.ExecuteDBZip on
        /// its own thread so the window stays responsive. It is called only after btnDBZip_Click
        /// has found free pages.
        /// </summary>
        private void DBZip()
        {
            //弹出确认框
            if (MessageBox.Show(ConvertUtils.GetResource("SETTING_DBZIP_CONFIRM"), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.YesNo, MessageBoxImage.Asterisk) == MessageBoxResult.Yes)
            {
                BusyIndicator.IsBusy = true;
                BusyIndicator.BusyContent = ConvertUtils.GetResource("SETTING_DBZIP_PROGRESSING");
                threadZip = new Thread(new ThreadStart(delegate()
                {
                    try
                    {
                        SQLiteDBManager.ExecuteDBZip();
                        // Waits ten seconds after compaction returns before reporting success, so
                        // the busy indicator stays up for at least that long.
                        Thread.Sleep(10000);
                        MessageBox.Show(ConvertUtils.GetResource("SETTING_DBZIP_SUCCESS"), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ConvertUtils.GetResource("SETTING_DBZIP_FAILURE"), ConvertUtils.GetResource("TITLE_WARING"), MessageBoxButton.OK, MessageBoxImage.Hand);
                        log.Error("数据库压缩失败！", ex);
                    }
                    finally
                    {
                        // Clearing the busy state goes through the Dispatcher because this code
                        // runs on threadZip, not the UI thread. Being in finally, it runs after
                        // both success and failure.
                        this.Dispatcher.BeginInvoke(new Action(() => { BusyIndicator.IsBusy = false; }));
                    }
                }));

                // As a background thread, it does not keep the process alive once the application
                // exits.
                threadZip.IsBackground = true;
                threadZip.Start();
            }
        }

        //关闭时终止压缩线程
        protected override void OnClosing(CancelEventArgs e)
        {
            // Aborts a compaction that is still running when the dialog closes.
            if (threadZip != null && threadZip.IsAlive)
            {
                threadZip.Abort();
            }
        }
        #endregion

        #region"语言切换"
        /// <summary>
        /// Rebuilds the shop account from the local shop-info row of the admin operator and sends
        /// it to the server as updateAccount. The language, the country and machine code from
        /// GlobalsVars, and the update date are supplied here; every other field is copied from the
        /// stored row. Returns true on a success result. Any other result or an exception shows a
        /// network-failure message and returns false. No row returns false silently.
        /// </summary>
        private bool switchLangToServer(string lang, string date)
        {
            try
            {
                WebServiceUtils wsUtils = new WebServiceUtils();
                ResultType outBack = ResultType.failure;
                
                //更新内容根据OperatorId 查询获取
                string sql = string.Format(ConstsSQL.SQL_SELECT_SHOPINFO, GlobalsVars.AdminOperatorid);
                DataSet dsSql = SQLiteDBManager.Query(sql);
                // Needs at least one row; when several are returned, only the first is used.
                if (dsSql != null && dsSql.Tables.Count > 0 && dsSql.Tables[0].Rows.Count > 0)
                {
                    ShopsInfo ss = new ShopsInfo();
                    ss.Operatorid = dsSql.Tables[0].Rows[0]["operatorid"].ToString();
                    ss.Nickname = dsSql.Tables[0].Rows[0]["nickname"].ToString();
                    ss.Password = dsSql.Tables[0].Rows[0]["password"].ToString();
                    ss.Secretquestion = dsSql.Tables[0].Rows[0]["secretquestion"].ToString();
                    ss.Secretanswer = dsSql.Tables[0].Rows[0]["secretanswer"].ToString();

                    // The new language replaces the stored one; this is the change the server
                    // receives.
                    ss.Langcd = lang;
                    
                    ss.Oftenusedtel = dsSql.Tables[0].Rows[0]["oftenusedtel"].ToString(); ;
                    ss.Mobileno = dsSql.Tables[0].Rows[0]["mobileno"].ToString();
                    ss.Oftenusedmail = dsSql.Tables[0].Rows[0]["oftenusedmail"].ToString();
                    ss.Shopsname = dsSql.Tables[0].Rows[0]["shopsname"].ToString();
                    ss.Countrycd = GlobalsVars.Countrycd;
                    ss.machineCode = GlobalsVars.Machineid;

                    ss.Province = dsSql.Tables[0].Rows[0]["province"].ToString();
                    ss.City = dsSql.Tables[0].Rows[0]["city"].ToString();
                    ss.District = dsSql.Tables[0].Rows[0]["district"].ToString();
                    ss.ProvinceName = dsSql.Tables[0].Rows[0]["provincename"].ToString();
                    ss.CityName = dsSql.Tables[0].Rows[0]["cityname"].ToString();
                    ss.DistrictName = dsSql.Tables[0].Rows[0]["districtname"].ToString();
                    ss.Street = dsSql.Tables[0].Rows[0]["street"].ToString();
                    ss.Clientid = dsSql.Tables[0].Rows[0]["clientid"].ToString();
                    // date is the hour-resolution timestamp built in btnConfirm_Click.
                    ss.Updatedate = date;
                    ss.Adminflag = dsSql.Tables[0].Rows[0]["adminflag"].ToString();
                    ss.Validflag = dsSql.Tables[0].Rows[0]["validflag"].ToString();
                    ss.Insertdate = dsSql.Tables[0].Rows[0]["insertdate"].ToString();

                    // outBack receives the server's result, which decides the return value.
                    wsUtils.sendData(FeedBackCommandType.updateAccount, ss, out outBack);
                    if (outBack == ResultType.success)
                    {
                        return true;
                    }
                    else
                    {
                        MessageBox.Show(ConvertUtils.GetResource("ERR_MSG_INTERNET_FAILURE"), ConvertUtils.GetResource("TITLE_WARING"), MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        return false;
                    }
                }
                return false;
            }
            catch
            {
                // Any exception raised while querying or sending is reported as a network failure.
                MessageBox.Show(ConvertUtils.GetResource("ERR_MSG_INTERNET_FAILURE"), ConvertUtils.GetResource("TITLE_WARING"), MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return false;

            }
        }
        #endregion
    }
}
