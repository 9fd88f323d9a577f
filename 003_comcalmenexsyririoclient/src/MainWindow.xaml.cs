/*
 * Runs the main window: it builds one tab per granted permission, owns the system-tray icon, and
 * reacts to the bill counter's USB connection by showing a connection prompt, syncing data and
 * uploading self-check details. The constructor calls InitMainWindow. That starts a background
 * loop in UsbConnectChanged, which waits on UsbServer.usbConnect and drives the USB prompt popup.
 * It also registers UsbServer_UsbDeviceChanged for later plug events and runs checkUsbStatus once
 * for the state already present at startup. Window_Closing cancels any close until CloseNotifyIcon
 * has set isNotifyIconClose, so the tray Exit item and logoff call it first. Timer callbacks and
 * worker threads return to the UI thread through Dispatcher, and the static dblTop/dblLeft,
 * USBConnect and OnUsbDeviceChanged are reachable from other classes.
 */
using com.calmenex.syririo.client.Common;
using com.calmenex.syririo.client.Common.Enums;
using com.calmenex.syririo.client.Net;
using System;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Windows.Forms;
using System.Collections.Generic;
using EvroRel.Common;
using EvroRel.Common.DataBeans;
using com.calmenex.syririo.client.UI.RealTimeView;
using com.calmenex.syririo.client.UI.Weather;
using com.calmenex.syririo.client.UI.SoftwareUpgrade;
using com.calmenex.syririo.client.UI.WaveForms;
using com.calmenex.syririo.client.Common.DataBean;
using com.calmenex.syririo.client.UI.StatusBar;
using System.Windows.Interop;
using com.calmenex.syririo.client.UI.Animate;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Windows.Documents;
using EvroRel;
using System.ComponentModel;
using Timer = System.Timers.Timer;
using Application = System.Windows.Application;
using MessageBox = System.Windows.MessageBox;
using MenuItem = System.Windows.Forms.MenuItem;
using ContextMenu = System.Windows.Forms.ContextMenu;
using MouseEventHandler = System.Windows.Forms.MouseEventHandler;
using UserControl = System.Windows.Controls.UserControl;
using Enums = com.calmenex.syririo.client.Common.Enums;

namespace com.calmenex.syririo.client
{
    //USB连接状态变化（MainWindow.OnUsbDeviceChanged）
    public delegate void UsbDeviceChanged(object sender, MainWindow.UsbDeviceConnectEventArgs e);

    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger("syririoLogger");

        #region Variables

        /// <summary>
        /// Win32 power call; DisableSleep passes one flag at a time, which resets that idle timer
        /// once per call instead of setting a lasting state.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern UInt32 SetThreadExecutionState(UInt32 esFlags);

        /// <summary>
        /// Flag values for SetThreadExecutionState: the system idle timer and the display idle
        /// timer.
        /// </summary>
        private const uint ES_SYSTEM_REQUIRED = 0x00000001;
        private const uint ES_DISPLAY_REQUIRED = 0x00000002;

        /// <summary>
        /// SetWindowPos flags that keep the current size and position, so that only the Z-order
        /// changes.
        /// </summary>
        private const uint SWP_NOSIZE = 0x0001;
        private const uint SWP_NOMOVE = 0x0002;

        //关闭窗口
        public const int WM_CLOSE = 0x0010;

        //显示主画面坐标
        public static double dblTop = 0;
        /// <summary>
        /// Together with dblTop this is the screen position that dialogs such as the setting, about
        /// and fake-note windows are opened at; InitMainWindow sets it to the centred start
        /// position and Window_MouseLeftButtonDown updates it after each drag.
        /// </summary>
        public static double dblLeft = 0;

        /// <summary>
        /// Tray icon created in the constructor; CloseNotifyIcon hides and disposes it before the
        /// process ends.
        /// </summary>
        public NotifyIcon notifyIcon;
        /// <summary>
        /// Repeating four-minute timer created on each connect, whose tick calls
        /// USBInterface.SleepAbandon; the disconnect paths stop it.
        /// </summary>
        private Timer sleepAbundonTimer;//休眠自动关机
        /// <summary>
        /// 300 ms timer that flips the tray icon between two images; ShowWindow stops it and
        /// restores the executable's icon.
        /// </summary>
        public Timer notifyIconShake;
        /// <summary>
        /// Toggled on every shake tick to pick which of the two icons to show next.
        /// </summary>
        private bool notifyIconIndicate;
        /// <summary>
        /// Read by ShowWindow to decide whether a pending fake-note warning must be shown when the
        /// window is restored; ShowWindow clears it afterwards.
        /// </summary>
        public bool isShake;
        /// <summary>
        /// Static because Window_Closing checks it: while false, any close is turned into a hide.
        /// </summary>
        private static bool isNotifyIconClose;  //通知区图标是否在关闭窗口按钮时关闭  true:关闭 false:不关闭
        /// <summary>
        /// Records that the USB prompt should be open but could not be shown because the window was
        /// hidden or minimized; Show reopens the prompt and clears this flag.
        /// </summary>
        public bool boolUSBPopUpOpend;          //判断USB连接提示窗口是否本来就弹出过
        /// <summary>
        /// Static event set on every USB change and by checkUsbStatus; it starts unsignalled and,
        /// being auto-reset, releases one waiter per Set.
        /// </summary>
        public static AutoResetEvent USBConnect = new AutoResetEvent(false);

        //USB回调时发生（建立时发生+删除时发生）的事件
        public static event UsbDeviceChanged OnUsbDeviceChanged;

        //KeyDown用
        private Boolean AltDown;
        /// <summary>
        /// Key flags kept between PreviewKeyDown and PreviewKeyUp to detect Alt+F4 and Ctrl+W+R;
        /// TabDown is also read and cleared by the tab SelectionChanged handler.
        /// </summary>
        private Boolean TabDown;
        private Boolean CtlDown;
        private Boolean WDown;

        //天气
        private com.calmenex.syririo.client.UI.Weather.WeatherInfoWindow wi = null;
        /// <summary>
        /// Delay timer that opens the weather details window 800 ms after the pointer enters the
        /// weather panel.
        /// </summary>
        private Timer weatherInfoTimer;
        /// <summary>
        /// Repeating timer started when the pointer leaves the weather panel; it polls until the
        /// weather window allows itself to be closed.
        /// </summary>
        private Timer weatherCloseTimer;
        #endregion

        #region Constructors

        /// <summary>
        /// Builds the XAML tree, runs all startup work in InitMainWindow, then sets up the tray
        /// icon, its menu and click handling, and subscribes to pop-up notification requests.
        /// </summary>
        public MainWindow()
        {
            log.Info("主画面构造函数开始");
            // Must run before InitMainWindow, which reads and fills named XAML elements such as
            // lblNickname, HelpLink and calmenexTabControl.
            InitializeComponent();
            InitMainWindow();

            #region 右下角图标
            //新建托盘图标
            notifyIcon = new NotifyIcon();

            // When isCalmeNexVender() is false, the title, tray texts, USB prompt text and
            // background image are replaced with the alternative resources; the else branch
            // changes only the tray texts and keeps the XAML title and background.
            if (!CheckUtils.isCalmeNexVender())
            {
                this.Title = ConvertUtils.GetResource("SOFTUPDATE_CLIENT_TY");
                notifyIcon.BalloonTipText = ConvertUtils.GetResource("SOFTUPDATE_CLIENT_TY");
                notifyIcon.Text = ConvertUtils.GetResource("SOFTUPDATE_CLIENT_TY");
                lblUSBConnectionInfo1.Content = ConvertUtils.GetResource("REALTIMEVIEW_USBINFO1_TY");
                // Reuses the border's existing ImageBrush and swaps only its image source.
                ImageBrush b = (ImageBrush)bdMainBorder.Background;
                b.ImageSource = new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/syririo;component/Resources/Images/Main/ico_BackGround_TY.png", UriKind.RelativeOrAbsolute));
                bdMainBorder.Background = b;
            }
            else
            {
                notifyIcon.BalloonTipText = ConvertUtils.GetResource("SOFTUPDATE_CLIENT");
                notifyIcon.Text = ConvertUtils.GetResource("SOFTUPDATE_CLIENT");
            }


            // The balloon is asked to stay up for 20000 ms, although the shell may shorten that.
            notifyIcon.ShowBalloonTip(20000);
            //加载图片用这个方法，才能在发布后正常显示
            notifyIcon.Icon = System.Drawing.Icon.ExtractAssociatedIcon(System.Windows.Forms.Application.ExecutablePath);
            notifyIcon.Visible = true;
            //打开菜单项
            MenuItem open = new MenuItem(ConvertUtils.GetResource("NOTIFYICON_OPEN"));
            // "Open" in the tray menu restores the window through ShowWindow, the same path as a
            // left click on the icon.
            open.Click += new EventHandler(ShowWindow);
            //退出菜单项
            MenuItem exit = new MenuItem(ConvertUtils.GetResource("NOTIFYICON_CLOSE"));
            // "Exit" goes to the private Close overload, which may ask for confirmation and then
            // shuts down the whole application.
            exit.Click += new EventHandler(Close);

            //关联托盘控件
            MenuItem[] childen = new MenuItem[] { open, exit };
            // Uses the WinForms context menu because NotifyIcon is a WinForms component.
            notifyIcon.ContextMenu = new ContextMenu(childen);

            // Only the left button restores the window; the right button is left to the context
            // menu.
            notifyIcon.MouseClick += new MouseEventHandler((o, e) =>
            {
                if (e.Button == MouseButtons.Left)
                {
                    ShowWindow(o, e);
                }
            });
            #endregion

            // The notification command can raise this from any thread; showMsg moves the work onto
            // the dispatcher.
            CommandShowAnimateWindow.OnShowMsg += new CommandShowAnimateWindow.ShowMsg(showMsg);

            log.Info("主画面构造函数结束");
        }

