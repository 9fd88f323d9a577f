/*
 * Updates the blacklist packages on demand and shows in the button tooltip whether a newer version
 * is waiting. btnUpdateFake_Click starts a worker thread that locks the button and tabs, sends the
 * locally stored package IDs and versions to the web service, and merges the returned packages
 * into GlobalValuesManager. On success it clears the C0008 status message and menu mark, reports
 * the command as completed and records the latest version as current. Every UI change goes through
 * Dispatcher.Invoke, and the finally block unlocks the controls on every outcome. BusyButton_Click
 * cancels by aborting that thread, while UserControl_Loaded and ws_OnUpdateEventHandler refresh
 * the tooltip from stored or pushed remarks.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Threading;
using com.calmenex.syririo.client.UI.AdvertView;
using com.calmenex.syririo.client.Common;
using com.calmenex.syririo.client.Common.Enums;
using com.calmenex.syririo.client.Common.DataBean;
using log4net;
using com.calmenex.syririo.client.Net;
using com.calmenex.syririo.client.ws;
using EvroRel.Common;

namespace com.calmenex.syririo.client.UI.FakeNoteUpdate
{
    /// <summary>
    /// FakeNoteUpdateUserControl.xaml 的交互逻辑
    /// </summary>
    public partial class FakeNoteUpdateUserControl : UserControl
    {
        private static ILog log = LogManager.GetLogger("syririoLogger");

        /// <summary>
        /// Holds the latest update thread so BusyButton_Click can abort it; each click replaces it.
        /// </summary>
        private Thread td;

        //首次加载的Flag
        private bool isFirstLoad = true;

        /// <summary>
        /// 构造函数
        /// </summary>
        public FakeNoteUpdateUserControl()
        {
            InitializeComponent();
            // Starts with the progress grid hidden and gridAdvBottom shown.
            IsUpdating(false);
        }

        /// <summary>
        /// 按键
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnUpdateFake_Click(object sender, RoutedEventArgs e)
        {
            // The whole update runs off the UI thread, so each control access below is marshalled
            // back through the dispatcher.
            td = new Thread(() =>
            {
                log.Info("假币信息更新开始");
                try
                {
                    //进度条，等按键暂时不可用
                    this.Dispatcher.Invoke(DispatcherPriority.ApplicationIdle, new Action(() =>
                    {
                        btnUpdateFake.IsEnabled = false;
                        busyIndicator.IsBusy = true;
                        GlobalsVars.SetChangeTabIsEnable(false);
                    }));

                    // Read before the request; it is used only when the request succeeds.
                    VersionInfo fakeVersionInfo = getFakeVersionInfo();

                    //取得黑名单的情报
                    wsBlackPackageClient[] fakepkg = null;
                    DataSet fakeDataSet = SQLiteDBManager.Query(String.Format(ConstsSQL.SQL_SELECT_BLACKLIST, "2"));
                    // With no stored rows fakepkg stays null and null is sent as the request
                    // argument.
                    if (fakeDataSet != null && fakeDataSet.Tables[0].Rows.Count > 0)
                    {
                        fakepkg = new wsBlackPackageClient[fakeDataSet.Tables[0].Rows.Count];
                        for (int i = 0; i < fakeDataSet.Tables[0].Rows.Count; i++)
                        {
                            wsBlackPackageClient tempClient = new wsBlackPackageClient();
                            tempClient.version = fakeDataSet.Tables[0].Rows[i]["serverversionno"].ToString();
                            tempClient.packageId = fakeDataSet.Tables[0].Rows[i]["serverid"].ToString();
                            fakepkg[i] = tempClient;
                        }
                    }

                    WebServiceUtils webServiceUtils = new WebServiceUtils();
                    // Three outcomes are handled below: success, failure and any other result
                    // type.
                    Object fakeObj = webServiceUtils.requestServiceData(RequestType.updateFakeInfo, fakepkg, out ResultType fakeRT);
                    if (fakeRT == ResultType.success)
                    {
                        // A success reply with no packages still confirms to the user, clears the
                        // status message and writes the version.
                        if (fakeObj != null)
                        {
                            wsBlackPackage[] packages = (wsBlackPackage[])fakeObj;
                            if (packages != null && packages.Length > 0)
                            {
                                for (int i = 0; i < packages.Length; i++)
                                {
                                    // Each returned package is converted to a
                                    // DownloadClientBlackList, with its ID and version turned into
                                    // strings.
                                    GlobalValuesManager.updateDownloadBlackList(
                                        new DownloadClientBlackList() { flag = packages[i].flag, packageId = packages[i].packageId.ToString(), picture = packages[i].icon, prompt = packages[i].hint, version = packages[i].version.ToString(), name = packages[i].packageName, blacklist = packages[i].blacklist, type = packages[i].type });
                                }
                                // Run once after the loop, and only when at least one package
                                // arrived.
                                GlobalValuesManager.setBlackWaringInfoToGlobal();
                                CommonFunction.SyncBlackListToTrend();
                            }
                        }
                        //更新成功后去除版本更新表的信息
                        this.Dispatcher.Invoke(DispatcherPriority.ApplicationIdle, new Action(() =>
                        {
                            //进度条暂时不可用
                            busyIndicator.IsBusy = false;
                            btnUpdateFake.ToolTip = ConvertUtils.GetResource("FAKENOTEUPDATE_REMARK_NEWEST");
                            // Removes the message that CommandSoftwareDownload-style notifications
                            // posted under this menu and code.
                            GlobalsVars.RemoveStatusMessage(MenuID.FakeNoteUpdate, "C0008");
                            GlobalValuesManager.removeUpdateMark(MenuID.FakeNoteUpdate);
                            //弹出对话框
                            MessageBox.Show(ConvertUtils.GetResource("FAKENOTEUPDATE_MSGBOXUPDATESUCCESS"), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Information);
                            
                        }));
                        // Dispatcher.Invoke waits for its delegate, so the success box must be
                        // closed before feedback is sent and the table is updated.
                        if (fakeVersionInfo != null)
                        {
                            webServiceUtils.feedBackCommandResult(fakeVersionInfo.commandid, "C0008", "completed", "");
                            //更新成功后去除版本更新表的信息
                            String sql2 = String.Format(ConstsSQL.SQL_UPDATE_CURRENTVERSIONNO, fakeVersionInfo.latestversionno, fakeVersionInfo.versiontype, 0);
                            // Records the latest version number as the current one, so
                            // UserControl_Loaded will then show the newest-version tooltip.
                            SQLiteDBManager.ExecuteSql(sql2);
                        }
                    }
                    else if (fakeRT == ResultType.failure)
                    {
                        // A failure result shows a warning but changes no stored data.
                        this.Dispatcher.Invoke(DispatcherPriority.ApplicationIdle, new Action(() =>
                        {
                            //进度条暂时不可用
                            busyIndicator.IsBusy = false;
                            //弹出对话框
                            MessageBox.Show(ConvertUtils.GetResource("FAKENOTEUPDATE_MSGBOXUPDATEFAILUER"), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Warning);
                        }));
                    }
                    else
                    {
                        // Any other result type shows the error box.
                        this.Dispatcher.Invoke(DispatcherPriority.ApplicationIdle, new Action(() =>
                        {
                            //进度条暂时不可用
                            busyIndicator.IsBusy = false;
                            //弹出对话框
                            MessageBox.Show(ConvertUtils.GetResource("FAKENOTEUPDATE_MSGBOXUPDATEERROR"), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Stop);
                        }));
                    }
                }
                catch (Exception ex) when (!(ex is ThreadAbortException))
                {
                    // The filter leaves ThreadAbortException uncaught, so a cancel from
                    // BusyButton_Click shows no error box.
                    log.Error("假币信息更新失败", ex);
                    this.Dispatcher.Invoke(DispatcherPriority.ApplicationIdle, new Action(() =>
                    {
                        busyIndicator.IsBusy = false;
                        MessageBox.Show(ConvertUtils.GetResource("FAKENOTEUPDATE_MSGBOXUPDATEERROR"), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Stop);
                    }));
                }
                finally
                {
                    // Runs on every path, abort included, so the button and tabs are always
                    // unlocked.
                    this.Dispatcher.Invoke(DispatcherPriority.ApplicationIdle, new Action(() =>
                    {
                        btnUpdateFake.IsEnabled = true;
                        busyIndicator.IsBusy = false;
                        GlobalsVars.SetChangeTabIsEnable(true);
                    }));
                }
                // Not reached after an abort, because the abort exception keeps propagating past
                // the finally block.
                log.Info("假币信息更新结束");
            });
            td.Start();
        }

        /// <summary>
        /// 获得版本信息
        /// </summary>
        /// <returns>版本信息</returns>
        private VersionInfo getFakeVersionInfo()
        {
            // Uses only the first row for C0008; int.Parse on commandid throws if that column is
            // not an integer.
            VersionInfo fakeVersionInfo = null;
            String sql1 = String.Format(ConstsSQL.SQL_SELECT_GETVERSIONINFO, "C0008");
            DataSet ds1 = SQLiteDBManager.Query(sql1);
            if (ds1 != null && ds1.Tables[0].Rows.Count > 0)
            {
                //返回从数据库里取得的当前版本信息
                fakeVersionInfo = new VersionInfo
                {
                    machineid = ds1.Tables[0].Rows[0]["machineid"].ToString(),
                    versiontype = ds1.Tables[0].Rows[0]["versiontype"].ToString(),
                    currenctversionno = ds1.Tables[0].Rows[0]["currentversionno"].ToString(),
                    latestversionno = ds1.Tables[0].Rows[0]["latestversionno"].ToString(),
                    releasedate = ds1.Tables[0].Rows[0]["releasedate"].ToString(),
                    commandid = int.Parse(ds1.Tables[0].Rows[0]["commandid"].ToString()),
                    feedbackflag = ds1.Tables[0].Rows[0]["feedbackflag"].ToString(),
                    remark = ds1.Tables[0].Rows[0]["remark"].ToString()
                };
            }
            else
            {
                fakeVersionInfo = null;
            }
            return fakeVersionInfo;
        }

        /// <summary>
        /// 更新中的效果控制
        /// </summary>
        /// <param name="isUpdateing"></param>
        private void IsUpdating(Boolean isUpdateing)
        {
            // True shows the progress grid and hides gridAdvBottom; false does the reverse.
            if (isUpdateing)
            {
                gridProgressBar.Visibility = System.Windows.Visibility.Visible;
                gridAdvBottom.Visibility = System.Windows.Visibility.Hidden;
            }
            else
            {
                gridProgressBar.Visibility = System.Windows.Visibility.Hidden;
                gridAdvBottom.Visibility = System.Windows.Visibility.Visible;
            }
        }

        /// <summary>
        /// Unlocks the controls at once on the UI thread instead of waiting for the worker's
        /// finally block.
        /// </summary>
        private void BusyButton_Click(object sender, RoutedEventArgs e)
        {
            busyIndicator.IsBusy = false;
            btnUpdateFake.IsEnabled = true;
            GlobalsVars.SetChangeTabIsEnable(true);
            // The abort raises ThreadAbortException in the worker, which skips the catch and then
            // runs its finally.
            if (td.IsAlive)
            {
                // 中断正在更新版本的线程
                td.Abort();
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire more than once, so the flag keeps the static event from getting
            // duplicate handlers.
            if (isFirstLoad)
            {
                CommandClientBlackListDownload.OnUpdateEventHandler += new UpdateEventHandler(ws_OnUpdateEventHandler);
                this.isFirstLoad = false;
            }
            
            // While an update runs the tooltip is left alone, so the value set on success is not
            // overwritten.
            if (!busyIndicator.IsBusy)
            {
                VersionInfo fakeVersionInfo = getFakeVersionInfo();
                // A stored row whose current and latest numbers differ means an update is pending;
                // no row or equal numbers mean it is up to date.
                if (fakeVersionInfo != null && fakeVersionInfo.currenctversionno != fakeVersionInfo.latestversionno)
                {
                    // Strips the leading heading line, e.g. "《更新内容》" + newline + "A" becomes "A",
                    // before the title is added.
                    String remarkTmp = fakeVersionInfo.remark.Replace("《更新内容》" + Environment.NewLine, string.Empty);
                    btnUpdateFake.ToolTip = ConvertUtils.GetResource("FAKENOTEUPDATE_REMARK_TITLE") + Environment.NewLine + remarkTmp;
                }
                else
                {
                    btnUpdateFake.ToolTip = ConvertUtils.GetResource("FAKENOTEUPDATE_REMARK_NEWEST");
                }
            }
        }

        /// <summary>
        /// May be raised from another thread, so the tooltip change is marshalled to the
        /// dispatcher.
        /// </summary>
        protected void ws_OnUpdateEventHandler(object sender, UpdateEventArgs e)
        {
            this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
            {
                // An empty remark is shown as already up to date.
                if (CheckUtils.IsStrNullOrEmpty(e.Remark))
                {
                    btnUpdateFake.ToolTip = ConvertUtils.GetResource("FAKENOTEUPDATE_REMARK_NEWEST");
                }
                else
                {
                    String remarkTmp = e.Remark.Replace("《更新内容》" + Environment.NewLine, string.Empty);
                    btnUpdateFake.ToolTip = ConvertUtils.GetResource("FAKENOTEUPDATE_REMARK_TITLE") + Environment.NewLine + remarkTmp;
                }
            }));
        }
    }
}
