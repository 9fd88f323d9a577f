/*
 * Shows the client version, server connection state, USB device state and rotating status messages
 * in the status bar. The constructor subscribes to MainWindow.OnUsbDeviceChanged and starts a
 * background thread running ListerMessage. ListerMessage loops forever, reading GlobalsVars and
 * pushing every label change through Dispatcher.Invoke onto the control's thread. Each message
 * stays visible for the configured interval before the next one replaces it. The USB label changes
 * only when the event fires.
 */
using com.calmenex.syririo.client.Common;
using com.calmenex.syririo.client.Common.DataBean;
using log4net;
using System;
using System.Threading;
using System.Windows.Controls;
using System.Windows.Threading;

namespace com.calmenex.syririo.client.UI.StatusBar {
    /// <summary>
    /// StatusBarUserControl.xaml の相互作用ロジック
    /// </summary>
    public partial class StatusBarUserControl : System.Windows.Controls.UserControl {

        /// <summary>
        /// A background thread, so its endless loop does not keep the process alive after the
        /// windows close.
        /// </summary>
        public Thread listerMsgThread;
        private static readonly ILog log = LogManager.GetLogger("syririoLogger");
        private bool isFirstLoad = true;

        public StatusBarUserControl() {
            InitializeComponent();

            if (isFirstLoad)
            {
                MainWindow.OnUsbDeviceChanged += MainWindow_OnUsbDeviceChanged;
                isFirstLoad = false;
            }

            setClientVersion();
            listerMsgThread = new Thread(ListerMessage);

            listerMsgThread.IsBackground = true;
            listerMsgThread.Start();
        }

        private void setClientVersion() {
            // Uses the first VersionInfo whose versiontype is "C0002"; if none matches, the label
            // keeps its current content.
            if (GlobalsVars.VersionInfo != null && GlobalsVars.VersionInfo.Count != 0) {
                foreach (VersionInfo versionInfo in GlobalsVars.VersionInfo) {
                    if (versionInfo.versiontype == "C0002") {
                        lblVersion.Content = ConvertUtils.GetResource("VERSION")+versionInfo.currenctversionno;
                        break;
                    }
                }
            }
        }

        private void ListerMessage() {
            #region 配置文件中读出监听状态栏消息时间
            // The interval in milliseconds is read once when the thread starts; 2000 is passed as
            // the default value.
            int lister_message_time = ConvertUtils.StrToInt(GlobalsVars.getSysParameter(Common.Enums.SysParametersType.LISTER_MESSAGE_TIME), 2000);
            #endregion

            while (true) {
                // The try block sits inside the loop, so an exception is logged and the next pass
                // starts at once, skipping that pass's remaining sleeps.
                try {
                    #region 状态栏面板信息
                    // Version and connection status are refreshed on every pass, once per full
                    // message cycle.
                    this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => {
                        setClientVersion();
                        if (GlobalsVars.ConnectStatus == true) {
                            lblConnectStatus.Content = ConvertUtils.GetResource("CONNECTSTATUSOK");
                            imgConnect.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("/syririo;component/Resources/Images/Main/ico_connect.png", System.UriKind.RelativeOrAbsolute));
                        } else {
                            lblConnectStatus.Content = ConvertUtils.GetResource("CONNECTSTATUSNG");
                            imgConnect.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("/syririo;component/Resources/Images/Main/ico_disconnect.png", System.UriKind.RelativeOrAbsolute));
                        }
                    }));
                    #endregion

                    // Clears the message before each cycle, so the label is empty when no message
                    // qualifies.
                    this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => {
                        lblMessageInfo.Content = "";
                    }));
                    // The list reference is read once per pass, and both loops below index into
                    // that same list.
                    var smList = GlobalsVars.StatusMessage;
                    if (smList != null && smList.Count != 0) {
                        #region 状态栏消息循环
                        for (int i = 0; i < smList.Count; i++) {
                            // Only undeleted FakeNoteUpdate and SpecificFunction messages are
                            // shown. For example, three of them at 2000 ms hold the cycle for 6 s
                            // before the upgrade messages.
                            if (smList[i].MsgType == Common.Enums.MenuID.FakeNoteUpdate || smList[i].MsgType == Common.Enums.MenuID.SpecificFunction) {
                                if (smList[i].DelFlg == false) {
                                    // Dispatcher.Invoke waits for the lambda to finish, so it
                                    // reads smList[i] before i moves on.
                                    this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => {
                                        lblMessageInfo.Content = smList[i].MsgInfo;
                                    }));
                                    Thread.Sleep(lister_message_time);
                                }
                            }
                        }
                        #endregion

                        #region USB软件升级状态提示
                        for (int j = 0; j < smList.Count; j++) {
                            if (smList[j].MsgType == Common.Enums.MenuID.SoftwareUpgrade) {
                                // With no USB device, only the first upgrade message with SubType
                                // "C0002" matters. It is shown if not deleted, and the loop stops
                                // either way. With a device, every undeleted upgrade message is
                                // shown in turn.
                                if (EvroRel.Common.GlobalStatus.Devicestatus == false) {
                                    if (smList[j].SubType == "C0002") {
                                        if (smList[j].DelFlg == true) {
                                            break;
                                        } else {
                                            this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => {
                                                lblMessageInfo.Content = smList[j].MsgInfo;
                                            }));
                                            Thread.Sleep(lister_message_time);
                                        }
                                        break;
                                    }
                                } else {
                                    if (smList[j].DelFlg == false) {
                                        this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => {
                                            lblMessageInfo.Content = smList[j].MsgInfo;
                                        }));
                                        Thread.Sleep(lister_message_time);
                                    }
                                }
                            }
                        }
                        #endregion
                        // Adds one more interval after the whole cycle, so the last message stays
                        // up twice as long.
                        Thread.Sleep(lister_message_time);
                    } else {
                        // With no messages the loop still waits one interval, so it does not spin.
                        Thread.Sleep(lister_message_time);
                    }
                } catch (System.Exception ex) {
                    log.Error("监听状态栏消息时发生错误！", ex);
                }
            }
        }

        /// <summary>
        /// Ignores the event arguments and reads GlobalStatus.Devicestatus; Dispatcher.Invoke runs
        /// the update on the control's thread whichever thread raises the event.
        /// </summary>
        protected void MainWindow_OnUsbDeviceChanged(object sender, MainWindow.UsbDeviceConnectEventArgs e) {
            this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => {
                if (EvroRel.Common.GlobalStatus.Devicestatus == true) {
                    lblUSBConnect.Content = ConvertUtils.GetResource("USB_CONNECT_OK");
                    imgUSBConnect.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("/syririo;component/Resources/Images/Main/ico_usbok.png", System.UriKind.RelativeOrAbsolute));
                } else {
                    lblUSBConnect.Content = ConvertUtils.GetResource("USB_CONNECT_NG");
                    imgUSBConnect.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("/syririo;component/Resources/Images/Main/ico_usbng.png", System.UriKind.RelativeOrAbsolute));
                }

            }));
        }

    }
}