        /// <summary>
        /// Shows an AnimateWindow for the given info and closes it again after the configured
        /// notify time; a null info does nothing.
        /// </summary>
        private void showMsg(AnimateWindowInfo awInfo)
        {
            // Dispatcher.Invoke blocks the raising thread until the window has been created and
            // shown on the UI thread.
            Dispatcher.Invoke(DispatcherPriority.Normal, new Action(
                () =>
                {
                    try
                    {
                        if (awInfo != null)
                        {
                            AnimateWindow aw = new AnimateWindow(awInfo);

                            aw.Show();

                            // Finds the new window by its title through Win32 so that it can be
                            // made topmost; if another top-level window has the same title,
                            // FindWindow may return that one instead.
                            IntPtr hwnd = FindWindow(null, aw.Title);
                            if (hwnd != IntPtr.Zero)
                            {
                                // -1 is HWND_TOPMOST, so SetWindowPos with the no-size and no-move
                                // flags only lifts the window above all non-topmost windows.
                                IntPtr hWndInsertAfter = new IntPtr(-1);
                                uint wFlags = SWP_NOSIZE | SWP_NOMOVE;
                                SetWindowPos(hwnd, hWndInsertAfter, 0, 0, 0, 0, wFlags);
                            }

                            // A background thread does the wait so that the UI thread stays free,
                            // and it does not keep the process alive at exit.
                            new Thread(new ThreadStart(() =>
                            {
                                try
                                {
                                    // Waits for the milliseconds in SYRIRIO_MSG_NOTIFY_TIME,
                                    // converted by StrToInt with 10000 as its second argument.
                                    Thread.Sleep(ConvertUtils.StrToInt(GlobalsVars.getSysParameter(Enums.SysParametersType.SYRIRIO_MSG_NOTIFY_TIME), 10000));
                                    // The window belongs to the UI thread, so the close is queued
                                    // back onto the dispatcher.
                                    Dispatcher.BeginInvoke(new Action(
                                        () =>
                                        {
                                            aw.Close();
                                        }));
                                }
                                catch (Exception ex)
                                {
                                    log.Error("恒安提醒窗口关闭时发生错误：", ex);
                                }
                            }))
                            {
                                IsBackground = true
                            }.Start();
                        }
                    }
                    catch (Exception ex)
                    {
                        log.Error("恒安提醒窗口显示时发生错误：", ex);
                    }
                }
                ));

        }

        /// <summary>
        /// Restores the window from the tray. If the icon was shaking for a waiting fake-note alert
        /// and upload mode is 0, it also opens the fake-note warning dialog on the real-time view
        /// tab.
        /// </summary>
        private void ShowWindow(object o, System.EventArgs e)
        {
            // Stops the blinking first, then resets the icon, because the last tick may have left
            // the alternate image showing.
            notifyIconShake.Stop();
            notifyIcon.Icon = System.Drawing.Icon.ExtractAssociatedIcon(System.Windows.Forms.Application.ExecutablePath);
            Show(o, e);

            //mainwindow弹出的时候，如果配置为BILL_INTEG_UPLOAD_MODE为1，并且有现钞报警在等待，则实时提示现钞预警窗口
            if (isShake && !GlobalsVars.FakeNoteWaringWindowOpend
                && GlobalsVars.FakeNoteUploadMode == 0)
            {
                Grid grid = null;

                // Looks for the tab whose numeric id, taken from its "tab_N" name, equals
                // RealTimeView; the zero-size "hidetab" is skipped because its name does not carry
                // a number.
                for (int i = 0; i < calmenexTabControl.Items.Count; i++)
                {
                    TabItem item = calmenexTabControl.Items[i] as TabItem;
                    // Substring(4) drops the "tab_" prefix that AddTabItemCommon writes, so
                    // "tab_0" yields 0.
                    if (item.Name != "hidetab" && Int32.Parse(item.Name.Substring(4)) == (int)Enums.MenuID.RealTimeView)
                    {
                        grid = item.Content as Grid;
                        break;
                    }
                }

                if (grid != null && grid.Children.Count > 0)
                {
                    RealTimeViewUserControl rtv = grid.Children[0] as RealTimeViewUserControl;

                    if (rtv != null)
                    {
                        // Marks the warning window as open before showing it, so a second restore
                        // cannot start another one while this one is queued.
                        GlobalsVars.SetFakeNoteWaringWindowOpend(true);

                        if (rtv.fakeview == null)
                        {
                            rtv.fakeview = new FakeNoteViewWindow();
                        }

                        // Positions the warning at the main window's last known top-left.
                        rtv.fakeview.SetWindowPosition(MainWindow.dblTop, MainWindow.dblLeft);

                        // Closes any error, warning or information message box first, so it does
                        // not sit on top of the modal warning.
                        rtv.closeMessageBox();
                        // ShowDialog is queued rather than called directly, so ShowWindow returns
                        // and clears isShake before the modal loop starts.
                        this.Dispatcher.BeginInvoke(
                        new System.Action(
                        () =>
                        {
                            rtv.fakeview.ShowDialog();
                        }));
                    }
                }
            }
            // Cleared on every restore, whether or not a warning was shown.
            isShake = false;
        }

