/*
 * Mirrors a bill counter's front panel in a WPF window and sends on-screen key presses back to the
 * device. A background thread waits on MainWindow.USBConnect and then, on the UI thread, either
 * shows the disconnected overlay or rebuilds the N21virtualBoardTransfer whose msgHandle event
 * feeds handle. handle turns each command into a two-digit hex code and passes the payload to one
 * view method, which reads fixed byte offsets and chooses which grid is visible. Count state, the
 * per-note MoneyInfo list and the face-value tallies carry over between messages, so the menu
 * screens show what earlier count messages built up.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;

using com.calmenex.syririo.client.Common;
using com.calmenex.syririo.client.Common.DataBean;
using com.calmenex.syririo.client.UI.RealTimeView;

using log4net;
using EvroRel.Common;
using EvroRel.UsbTransfer;
using System.Timers;
using EvroRel;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Media;

namespace com.calmenex.syririo.client.UI.VirtualPanel
{
    /// <summary>
    /// 实体面板画面
    /// </summary>
    public partial class VirtualPanelWindow : Window
    {
        /// <summary>
        /// Shared logger for this window; Create and handle use it to record exceptions instead of
        /// letting them escape the USB thread or the dispatcher callback.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger("syririoLogger");

        // 定义UsbTransfer类对象
        private N21virtualBoardTransfer transfer = null;
        //定义串口主类
        private wrBillCounter bc;

        // 数值 Image数组
        private Image[] img = new Image[8];

        // 换肤 Image
        private Image[] imgSkin = new Image[12];

        // 换肤 设置时间
        private Label[] lblTimeSet = new Label[6];

        // 张数 显示
        private Label[] lblCurrNum = new Label[8];

        // 币券 显示
        private Label[] lblCurrNo = new Label[8];

        // 结果 显示
        private Label[] lblWaringName = new Label[8];

        // 柜员 标题
        private TextBlock[] tbTellerIndex = new TextBlock[8];

        // 柜员 显示
        private TextBlock[] tbTellerContent = new TextBlock[8];

        // 图片路径 VirtualPanel
        private string strImg = @"/syririo;component/Resources/Images/VirtualPanel/";

        // 定时添加张数
        private System.Timers.Timer aTimer = new System.Timers.Timer();

        // 前一次指令
        private string strCmdBefore = "";


        // 当前状态=0主页面状态
        //         =1币种管理状态
        //         =2币券查询管理状态
        private int nowStatus = 0;

        // 换肤 设置时间 设置标志=0-5
        //                      0设置年
        //                      1设置月
        //                      2设置日
        //                      3设置时
        //                      4设置分
        //                      5设置秒
        private int timeSetFlg = 0;

        // 反馈界面号 币券管理
        // 0   对应币券管理 第1~8个币类币种号反馈
        // 1   对应币券管理 第9~16个币类币种号反馈          
        // 2   对应币券管理 第17~24个币类币种号反馈
        private int intPageNum = 1;

        // 反馈结果信息集合
        private static List<MoneyInfo> lstMoneyInfo = new List<MoneyInfo>();

        // 反馈币种号码信息
        private class MoneyInfo
        {
            /// <summary>
            /// Note position within the current batch, held as text; CurrentInfoView and
            /// CurrencyNoView compare it with intCount.ToString() or number.ToString() to decide
            /// whether a report belongs to the note already at the end of lstMoneyInfo.
            /// </summary>
            public string Number
            {
                get;
                set;
            }

            /// <summary>
            /// Printable serial text taken from command 12, with NUL padding removed;
            /// CurrencyNoViewChange shows it after two leading spaces.
            /// </summary>
            public string CurrencyNo
            {
                get;
                set;
            }

            /// <summary>
            /// Either the "√" mark for an accepted note or the localized warning text;
            /// CurrencyNoViewChange compares it with "√" to choose green 17pt or white 14pt text.
            /// </summary>
            public string WaringName
            {
                get;
                set;
            }
        }

        // 计算指定面额数量
        // key=面额，value=数量
        private Hashtable htFaceValue = new Hashtable();


        // 当前模式
        private int intMode = 0;

        // 上次下机张数
        private int intBeforeType = 0;
        /// <summary>
        /// Count read from bytes 8–9 of command 11; mode 0 and the fixed-value modes show it in
        /// place of the face value when intBeforeType is 1, unless intInitType is 1, which
        /// MainPanelView shows as "0".
        /// </summary>
        private int intBeforeCount = 0;

        // 本包面值
        private int intFaceValue = 0;

        // 总金额                
        private int intTotal = 0;

        // 查询界面中显示的总金额
        private int intTotalView = 0;

        // 当前张数
        private int intCount = 0;

        // 当前告警数量
        private int intWaringCount = 0;

        // 临界度显示
        private int intLinMingDu = 0;

        // 半假币5实际数
        private int intEdithon99 = 0;

        // 半假币0.5总数
        private int intEdithon05 = 0;

        // 超流通5总数
        private int intSet5 = 0;

        // 超流通4总数
        private int intSet4 = 0;

        // 前一张张数
        private int intCountBefore = 0;

        // 前一张结果
        private string strResult = "";

        // 结果显示图片信息
        // intWaringChange：
        //          0#错误，1#故障，2#临界，3#警告，4#正确
        // intWaringChangeSub：
        //          0#第一种图片， 1#第二种图片
        private int intWaringChange = 0;
        /// <summary>
        /// Selects between the two images of one warning level; WaringPICChange flips it between 0
        /// and 1 each time command 18 arrives, and CurrentInfoView resets it to 0 on a new warning.
        /// </summary>
        private int intWaringChangeSub = 0;

        // 前组结果是否缺陷
        private bool booWaringBefore = false;
        // 前组张数
        private int intEdithonBefore = 0;
        // 前组张数结果
        private int intResultBefore = 0;

        // 初始化状态
        private int intInitType = 0;

        // 换肤图片
        private int intSkinChange = 0;

        // 参数设置锁定标志
        private int intLock = 0;

        // 模式切换点击次数
        private int intModeClickCount = 0;

        // 初始化函数
        public VirtualPanelWindow()
        {
            // Builds the XAML element tree; every named control used below and in init must exist
            // before it is touched.
            InitializeComponent();

            // When the vendor check returns false, all eleven branding images are collapsed before
            // anything else is shown.
            if (false == CheckUtils.isCalmeNexVender())
            {
                imgMainCalmenex1.Visibility = Visibility.Collapsed;
                imgMainCalmenex2.Visibility = Visibility.Collapsed;
                imgMainCalmenex3.Visibility = Visibility.Collapsed;
                imgMainCalmenex4.Visibility = Visibility.Collapsed;
                imgMainCalmenex5.Visibility = Visibility.Collapsed;
                imgMainCalmenex6.Visibility = Visibility.Collapsed;
                imgMainCalmenex7.Visibility = Visibility.Collapsed;
                imgMainCalmenex8.Visibility = Visibility.Collapsed;
                imgMainCalmenex9.Visibility = Visibility.Collapsed;
                imgMainCalmenex10.Visibility = Visibility.Collapsed;
                imgMainCalmenex11.Visibility = Visibility.Collapsed;
            }

            // The control arrays must be filled before the USB thread starts, because any message
            // handler may index img, lblTimeSet or the row label arrays.
            init();

            // The USB watcher runs its own endless loop, so it gets its own thread instead of
            // blocking the constructor.
            Thread thr = null;

            ThreadStart thrstart = new ThreadStart(() =>
                {
                    this.USBConnect();
                });
            thr = new Thread(thrstart);
            // As a background thread it does not keep the process alive after the last foreground
            // thread ends.
            thr.IsBackground = true;
            thr.Start();
        }

        // 设置画面位置
        public void SetWindowPosition(double top, double left)
        {

            // Places the window relative to a given origin, shifting it down by the gap between
            // 672 and its own height, minus 19. Example: top 100 and Height 500 give 100 + 172 −
            // 19 = 253.
            this.Top = top + (672 - this.Height) - 19;
            // The left edge is offset 2 units to the right of the given origin.
            this.Left = left + 2;


        }

        // 初始化窗口控件
        private void init()
        {
            // 菜单模式切换功能
            img[0] = imgVersion;            // 版本信息
            // Array index equals the menu index sent in byte 0 of command 30, and matches the
            // entries of Consts.VIRTUALPANEL_MENU used to build the image file names.
            img[1] = imgSetting;            // 参数设置
            img[2] = imgSearch;             // 数据查询
            img[3] = imgCurrencyNo;         // 币券管理
            img[4] = imgSupport;            // OEM信息
            img[5] = imgManual;             // 使用手册
            img[6] = imgUpgrade;            // 软件升级
            img[7] = imgTimeSetting;        // 切换设置

            // 时间设置标题
            lblTimeSet[0] = lblYear;
            // Index order here is the field order that timeSetFlg selects: 0 year, 1 month, 2 day,
            // 3 hour, 4 minute, 5 second.
            lblTimeSet[1] = lblMonth;
            lblTimeSet[2] = lblDay;
            lblTimeSet[3] = lblHour;
            lblTimeSet[4] = lblMinute;
            lblTimeSet[5] = lblSecond;

            // 币券管理标题
            lblCurrNum[0] = lblCurrNoNumber1;
            // Row j of the currency list page uses lblCurrNum[j], lblCurrNo[j] and
            // lblWaringName[j] together, so all three arrays must keep the same order.
            lblCurrNum[1] = lblCurrNoNumber2;
            lblCurrNum[2] = lblCurrNoNumber3;
            lblCurrNum[3] = lblCurrNoNumber4;
            lblCurrNum[4] = lblCurrNoNumber5;
            lblCurrNum[5] = lblCurrNoNumber6;
            lblCurrNum[6] = lblCurrNoNumber7;
            lblCurrNum[7] = lblCurrNoNumber8;

            // 币券管理币种号码信息
            lblCurrNo[0] = lblCurrNo1;
            lblCurrNo[1] = lblCurrNo2;
            lblCurrNo[2] = lblCurrNo3;
            lblCurrNo[3] = lblCurrNo4;
            lblCurrNo[4] = lblCurrNo5;
            lblCurrNo[5] = lblCurrNo6;
            lblCurrNo[6] = lblCurrNo7;
            lblCurrNo[7] = lblCurrNo8;

            // 币券管理币种结果信息
            lblWaringName[0] = lblWaringName1;
            lblWaringName[1] = lblWaringName2;
            lblWaringName[2] = lblWaringName3;
            lblWaringName[3] = lblWaringName4;
            lblWaringName[4] = lblWaringName5;
            lblWaringName[5] = lblWaringName6;
            lblWaringName[6] = lblWaringName7;
            lblWaringName[7] = lblWaringName8;

            // 换肤按键图片
            imgSkin[0] = imgLang;       // 语言
            // Index k here is also the numeric suffix in the themed image names loaded by
            // SkinChange_Click, so reordering these breaks the theme images.
            imgSkin[1] = imgBisuness;   // 模式
            imgSkin[2] = imgUp;         // 上
            imgSkin[3] = imgBankTeller; // 柜员
            imgSkin[4] = imgCurr;       // 币种
            imgSkin[5] = imgLeft;       // 左
            imgSkin[6] = imgDown;       // 下
            imgSkin[7] = imgRight;      // 右
            imgSkin[8] = imgAddSen;     // 清分
            imgSkin[9] = imgMd;         // 模式
            imgSkin[10] = imgBack;      // 返回
            imgSkin[11] = imgMenu;      // 菜单

            // Each localized label text is formatted with "<" as argument 0 and ">" as argument 1.
            lblUpgrade.Content = string.Format(ConvertUtils.GetResource("VIRTUALPANEL_UPGRADE_INFO"), "<", ">");
            lblManual.Content = string.Format(ConvertUtils.GetResource("VIRTUALPANEL_MANUAL"), "<", ">");
            lblCurrSearch.Content = string.Format(ConvertUtils.GetResource("VIRTUALPANEL_CURR_SEARCH"), "<", ">");
            lblParaSet.Content = string.Format(ConvertUtils.GetResource("VIRTUALPANEL_PARAMSET_INFO"), "<", ">");
            lblTimeSetting.Content = string.Format(ConvertUtils.GetResource("VIRTUALPANEL_SWITCHSET_INFO"), "<", ">");

            // 柜员页面信息
            tbTellerIndex[0] = tellerIndex1;
            tbTellerIndex[1] = tellerIndex2;
            tbTellerIndex[2] = tellerIndex3;
            tbTellerIndex[3] = tellerIndex4;
            tbTellerIndex[4] = tellerIndex5;
            tbTellerIndex[5] = tellerIndex6;
            tbTellerIndex[6] = tellerIndex7;
            tbTellerIndex[7] = tellerIndex8;

            // Filled alongside tbTellerIndex so that entry i of each array holds the title and
            // content of the same row.
            tbTellerContent[0] = tellerContent1;
            tbTellerContent[1] = tellerContent2;
            tbTellerContent[2] = tellerContent3;
            tbTellerContent[3] = tellerContent4;
            tbTellerContent[4] = tellerContent5;
            tbTellerContent[5] = tellerContent6;
            tbTellerContent[6] = tellerContent7;
            tbTellerContent[7] = tellerContent8;
        }

        // USB通信
        private void Create()
        {
            // Any exception from fetching the bill counter or wiring the transfer is logged and
            // swallowed, so the watcher thread keeps running.
            try
            {
                // When this returns null, no transfer is created and no command handler is
                // attached by this call.
                bc = UsbServer.getBillCounter();
                if (bc != null)
                {
                    // The transfer wraps the current bill counter; its messages reach this window
                    // only through the handler attached next.
                    transfer = new N21virtualBoardTransfer(bc);

                    if (transfer != null)
                    {
                        // handle is raised with a command number and its payload bytes, on
                        // whatever thread the transfer uses, which is why handle re-enters the
                        // dispatcher.
                        transfer.msgHandle += new N21virtualBoardTransfer.msg(this.handle);
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged message reads as a failure to monitor the virtual panel's messages.
                log.Error("监控虚拟面板消息失败", ex);
            }
        }

        // 定义一个线程，时时USB连接状态
        private void USBConnect()
        {
            // Holds the last delegate posted to the dispatcher; each loop pass builds a new one.
            Action act = null;
            // Loops for the life of the process; each pass reacts to one signal of the shared
            // connection handle.
            while (true)
            {
                // Blocks until MainWindow.USBConnect is signalled, so the UI is only touched when
                // the connection state is reported to have changed.
                MainWindow.USBConnect.WaitOne();
                // Invoke is synchronous: the thread waits here until the UI thread has applied the
                // new connection state.
                this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, act = new Action(() =>
                {
                    // USB断开状态
                    if (false == GlobalStatus.Devicestatus)
                    {
                        // While disconnected, the overlay grid covers the panel and the transfer
                        // is left untouched.
                        this.gridUSBConnect.Visibility = Visibility.Visible;
                        this.imgUSBConnect.Source = new BitmapImage(new Uri(strImg + "ico_usb_disconnected.png", UriKind.RelativeOrAbsolute));

                        return;
                    }

                    // On a connected signal the old transfer is disposed before Create builds a
                    // new one, so only the transfer built in this pass is set up to feed handle
                    // afterwards.
                    if (null != transfer)
                    {
                        transfer.Dispose();
                    }

                    // Re-reads the bill counter from UsbServer and attaches handle again.
                    Create();

                    // The overlay is hidden after Create, including when Create logged an error.
                    this.gridUSBConnect.Visibility = Visibility.Collapsed;
                    this.imgUSBConnect.Source = new BitmapImage(new Uri(strImg + "ico_usb_connected.png", UriKind.RelativeOrAbsolute));
                }));
            }
        }

        // 串口消息处理
        private void handle(int cmd, byte[] data)
        {
            // All parsing and UI updates run on the UI thread through a synchronous Invoke, so the
            // transfer's caller waits until the message is handled.
            this.Dispatcher.Invoke(new Action(() =>
                {
                    try
                    {
                        // 显示日期信息
                        lblDate.Content = DateTime.Now.ToString("MM-dd");
                        // Every incoming message refreshes the on-screen date and time from the
                        // host clock, not from the device.
                        lblTime.Content = DateTime.Now.ToString("HH:mm");

                        // 设置窗口参数隐藏
                        gridLockPara.Visibility = Visibility.Collapsed;
                        // Any lock notice is dismissed by the next device message of any kind.
                        gridLockUpgrade.Visibility = Visibility.Collapsed;

                        // Unlocking needs four Mode clicks with no device message in between,
                        // because each message starts the count again.
                        intModeClickCount = 0;

                        // Two-digit uppercase hex code of the command; example: 8 becomes "08",
                        // 176 becomes "B0".
                        string strCmd = cmd.ToString("X2");

                        // 非报警图片变化指令时隐藏报警对话框
                        if (strCmd != "18")
                        {
                            // Only command 18 keeps the warning dialog; every other command hides
                            // it before dispatching.
                            this.gridWaringDialog.Visibility = Visibility.Collapsed;
                        }

                        // 指令数据解析
                        if (strCmd == "08")
                        {
                            // 识读界面
                            MainPanelView(data);
                        }
                        else if (strCmd == "10")
                        {
                            // 启动半自动设备机种选择界面
                            intInitType = 0;
                        }
                        else if (strCmd == "11")
                        {
                            // 识读后张数信息
                            CurrentInfoView(data);
                        }
                        else if (strCmd == "12")
                        {
                            // 币种号码信息
                            CurrencyNoView(data);
                        }
                        else if (strCmd == "13")
                        {
                            // 故障信息
                            this.gridWaringDialog.Visibility = Visibility.Collapsed;
                        }
                        else if (strCmd == "14")
                        {
                            // 回吐信息
                            this.gridWaringDialog.Visibility = Visibility.Collapsed;
                        }
                        else if (strCmd == "15")
                        {
                            // 查询界面面值张数
                            FaceValueView(data);
                        }
                        else if (strCmd == "18")
                        {
                            // 报警界面图片变化
                            WaringPICChange();
                        }
                        else if (strCmd == "30")
                        {
                            // 菜单切换选择界面
                            MenuPanelView(data);
                        }
                        else if (strCmd == "31")
                        {
                            // 菜单子界面
                            SubMenuView(data);
                        }
                        else if (strCmd == "32")
                        {
                            // 界面翻页
                            PageChange(data);
                        }
                        else if (strCmd == "33")
                        {
                            // 参数设置界面
                            ParaSetting(data);
                        }
                        else if (strCmd == "34")
                        {
                            // 软件升级界面
                            SoftwareUpgrade(data);
                        }
                        else if (strCmd == "38")
                        {
                            // 切换设置界面
                            TimeSetting(data);
                        }
                        else if (strCmd == "B0")
                        {
                            // SD卡信息指令
                            if (int.Parse(data[0].ToString()) == 0)
                            {
                                // Byte 0 of command B0 is zero when there is no SD card; any other
                                // value shows the card icon.
                                this.imgSD.Source = new BitmapImage(new Uri(strImg + "ico_nosd.png", UriKind.RelativeOrAbsolute));
                            }
                            else
                            {
                                this.imgSD.Source = new BitmapImage(new Uri(strImg + "ico_sd.png", UriKind.RelativeOrAbsolute));
                            }
                        }
                        // Only set after a handler returns normally; if a handler throws, the
                        // catch below skips this and the previous code stays in place for the
                        // Mode, OK, Left and Right lock checks.
                        strCmdBefore = strCmd;
                    }
                    catch (Exception ex)
                    {
                        // Exceptions from any handler, such as an index past a short payload or
                        // int.Parse on label text, end up here and stop the rest of this message.
                        log.Error("虚拟面板处理失败！", ex);
                    }



                }), null);
        }

        // 初始化Main页面
        private void MainPanelInit()
        {
            // Resets the main counting screen to zero; MenuPanelView calls it each time the menu
            // screen is shown.
            lblWaringTitle.Visibility = Visibility.Collapsed;
            lblWaringCount.Visibility = Visibility.Collapsed;
            lblWaringCount.Content = "0";
            lblCurrentCount.Content = "0";
            lblNowMoney.Content = "";
            lblNowMoneyAdd.Content = "";
            lblTotal.Content = "0";
            lblCurrencyNo.Content = "";
            // Clears the running total so mode 1 shows 0 until the next command 11 supplies a new
            // one.
            intTotal = 0;

            // 交易类型
            lblBeforeValue.Content = "0";
            lblTotalOtherValue.Content = "0";

            // Clears the stored previous count, so the mixed-count display restarts from zero.
            intBeforeCount = 0;

            // Marks the screen as freshly reset; MainPanelView then shows "0" for the previous
            // count until command 10 sets this back to 0.
            intInitType = 1;
        }

        // 主页面指令状态解析
        private void MainPanelView(byte[] data)
        {
            // Command 08 payload: mode, level, a 16-bit count, status bits, transaction type and
            // currency, in bytes 0 to 6.
            int iStatus = 0;
            // Two-byte buffer reused to read the 16-bit value in bytes 2–3.
            byte[] ibyte = new byte[2];

            // Payloads shorter than eight bytes are ignored and the current screen stays as it is.
            if (data.Length >= 8)
            {
                // 清除菜单显示
                this.gridParaSetting.Visibility = Visibility.Collapsed;
                this.gridSearch.Visibility = Visibility.Collapsed;
                this.gridVersion.Visibility = Visibility.Collapsed;
                this.gridSupport.Visibility = Visibility.Collapsed;
                this.gridManual.Visibility = Visibility.Collapsed;
                this.gridCurrencyNo.Visibility = Visibility.Collapsed;
                this.gridMenuPanel.Visibility = Visibility.Collapsed;
                this.gridTimeSetting.Visibility = Visibility.Collapsed;
                this.gridUpgrade.Visibility = Visibility.Collapsed;

                // 显示识读界面
                this.gridMainPanel.Visibility = Visibility.Visible;

                // 保存识读界面模式
                intMode = int.Parse(data[0].ToString());

                // 鉴伪混点等实际显示切换
                if (intMode >= 0 && intMode <= 6 && intMode != 3)
                {
                    // Mode 3 and modes above 6 keep whatever mode images were shown before; entry
                    // 0 of the mode table is the mode icon and entry 1 the second icon.
                    imgMode.Source = new BitmapImage(new Uri(strImg + Consts.VIRTUALPANEL_MODE[intMode][0], UriKind.RelativeOrAbsolute));
                    imgQingFen.Source = new BitmapImage(new Uri(strImg + Consts.VIRTUALPANEL_MODE[intMode][1], UriKind.RelativeOrAbsolute));
                }

                // 临界度
                intLinMingDu = int.Parse(data[1].ToString());
                // Level 0 hides the image; 1 to 4 pick an image from Consts.VIRTUALPANEL_SEN; any
                // other value leaves the image as it was.
                if (intLinMingDu >= 0 && intLinMingDu <= 4)
                {
                    if (intLinMingDu == 0)
                    {
                        this.imgLinMingDu.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        // 显示临界度图片
                        this.imgLinMingDu.Visibility = Visibility.Visible;
                        // The level value itself is the index into Consts.VIRTUALPANEL_SEN.
                        this.imgLinMingDu.Source = new BitmapImage(new Uri(strImg + Consts.VIRTUALPANEL_SEN[intLinMingDu], UriKind.RelativeOrAbsolute));
                    }

                }

                // 显示初始化次数
                ibyte[0] = data[2];
                // Bytes 2 and 3 are combined by BitConverter, which on a little-endian host reads
                // byte 2 as the low byte; example: 0x05, 0x00 gives 5.
                ibyte[1] = data[3];
                iStatus = BitConverter.ToInt16(ibyte, 0);
                // A count of zero hides the label; any other count is formatted into the localized
                // text.
                if (iStatus == 0)
                {
                    this.lblBat.Visibility = Visibility.Collapsed;
                }
                else
                {
                    this.lblBat.Visibility = Visibility.Visible;
                    this.lblBat.Content = string.Format(ConvertUtils.GetResource("VIRTUALPANEL_INITCOUNT"), iStatus);
                }

                // ２：红外校准状态
                iStatus = int.Parse(data[4].ToString()) & 0x03;
                // Masking with 0x03 keeps only the two low bits, so the value is 0 to 3; example:
                // 0x06 & 0x03 = 2.
                if (iStatus >= 0 && iStatus <= 3)
                {
                    // The masked value indexes a table of resource keys, and the resolved text is
                    // shown.
                    lblInfrare.Content = ConvertUtils.GetResource(Consts.VIRTUALPANEL_IMGAGE_INFRARED[iStatus]);

                    //显示红外校准颜色
                    if (iStatus == 0)
                    {
                        // Status 0 is drawn grey, every other status yellow.
                        lblInfrare.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 112, 112, 106));
                    }
                    else
                    {
                        lblInfrare.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 232, 240, 66));
                    }
                }

                // 累计清零状态
                iStatus = int.Parse(data[4].ToString()) & 0x04;
                // Bit 2 is reduced to 0 or 1 so it can index the two-entry accumulate image table;
                // example: 0x06 & 0x04 = 4, which becomes 1.
                if (iStatus != 0) iStatus = 1;

                // 累计清零
                this.imgAccumulate.Source = new BitmapImage(new Uri(strImg + Consts.VIRTUALPANEL_ACCUMULATE[iStatus], UriKind.RelativeOrAbsolute));

                // 交易类型
                intBeforeType = int.Parse(data[5].ToString()) - 1;
                // Byte 5 minus one gives the transaction type; byte values 1 to 3 map to types 0
                // to 2, and larger values skip the totals area.
                if (intBeforeType <= 2)
                {
                    // Mode 0 uses the main totals grid; modes 1 and others share the second grid
                    // with different values.
                    if (intMode == 0)
                    {
                        this.gridTotalMain.Visibility = Visibility.Visible;
                        this.gridTotalOther.Visibility = Visibility.Collapsed;

                        this.imgBeforeView.Source = new BitmapImage(new Uri(strImg + Consts.VIRTUALPANEL_BEFOREVIEW[intBeforeType], UriKind.RelativeOrAbsolute));
                        lblBeforeView.Content = ConvertUtils.GetResource("VIRTUALPANEL_YUAN");
                        // Shows the face value last received in byte 10 of command 11.
                        lblBeforeValue.Content = intFaceValue.ToString();

                        if (intBeforeType == 1)
                        {
                            // 混点显示数量，显示前一次计数数值
                            lblBeforeView.Content = ConvertUtils.GetResource("VIRTUALPANEL_PIECES");
                            // Type 1 shows a piece count instead of an amount, forced to "0" right
                            // after a menu visit reset the screen.
                            lblBeforeValue.Content = intInitType == 1 ? "0" : intBeforeCount.ToString();
                        }

                    }
                    else if (intMode == 1)
                    {
                        // Mode 1 shows the running total from command 11 rather than a face value
                        // or a count.
                        this.gridTotalMain.Visibility = Visibility.Collapsed;
                        this.gridTotalOther.Visibility = Visibility.Visible;

                        this.imgTotalOther.Source = new BitmapImage(new Uri(strImg + Consts.VIRTUALPANEL_BEFOREVIEW[intBeforeType], UriKind.RelativeOrAbsolute));
                        lblTotalOtherView.Content = ConvertUtils.GetResource("VIRTUALPANEL_YUAN");
                        lblTotalOtherValue.Content = intTotal.ToString();
                    }
                    else
                    {
                        // Every mode other than 0 and 1 shows face value or count like mode 0, but
                        // in the second grid.
                        this.gridTotalMain.Visibility = Visibility.Collapsed;
                        this.gridTotalOther.Visibility = Visibility.Visible;

                        this.imgTotalOther.Source = new BitmapImage(new Uri(strImg + Consts.VIRTUALPANEL_BEFOREVIEW[intBeforeType], UriKind.RelativeOrAbsolute));
                        lblTotalOtherView.Content = ConvertUtils.GetResource("VIRTUALPANEL_YUAN");
                        lblTotalOtherValue.Content = intFaceValue.ToString();

                        if (intBeforeType == 1)
                        {
                            // 混点显示数量，显示前一次计数数值
                            lblTotalOtherView.Content = ConvertUtils.GetResource("VIRTUALPANEL_PIECES");
                            lblTotalOtherValue.Content = intInitType == 1 ? "0" : intBeforeCount.ToString();
                        }
                    }
                }

                // 币种
                iStatus = int.Parse(data[6].ToString()) - 1;
                // Byte 6 minus one selects the currency icon; byte values 1 to 11 are accepted,
                // anything else keeps the current icon.
                if (iStatus >= 0 && iStatus <= 10)
                {
                    this.imgCurrency.Source = new BitmapImage(new Uri(strImg + Consts.VIRTUALPANEL_MONEYMARK[iStatus], UriKind.RelativeOrAbsolute));
                }
            }
        }

        // 当前张数信息
        private void CurrentInfoView(byte[] data)
        {
            // Command 11 payload needs twelve bytes: count, total, result code, previous count,
            // face value and a level byte; shorter payloads are ignored.
            if (data.Length >= 12)
            {
                // 总张数和金额后台自行计算得出

                byte[] ibyte = new byte[2];
                // Bytes 0–1 hold the note count; on a little-endian host 0x0A, 0x00 reads as 10.
                ibyte[0] = data[0];
                ibyte[1] = data[1];
                // 总张数 两字节 0~9999  小端
                intCount = BitConverter.ToInt16(ibyte, 0);

                // 显示当前张数
                lblCurrentCount.Content = intCount.ToString();

                // ３：总金额 小端
                byte[] ibytet = new byte[4];
                ibytet[0] = data[2];
                ibytet[1] = data[3];
                ibytet[2] = data[4];
                ibytet[3] = data[5];
                // Bytes 2–5 hold the total amount; on a little-endian host 0x10, 0x27, 0x00, 0x00
                // reads as 10000.
                intTotal = BitConverter.ToInt32(ibytet, 0);

                // Copy read later by InfoSearch for the total amount line on the search screen.
                intTotalView = intTotal; //显示总金额

                lblTotal.Content = intTotal.ToString();

                //结果信息
                ibyte[0] = data[6];
                ibyte[1] = data[7];

                bool waring = false;

                // A result code of 0 or above 47 is treated as accepted and marked "√"; codes 1 to
                // 47 are warnings.
                if (BitConverter.ToInt16(ibyte, 0) == 0 || BitConverter.ToInt16(ibyte, 0) > 47)
                {
                    waring = false;
                    strResult = "√";
                }
                else
                {
                    // A new warning starts on image 0 of its level, so command 18 toggles from a
                    // known state.
                    intWaringChange = 0;
                    intWaringChangeSub = 0;

                    waring = true;

                    int iCode = BitConverter.ToInt16(ibyte, 0);

                    // The resource key uses the code as two hex digits; example: code 10 looks up
                    // WARINGCODE_0A.
                    strResult = ConvertUtils.GetResource("WARINGCODE_" + iCode.ToString("X2"));

                    // 警报显示对话框
                    lblWaringDialogContent.Content = strResult;

                    // 错误码 显示
                    lblWaringDialogError.Content = "Error Code：" + iCode.ToString("X2");

                    // Codes above 23 reuse table entry 1; codes 1 to 23 index the table directly,
                    // giving the warning level for the picture.
                    intWaringChange = Consts.VIRTUALPANEL_WARINGCODE[iCode > 23 ? 1 : iCode];
                    this.imgWaringPic.Source = new BitmapImage(new Uri(strImg + Consts.VIRTUALPANEL_WARINGPIC[intWaringChange][intWaringChangeSub], UriKind.RelativeOrAbsolute));
                    // The dialog stays until a command other than 18 arrives.
                    this.gridWaringDialog.Visibility = Visibility.Visible;
                }
                // 临界度低于阈值
                int linMingDuTrd = int.Parse(data[11].ToString());

                // A count of 1 starts a new batch, so the warning count and all four tallies
                // restart from zero.
                if (intCount == 1)
                {
                    // 数量等于一张
                    intWaringCount = 0;
                    // These four tallies feed the search screen through InfoSearch; SetEdithon
                    // adjusts them.
                    intSet5 = 0;
                    intSet4 = 0;
                    intEdithon99 = 0;
                    intEdithon05 = 0;

                    if (waring)
                    {
                        // 单张结果有问题
                        intWaringCount++;
                    }

                    // Only an accepted note with result code 0 is added to the tallies; codes
                    // above 47 are shown as "√" but are not tallied.
                    if (BitConverter.ToInt16(ibyte, 0) == 0)
                    {
                        //　单张数据正确
                        SetEdithon(linMingDuTrd, linMingDuTrd, 0);  // 添加本次缺陷纸币信息
                    }
                }
                else
                {
                    // 数据大于一张
                    if (lstMoneyInfo.Count > 0)
                    {
                        // A report for a note already at the end of lstMoneyInfo, or with the same
                        // count as the last report, is a repeat for the same note, and the earlier
                        // tally must be corrected rather than added to.
                        if (lstMoneyInfo[lstMoneyInfo.Count - 1].Number == intCount.ToString() || intCountBefore == intCount)
                        {
                            // 同组
                            lstMoneyInfo[lstMoneyInfo.Count - 1].WaringName = strResult;
                            // A repeat only adds to the warning count when the earlier report for
                            // this note was not a warning, so one note is counted at most once.
                            if (booWaringBefore == false)
                            {
                                if (waring)
                                {
                                    intWaringCount++;
                                }
                            }
                            // Example: earlier report accepted with level 0x01 and repeat accepted
                            // with level 0x00 gives SetEdithon type 2, moving one from the 99 and
                            // 5 tallies to the 4 tally.
                            if (BitConverter.ToInt16(ibyte, 0) == 0 && intResultBefore == 0)
                            {
                                // 本次数据正确,前组数据正确
                                if (intEdithonBefore != linMingDuTrd)
                                {
                                    // When the level is unchanged, both reports tally the same way
                                    // and nothing needs to move.
                                    SetEdithon(intEdithonBefore, linMingDuTrd, 2);  // 撤销之前的缺陷纸币信息,添加本次缺陷纸币信息
                                }

                            }
                            else if (BitConverter.ToInt16(ibyte, 0) != 0 && intResultBefore == 0)
                            {
                                // 本次数据错误,前组数据正确
                                SetEdithon(intEdithonBefore, linMingDuTrd, 1);  //  撤销之前的缺陷纸币信息
                            }
                            else if (BitConverter.ToInt16(ibyte, 0) == 0 && intResultBefore != 0)
                            {
                                // 本次数据正确,前组数据错误
                                SetEdithon(linMingDuTrd, linMingDuTrd, 0);      // 添加本次缺陷纸币信息
                            }
                        }
                        else
                        {
                            // 不同组
                            if (BitConverter.ToInt16(ibyte, 0) != 0)
                            {
                                // A note not seen before: a warning raises the warning count by
                                // one.
                                intWaringCount++;
                            }

                            if (BitConverter.ToInt16(ibyte, 0) == 0)
                            {
                                SetEdithon(linMingDuTrd, linMingDuTrd, 0);      // 添加本次缺陷纸币信息
                            }

                        }
                    }
                    else
                    {
                        // 第一组
                        if (BitConverter.ToInt16(ibyte, 0) != 0)
                        {
                            // With an empty list this is the first note reported with count above
                            // one, handled like a new note.
                            intWaringCount++;
                        }

                        if (BitConverter.ToInt16(ibyte, 0) == 0)
                        {
                            SetEdithon(linMingDuTrd, linMingDuTrd, 0);      // 添加本次缺陷纸币信息
                        }
                    }

                    // Kept so the next repeat for this note can tell whether its tally and warning
                    // were already counted; only set here, not for count 1.
                    intResultBefore = BitConverter.ToInt16(ibyte, 0);
                    booWaringBefore = waring;
                }

                // 保存前一次信息
                intEdithonBefore = linMingDuTrd;

                // Saved so a later report with the same count counts as a repeat even when
                // lstMoneyInfo has no matching entry.
                intCountBefore = intCount;

                // 显示告警数量
                if (intWaringCount != 0)
                {
                    // The warning title and count appear only while at least one warning has been
                    // counted in the batch.
                    lblWaringTitle.Visibility = Visibility.Visible;
                    lblWaringCount.Visibility = Visibility.Visible;
                    lblWaringCount.Content = intWaringCount.ToString();
                }
                else
                {
                    lblWaringTitle.Visibility = Visibility.Collapsed;
                    lblWaringCount.Visibility = Visibility.Collapsed;
                }

                // 查询前张数表示
                ibyte = new byte[2];
                // Bytes 8–9 hold the previous count and byte 10 the face value, used by the totals
                // area below.
                ibyte[0] = data[8];
                ibyte[1] = data[9];
                intBeforeCount = BitConverter.ToInt16(ibyte, 0);

                // 查询前面值表示
                intFaceValue = int.Parse(data[10].ToString());

                // Refreshes the value in whichever totals grid MainPanelView chose for the current
                // mode.
                if (intMode == 0) // 加计模式
                {
                    if (intBeforeType == 1)
                    {
                        lblBeforeValue.Content = intBeforeCount.ToString();
                    }
                    else
                    {
                        lblBeforeValue.Content = intFaceValue.ToString();
                    }
                }
                else if (intMode == 1) // 加总模式
                {
                    // Mode 1 shows the running total just read from bytes 2–5.
                    lblTotalOtherValue.Content = intTotal.ToString();
                }
                else // 定值模式
                {
                    if (intBeforeType == 1)
                    {
                        lblTotalOtherValue.Content = intBeforeCount.ToString();
                    }
                    else
                    {
                        lblTotalOtherValue.Content = intFaceValue.ToString();
                    }
                }
            }
        }

        //计算超流通次数
        private void SetEdithon(int valB, int valN, int type)
        {
            /*
             　type=0，增加本张信息到缺陷纸币信息
              　type=1，撤销前一张信息到缺陷纸币信息
              　type=2，撤销前一张信息->添加本次信息到缺陷纸币信息
             */

            if (type == 0)
            {
                // 增加本张信息到缺陷纸币信息

                if ((valB & 0x0F) == 0)
                {
                    // 正常纸币 
                    intSet4 = intSet4 + 1;
                }
                else if (1 == (valB & 0x0F))
                {
                    // The low four bits of valB choose a tally: 0 adds to intSet4, 1 adds to
                    // intEdithon99 and intSet5, and any other value adds to intEdithon05 and
                    // intSet5. Example: 0x21 has low nibble 1.
                    intEdithon99 = intEdithon99 + 1;
                    intSet5 = intSet5 + 1;
                }
                else if (2 == (valB & 0x0F))
                {
                    // Low nibble 2 and every value from 3 to 15 are tallied the same way.
                    intEdithon05 = intEdithon05 + 1;
                    intSet5 = intSet5 + 1;
                }
                else
                {
                    // 有缺陷纸币,但不作细分
                    intEdithon05 = intEdithon05 + 1;
                    intSet5 = intSet5 + 1;
                }
            }
            else
            {
                // 撤销前一张信息到缺陷纸币信息
                if ((valB & 0x0F) == 0) // 正常纸币
                {
                    // Types 1 and 2 reverse an earlier add for valB, using the same low-nibble
                    // rule, so a repeat report can withdraw what the earlier report counted.
                    intSet4 = intSet4 - 1;
                }
                else if (1 == (valB & 0x0F))
                {
                    intEdithon99 = intEdithon99 - 1;
                    intSet5 = intSet5 - 1;
                }
                else if (2 == (valB & 0x0F))
                {
                    intEdithon05 = intEdithon05 - 1;
                    intSet5 = intSet5 - 1;
                }
                else // 有缺陷纸币,但不作细分
                {
                    intEdithon05 = intEdithon05 - 1;
                    intSet5 = intSet5 - 1;
                }

                // 撤销前一张信息->添加本次信息到缺陷纸币信息
                if (type == 2)
                {
                    // Type 2 then adds valN by the same rule; example: valB 0x01 and valN 0x02
                    // move one count from intEdithon99 to intEdithon05 and leave intSet5
                    // unchanged.
                    if ((valN & 0x0F) == 0) // 正常纸币
                    {
                        intSet4 = intSet4 + 1;
                    }
                    else if (1 == (valN & 0x0F))
                    {
                        intEdithon99 = intEdithon99 + 1;
                        intSet5 = intSet5 + 1;
                    }
                    else if (2 == (valN & 0x0F))
                    {
                        intEdithon05 = intEdithon05 + 1;
                        intSet5 = intSet5 + 1;
                    }
                    else // 有缺陷纸币,但不作细分
                    {
                        intEdithon05 = intEdithon05 + 1;
                        intSet5 = intSet5 + 1;
                    }
                }
            }

        }

        // 币券号码信息
        private void CurrencyNoView(byte[] data)
        {
            // lstMoneyInfo用于翻页时保存所有已知记录
            int number = 0;
            // Command 12 payload: a 16-bit note number in bytes 0–1, then the note's serial bytes.
            string strNoInfo = "";

            // Payloads shorter than twelve bytes leave the list and label untouched.
            if (data.Length >= 12)
            {
                // Note number, little-endian on a little-endian host; example: 0x03, 0x00 is note
                // 3.
                number = BitConverter.ToInt16(new byte[] { data[0], data[1] }, 0);
                byte[] byteNo = new byte[12];
                // With the twelve-byte minimum at least ten bytes are copied; unfilled positions
                // stay zero and are dropped with the NUL padding.
                Array.Copy(data, 2, byteNo, 0, Math.Min(12, data.Length - 2));

                // Up to twelve ASCII bytes are read from data[2..13], with NUL padding removed.
                // Example: "AB12345678" followed by two NULs shows as "AB12345678".
                strNoInfo = Encoding.ASCII.GetString(byteNo).Replace("\0", "");
                lblCurrencyNo.Content = strNoInfo;

                if (number == 1)
                {
                    // Note number 1 starts a new batch, so the list, which is static and shared by
                    // every instance of this window, is emptied first.
                    lstMoneyInfo.Clear();
                }

                // A repeated number updates the last entry instead of adding a second row for the
                // same note.
                if (lstMoneyInfo.Count > 0 && lstMoneyInfo[lstMoneyInfo.Count - 1].Number == number.ToString())
                {
                    lstMoneyInfo[lstMoneyInfo.Count - 1].CurrencyNo = strNoInfo;
                    // strResult is the verdict from the latest command 11, so the row depends on
                    // command 11 arriving before command 12 for the same note.
                    lstMoneyInfo[lstMoneyInfo.Count - 1].WaringName = strResult;
                }
                else
                {
                    // Otherwise a new row is appended; the order of arrival sets the order of the
                    // pages.
                    MoneyInfo newMoneyInfo = new MoneyInfo();
                    newMoneyInfo.Number = number.ToString();
                    newMoneyInfo.CurrencyNo = strNoInfo;
                    newMoneyInfo.WaringName = strResult;
                    lstMoneyInfo.Add(newMoneyInfo);
                }
            }
        }

        // 查询 张数面值信息
        private void FaceValueView(byte[] data)
        {
            // This local intCount hides the field of the same name, so face-value counts here
            // never change the note count shown by InfoSearch.
            int intCount = 0;
            int intCurrCountTmp = 0;
            byte[] ibyte = new byte[2];

            string strCurrInfo = "";

            if (data.Length >= 12)
            {
                ibyte[0] = data[0];
                ibyte[1] = data[1];
                // Bytes 0–1, 2–3, 4–5, 6–7 and 8–9 hold the counts for face values 100, 50, 20, 10
                // and 5.
                intCount = BitConverter.ToInt16(ibyte, 0);
                // Only non-zero counts are added to the text, and intCurrCountTmp counts how many
                // were added.
                if (intCount != 0)
                {
                    strCurrInfo = strCurrInfo + "100" + ConvertUtils.GetResource("VIRTUALPANEL_YUAN") + ":" + intCount + ConvertUtils.GetResource("VIRTUALPANEL_PIECES") + " ";
                    intCurrCountTmp++;
                }
                // Zero counts are still stored, replacing any earlier non-zero value for that face
                // value.
                CountFaceValue(100, intCount);

                ibyte[0] = data[2];
                ibyte[1] = data[3];
                intCount = BitConverter.ToInt16(ibyte, 0);
                if (intCount != 0)
                {
                    strCurrInfo = strCurrInfo + "50" + ConvertUtils.GetResource("VIRTUALPANEL_YUAN") + ":" + intCount + ConvertUtils.GetResource("VIRTUALPANEL_PIECES") + " ";
                    intCurrCountTmp++;
                }
                CountFaceValue(50, intCount);

                ibyte[0] = data[4];
                ibyte[1] = data[5];
                intCount = BitConverter.ToInt16(ibyte, 0);
                if (intCount != 0)
                {
                    strCurrInfo = strCurrInfo + "20" + ConvertUtils.GetResource("VIRTUALPANEL_YUAN") + ":" + intCount + ConvertUtils.GetResource("VIRTUALPANEL_PIECES") + " ";
                    intCurrCountTmp++;
                }
                CountFaceValue(20, intCount);

                ibyte[0] = data[6];
                ibyte[1] = data[7];
                intCount = BitConverter.ToInt16(ibyte, 0);
                if (intCount != 0)
                {
                    strCurrInfo = strCurrInfo + "10" + ConvertUtils.GetResource("VIRTUALPANEL_YUAN") + ":" + intCount + ConvertUtils.GetResource("VIRTUALPANEL_PIECES") + " ";
                    intCurrCountTmp++;
                }
                CountFaceValue(10, intCount);

                ibyte[0] = data[8];
                ibyte[1] = data[9];
                intCount = BitConverter.ToInt16(ibyte, 0);
                if (intCount != 0)
                {
                    // When all four larger values are present, the 5 entry moves to a second
                    // label; example: counts 3, 2, 1, 4, 6 put the 5 entry in lblNowMoneyAdd,
                    // while 3, 0, 2, 0, 1 keep all in lblNowMoney.
                    if (intCurrCountTmp == 4)
                    {
                        lblNowMoney.Content = strCurrInfo;
                        lblNowMoneyAdd.Content = "5" + ConvertUtils.GetResource("VIRTUALPANEL_YUAN") + ":" + intCount + ConvertUtils.GetResource("VIRTUALPANEL_PIECES") + " ";
                    }
                    else
                    {
                        lblNowMoney.Content = strCurrInfo + "5" + ConvertUtils.GetResource("VIRTUALPANEL_YUAN") + ":" + intCount + ConvertUtils.GetResource("VIRTUALPANEL_PIECES") + " ";
                        lblNowMoneyAdd.Content = "";
                    }
                }
                else
                {
                    // With no 5 notes, the second label is cleared.
                    lblNowMoney.Content = strCurrInfo;
                    lblNowMoneyAdd.Content = "";
                }
                // Stored last, after both labels are set.
                CountFaceValue(5, intCount);
            }
        }

        // 结果图片变化
        private void WaringPICChange()
        {
            // Flips between the two images of the current warning level on each command 18.
            if (intWaringChangeSub == 0)
            {
                intWaringChangeSub = 1;
            }
            else
            {
                intWaringChangeSub = 0;
            }

            // The level chosen by the last warning in CurrentInfoView stays fixed; only the image
            // within it changes.
            this.imgWaringPic.Source = new BitmapImage(new Uri(strImg + Consts.VIRTUALPANEL_WARINGPIC[intWaringChange][intWaringChangeSub], UriKind.RelativeOrAbsolute));

            // Command 18 also reopens the dialog if something had hidden it.
            this.gridWaringDialog.Visibility = Visibility.Visible;
        }

        // 计算指定面额数量
        private void CountFaceValue(int type, int val)
        {
            // Keeps one entry per face value; a new count replaces the old one rather than adding
            // to it.
            if (!htFaceValue.ContainsKey(type))
            {
                htFaceValue.Add(type, val);
            }
            else
            {
                htFaceValue[type] = val;
            }
        }

        // 菜单界面切换选择界面
        private void MenuPanelView(byte[] data)
        {
            // Command 30 payload: byte 0 is the highlighted menu index.
            int intRes = 0;

            // Payloads shorter than eight bytes are ignored.
            if (data.Length >= 8)
            {
                // 隐藏Main界面
                this.gridMainPanel.Visibility = Visibility.Collapsed;
                this.gridParaSetting.Visibility = Visibility.Collapsed;
                this.gridSearch.Visibility = Visibility.Collapsed;
                this.gridVersion.Visibility = Visibility.Collapsed;
                this.gridSupport.Visibility = Visibility.Collapsed;
                this.gridManual.Visibility = Visibility.Collapsed;
                this.gridCurrencyNo.Visibility = Visibility.Collapsed;
                this.gridTimeSetting.Visibility = Visibility.Collapsed;
                this.gridUpgrade.Visibility = Visibility.Collapsed;
                // 显示Menu界面
                this.gridMenuPanel.Visibility = Visibility.Visible;
                //密钥 隐藏
                this.gridTellerManage.Visibility = Visibility.Collapsed;

                // Indexes 0 to 7 match the eight menu images in img; larger values leave the
                // highlight unchanged.
                intRes = int.Parse(data[0].ToString());
                if (intRes <= 7)
                {
                    for (int i = 0; i < 8; i++)
                    {
                        // Every icon is first reset to its plain image so that only one stays
                        // highlighted.
                        this.img[i].Source = new BitmapImage(new Uri(strImg + Consts.VIRTUALPANEL_MENU[i] + ".png", UriKind.RelativeOrAbsolute));
                    }
                    // The selected icon is loaded from the same base name with the _selected
                    // suffix.
                    this.img[intRes].Source = new BitmapImage(new Uri(strImg + Consts.VIRTUALPANEL_MENU[intRes] + "_selected.png", UriKind.RelativeOrAbsolute));
                }

                // Entering the menu resets the counting screen, and sets intInitType so the
                // previous count shows 0 until command 10.
                MainPanelInit();
            }
        }

        // 菜单选择界面
        private void SubMenuView(byte[] data)
        {
            int intRes = 0;
            // Paging is turned off first; only the currency list and manual pages set it again
            // below.
            nowStatus = 0;

            if (data.Length >= 8)
            {
                // 隐藏Main界面
                this.gridMainPanel.Visibility = Visibility.Collapsed;
                this.gridParaSetting.Visibility = Visibility.Collapsed;
                this.gridSearch.Visibility = Visibility.Collapsed;
                this.gridMenuPanel.Visibility = Visibility.Collapsed;
                this.gridVersion.Visibility = Visibility.Collapsed;
                this.gridSupport.Visibility = Visibility.Collapsed;
                this.gridManual.Visibility = Visibility.Collapsed;
                this.gridCurrencyNo.Visibility = Visibility.Collapsed;
                this.gridTimeSetting.Visibility = Visibility.Collapsed;
                this.gridUpgrade.Visibility = Visibility.Collapsed;
                //密钥 隐藏
                this.gridTellerManage.Visibility = Visibility.Collapsed;

                // Byte 0 picks the submenu: 0 version, 2 search, 3 currency list, 4 support, 5
                // manual, 7 time setting; any other value leaves every page hidden.
                intRes = int.Parse(data[0].ToString());
                if (intRes == 0)
                {
                    this.gridVersion.Visibility = Visibility.Visible;
                    // Fills the version page from the global version list each time it opens.
                    VersionSet();
                }
                else if (intRes == 2)
                {
                    this.gridSearch.Visibility = Visibility.Visible;
                    // Recomputes the search page from the tallies built by count messages.
                    InfoSearch();
                }
                else if (intRes == 3)
                {
                    // Status 2 routes later page commands to the currency list, and paging starts
                    // at page 1.
                    nowStatus = 2;
                    intPageNum = 1;

                    this.gridCurrencyNo.Visibility = Visibility.Visible;
                    // Value 0 is neither up nor down, so the pager shows page 1.
                    CurrencyNoViewChange(0);
                }
                else if (intRes == 4)
                {
                    this.gridSupport.Visibility = Visibility.Visible;
                    // Each support field keeps its previous text when the global value is null.
                    if (GlobalStatus.OEMphoneNum1 != null)
                    {
                        this.OEMphone1.Content = GlobalStatus.OEMphoneNum1;
                    }
                    if (GlobalStatus.OEMphoneNum2 != null)
                    {
                        this.OEMphone2.Content = GlobalStatus.OEMphoneNum2;
                    }
                    if (GlobalStatus.OEMwebsite != null)
                    {
                        this.OEMwebsite.Content = GlobalStatus.OEMwebsite;
                    }


                }
                else if (intRes == 5)
                {
                    // Status 1 routes later page commands to the manual, starting at page 1.
                    nowStatus = 1;
                    intPageNum = 1;

                    this.gridManual.Visibility = Visibility.Visible;
                    // The manual text is a format string that receives the newline as argument 0.
                    this.tbManualPage.Text = string.Format(ConvertUtils.GetResource("MANUAL_PAGE1"), Environment.NewLine);
                }
                else if (intRes == 7)
                {
                    // The edit fields start from the host's current time, not from the device.
                    this.lblTimeSet[0].Content = DateTime.Now.ToString("yyyy");
                    this.lblTimeSet[1].Content = DateTime.Now.ToString("MM");
                    this.lblTimeSet[2].Content = DateTime.Now.ToString("dd");
                    this.lblTimeSet[3].Content = DateTime.Now.ToString("HH");
                    this.lblTimeSet[4].Content = DateTime.Now.ToString("mm");
                    this.lblTimeSet[5].Content = DateTime.Now.ToString("ss");

                    // Editing starts on the hour field, index 3.
                    timeSetFlg = 3;

                    this.gridTimeSetting.Visibility = Visibility.Visible;
                    for (int i = 0; i < 6; i++)
                    {
                        // All six fields are first drawn unselected: dark background and blue
                        // text.
                        this.lblTimeSet[i].Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 25, 25, 25));
                        this.lblTimeSet[i].Foreground = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 31, 171, 251));
                    }

                    // The selected field is drawn inverted: blue background and white text.
                    this.lblTimeSet[timeSetFlg].Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 31, 171, 251));
                    this.lblTimeSet[timeSetFlg].Foreground = new SolidColorBrush(System.Windows.Media.Colors.White);
                }
            }
        }

        // 版本信息
        private void VersionSet()
        {
            // 设备当前软件版本
            if (GlobalsVars.VersionInfo != null && GlobalsVars.VersionInfo.Count > 0)
            {
                // Each version type code fills its own label; entries with any other code are
                // skipped.
                foreach (VersionInfo vi in GlobalsVars.VersionInfo)
                {
                    if (vi.versiontype == "C0003")
                    {
                        this.lblDisplayVer.Content = vi.currenctversionno;
                    }
                    else if (vi.versiontype == "C0004")
                    {
                        this.lblControlVer.Content = vi.currenctversionno;
                    }
                    else if (vi.versiontype == "C0005")
                    {
                        this.lblImageVer.Content = vi.currenctversionno;
                    }
                }
            }

            // Machineid is shown in its own label whether or not version data exists.
            this.lblCalmenexVer.Content = GlobalsVars.Machineid;
        }

        // 数据查询
        private void InfoSearch()
        {
            // A copy of the keys is made so it can be sorted; Hashtable keys have no order.
            ArrayList keys = new ArrayList(htFaceValue.Keys);//必须用第二行动态产生一个ArrayList 
            keys.Sort();

            string faceValue = "";
            // Walking the ascending list backwards prints face values from largest to smallest;
            // example: keys 5, 10, 20, 50, 100 print 100 first.
            for (int i = keys.Count - 1; i >= 0; i--) //按面额从大到小输出
            {

                // Values are boxed ints in the Hashtable, so they are unboxed for the comparison;
                // zero counts are skipped.
                if ((int)htFaceValue[keys[i]] > 0)
                {
                    faceValue += String.Format(ConvertUtils.GetResource("VIRTUALPANEL_COUNT"),
                        keys[i],
                        htFaceValue[keys[i]],
                        " ");

                }

            }
            // Leading spaces indent every value line on the search page.
            lblFaceValue.Content = "  " + faceValue;

            //========================================================================================================
            string edithon = "";
            // Each tally appears only when non-zero; with both zero the line is just the indent.
            if (intEdithon05 != 0) edithon = ConvertUtils.GetResource("VIRTUALPANEL_EDITHON05") + ":" + intEdithon05 + " ";
            if (intEdithon99 != 0) edithon += ConvertUtils.GetResource("VIRTUALPANEL_EDITHON99") + ":" + intEdithon99;
            lblEdithons.Content = "  " + edithon;
            //=========================================================================================================

            string set = "";
            if (intSet5 != 0) set = ConvertUtils.GetResource("VIRTUALPANEL_SET05") + ":" + intSet5 + " ";
            if (intSet4 != 0) set += ConvertUtils.GetResource("VIRTUALPANEL_SET04") + ":" + intSet4;
            lblSets.Content = "  " + set;

            // Uses the note count field set by command 11, not the face-value counts.
            lblTotalCount.Content = "  " + intCount + ConvertUtils.GetResource("VIRTUALPANEL_PIECES");
            lblTotalAmount.Content = "  " + intTotalView + ConvertUtils.GetResource("VIRTUALPANEL_YUAN");

            // The last level received in command 08 byte 1 picks the text resource.
            lblDistinguish.Content = "  " + ConvertUtils.GetResource(Consts.VIRTUALPANEL_TEXT_INFRARED[intLinMingDu]);

            // Number of warnings counted in the current batch.
            lblWaringSum.Content = "  " + intWaringCount + ConvertUtils.GetResource("VIRTUALPANEL_PIECES");
        }

        // 翻页指令变换
        private void PageChange(byte[] data)
        {
            // Command 32 payload: byte 0 is the direction, 1 for up and 2 for down in the currency
            // list.
            int intRes = int.Parse(data[0].ToString());

            if (data.Length >= 8)
            {
                // Status 0 means no page is open, so the command is ignored.
                if (nowStatus == 0)
                {
                    return;
                }
                else if (nowStatus == 1)
                {
                    // 使用手册
                    ManualViewChange(intRes);
                }
                else if (nowStatus == 2)
                {
                    //币种管理    
                    CurrencyNoViewChange(intRes);
                }
            }
        }

        // 使用手册 页面翻页
        private void ManualViewChange(int val)
        {
            // 1 moves back; every other value moves forward. The page number stays within 1 to 3.
            if (val == 1) // 向上
            {
                if (intPageNum != 1) intPageNum--;
            }
            else // 向下
            {
                if (intPageNum != 3) intPageNum++;
            }

            // Shows the page matching intPageNum; the manual and currency list share this field,
            // and each resets it to 1 on entry.
            if (intPageNum == 1)
            {
                this.tbManualPage.Text = string.Format(ConvertUtils.GetResource("MANUAL_PAGE1"), Environment.NewLine);
            }
            else if (intPageNum == 2)
            {
                this.tbManualPage.Text = string.Format(ConvertUtils.GetResource("MANUAL_PAGE2"), Environment.NewLine);
            }
            else
            {
                this.tbManualPage.Text = string.Format(ConvertUtils.GetResource("MANUAL_PAGE3"), Environment.NewLine);
            }
        }

        // 币种管理 页面翻页
        private void CurrencyNoViewChange(int val)
        {
            // With an empty list nothing is changed, so the rows keep whatever they showed before.
            if (lstMoneyInfo.Count != 0)
            {
                // Page count rounds up; example: 17 entries give 2 full pages plus 1 for the
                // remainder, 3 pages.
                int maxPageNum = (lstMoneyInfo.Count / 8) + (((lstMoneyInfo.Count % 8) > 0) ? 1 : 0);

                // 1 moves back, 2 forward, and any other value resets to page 1; both moves stop
                // at the ends instead of wrapping.
                if (val == 1)
                {
                    if (intPageNum != 1) intPageNum--;
                }
                else if (val == 2)
                {
                    if (intPageNum != maxPageNum) intPageNum++;
                }
                else
                {
                    intPageNum = 1;
                }

                int j = 0;

                // Page p covers entries (p−1)·8 to p·8−1; example: page 3 covers 16 to 23.
                int listStart = (intPageNum - 1) * 8;
                int listEnd = intPageNum * 8 - 1;

                // All eight rows are cleared first, so a short last page shows blank rows below
                // its entries.
                for (int i = 0; i < 8; i++)
                {
                    lblCurrNum[i].Content = "";
                    lblCurrNo[i].Content = "";
                    lblWaringName[i].Content = "";
                }
                // Stops at the end of the list; on page 3 of 17 entries only entry 16 is drawn, in
                // row 0.
                for (int i = listStart; i <= listEnd && i < lstMoneyInfo.Count; i++)
                {
                    lblCurrNum[j].Content = lstMoneyInfo[i].Number + "  ";
                    lblCurrNo[j].Content = "  " + lstMoneyInfo[i].CurrencyNo;
                    // Accepted notes show "√" in larger green text; warnings show their text in
                    // smaller white text.
                    if (lstMoneyInfo[i].WaringName == "√")
                    {
                        lblWaringName[j].FontSize = 17;
                        lblWaringName[j].Foreground = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 33, 236, 23));
                    }
                    else
                    {
                        lblWaringName[j].FontSize = 14;
                        lblWaringName[j].Foreground = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 255, 255, 255));
                    }
                    lblWaringName[j].Content = lstMoneyInfo[i].WaringName;
                    j++;
                }
            }
        }

        // 参数设置界面
        private void ParaSetting(byte[] data)
        {
            // Command 33 payload: byte 0 is the item code and byte 1 its value or selection.
            int intRes = 0;

            if (data.Length >= 8)
            {
                // 隐藏Main界面
                this.gridMainPanel.Visibility = Visibility.Collapsed;
                this.gridSearch.Visibility = Visibility.Collapsed;
                this.gridMenuPanel.Visibility = Visibility.Collapsed;
                this.gridVersion.Visibility = Visibility.Collapsed;
                this.gridSupport.Visibility = Visibility.Collapsed;
                this.gridManual.Visibility = Visibility.Collapsed;
                this.gridCurrencyNo.Visibility = Visibility.Collapsed;
                this.gridTimeSetting.Visibility = Visibility.Collapsed;
                this.gridUpgrade.Visibility = Visibility.Collapsed;
                // 显示此界面
                this.gridParaSetting.Visibility = Visibility.Visible;

                intRes = int.Parse(data[0].ToString());

                // Item 0xFF is the factory reset screen with confirm and cancel choices.
                if (intRes == 0xFF)
                {
                    this.lblSetTitle.Content = ConvertUtils.GetResource("VIRTUALPANEL_FACTORYINIT");

                    this.gridParaStatusSet.Visibility = Visibility.Collapsed;
                    this.gridFactorySet.Visibility = Visibility.Visible;

                    // Byte 1 equal to 1 highlights confirm in orange; any other value highlights
                    // cancel.
                    if (int.Parse(data[1].ToString()) == 1)
                    {
                        borderConfirm.BorderBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 255, 165, 0));
                        borderCancel.BorderBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 31, 171, 251));
                    }
                    else
                    {
                        borderConfirm.BorderBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 31, 171, 251));
                        borderCancel.BorderBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 255, 165, 0));
                    }
                }
                else
                {
                    this.gridFactorySet.Visibility = Visibility.Collapsed;
                    this.gridParaStatusSet.Visibility = Visibility.Visible;

                    // Item codes 0x80 and above are on/off switches shown with two radio buttons.
                    if (int.Parse(data[0].ToString()) >= 0x80)
                    {
                        this.lblSetTitle.Content = ConvertUtils.GetResource("VIRTUALPANEL_SWITCHSET");

                        // The item text key uses the code as two hex digits; example: 0x81 looks
                        // up SETTING_81.
                        this.lblItem.Content = ConvertUtils.GetResource(string.Format("SETTING_{0}", data[0].ToString("X2")));

                        this.gridSetPara.Visibility = Visibility.Collapsed;
                        this.gridSetStatus.Visibility = Visibility.Visible;

                        string strOn = ConvertUtils.GetResource("SETTING_SELECT_ON");
                        string strOff = ConvertUtils.GetResource("SETTING_SELECT_OFF");

                        // Item 0x82 relabels the two choices as number and face value instead of
                        // on and off.
                        if (int.Parse(data[0].ToString()) == 0x82)
                        {
                            strOn = ConvertUtils.GetResource("SETTING_SELECT_NUMBER");
                            strOff = ConvertUtils.GetResource("SETTING_SELECT_FACEVALUE");
                        }

                        this.lblSelectOn.Content = strOn;
                        this.lblSelectOff.Content = strOff;

                        // Byte 1 equal to 1 checks the first choice; any other value checks the
                        // second.
                        if (int.Parse(data[1].ToString()) == 1)
                        {
                            this.rbSelectOn.IsChecked = true;
                            this.rbSelectOff.IsChecked = false;
                        }
                        else
                        {
                            this.rbSelectOn.IsChecked = false;
                            this.rbSelectOff.IsChecked = true;
                        }

                    }
                    else
                    {
                        this.lblSetTitle.Content = ConvertUtils.GetResource("VIRTUALPANEL_PARASET");

                        intRes = int.Parse(data[0].ToString());

                        this.gridSetPara.Visibility = Visibility.Visible;
                        this.gridSetStatus.Visibility = Visibility.Collapsed;

                        // Codes 16 to 39 share one text key followed by a number from 1 to 24;
                        // example: code 20 shows the key text followed by 5.
                        if (intRes >= 16 && intRes <= 39)
                        {
                            intRes = intRes - 15;
                            this.lblItem.Content = ConvertUtils.GetResource("SETTING_10") + intRes;
                        }
                        else
                            this.lblItem.Content = ConvertUtils.GetResource(string.Format("SETTING_{0}", data[0].ToString("X2")));


                        // The numeric value is shown as the decimal value of byte 1.
                        this.lblSetPara.Content = data[1].ToString();
                    }
                }
            }
        }

        // 软件升级界面
        private void SoftwareUpgrade(byte[] data)
        {
            // Command 34 payload: byte 0 selects one of four upgrade targets.
            int intRes = 0;

            if (data.Length >= 8)
            {
                // 隐藏Main界面
                this.gridMainPanel.Visibility = Visibility.Collapsed;
                this.gridSearch.Visibility = Visibility.Collapsed;
                this.gridMenuPanel.Visibility = Visibility.Collapsed;
                this.gridVersion.Visibility = Visibility.Collapsed;
                this.gridSupport.Visibility = Visibility.Collapsed;
                this.gridManual.Visibility = Visibility.Collapsed;
                this.gridCurrencyNo.Visibility = Visibility.Collapsed;
                this.gridTimeSetting.Visibility = Visibility.Collapsed;
                // 显示升级界面
                this.gridUpgrade.Visibility = Visibility.Visible;

                // All four icons are reset to their plain images first.
                this.imgUpgradeZK.Source = new BitmapImage(new Uri(strImg + "ico_upgrade_zk.png", UriKind.RelativeOrAbsolute));
                this.imgUpgradeTX.Source = new BitmapImage(new Uri(strImg + "ico_upgrade_tx.png", UriKind.RelativeOrAbsolute));
                this.imgUpgradeXS.Source = new BitmapImage(new Uri(strImg + "ico_upgrade_xs.png", UriKind.RelativeOrAbsolute));
                this.imgUpgradeYY.Source = new BitmapImage(new Uri(strImg + "ico_upgrade_yy.png", UriKind.RelativeOrAbsolute));

                // Values 1 to 4 switch the matching icon to its _s image; other values leave none
                // selected.
                intRes = int.Parse(data[0].ToString());
                if (intRes == 1)
                {
                    this.imgUpgradeZK.Source = new BitmapImage(new Uri(strImg + "ico_upgrade_zk_s.png", UriKind.RelativeOrAbsolute));
                }
                else if (intRes == 2)
                {
                    this.imgUpgradeTX.Source = new BitmapImage(new Uri(strImg + "ico_upgrade_tx_s.png", UriKind.RelativeOrAbsolute));
                }
                else if (intRes == 3)
                {
                    this.imgUpgradeXS.Source = new BitmapImage(new Uri(strImg + "ico_upgrade_xs_s.png", UriKind.RelativeOrAbsolute));
                }
                else if (intRes == 4)
                {
                    this.imgUpgradeYY.Source = new BitmapImage(new Uri(strImg + "ico_upgrade_yy_s.png", UriKind.RelativeOrAbsolute));
                }
            }
        }

        // 切换设置界面
        private void TimeSetting(byte[] data)
        {
            // Command 38 payload: byte 0 is the key pressed on the time setting page.
            int intRes = 0;

            if (data.Length >= 8)
            {
                intRes = int.Parse(data[0].ToString());

                // Code 12 sends the six edited values to the device; each label must hold digits,
                // which SubMenuView ensures by filling them on entry.
                if (intRes == 12)  // 完成
                {
                    // 时间设置
                    EvroRel.USBInterface.timeAsyn(int.Parse(this.lblTimeSet[0].Content.ToString()),
                                          int.Parse(this.lblTimeSet[1].Content.ToString()),
                                          int.Parse(this.lblTimeSet[2].Content.ToString()),
                                          int.Parse(this.lblTimeSet[3].Content.ToString()),
                                          int.Parse(this.lblTimeSet[4].Content.ToString()),
                                          int.Parse(this.lblTimeSet[5].Content.ToString()));
                }
                else if (intRes == 2) // +
                {
                    // Code 2 raises the selected field and code 7 lowers it.
                    DateTimeChange(1);
                }
                else if (intRes == 3) // -
                {
                    // Code 3 moves the selection one field left, wrapping from year to seconds.
                    if (timeSetFlg == 0)
                    {
                        timeSetFlg = 5;
                    }
                    else
                    {
                        timeSetFlg--;
                    }
                }
                else if (intRes == 6) // +
                {
                    // Code 6 moves the selection one field right, wrapping from seconds to year.
                    if (timeSetFlg == 5)
                    {
                        timeSetFlg = 0;
                    }
                    else
                    {
                        timeSetFlg++;
                    }
                }
                else if (intRes == 7) // -
                {
                    DateTimeChange(0);
                }

                // Highlighting is only redrawn when the selected field moved.
                if (intRes == 3 || intRes == 6)
                {
                    for (int i = 0; i < 6; i++)
                    {
                        this.lblTimeSet[i].Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 25, 25, 25));
                        this.lblTimeSet[i].Foreground = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 31, 171, 251));
                    }

                    this.lblTimeSet[timeSetFlg].Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 31, 171, 251));
                    this.lblTimeSet[timeSetFlg].Foreground = new SolidColorBrush(System.Windows.Media.Colors.White);
                }
            }
        }

        // 设置时间变换
        private void DateTimeChange(int flg)
        {
            // flg 1 raises the selected field and any other value lowers it; each field type has
            // its own limits.
            int intTmp = 0;

            if (timeSetFlg == 0)
            {
                if (flg == 1) // "+"
                {
                    intTmp = int.Parse(this.lblTimeSet[timeSetFlg].Content.ToString());
                    intTmp++;
                    this.lblTimeSet[timeSetFlg].Content = intTmp.ToString();
                }
                else // "-"
                {
                    intTmp = int.Parse(this.lblTimeSet[timeSetFlg].Content.ToString());
                    // The year has no upper limit and stops at 2000 when lowered.
                    if (intTmp != 2000)
                    {
                        intTmp--;
                        this.lblTimeSet[timeSetFlg].Content = intTmp.ToString();
                    }
                }
            }
            else
            {
                if (timeSetFlg == 1)  // MM
                {
                    MontheChange(flg);
                }
                else if (timeSetFlg == 2)  // DD
                {
                    DayChange(flg);
                }
                else if (timeSetFlg == 3)  // TIME=23:59
                {
                    // Hours wrap between 0 and 23; minutes and seconds between 0 and 59.
                    TimeChange(flg, 23, 0);
                }
                else if (timeSetFlg == 4)
                {
                    TimeChange(flg, 59, 0);
                }
                else if (timeSetFlg == 5)
                {
                    TimeChange(flg, 59, 0);
                }
            }
        }

        // 月份变换
        private void MontheChange(int flg)
        {
            // Month wraps 1 to 12 in both directions, then the day is cut back if it no longer
            // fits.
            int intTmp = int.Parse(this.lblTimeSet[timeSetFlg].Content.ToString());

            if (flg == 1) // "+"
            {
                // Example: raising 12 gives 1, lowering 1 gives 12.
                if (intTmp == 12)
                {
                    intTmp = 1;
                }
                else
                {
                    intTmp++;
                }
            }
            else // "-"
            {
                if (intTmp == 1)
                {
                    intTmp = 12;
                }
                else
                {
                    intTmp--;
                }
            }

            this.lblTimeSet[timeSetFlg].Content = intTmp.ToString("00");

            // For February the day is capped at 29 in leap years and 28 otherwise; example: 31 in
            // year 2024 becomes 29, in 2023 becomes 28.
            if (intTmp == 2)
            {
                int intYear = int.Parse(this.lblTimeSet[0].Content.ToString());
                // Leap year rule: divisible by 4 but not by 100, or divisible by 400; 2000 is a
                // leap year and 2100 is not.
                if ((intYear % 4 == 0 && intYear % 100 != 0) || (intYear % 400 == 0))
                {
                    intTmp = int.Parse(this.lblTimeSet[2].Content.ToString());
                    if (intTmp > 29) { this.lblTimeSet[2].Content = "29"; }
                }
                else
                {
                    intTmp = int.Parse(this.lblTimeSet[2].Content.ToString());
                    if (intTmp > 28) { this.lblTimeSet[2].Content = "28"; }
                }
            }
            else
            {
                // A month whose number is not found in the string has 30 days; example: 4 gives
                // IndexOf −1, so day 31 drops to 30, while 10 is found and keeps 31. February was
                // handled above.
                if ("135781012".IndexOf(intTmp.ToString()) == -1) // 小月
                {
                    intTmp = int.Parse(this.lblTimeSet[2].Content.ToString());
                    if (intTmp == 31) { this.lblTimeSet[2].Content = "30"; }
                }
            }
        }

        // 日变换
        private void DayChange(int flg)
        {
            // The day wraps between 1 and the length of the month in the edited year and month,
            // not the host's.
            int intTmpDay = 31; //1、3、5、7、8、10、12月为31天，其余为30天
            int intYear = int.Parse(this.lblTimeSet[0].Content.ToString());
            int intMonth = int.Parse(this.lblTimeSet[1].Content.ToString());

            int intTmp = int.Parse(this.lblTimeSet[timeSetFlg].Content.ToString());

            // February length uses the same leap year rule as the month change.
            if (intMonth == 2)
            {
                if ((intYear % 4 == 0 && intYear % 100 != 0) || (intYear % 400 == 0))
                {
                    intTmpDay = 29;
                }
                else
                {
                    intTmpDay = 28;
                }
            }
            else
            {
                // Same string test as the month change; example: month 9 is not found and gets 30
                // days.
                if ("135781012".IndexOf(intMonth.ToString()) == -1) // 小月
                {
                    intTmpDay = 30;
                }
                else // 大月
                {
                    intTmpDay = 31;
                }
            }

            if (flg == 1) // "+"
            {
                // Example: raising day 30 in a 30-day month gives 1; lowering 1 gives 30.
                if (intTmp == intTmpDay)
                {
                    intTmp = 1;
                }
                else
                {
                    intTmp++;
                }
            }
            else // "-"
            {
                if (intTmp == 1)
                {
                    intTmp = intTmpDay;
                }
                else
                {
                    intTmp--;
                }
            }

            this.lblTimeSet[timeSetFlg].Content = intTmp.ToString("00");
        }

        // 时变换
        private void TimeChange(int flg, int max, int min)
        {
            // Wraps the selected field between min and max; example: with max 23, raising 23 gives
            // 0.
            int intTmp = int.Parse(this.lblTimeSet[timeSetFlg].Content.ToString());

            if (flg == 1) // "+"
            {
                // The result is written back as two digits, so 5 shows as "05".
                if (intTmp == max)
                {
                    intTmp = min;
                }
                else
                {
                    intTmp++;
                }
            }
            else // "-"
            {
                if (intTmp == min)
                {
                    intTmp = max;
                }
                else
                {
                    intTmp--;
                }
            }

            this.lblTimeSet[timeSetFlg].Content = intTmp.ToString("00");
        }

        // 拖动界面
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A press on an image whose name starts with imgAddSen sends ADD once and starts
            // auto-repeat; a press anywhere else drags the window.
            Image m_my_image = e.Source as Image;
            if (m_my_image != null && m_my_image.Name.Length >= 9 && m_my_image.Name.Substring(0, 9) == "imgAddSen")
            {
                EvroRel.USBInterface.SimulateKeys(myEnums.KeyType.ADD);
                // Removing before adding keeps exactly one OnTimedEvent handler, however many
                // times the button is pressed.
                aTimer.Elapsed -= new ElapsedEventHandler(OnTimedEvent);
                aTimer.Elapsed += new ElapsedEventHandler(OnTimedEvent);
                // While held, ADD is sent again every 80 ms.
                aTimer.Interval = 80;
                aTimer.Start();
                // The image keeps the mouse until release, so the release always reaches this
                // window.
                m_my_image.CaptureMouse();
            }
            else
            {
                // DragMove moves the window until the left button is released.
                this.DragMove();
            }
        }

        /// <summary>
        /// Ends the auto-repeat started by a press on the imgAddSen image.
        /// </summary>
        private void Window_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Image m_my_image = e.Source as Image;
            if (m_my_image != null && m_my_image.Name.Length >= 9 && m_my_image.Name.Substring(0, 9) == "imgAddSen")
            {
                // Stopping the timer ends the repeated ADD keys; the mouse capture is released
                // after it.
                aTimer.Stop();
                m_my_image.ReleaseMouseCapture();
            }
        }

        /// <summary>
        /// 币种
        /// </summary>
        private void Currency_Click(object sender, RoutedEventArgs e)
        {
            // Forwards the currency key to the device; the screen changes only when the device
            // reports back.
            EvroRel.USBInterface.SimulateKeys(myEnums.KeyType.CURR);
        }

        /// <summary>
        /// 加清分
        /// </summary>
        private void AddOrSen_Click(object sender, RoutedEventArgs e)
        {
            // Forwards the add key once per click; the held-button repeat is handled by the mouse
            // handlers.
            EvroRel.USBInterface.SimulateKeys(myEnums.KeyType.ADD);
        }

        /// <summary>
        /// 语言
        /// </summary>
        private void Langage_Click(object sender, RoutedEventArgs e)
        {
            // Forwards the language key to the device.
            EvroRel.USBInterface.SimulateKeys(myEnums.KeyType.LANG);
        }


        /// <summary>
        /// 模式
        /// </summary>
        private void Mode_Click(object sender, RoutedEventArgs e)
        {
            // On the parameter (33) and upgrade (34) screens, Mode clicks are held back while
            // locked.
            if ("33".Equals(strCmdBefore) || "34".Equals(strCmdBefore))
            {
                if (intLock == 0)
                {
                    // The fourth Mode click in a row unlocks; example: three clicks, then a device
                    // message, then one click leaves the count at 1, because handle reset it.
                    if (++intModeClickCount == 4)
                    {
                        lblLockParaNotice.Content = ConvertUtils.GetResource("VIRTUALPANEL_UNLOCK");
                        lblLockUpgradeNotice.Content = ConvertUtils.GetResource("VIRTUALPANEL_UNLOCK");
                        // Once unlocked, nothing in this file sets the lock back, so later clicks
                        // pass through.
                        intLock = 1;
                        intModeClickCount = 0;
                        return;
                    }
                    return;
                }
            }

            // Reached on other screens and after unlocking; the locked clicks above return before
            // sending.
            EvroRel.USBInterface.SimulateKeys(myEnums.KeyType.MD);
        }

        /// <summary>
        /// 清点/返回
        /// </summary>
        private void BatOrBack_Click(object sender, RoutedEventArgs e)
        {
            // Forwards the back key to the device.
            EvroRel.USBInterface.SimulateKeys(myEnums.KeyType.BACK);
        }

        /// <summary>
        /// 菜单/OK
        /// </summary>
        private void MenuOrOK_Click(object sender, RoutedEventArgs e)
        {
            // On the upgrade screen while locked, the lock notice is shown.
            if ("34".Equals(strCmdBefore))
            {
                if (intLock == 0)
                {
                    gridLockUpgrade.Visibility = Visibility.Visible;
                }
            }

            // The OK key is still sent, including when the lock notice was just shown.
            EvroRel.USBInterface.SimulateKeys(myEnums.KeyType.OK);
        }

        /// <summary>
        /// 上
        /// </summary>
        private void UP_Click(object sender, RoutedEventArgs e)
        {
            // Forwards the up key to the device.
            EvroRel.USBInterface.SimulateKeys(myEnums.KeyType.UP);
        }

        /// <summary>
        /// 下
        /// </summary>
        private void DOWN_Click(object sender, RoutedEventArgs e)
        {
            // Forwards the down key to the device.
            EvroRel.USBInterface.SimulateKeys(myEnums.KeyType.DOWN);
        }

        /// <summary>
        /// 右
        /// </summary>
        private void RIGHT_Click(object sender, RoutedEventArgs e)
        {
            // On the parameter screen while locked, Right only shows the lock notice and sends no
            // key.
            if (this.strCmdBefore == "33" && intLock == 0)
            {
                this.gridLockPara.Visibility = Visibility.Visible;
                return;
            }
            EvroRel.USBInterface.SimulateKeys(myEnums.KeyType.RIGHT);
        }

        /// <summary>
        /// 左
        /// </summary>
        private void LEFT_Click(object sender, RoutedEventArgs e)
        {
            if (this.strCmdBefore == "33" && intLock == 0)
            {
                // Same lock rule as Right: while locked on the parameter screen no key is sent.
                this.gridLockPara.Visibility = Visibility.Visible;
                return;
            }

            EvroRel.USBInterface.SimulateKeys(myEnums.KeyType.LEFT);

        }

        // 皮肤改变
        private void SkinChange_Click(object sender, RoutedEventArgs e)
        {
            // Cycles through four themes: 0, 1, 2, 3, then back to 0; example: from 3 the
            // increment gives 4, which resets to 0.
            if (3 < ++intSkinChange) intSkinChange = 0;

            // Themes 0 and 1 only switch to their own grids and background colours.
            if (intSkinChange == 0)
            {
                gridThemeMain.Visibility = Visibility.Visible;
                gridThemeNew.Visibility = Visibility.Collapsed;
                gridThemeOthers.Visibility = Visibility.Collapsed;
                girdMain.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 66, 90, 106));
            }
            else if (intSkinChange == 1)
            {
                gridThemeNew.Visibility = Visibility.Visible;
                gridThemeMain.Visibility = Visibility.Collapsed;
                gridThemeOthers.Visibility = Visibility.Collapsed;
                girdMain.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 79, 75, 74));
            }
            else
            {
                string strImagePath = "";
                // Themes 2 and 3 reload all twelve button images from names built from the theme
                // name and the image index k.
                for (int k = 0; k < 12; k++)
                {
                    strImagePath = strImg + "ico_theme_" + Consts.VIRTUALPANEL_SKIN_NAME[intSkinChange] + "_" + k + ".png";
                    imgSkin[k].Source = new BitmapImage(new Uri(strImagePath, UriKind.RelativeOrAbsolute));
                }
                gridThemeMain.Visibility = Visibility.Collapsed;
                gridThemeNew.Visibility = Visibility.Collapsed;
                gridThemeOthers.Visibility = Visibility.Visible;
                lblThemePrint.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 255, 255, 255));

                // Theme 2 gives a blue-grey frame; theme 3 a light grey frame with darker print
                // text.
                if (intSkinChange == 2)
                {
                    girdMain.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 74, 84, 111));
                    bdTheme.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 74, 84, 111));
                    bdTheme.BorderBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 74, 84, 111));
                    imgCurr.IsEnabled = true;
                }
                else if (intSkinChange == 3)
                {
                    girdMain.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 79, 75, 74));
                    bdTheme.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 195, 195, 193));
                    bdTheme.BorderBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 195, 195, 193));
                    lblThemePrint.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 79, 75, 74));
                    imgCurr.IsEnabled = true;
                }
            }
        }

        /// <summary>
        /// Hides the window instead of letting it close.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Hiding keeps the instance alive, so its USB thread and message handler keep running.
            this.Hide();
        }
        /// <summary>
        /// Closing is cancelled so the window can be shown again with its state intact.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // Set after the base call so the cancel is kept.
            e.Cancel = true;
            this.Hide();
        }
        /// <summary>
        /// 关闭
        /// </summary>
        private void Close_Click(object sender, RoutedEventArgs e)
        {
            // The close button only hides the window.
            this.Hide();
        }

        /// <summary>
        /// 载入
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Sets the USB indicator once at load; after that the watcher thread keeps it current.
            if (!GlobalStatus.Devicestatus)
            {
                this.gridUSBConnect.Visibility = Visibility.Visible;
                this.imgUSBConnect.Source = new BitmapImage(new Uri(strImg + "ico_usb_disconnected.png", UriKind.RelativeOrAbsolute));
            }
            else
            {
                this.gridUSBConnect.Visibility = Visibility.Collapsed;
                this.imgUSBConnect.Source = new BitmapImage(new Uri(strImg + "ico_usb_connected.png", UriKind.RelativeOrAbsolute));
            }
        }

        // 菜单长按加清分定时
        private static void OnTimedEvent(object source, ElapsedEventArgs e)
        {
            // Runs on a thread-pool thread when the timer elapses and sends the key directly,
            // without the dispatcher.
            EvroRel.USBInterface.SimulateKeys(myEnums.KeyType.ADD);
        }

        /// <summary>
        /// Tells the real-time view in the main window to change its business type, then sends the
        /// business key to the device.
        /// </summary>
        private void imgBisuness_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            MainWindow winMain = null;

            // The first open MainWindow found is used; with none open, only the key is sent.
            foreach (Window win in System.Windows.Application.Current.Windows)
            {
                if (win.GetType() == typeof(MainWindow))
                {
                    winMain = win as MainWindow;
                    break;
                }
            }

            if (null != winMain)
            {
                // Expects the first tab of the main window to hold a Grid whose first child is the
                // real-time view.
                Grid gridTab0 = (winMain.calmenexTabControl.Items[0] as TabItem).Content as Grid;
                RealTimeViewUserControl ucRtv = gridTab0.Children[0] as RealTimeViewUserControl;
                if (null != ucRtv)
                {
                    // Only called when the first child really is a RealTimeViewUserControl.
                    ucRtv.visualBord_ChangeBusynessType();
                }

            }

            // The key is sent whether or not the main window was found.
            EvroRel.USBInterface.SimulateKeys(myEnums.KeyType.BIS);
        }

        /// <summary>
        /// Forwards the teller key to the device without changing this window.
        /// </summary>
        private void BankTeller_Clike(object sender, MouseButtonEventArgs e)
        {
            EvroRel.USBInterface.SimulateKeys(myEnums.KeyType.BCS);
        }

    }
}