        //显示主窗口
        private void Show(object sender, System.EventArgs e)
        {
            // Brings the window back to normal size and into the taskbar; if a USB prompt was
            // deferred while hidden, it reopens the prompt in its not-connected state and disables
            // the window behind it.
            Visibility = Visibility.Visible;
            WindowState = System.Windows.WindowState.Normal;
            ShowInTaskbar = true;
            this.Activate();
            // boolUSBPopUpOpend is set by Hide, by the minimize button and by UsbConnectChanged
            // when the device was missing while the window could not show the prompt.
            if (boolUSBPopUpOpend)
            {
                boolUSBPopUpOpend = false;
                USBConnectionWindow.VerticalOffset = 75;
                USBConnectionWindow.HorizontalOffset = 100;
                lblUSBConnectionInfo2.Content = ConvertUtils.GetResource("REALTIMEVIEW_USBINFO2");
                imgUSBConnection.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(@"/syririo;component/Resources/Images/RealTimeView/ico_USBConnectionNG.png", UriKind.RelativeOrAbsolute));
                USBConnectionWindow.IsOpen = true;
                MyMainWindow.IsEnabled = false;
            }

        }

        //隐藏主窗口
        private void Hide(object sender, System.EventArgs e)
        {
            // Hides instead of closing, so timers, threads and the tray icon keep running.
            ShowInTaskbar = false;
            Visibility = Visibility.Hidden;
            // An open prompt is closed and remembered, so Show can reopen it later.
            if (USBConnectionWindow.IsOpen)
            {
                boolUSBPopUpOpend = true;
                USBConnectionWindow.IsOpen = false;
            }
        }

        //关闭
        private void Close(object sender, System.EventArgs e)
        {
            // Full application exit. While the bill counter reports an update in progress, the
            // user must confirm with Yes or the exit is abandoned.
            EvroRel.Common.wrBillCounter counter = UsbServer.getBillCounter();
            if (counter != null && counter.isUpdateFlag)
            {
                MessageBoxResult mbr = MessageBox.Show(ConvertUtils.GetResource("MAIN_ISUPDATE_EXIT"), ConvertUtils.GetResource("TITLE_WARING"), MessageBoxButton.YesNo, MessageBoxImage.Warning);
                if (mbr != MessageBoxResult.Yes)
                {
                    return;
                }
            }
            //关闭软件时存储现钞信息
            GlobalValuesManager.insertMoneyInfoToDB();

            //保存当天壹分耐录入总金额
            GlobalValuesManager.saveTodayTotal(GlobalsVars.ClientOpendDate);

            // Stops the status bar's listener thread if it is still running.
            if (statusBarUC.listerMsgThread != null && statusBarUC.listerMsgThread.IsAlive)
            {
                statusBarUC.listerMsgThread.Abort();
            }

            // Must come before base.Close: it sets isNotifyIconClose, otherwise Window_Closing
            // would cancel the close and only hide the window.
            CloseNotifyIcon();

            // Closes every other open window first, so none of them is left behind when the main
            // window closes.
            foreach (Window window in Application.Current.Windows)
            {
                if (window != this)
                {
                    window.Close();
                }
            }
            // Calls Window.Close directly, because the unqualified name here would pick this
            // method's own overload.
            base.Close();
            // Shutdown also ends the run if other windows were still holding it open.
            System.Windows.Application.Current.Shutdown();
        }

        /// <summary>
        /// Sets the flag that lets Window_Closing allow a real close, then removes the tray icon; a
        /// second call only sets the flag again.
        /// </summary>
        public void CloseNotifyIcon()
        {
            // Static flag, so once set, every later close of this window goes through.
            isNotifyIconClose = true;
            if (notifyIcon != null)
            {
                notifyIcon.Visible = false;
                notifyIcon.Dispose();
            }
        }

        #endregion

        #region #初始化方法
        /// <summary>
        /// Startup sequence. It fixes the centred position, fills the header, starts the USB
        /// watcher thread and listener service, registers the USB, operator and weather hooks, runs
        /// background update work, checks the current USB state, starts periodic timers, builds the
        /// tabs and shows update marks.
        /// </summary>
        private void InitMainWindow()
        {
            log.Info("主窗口初始化开始");
            //获取屏幕高宽
            MainWindow.dblTop = (System.Windows.SystemParameters.FullPrimaryScreenHeight - 672) / 2;
            // Centres a 900 by 672 area on the primary screen; for a 1920 by 1040 working area
            // this gives dblLeft = (1920 - 900) / 2 = 510 and dblTop = (1040 - 672) / 2 = 184.
            MainWindow.dblLeft = (System.Windows.SystemParameters.FullPrimaryScreenWidth - 900) / 2;

            // LoginInfo can be null at startup, in which case the nickname label keeps its XAML
            // content.
            if (GlobalsVars.LoginInfo != null)
            {
                lblNickname.Content = GlobalsVars.LoginInfo.Nickname;
            }

            // The help hyperlink text comes from resources, and the target adds the VENDER_CODE
            // system parameter as a query value.
            string right_click_language = ConvertUtils.GetResource("USBCONNECTION_INSTUC_WINDOW");
            string help_link = "http://help.example/driverHelp.html?vendercode=" + GlobalsVars.getSysParameter(SysParametersType.VENDER_CODE);
            Run textRun = new Run(right_click_language);
            HelpLink.Inlines.Clear();
            HelpLink.Inlines.Add(textRun);
            HelpLink.NavigateUri = new Uri(help_link);

            // UsbConnectChanged loops forever; as a background thread it does not keep the process
            // alive at exit.
            Thread tConnect = new Thread(new ThreadStart(() =>
            {
                UsbConnectChanged();
            }));
            tConnect.IsBackground = true;
            tConnect.Start();

            // Starts the listener service before the USB handlers are attached.
            ListenerManager lmanager = new ListenerManager();
            lmanager.startListenService();

            //注册usb事件回调
            UsbServer.UsbDeviceChanged += new EvroRel.Common.UsbServer.UsbDeviceChangedEventHandler(UsbServer_UsbDeviceChanged);
            // Two handlers run on every plug event: the window's own handler and the order-status
            // query. checkUsbStatus calls the order-status query directly for the state already
            // present at startup.
            UsbServer.UsbDeviceChanged += new EvroRel.Common.UsbServer.UsbDeviceChangedEventHandler(Common.SpecificFunction.getOrderStatusViaServer);
            // 添加操作员改变的回调函数
            GlobalStatus.operatorChange += new GlobalStatus.deleOperator(GlobalStatus_operatorChange);

            // Hands the weather controls to WeatherQuery, which then fills them once StartQuery
            // runs.
            com.calmenex.syririo.client.UI.Weather.WeatherQuery.InitWeatherQuery(lblDistrict, lblTemp, lblcondition, WeatherStackPanel, ImgWeatherIcon);
            WeatherQuery.StartQuery();

            // The update routine and the blacklist upload run in order on one background thread,
            // so the window can finish loading while they run.
            Thread t = new Thread(new ThreadStart(() =>
            {
                Common.SpecificFunction.update();
                GlobalValuesManager.PersonalBlackListUpload();
            }));
            t.IsBackground = true;
            t.Start();

            // Runs the connected or disconnected path once, because a device already attached at
            // launch raises no change event.
            checkUsbStatus();
            //定期取汇率
            System.Timers.Timer aTimer = GlobalsVars.TimerUpdateExchangeFunction;
            // The shared exchange-rate timer repeats every 5 seconds; it is enabled before its
            // handler is attached, so any tick that fires before the attach has nothing to call.
            aTimer.AutoReset = true;
            aTimer.Enabled = true;
            aTimer.Interval = 5000;
            aTimer.Elapsed += new ElapsedEventHandler(GlobalValuesManager.updateExchangeRateAndFunctionBoard);

            // Created here but not started; ShowWindow stops it. Each 300 ms tick swaps the icon,
            // so one full blink takes 600 ms.
            notifyIconShake = new Timer();
            notifyIconShake.Interval = 300;
            notifyIconShake.Elapsed += new ElapsedEventHandler(
                    (sender, te) =>
                    {
                        try
                        {
                            // Elapsed runs on a thread-pool thread; NotifyIcon is updated
                            // directly, and any failure while loading the icon file is swallowed.
                            notifyIconIndicate = !notifyIconIndicate;
                            if (notifyIconIndicate)
                            {
                                notifyIcon.Icon = new System.Drawing.Icon(Consts.currentDir + @"db/0.ico");
                            }
                            else
                            {
                                notifyIcon.Icon = System.Drawing.Icon.ExtractAssociatedIcon(System.Windows.Forms.Application.ExecutablePath);
                            }
                        }
                        catch
                        { }
                    });

            // When no device is connected the server reply is sent here; the connected path sends
            // it from checkUsbStatus instead.
            if (!GlobalStatus.Devicestatus)
            {
                GlobalValuesManager.ReplyServer();
            }

            // Tabs are built after the USB check, so the update marks added later can find their
            // tabs.
            AddTabItemFromPermissionSet();

            // ********** 为了显示操作主业务时需要更新的项目而添加的部分 开始 *********** //
            GlobalValuesManager.OnUpdateMakerChanged += new UpdateMakerChanged(UpdateMakerChanged);

            // Subscribes first, so the marks raised by the next three calls reach
            // UpdateMakerChanged.
            GlobalValuesManager.setSoftwareUpgradeToGlobal();
            GlobalValuesManager.viewUpdateMark();
            GlobalValuesManager.addUpdateMarkAll();

            // ********** 为了显示操作主业务时需要更新的项目而添加的部分 结束 *********** //

            //防止休眠90分钟的定时器
            System.Timers.Timer KeepSleep = new Timer();
            // Repeats every 30 seconds and calls DisableSleep, which resets the display and system
            // idle timers each time.
            KeepSleep.AutoReset = true;
            KeepSleep.Enabled = true;
            KeepSleep.Interval = 30000;
            KeepSleep.Elapsed += new ElapsedEventHandler(DisableSleep);
            log.Info("主窗口初始化结束");
        }

        // ********** 为了显示操作主业务时需要更新的项目而添加的部分 开始 *********** //
        private void UpdateMakerChanged(object sender, UpdateMakerChangedEventArgs e)
        {
            // Routes mark events to removeMark or addUpdateMark; the event type carries the menu
            // id of the tab to mark.
            try
            {
                if (e.Remove)
                {
                    removeMark(e.Type);
                }
                else
                {
                    addUpdateMark(e.Type);
                }
            }
            catch (Exception ex)
            {
                MainWindow.log.Error("添加/删除更新标志失败!", ex);
            }
        }
        /// <summary>
        /// Removes the update badge for one menu id, if present, from gridWeather and its name
        /// scope.
        /// </summary>
        private void removeMark(Enums.MenuID strMarkID)
        {
            try
            {
                // Invoke runs synchronously on the UI thread, because the mark events can come
                // from USB and timer threads.
                this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(
                () =>
                {
                    // The badge is looked up by the name it was registered under in addUpdateMark,
                    // for example "imgUpdateMark_SoftwareUpgrade".
                    UIElement uiLblMarkName = gridWeather.FindName("imgUpdateMark_" + strMarkID) as Image;

                    if (uiLblMarkName != null)
                    {
                        gridWeather.Children.Remove(uiLblMarkName);
                        // Unregistering is needed so that a later addUpdateMark can register the
                        // same name again; registering a name twice in a WPF name scope throws.
                        gridWeather.UnregisterName("imgUpdateMark_" + strMarkID);
                    }
                }));
            }
            catch (Exception ex)
            {
                MainWindow.log.Error("移除更新标志失败！", ex);
            }
        }
        /// <summary>
        /// Adds a 13 by 13 upgrade badge next to the tab for the given menu id; it does nothing if
        /// the badge already exists or the id is SpecificFunction.
        /// </summary>
        private void addUpdateMark(Enums.MenuID strMarkID)
        {
            try
            {
                this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(
                () =>
                {
                    // The existing-badge check keeps repeated add events from stacking badges or
                    // registering a duplicate name.
                    UIElement uiLblMarkName = gridWeather.FindName("imgUpdateMark_" + strMarkID) as Image;

                    if (uiLblMarkName == null)
                    {
                        // SpecificFunction never gets a badge from this method.
                        if (strMarkID == com.calmenex.syririo.client.Common.Enums.MenuID.SpecificFunction)
                        {
                            return;
                        }
                        int tabCount = calmenexTabControl.Items.Count;

                        for (int i = 0; i < tabCount; i++)
                        {
                            TabItem ti = (TabItem)calmenexTabControl.Items[i];

                            // Finds the tab by the number after "tab_"; the loop stops at the
                            // first match.
                            if (Int32.Parse(ti.Name.Substring(4)) == (int)strMarkID)
                            {
                                double margin_left = ti.Margin.Left;

                                Image imgMark = new Image();
                                imgMark.Height = 13;
                                imgMark.Width = 13;
                                // Places the badge 54 px to the right of the tab's left margin
                                // inside a 900 px wide row; for a tab at 256 the margins are left
                                // 310 and right 900 - 256 - 54 - 20 = 570, and the bottom of -50
                                // lets it extend below the row.
                                imgMark.Margin = new Thickness(margin_left + 54, 0, 900 - margin_left - 54 - 20, -50);
                                imgMark.Name = "imgUpdateMark_" + strMarkID;
                                string strUpdateMarkUri = @"pack://application:,,,/syririo;component/Resources/Images/Main/ico_upgrade.png";

                                imgMark.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(strUpdateMarkUri, UriKind.RelativeOrAbsolute));
                                gridWeather.Children.Add(imgMark);
                                // Registering the name makes the badge findable by FindName for
                                // later checks and removal.
                                gridWeather.RegisterName("imgUpdateMark_" + strMarkID, imgMark);

                                break;
                            }
                        }
                    }
                }));
            }
            catch (Exception ex)
            {
                MainWindow.log.Error("添加更新标志失败！", ex);
            }
        }
        // ********** 为了显示操作主业务时需要更新的项目而添加的部分 结束 *********** //

        // 处理机器的插拔
        private void UsbConnectChanged()
        {
            // Endless worker loop: each signal of UsbServer.usbConnect is handled once and then
            // the loop waits again.
            while (true)
            {
                // Blocks this background thread until the USB layer reports a change.
                UsbServer.usbConnect.WaitOne();
                if (GlobalStatus.Devicestatus)
                {
                    this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(
                    () =>
                    {
                        // If the prompt is open, switch it to the connected text and OK image; a
                        // closed prompt stays closed.
                        if (USBConnectionWindow.IsOpen)
                        {
                            lblUSBConnectionInfo2.Content = ConvertUtils.GetResource("REALTIMEVIEW_USBINFO3");
                            imgUSBConnection.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(@"/syririo;component/Resources/Images/RealTimeView/ico_USBConnectionOK.png", UriKind.RelativeOrAbsolute));
                        }
                    }));
                    // Sleeps on the worker thread, not the UI thread, for the milliseconds in
                    // USB_CONNECT_AUTO_CLOSE_TIME, converted by StrToInt with 2000 as its second
                    // argument, so the OK state stays visible before the prompt closes.
                    Thread.Sleep(ConvertUtils.StrToInt(GlobalsVars.getSysParameter(SysParametersType.USB_CONNECT_AUTO_CLOSE_TIME), 2000));
                    // Closes the prompt, clears any deferred prompt and re-enables the window,
                    // whether or not the prompt had been open.
                    this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(
                    () =>
                    {
                        boolUSBPopUpOpend = false;
                        USBConnectionWindow.IsOpen = false;
                        MyMainWindow.IsEnabled = true;
                    }));
                }
                else
                {
                    this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(
                    () =>
                    {
                        // The not-connected prompt is shown only while there are no tabs or the
                        // first tab is selected.
                        if (calmenexTabControl.Items.Count == 0 || ((TabItem)calmenexTabControl.Items[0]).IsSelected)
                        {
                            if (!USBConnectionWindow.IsOpen)
                            {
                                // A hidden or minimized window cannot show the popup, so the
                                // request is stored for Show to pick up later.
                                if (Visibility == Visibility.Hidden || WindowState == WindowState.Minimized)
                                {
                                    boolUSBPopUpOpend = true;
                                }
                                else
                                {
                                    USBConnectionWindow.VerticalOffset = 75;
                                    USBConnectionWindow.HorizontalOffset = 100;
                                    lblUSBConnectionInfo2.Content = ConvertUtils.GetResource("REALTIMEVIEW_USBINFO2");
                                    imgUSBConnection.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(@"/syririo;component/Resources/Images/RealTimeView/ico_USBConnectionNG.png", UriKind.RelativeOrAbsolute));
                                    USBConnectionWindow.IsOpen = true;
                                    btnUSBClose.Focus();
                                    MyMainWindow.IsEnabled = false;
                                }
                            }
                        }
                    }));
                }

                // Runs after both branches, so the counter type is refreshed on every plug or
                // unplug.
                GlobalsVars.SetCounterType(GlobalStatus.CounterType);    //设置辅币器类型
            }
        }
        //通知接收者机器连接或取消连接
        private void UsbServer_UsbDeviceChanged(object sender, UsbConnectionEventArgs e)
        {
            // Handles each plug event from UsbServer. On connect it fills MachineInfo with
            // self-check codes, serial and versions, notifies listeners, syncs data, starts the
            // sleep timer, uploads self-check information and logs the teller in. On disconnect it
            // saves money data and clears upgrade status.
            try
            {
                // Signals the static USBConnect event on every change, before any other work.
                USBConnect.Set();
                if (e.isConnected)
                {
                    ResultType returnType;
                    MachineInfo info = new MachineInfo();
                    if (e.SelfCheckResult != null)
                    {
                        // Joins the self-check codes with a comma after each one, so codes [3, 7]
                        // become "3,7,"; a null list becomes "0", and an empty list leaves
                        // SelfCheckCode unchanged.
                        for (int i = 0; i < e.SelfCheckResult.Count; i++)
                        {
                            info.SelfCheckCode += e.SelfCheckResult[i].ToString() + ",";
                        }
                    }
                    else
                    {
                        // "0" is used when no self-check list is supplied.
                        info.SelfCheckCode = "0";
                    }

                    string devSerial = DeviceMess.DSerial;
                    // Machine id, version control and update marks are refreshed only when the
                    // device reported a non-empty serial.
                    if (devSerial != null && devSerial != "")
                    {
                        GlobalsVars.SetMachineid(DeviceMess.DSerial);
                        Common.VersionControl.mngVersionControl(GlobalsVars.Machineid, MACHINEVersion.DSP_ver, MACHINEVersion.CTRL_ver, MACHINEVersion.IMG_ver);
                        info.DSerial = devSerial;
                        info.DSP_ver = MACHINEVersion.DSP_ver;
                        info.CTRL_ver = MACHINEVersion.CTRL_ver;
                        info.IMG_ver = MACHINEVersion.IMG_ver;

                        // ********** 为了显示操作主业务时需要更新的项目而添加的部分 开始 *********** //
                        GlobalValuesManager.setSoftwareUpgradeToGlobal();
                        GlobalValuesManager.viewUpdateMark();
                        GlobalValuesManager.addUpdateMarkAll();
                        // ********** 为了显示操作主业务时需要更新的项目而添加的部分 结束 *********** //
                    }

                    // Raised on the USB event thread, not the UI thread.
                    if (OnUsbDeviceChanged != null)
                    {
                        OnUsbDeviceChanged(this, new UsbDeviceConnectEventArgs(true));
                    }

                    // Reply and DB-to-counter sync run synchronously, before the sleep timer and
                    // upload start.
                    GlobalValuesManager.ReplyServer();
                    CommonFunction.SyncDBtoBillCounter();
                    // A new timer is created on every connect; System.Timers.Timer repeats by
                    // default, so SleepAbandon is called every 240000 ms (4 × 60 × 1000) until a
                    // disconnect stops the most recently created timer.
                    sleepAbundonTimer = new Timer();
                    sleepAbundonTimer.Elapsed += new ElapsedEventHandler((s, te) => { USBInterface.SleepAbandon(); });
                    // Interval is in milliseconds.
                    sleepAbundonTimer.Interval = 4 * 60 * 1000;
                    sleepAbundonTimer.Start();

                    //向服务器发送自检信息
                    WebServiceUtils wsUtils = new WebServiceUtils();
                    // SOFT_ver is taken from the first VersionInfo entry whose versiontype is
                    // "C0002"; if none matches it stays unset.
                    if (GlobalsVars.VersionInfo != null && GlobalsVars.VersionInfo.Count != 0)
                    {
                        foreach (VersionInfo vi in GlobalsVars.VersionInfo)
                        {
                            if (vi.versiontype == "C0002")
                            {
                                info.SOFT_ver = vi.currenctversionno;
                                break;
                            }
                        }
                    }

                    // For B and ZRB counters the DSP version from MACHINEVersion is replaced by
                    // the type-specific version after the update query for that type has run.
                    if (EvroRel.Common.GlobalStatus.CounterType == "B")
                    {
                        //待系统查好B型点验钞机更新数据后，再调用查询更新方法
                        CommandSoftwareDownload.queryUpdateInfo();
                        info.DSP_ver = GlobalStatus.BtypeVersion;
                    }
                    else if (EvroRel.Common.GlobalStatus.CounterType == "ZRB")
                    {
                        CommandSoftwareDownload.queryZRBUpdateInfo();
                        info.DSP_ver = GlobalStatus.ZRBtypeVersion;
                    }

                    // The upload runs on its own background thread; its result is written to
                    // returnType, which nothing reads here.
                    new Thread(new ThreadStart(() =>
                    {
                        wsUtils.sendData(FeedBackCommandType.uploadSelfCheckInfo, info, out returnType);
                    }))
                    {
                        IsBackground = true
                    }.Start();
                    // Teller handling runs only when teller login is allowed; the teller list is
                    // synced first if checkTeller reports it out of date against
                    // TELLER_LASTCHANGE_TIME.
                    if (GlobalValuesManager.isAllowTellerLogin())
                    {
                        string lastTime = GlobalsVars.getSysParameter(SysParametersType.TELLER_LASTCHANGE_TIME);
                        if (!USBInterface.checkTeller(lastTime))
                        {
                            USBInterface.syncTeller(GlobalsVars.tellerList, lastTime);
                        }
                        // Pauses 300 ms between the optional teller sync and the login call.
                        Thread.Sleep(300);
                        // The admin operator logs in with an empty id and anyone else with their
                        // own id; the operator id is lower-cased before the compare, so
                        // AdminOperatorid must be stored in lower case to match.
                        if (GlobalsVars.AdminOperatorid.Equals(GlobalsVars.LoginInfo.Operatorid.ToLower()))
                        {
                            USBInterface.tellerLogin("");
                        }
                        else
                        {
                            USBInterface.tellerLogin(GlobalsVars.LoginInfo.Operatorid);
                        }

                    }
                }
                else
                {
                    // The timer is null if no connect has happened since startup.
                    if (null != sleepAbundonTimer)
                    {
                        sleepAbundonTimer.Stop();
                    }
                    GlobalValuesManager.insertMoneyInfoToDB();

                    //保存当天壹分耐录入总金额
                    GlobalValuesManager.saveTodayTotal(GlobalsVars.ClientOpendDate);

                    // Drops the upgrade and special-function status messages, which only apply
                    // while a device is attached.
                    GlobalsVars.RemoveStatusMessage(Enums.MenuID.SoftwareUpgrade, "C0003");
                    GlobalsVars.RemoveStatusMessage(Enums.MenuID.SoftwareUpgrade, "C0004");
                    GlobalsVars.RemoveStatusMessage(Enums.MenuID.SoftwareUpgrade, "C0005");
                    GlobalsVars.RemoveStatusMessage(Enums.MenuID.SpecificFunction, "C0009");

                    // ********** 为了显示操作主业务时需要更新的项目而添加的部分 开始 *********** //
                    GlobalValuesManager.removeUpdateMarkAll();
                    // ********** 为了显示操作主业务时需要更新的项目而添加的部分 结束 *********** //

                    if (OnUsbDeviceChanged != null)
                    {
                        // Listeners receive false after the local cleanup has finished.
                        OnUsbDeviceChanged(this, new UsbDeviceConnectEventArgs(false));
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("插拔USB设备时失败!", ex);
            }
        }

        // 主画面启动后检查usb连接状态
        private void checkUsbStatus()
        {
            // Startup twin of the connect and disconnect paths in UsbServer_UsbDeviceChanged,
            // driven by GlobalStatus.Devicestatus. The connect path differs: it sets no self-check
            // code, skips the teller sync and the 300 ms pause, and also runs the order-status
            // query. The disconnect path does not save money data.
            try
            {
                bool connected = GlobalStatus.Devicestatus;

                // Signals USBConnect once, like a real plug event.
                USBConnect.Set();
                if (connected)
                {
                    ResultType returnType;
                    MachineInfo info = new MachineInfo();

                    string devSerial = DeviceMess.DSerial;
                    if (devSerial != null && devSerial != "")
                    {
                        GlobalsVars.SetMachineid(DeviceMess.DSerial);
                        Common.VersionControl.mngVersionControl(GlobalsVars.Machineid, MACHINEVersion.DSP_ver, MACHINEVersion.CTRL_ver, MACHINEVersion.IMG_ver);
                        info.DSerial = devSerial;
                        info.DSP_ver = MACHINEVersion.DSP_ver;
                        info.CTRL_ver = MACHINEVersion.CTRL_ver;
                        info.IMG_ver = MACHINEVersion.IMG_ver;

                        // ********** 为了显示操作主业务时需要更新的项目而添加的部分 开始 *********** //
                        GlobalValuesManager.setSoftwareUpgradeToGlobal();
                        GlobalValuesManager.viewUpdateMark();
                        GlobalValuesManager.addUpdateMarkAll();
                        // ********** 为了显示操作主业务时需要更新的项目而添加的部分 结束 *********** //
                    }

                    //通知其他界面机器已经连接
                    if (OnUsbDeviceChanged != null)
                    {
                        OnUsbDeviceChanged(this, new UsbDeviceConnectEventArgs(true));
                    }

                    GlobalValuesManager.ReplyServer();
                    CommonFunction.SyncDBtoBillCounter();
                    sleepAbundonTimer = new Timer();
                    sleepAbundonTimer.Elapsed += new ElapsedEventHandler((s, te) => { USBInterface.SleepAbandon(); });
                    sleepAbundonTimer.Interval = 4 * 60 * 1000;
                    sleepAbundonTimer.Start();

                    //向服务器发送自检信息
                    WebServiceUtils wsUtils = new WebServiceUtils();
                    if (GlobalsVars.VersionInfo != null && GlobalsVars.VersionInfo.Count != 0)
                    {
                        foreach (VersionInfo vi in GlobalsVars.VersionInfo)
                        {
                            if (vi.versiontype == "C0002")
                            {
                                info.SOFT_ver = vi.currenctversionno;
                                break;
                            }
                        }
                    }

                    if (EvroRel.Common.GlobalStatus.CounterType == "B")
                    {
                        //待系统查好B型点验钞机更新数据后，再调用查询更新方法
                        CommandSoftwareDownload.queryUpdateInfo();
                        info.DSP_ver = GlobalStatus.BtypeVersion;
                    }
                    else if (EvroRel.Common.GlobalStatus.CounterType == "ZRB")
                    {
                        CommandSoftwareDownload.queryZRBUpdateInfo();
                        info.DSP_ver = GlobalStatus.ZRBtypeVersion;
                    }

                    new Thread(new ThreadStart(() =>
                    {
                        wsUtils.sendData(FeedBackCommandType.uploadSelfCheckInfo, info, out returnType);
                    }))
                    {
                        IsBackground = true
                    }.Start();

                    if (GlobalValuesManager.isAllowTellerLogin())
                    {
                        // Same admin check as the event path: an empty id for the admin, the
                        // operator's own id otherwise.
                        if (GlobalsVars.AdminOperatorid.Equals(GlobalsVars.LoginInfo.Operatorid.ToLower()))
                        {
                            USBInterface.tellerLogin("");
                        }
                        else
                        {
                            USBInterface.tellerLogin(GlobalsVars.LoginInfo.Operatorid);
                        }
                    }
                    // Calls the order-status handler directly with a null sender, because it is
                    // otherwise only reached through UsbServer change events.
                    Common.SpecificFunction.getOrderStatusViaServer(null, new EvroRel.Common.UsbConnectionEventArgs(null, connected));
                }
                else
                {
                    // At startup the timer has not been created yet, so this check normally finds
                    // null.
                    if (null != sleepAbundonTimer)
                    {
                        sleepAbundonTimer.Stop();
                    }

                    // Clears the same upgrade and special-function messages as a real disconnect.
                    GlobalsVars.RemoveStatusMessage(Enums.MenuID.SoftwareUpgrade, "C0003");
                    GlobalsVars.RemoveStatusMessage(Enums.MenuID.SoftwareUpgrade, "C0004");
                    GlobalsVars.RemoveStatusMessage(Enums.MenuID.SoftwareUpgrade, "C0005");
                    GlobalsVars.RemoveStatusMessage(Enums.MenuID.SpecificFunction, "C0009");

                    // ********** 为了显示操作主业务时需要更新的项目而添加的部分 开始 *********** //
                    GlobalValuesManager.removeUpdateMarkAll();
                    // ********** 为了显示操作主业务时需要更新的项目而添加的部分 结束 *********** //

                    if (OnUsbDeviceChanged != null)
                    {
                        OnUsbDeviceChanged(this, new UsbDeviceConnectEventArgs(false));
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("mainWindow启动后检查USB连接状态出错", ex);
            }
        }

        //根据权限生成相应的TabItem菜单
        private void AddTabItemFromPermissionSet()
        {
            // Adds one tab for each permission 0 to 7 that the user holds, packed left to right,
            // then a hidden tab at the next slot.
            log.Info("根据用户拥有的权限生成功能菜单开始");
            int j = 0;

            // The loop index serves as the permission type, the tab id and the MenuID value, so
            // these three numberings must stay in step.
            for (int i = 0; i < 8; i++)
            {
                if (CheckUtils.HavePermission((CheckUtils.PermissionType)i))
                {
                    //176是TabItem的起始位置，80是TabItem宽度
                    AddTabItemCommon(i, 176 + j++ * 80);
                }
            }

            // ********** 为了显示操作主业务时需要更新的项目而添加的部分 开始 *********** //
            AddHideTabItem(176 + j++ * 80);
            // ********** 为了显示操作主业务时需要更新的项目而添加的部分 结束 *********** //
            log.Info("根据用户拥有的权限生成功能菜单结束");
        }

        /// <summary>
        /// Builds one tab named "tab_" plus the id, with a header and icon chosen through
        /// MAINWINDOW_TABITEM_NAME, and hosts that menu's user control in a white grid. Controls
        /// are cached in GlobalsVars, so a rebuild reuses the same instances.
        /// </summary>
        private void AddTabItemCommon(int tabitem_id, int margin_left)
        {
            try
            {
                TabItem item = new TabItem();
                // This name is only temporary: the resource lookups below read the array directly,
                // and the name is overwritten with "tab_N" further down, which other methods
                // parse.
                item.Name = Consts.MAINWINDOW_TABITEM_NAME[tabitem_id];
                item.Height = 83;
                item.Width = 74;
                item.SetResourceReference(HeaderedContentControl.HeaderProperty, Consts.MAINWINDOW_TABITEM_NAME[tabitem_id]);
                // Other methods recover the id with Substring(4), so the "tab_" prefix must stay
                // four characters long.
                item.Name = "tab_" + tabitem_id.ToString();

                // The icon file name is "ico_" plus the same array entry, so each entry needs a
                // matching image resource.
                ImageBrush back = new ImageBrush(new System.Windows.Media.Imaging.BitmapImage(new Uri(@"pack://application:,,,/syririo;component/Resources/Images/Main/ico_" + Consts.MAINWINDOW_TABITEM_NAME[tabitem_id] + ".png")));
                item.Background = back;
                Thickness t = new Thickness(margin_left, 0, 0, 0);
                item.Margin = t;
                // FindResource throws if the style is missing; the catch below then logs the
                // error, and the tab is not added.
                Style style = (Style)FindResource("TabItemStyle");
                item.Style = style;
                Grid g = new Grid();
                g.Margin = new Thickness(0, 0, 0, 0);
                g.Background = (SolidColorBrush)System.Windows.Media.Brushes.White;
                g.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                UserControl uc;
                // Each case creates its control once and then reuses the instance kept in
                // GlobalsVars.
                switch (tabitem_id)
                {
                    case (int)Enums.MenuID.RealTimeView:
                        {
                            // Reusing the control keeps its state across tab rebuilds after an
                            // operator change.
                            if (GlobalsVars.rtvUC == null)
                            {
                                GlobalsVars.rtvUC = new RealTimeViewUserControl();
                            }
                            uc = GlobalsVars.rtvUC;
                        }
                        break;
                    case (int)Enums.MenuID.DataSearch:
                        {
                            if (GlobalsVars.dsUC == null)
                            {
                                GlobalsVars.dsUC = new UI.DataSearch.DataSearchUserControl();
                            }
                            uc = GlobalsVars.dsUC;
                        }
                        break;
                    case (int)Enums.MenuID.StatisticalReports:
                        {
                            if (GlobalsVars.srUC == null)
                            {
                                GlobalsVars.srUC = new UI.StatisticalReports.StatisticalReportsUserControl();
                            }
                            uc = GlobalsVars.srUC;
                        }
                        break;
                    case (int)Enums.MenuID.ExchangeRate:
                        {
                            if (GlobalsVars.erUC == null)
                            {
                                GlobalsVars.erUC = new UI.ExchangeRate.ExchangeRateUserControl();
                            }
                            uc = GlobalsVars.erUC;
                        }
                        break;
                    case (int)Enums.MenuID.FakeNoteManager:
                        {
                            if (GlobalsVars.fnmUC == null)
                            {
                                GlobalsVars.fnmUC = new UI.FakeNoteManager.FakeNoteManagerUserControl(true);
                            }
                            uc = GlobalsVars.fnmUC;
                        }
                        break;
                    case (int)Enums.MenuID.FakeNoteUpdate:
                        {
                            if (GlobalsVars.fnuUC == null)
                            {
                                GlobalsVars.fnuUC = new UI.FakeNoteUpdate.FakeNoteUpdateUserControl();
                            }
                            uc = GlobalsVars.fnuUC;
                        }
                        break;
                    case (int)Enums.MenuID.Maintenance:
                        {
                            if (GlobalsVars.mUC == null)
                            {
                                GlobalsVars.mUC = new UI.Maintenance.MaintenanceUserControl();
                            }
                            uc = GlobalsVars.mUC;
                        }
                        break;
                    case (int)Enums.MenuID.SoftwareUpgrade:
                        {
                            if (GlobalsVars.suUC == null)
                            {
                                GlobalsVars.suUC = new SoftwareUpgradeUserControl();
                            }
                            uc = GlobalsVars.suUC;
                        }
                        break;
                    // An id that matches no case falls back to the real-time view control.
                    default:
                        {
                            if (GlobalsVars.rtvUC == null)
                            {
                                GlobalsVars.rtvUC = new RealTimeViewUserControl();
                            }
                            uc = GlobalsVars.rtvUC;
                        }
                        break;
                }
                // A cached control can have only one parent; GlobalStatus_operatorChange clears
                // the old grids before rebuilding, so re-adding it here does not fail.
                g.Children.Add(uc);
                item.Content = g;

                // The tab is added only if every step above succeeded.
                calmenexTabControl.Items.Add(item);
            }
            catch (Exception ex)
            {
                log.Error("动态添加功能菜单失败!", ex);
            }
        }

        // ********** 为了显示操作主业务时需要更新的项目而添加的部分 开始 *********** //
        // 添加一个不显示的TAB
        private void AddHideTabItem(int margin_left)
        {
            // Zero-size tab placed after all real tabs; calmenexTabControl_SelectionChanged sends
            // keyboard Tab navigation that lands on it back to the first tab.
            TabItem item = new TabItem();
            item.Name = "hidetab";
            // With zero height and width the tab takes up space in the tab order but not on
            // screen.
            item.Height = 0;
            item.Width = 0;
            Thickness t = new Thickness(margin_left, 0, 0, 0);
            item.Margin = t;

            calmenexTabControl.Items.Add(item);
        }

        // ********** 为了显示操作主业务时需要更新的项目而添加的部分 结束 *********** //

        // 根据点验钞机的类型变化进行画面调整
        private void ChangeTabItemView()
        {
            // Adjusts the tab with id 6 for the counter type, only for users with the maintenance
            // permission. The loops stop at count - 1 so they skip the hidden tab, which is always
            // last.
            log.Info("根据点验钞机的类型显示功能菜单开始");
            int tabitem_count = calmenexTabControl.Items.Count;

            // 如果没有维护权限，无论有没有点验钞机该画面都不显示，跳过所有处理
            if (!CheckUtils.HavePermission(CheckUtils.PermissionType.MACHINEMAINTAIN_HEADER))
            {
                return;
            }

            // 适用于A类机器
            if (EvroRel.Common.GlobalStatus.CounterType == "A")
            {
                // For type A without the upgrade permission, every tab with id 6 is simply made
                // visible.
                if (!CheckUtils.HavePermission(CheckUtils.PermissionType.SOFTWAREUPGRADE_HEADER))
                {
                    // Each loop step calls Dispatcher.Invoke, which waits for the action, so the
                    // captured i still holds the current index when the action runs.
                    for (int i = 0; (i < tabitem_count - 1); i++)
                    {
                        this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(
                            () =>
                            {
                                TabItem ti = (TabItem)calmenexTabControl.Items[i];
                                if (Int32.Parse(ti.Name.Substring(4)) == 6)
                                {
                                    ti.Visibility = Visibility.Visible;
                                }
                            }));
                    }
                }
                else
                {
                    // 软件升级的选项按钮正常显示
                    for (int i = 0; (i < tabitem_count - 1); i++)
                    {
                        this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(
                            () =>
                            {
                                TabItem ti = (TabItem)calmenexTabControl.Items[i];
                                // Acts only on a hidden tab with id 6: it swaps places and margins
                                // with the tab before it and becomes visible. For i = 5 the
                                // previous tab moves to 176 + 5 × 80 = 576 and this tab to 496, at
                                // index 4.
                                if (Int32.Parse(ti.Name.Substring(4)) == 6 && ti.Visibility == Visibility.Hidden)
                                {
                                    // Assumes the hidden id-6 tab is not the first tab, because it
                                    // reads the item at i - 1.
                                    TabItem licenseTi = (TabItem)calmenexTabControl.Items[i - 1];
                                    licenseTi.Margin = new Thickness(176 + i * 80, 0, 0, 0);
                                    ti.Visibility = Visibility.Visible;
                                    ti.Margin = new Thickness(176 + (i - 1) * 80, 0, 0, 0);
                                    calmenexTabControl.Items.Remove(ti);
                                    calmenexTabControl.Items.Insert(i - 1, ti);

                                }
                            }));
                    }
                }
            }
            // 适用于B型机器与ZRB型机器
            else
            {
                // 如果无维护保养权限，则软件升级的选项按钮隐藏
                if (!CheckUtils.HavePermission(CheckUtils.PermissionType.SOFTWAREUPGRADE_HEADER))
                {
                    // B and ZRB counters without the upgrade permission: the id-6 tab is hidden,
                    // and the selection moves to the first tab if it was on that tab.
                    for (int i = 0; (i < tabitem_count - 1); i++)
                    {
                        this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(
                            () =>
                            {
                                TabItem ti = (TabItem)calmenexTabControl.Items[i];
                                if (Int32.Parse(ti.Name.Substring(4)) == 6)
                                {
                                    // Selection is moved before hiding so that the user is not
                                    // left on an invisible page.
                                    if (ti.IsSelected)
                                    {
                                        ((TabItem)calmenexTabControl.Items[0]).IsSelected = true;
                                    }
                                    ti.Visibility = Visibility.Hidden;
                                }
                            }));
                    }
                }
                else
                {
                    // B and ZRB with the permission: a visible id-6 tab is hidden and swapped with
                    // the next tab. After the swap, the next loop step finds it hidden and skips
                    // it.
                    for (int i = 0; (i < tabitem_count - 1); i++)
                    {
                        this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(
                        () =>
                            {
                                TabItem ti = (TabItem)calmenexTabControl.Items[i];
                                // For i = 4 the next tab moves to 176 + 4 × 80 = 496, and the
                                // hidden tab is reinserted at index 5.
                                if (Int32.Parse(ti.Name.Substring(4)) == 6 && ti.Visibility == Visibility.Visible)
                                {
                                    if (ti.IsSelected)
                                    {
                                        ((TabItem)calmenexTabControl.Items[0]).IsSelected = true;
                                    }
                                    // Reads index i + 1, which stays within the count - 1 bound,
                                    // so it can be the last real tab but never the hidden one.
                                    TabItem licenseTi = (TabItem)calmenexTabControl.Items[i + 1];
                                    licenseTi.Margin = new Thickness(176 + i * 80, 0, 0, 0);
                                    ti.Visibility = Visibility.Hidden;
                                    calmenexTabControl.Items.Remove(ti);
                                    calmenexTabControl.Items.Insert(i + 1, ti);
                                }
                            }));
                    }
                }
            }
            log.Info("根据点验钞机的类型显示功能菜单结束");
        }

        //防止休眠90分钟
        public static void DisableSleep(System.Object source, ElapsedEventArgs e)
        {
            // Without ES_CONTINUOUS each call only resets the named idle timer once; the 30-second
            // KeepSleep timer repeats the reset so the display and system stay awake.
            SetThreadExecutionState(ES_DISPLAY_REQUIRED);
            SetThreadExecutionState(ES_SYSTEM_REQUIRED);
        }
        #endregion

        #region Events Functions
        //显示选中窗口
        private void calmenexTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged bubbles up from selectors inside tab content, such as lists or
            // combo boxes; those events are ignored here.
            if (e.OriginalSource != calmenexTabControl) return;
            TabItem item = calmenexTabControl.SelectedItem as TabItem;

            // ********** 为了显示操作主业务时需要更新的项目而添加的部分 开始 *********** //
            if (TabDown && item.Name == "hidetab")
            {
                calmenexTabControl.SelectedIndex = 0;
            }
            // Tab-key navigation onto the hidden tab is sent back to index 0; the flag is cleared
            // on every real tab change, so a mouse selection after an earlier Tab press is not
            // redirected.
            TabDown = false;
            // ********** 为了显示操作主业务时需要更新的项目而添加的部分 结束 *********** //

            if (calmenexTabControl.SelectedIndex == 0)
            {
                GlobalsVars.SetChangeTabIsEnable(false);
            }
            else
            {
                GlobalsVars.SetChangeTabIsEnable(true);
            }
        }

        //拖动
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Dragging is blocked while the USB prompt has disabled the window.
            if (MyMainWindow.IsEnabled)
            {
                DragMove();
                // After the drag ends, the new position is saved for dialogs that open at the main
                // window's top-left.
                MainWindow.dblTop = Top;
                MainWindow.dblLeft = Left;
            }
        }

        //关闭按钮
        private void closeButton_Click(object sender, RoutedEventArgs e)
        {
            // The title-bar close button only hides the window and the virtual panel; the process
            // keeps running in the tray.
            Hide(sender, e);
            SyncMainWinVPWin(2);
        }

        //最小化按钮
        private void mniButton_Click(object sender, RoutedEventArgs e)
        {
            // A USB prompt open at minimize time is closed and remembered, so Show can bring it
            // back.
            if (USBConnectionWindow.IsOpen)
            {
                boolUSBPopUpOpend = true;
                USBConnectionWindow.IsOpen = false;
            }

            // Minimizes the virtual panel together with the main window.
            SyncMainWinVPWin(0);

            this.WindowState = WindowState.Minimized;
        }

        /// <summary>
        /// Applies a window action to the first open VirtualPanelWindow, but only while it is
        /// visible: 0 minimizes it, 1 maximizes it, 2 hides it, and other values do nothing.
        /// </summary>
        private void SyncMainWinVPWin(int intFlag)
        {
            Window window = null;

            // Stops at the first match, so only one panel window is affected.
            foreach (Window w in Application.Current.Windows)
            {
                if (w.GetType() == typeof(com.calmenex.syririo.client.UI.VirtualPanel.VirtualPanelWindow))
                {
                    window = w;
                    break;
                }
            }

            // A hidden or missing panel is left unchanged.
            if (window != null && window.Visibility == Visibility.Visible)
            {
                if (intFlag == 0)
                {
                    window.WindowState = WindowState.Minimized;
                }
                else if (intFlag == 1)
                {
                    window.WindowState = WindowState.Maximized;
                }
                else if (intFlag == 2)
                {
                    window.Visibility = Visibility.Hidden;
                }
            }
        }

        //菜单
        private void menuButton_Click(object sender, RoutedEventArgs e)
        {
            // Opens the popup menu defined in XAML.
            Menu.IsOpen = true;
        }

        //设置界面
        private void settingButton_Click(object sender, RoutedEventArgs e)
        {
            // Opens the settings dialog modally at the saved window position.
            com.calmenex.syririo.client.UI.Menu.SettingWindow aw = new UI.Menu.SettingWindow(dblTop, dblLeft);
            aw.ShowDialog();
        }

        //关于壹分耐
        private void aboutButton_Click(object sender, RoutedEventArgs e)
        {
            // Opens the about dialog modally at the saved window position.
            com.calmenex.syririo.client.UI.Menu.AboutMeWindow aw = new UI.Menu.AboutMeWindow(MainWindow.dblTop, MainWindow.dblLeft);
            aw.ShowDialog();
        }

        //注销
        private void logoffButton_Click(object sender, RoutedEventArgs e)
        {
            // 关闭软件时存储现钞信息
            GlobalValuesManager.insertMoneyInfoToDB();

            //保存当天壹分耐录入总金额
            GlobalValuesManager.saveTodayTotal(GlobalsVars.ClientOpendDate);

            // Logoff repeats the exit sequence of the tray Exit item without the update
            // confirmation, then starts a new process of the executable with the "restart"
            // argument.
            if (statusBarUC.listerMsgThread != null && statusBarUC.listerMsgThread.IsAlive)
            {
                statusBarUC.listerMsgThread.Abort();
            }

            // Sets isNotifyIconClose so the Close() below is not turned into a hide by
            // Window_Closing.
            CloseNotifyIcon();

            // 关闭现钞维护画面
            foreach (Window window in Application.Current.Windows)
            {
                if (window != this)
                {
                    window.Close();
                }
            }
            // Window.Close(), not the private overload, because no arguments are passed.
            Close();

            // Shutdown only begins ending the application, so the restart call below still runs.
            System.Windows.Application.Current.Shutdown();
            //带参数的重启方式
            string fileName = Consts.currentDir + @"syririo.exe";
            // The new instance is started from the application's own directory.
            Process.Start(fileName, "restart");
        }

        //帮助菜单
        private void helpButton_Click(object sender, RoutedEventArgs e)
        {
            // Opens one of two fixed help pages, chosen by the vendor check, with the default
            // handler; failures are logged only.
            try
            {
                Process p = new System.Diagnostics.Process();
                // The vendor check picks between the main and the alternative help page.
                if (CheckUtils.isCalmeNexVender())
                {
                    p.StartInfo.FileName = @"http://help.example/jwsafehelp.html";
                }
                else
                {
                    p.StartInfo.FileName = @"http://help.example/jwsafeoemhelp.html";
                }
                p.Start();
            }
            catch (Exception ex)
            {
                log.Error("打开帮助文档失败！", ex);
            }
        }

        //置顶
        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern bool SetWindowPos(IntPtr hWnd, IntPtr hPos, int x, int y, int cx, int cy, uint nflags);

        /// <summary>
        /// Used to locate the notification window and message boxes by their title text.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        static extern IntPtr FindWindow(string lpClassName, string lpWindowName);
        /// <summary>
        /// Posts asynchronously, so closeMessageBox does not wait for the boxes to close.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "PostMessage", CharSet = CharSet.Auto)]
        public static extern int PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Hooks the window procedure once the HWND exists, so WM_COPYDATA can be handled.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            (PresentationSource.FromVisual(this) as HwndSource).AddHook(new HwndSourceHook(WndProc));
            // On auto-run the window starts hidden in the tray, and a USB prompt is marked as
            // deferred so it appears on the first restore.
            if (GlobalsVars.isAutoRun)
            {
                closeButton_Click(null, null);
                boolUSBPopUpOpend = true;
                USBConnectionWindow.IsOpen = false;
            }
        }

        /// <summary>
        /// Any WM_COPYDATA message brings the window back; the received structure is read but not
        /// used to decide anything.
        /// </summary>
        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // handled is left false, so WPF also processes every message.
            if (msg == App.WM_COPYDATA)
            {
                App.CopyDataStruct cds = (App.CopyDataStruct)System.Runtime.InteropServices.Marshal.PtrToStructure(lParam, typeof(App.CopyDataStruct));
                Show(null, null);
            }
            return hwnd;
        }

        //KeyDown的处理
        private void Window_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Each key only sets its flag; the combination checks below rely on the modifier flags
            // set by earlier key presses.
            if (e.Key == Key.Tab)
            {
                TabDown = true;
            }
            else if (e.Key == Key.LeftAlt || e.Key == Key.RightAlt)
            {
                AltDown = true;
            }
            else if (e.Key == Key.F4 && AltDown)
            {
                // Alt+F4 hides like the close button, and Handled stops WPF from closing the
                // window.
                Hide(sender, e);
                e.Handled = true;
                SyncMainWinVPWin(2);
            }
            else if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
            {
                CtlDown = true;
            }
            else if (e.Key == Key.W)
            {
                // W is tracked so that Ctrl held with W down followed by R can open the waveform
                // password window.
                WDown = true;
            }
            else if (e.Key == Key.R && CtlDown && WDown)
            {
                //打开波形窗口
                try
                {
                    // Opens the waveform password window only while the Maintenance tab is
                    // selected; any error in the lookup is ignored.
                    for (int i = 0; i < calmenexTabControl.Items.Count; i++)
                    {
                        TabItem tab = calmenexTabControl.Items[i] as TabItem;

                        if (tab.IsSelected && Int32.Parse(tab.Name.Substring(4)) == (int)MenuID.Maintenance)
                        {
                            passwordTowaveformWindow wfw = new passwordTowaveformWindow(Top, Left);
                            wfw.Show();

                            break;
                        }
                    }
                }
                catch
                {
                    
                }
            }
        }

        //KeyUp的处理
        private void Window_PreviewKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Clears each flag on release so the combinations need the keys to be held; Tab has no
            // key-up reset here because the selection handler clears it.
            if (e.Key == Key.LeftAlt || e.Key == Key.RightAlt)
            {
                AltDown = false;
            }
            else if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
            {
                CtlDown = false;
            }
            else if (e.Key == Key.W)
            {
                WDown = false;
            }
        }

        //Winsow_Closing的处理
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Any close before CloseNotifyIcon, including from the taskbar, is cancelled and
            // turned into a hide of this window and the virtual panel.
            if (!isNotifyIconClose)
            {
                Hide(sender, e);
                SyncMainWinVPWin(2);
                e.Cancel = true;
            }
        }

        //鼠标进入天气信息
        private void WeatherStackPanel_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Re-entering the panel cancels a pending close.
            if (!ReferenceEquals(weatherCloseTimer, null))
            {
                weatherCloseTimer.Stop();
            }
            // Starts an 800 ms open delay only if no weather window exists or the current one is
            // inactive, and weather data is available.
            if (ReferenceEquals(wi, null) || !wi.IsActive)
            {
                if (WeatherQuery.dateWeather.hasData)
                {
                    // A new timer is created on each enter; only the latest one is kept in the
                    // field.
                    weatherInfoTimer = new Timer();
                    weatherInfoTimer.Interval = 800;
                    weatherInfoTimer.Elapsed += new ElapsedEventHandler(weatherInfoTimer_Elapsed);
                    weatherInfoTimer.Start();
                }
            }
        }

        //鼠标离开天气信息
        private void WeatherStackPanel_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Leaving before the 800 ms pass cancels the pending open.
            if (!ReferenceEquals(weatherInfoTimer, null))
            {
                weatherInfoTimer.Stop();
            }
            // Close polling starts only if a weather window has been opened.
            if (!ReferenceEquals(wi, null))
            {
                weatherCloseTimer = new Timer();
                weatherCloseTimer.Interval = 800;
                weatherCloseTimer.AutoReset = true;
                weatherCloseTimer.Elapsed += new ElapsedEventHandler(weatherCloseTimer_Elapsed);
                weatherCloseTimer.Start();
            }
        }

        //关闭天气信息窗口
        void weatherCloseTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Runs every 800 ms until the window reports canClose; then the timer stops and the
            // window closes and is cleared on the UI thread.
            if (wi.canClose)
            {
                weatherCloseTimer.Stop();
                // wi is set to null on the UI thread, so the next enter opens a fresh window.
                this.Dispatcher.BeginInvoke(new Action(
                    () =>
                    {
                        wi.Close();
                        wi = null;
                    })
                , null);
            }
        }

        //打开天气信息窗口
        void weatherInfoTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Stops first because System.Timers.Timer repeats by default and should open the
            // window only once.
            weatherInfoTimer.Stop();
            if (WeatherQuery.dateWeather.hasData)
            {
                // Window creation must happen on the UI thread; any older weather window is closed
                // before the new one opens at the main window's position.
                this.Dispatcher.BeginInvoke(new Action(()=>{
                if (!ReferenceEquals(wi, null))
                {
                    wi.Close();
                }
                wi = new com.calmenex.syririo.client.UI.Weather.WeatherInfoWindow(Top, Left);
                wi.Show();}), null);
            }
        }

        // 关闭 USB 连接的引导界面
        private void USBConnectionClose_Click(object sender, RoutedEventArgs e)
        {
            // The prompt's close button also clears any deferred prompt and re-enables the window.
            boolUSBPopUpOpend = false;
            USBConnectionWindow.IsOpen = false;
            MyMainWindow.IsEnabled = true;
        }

        /// <summary>
        /// Handles an operator switch: it loads the new login info, then on the UI thread closes
        /// dialogs and other windows, clears status and update marks, rebuilds the tabs for the new
        /// permissions and resets the header and real-time view.
        /// </summary>
        private void GlobalStatus_operatorChange(string operatorId)
        {
            // Login info is loaded on the calling thread before the UI work is queued, so the
            // rebuilt tabs see the new permissions.
            GlobalValuesManager.setLoginInfoToGlobal(operatorId.ToLower());
            // BeginInvoke returns at once; the rebuild runs later on the UI thread.
            this.Dispatcher.BeginInvoke(
                new Action(() =>
                {
                    try
                    {
                        // 关闭无主窗口之外的消息框
                        closeMessageBox();

                        // 关闭所有窗口
                        foreach (Window window in Application.Current.Windows)
                        {
                            if (window != this)
                            {
                                window.Close();
                            }
                        }

                        // 移除 “现钞不合规预警”图标
                        GlobalsVars.RemoveStatusMessage(Enums.MenuID.FakeNoteUpdate, "C0008");

                        // ********** 为了显示操作主业务时需要更新的项目而添加的部分 开始 *********** //
                        GlobalsVars.RemoveStatusMessage(Enums.MenuID.SoftwareUpgrade, "C0002");
                        GlobalsVars.RemoveStatusMessage(Enums.MenuID.SoftwareUpgrade, "C0003");
                        GlobalsVars.RemoveStatusMessage(Enums.MenuID.SoftwareUpgrade, "C0004");
                        GlobalsVars.RemoveStatusMessage(Enums.MenuID.SoftwareUpgrade, "C0005");
                        GlobalsVars.RemoveStatusMessage(Enums.MenuID.SpecificFunction, "C0009");
                        GlobalValuesManager.removeUpdateMarkAll();
                        // ********** 为了显示操作主业务时需要更新的项目而添加的部分 结束 *********** //


                        // 移除各 tab 中的所有元素
                        foreach (TabItem ti in calmenexTabControl.Items)
                        {
                            // Detaches the cached user controls from their old grids so
                            // AddTabItemCommon can place them in new ones; the hidden tab has no
                            // content and is skipped.
                            if (ti.Content != null)
                            {
                                ((Grid)ti.Content).Children.Clear();
                            }
                        }

                        // 移除各 tab
                        calmenexTabControl.Items.Clear();

                        // 根据改变后的权限，设置各tab
                        AddTabItemFromPermissionSet();

                        // ********** 为了显示操作主业务时需要更新的项目而添加的部分 开始 *********** //

                        GlobalValuesManager.setSoftwareUpgradeToGlobal();
                        // Marks are re-added only after the tabs exist, because addUpdateMark
                        // positions each badge from its tab's margin.
                        GlobalValuesManager.viewUpdateMark();
                        GlobalValuesManager.addUpdateMarkAll();

                        // ********** 为了显示操作主业务时需要更新的项目而添加的部分 结束 *********** //

                        // ********** 为了显示操作主业务时需要更新的项目而添加的部分 开始 *********** //
                        // 修改画面上的昵称
                        lblNickname.Content = GlobalsVars.LoginInfo.Nickname;

                        // 修改画面上的现金记录
                        if (GlobalsVars.rtvUC != null)
                        {
                            // The cached real-time view is cleared of the previous teller's cash
                            // records.
                            RealTimeViewUserControl rtvUC = GlobalsVars.rtvUC;
                            rtvUC.clearAllInfoByTellerChg();
                        }
                        // ********** 为了显示操作主业务时需要更新的项目而添加的部分 结束 *********** //
                    }
                    catch (Exception ex)
                    {
                        log.Error("切换柜员失败！", ex);
                    }

                }), null);
        }

        // 关闭消息框
        private void closeMessageBox()
        {
            // Closes at most one open window for each of the error, warning and information titles
            // by posting WM_CLOSE to it.
            IntPtr errorMssageHwnd = FindWindow(null, ConvertUtils.GetResource("TITLE_ERROR"));
            if (errorMssageHwnd != IntPtr.Zero)
            {
                PostMessage(errorMssageHwnd, WM_CLOSE,
                    IntPtr.Zero, IntPtr.Zero);
            }

            IntPtr warnMssageHwnd = FindWindow(null, ConvertUtils.GetResource("TITLE_WARING"));
            if (warnMssageHwnd != IntPtr.Zero)
            {
                PostMessage(warnMssageHwnd, WM_CLOSE,
                    IntPtr.Zero, IntPtr.Zero);
            }

            IntPtr infoMessageHwnd = FindWindow(null, ConvertUtils.GetResource("TITLE_INFORMATION"));
            if (infoMessageHwnd != IntPtr.Zero)
            {
                PostMessage(infoMessageHwnd, WM_CLOSE,
                    IntPtr.Zero, IntPtr.Zero);
            }
        }
        #endregion

        /// <summary>
        /// Sends a feedback command result to the web service and shows the result in a message
        /// box; on an exception the box also shows the error text.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            WebServiceUtils wsUtils = new WebServiceUtils();
            ResultType returnRt = ResultType.failure;

            try
            {
                // returnRt starts as failure, so the catch shows "failure" if the call throws
                // before returning.
                returnRt = wsUtils.feedBackCommandResult(0, null, null, null);
                MessageBox.Show(returnRt.ToString());
            }
            catch (Exception ex)
            {
                MessageBox.Show(returnRt.ToString() + "..." + ex.Message);
            }
        }

        /// <summary>
        /// Opens the hyperlink's target, set in InitMainWindow, with the default handler.
        /// </summary>
        private void HelpLink_Click(object sender, RoutedEventArgs e)
        {
            Hyperlink hl = (Hyperlink)sender;
            Process.Start(hl.NavigateUri.ToString());
        }

        /// <summary>
        /// Event data for OnUsbDeviceChanged: a read-only flag that is true for connect and false
        /// for disconnect.
        /// </summary>
        public class UsbDeviceConnectEventArgs : EventArgs
        {
            private bool isConnect;

            public bool IsConnect
            {
                get
                {
                    return isConnect;
                }
            }

            /// <summary>
            /// The flag is fixed at construction.
            /// </summary>
            public UsbDeviceConnectEventArgs(bool isConnect)
            {
                this.isConnect = isConnect;
            }
        }
    }
}
