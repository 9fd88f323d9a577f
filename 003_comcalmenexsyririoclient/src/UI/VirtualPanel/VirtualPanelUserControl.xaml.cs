/*
 * Mirrors a bill counter's front panel inside a WPF control and sends the user's button presses
 * back to the device as key codes. A background thread waits on the main window's USB wait handle
 * and, on the UI thread, shows or hides the disconnected overlay and rebuilds the transfer object
 * whose message event feeds handle. handle marshals each message to the dispatcher and switches on
 * its command code to one view method, which hides the other grids, shows its own and decodes
 * fixed byte offsets of the payload. Counting messages update shared fields (counts, totals, alarm
 * and tally counters, the face-value table and the static serial-number list), and the query,
 * serial-number paging and main panel views read those fields later. Button handlers and a repeat
 * timer forward key codes through the USB interface, and the panel changes only when the device
 * answers with new messages.
 */
using log4net;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Media;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using EvroRel.UsbTransfer;
using com.calmenex.syririo.client.Common;
using EvroRel.Common;

namespace com.calmenex.syririo.client.UI.VirtualPanel
{
	/// <summary>
	/// VirtualPanelUserControl.xaml 的交互逻辑
	/// </summary>
	public partial class VirtualPanelUserControl : System.Windows.Controls.UserControl
	{
        /// <summary>
        /// Named logger shared by all instances; Create and handle write failures here instead of
        /// letting exceptions escape to the constructor or the dispatcher.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger("syririoLogger");

        /// <summary>
        /// Replaced by Create on every reconnect; its msgHandle event is the only route by which
        /// device messages reach handle.
        /// </summary>
        private N21virtualBoardTransfer transfer;
        private EvroRel.Common.wrBillCounter bc;

        /// <summary>
        /// Eight menu icons in the order init assigns them; MenuPanelView indexes this array with
        /// the item number sent by the device, so the order must match Consts.VIRTUALPANEL_MENU.
        /// </summary>
        private Image[] img = new Image[8];
        /// <summary>
        /// Twelve skin images; SkinChange_Click loads the file with suffix i into imgSkin[i], so
        /// this order is tied to the theme image file names.
        /// </summary>
        private Image[] imgSkin = new Image[12];
        /// <summary>
        /// Year, month, day, hour, minute and second labels; timeSetFlg indexes this array, and the
        /// time editor keeps its values only as the text of these labels.
        /// </summary>
        private Label[] lblTimeSet = new Label[6];
        /// <summary>
        /// This array and the next two hold the eight rows of one serial-number page and are
        /// written together, row by row, by CurrencyNoViewChange.
        /// </summary>
        private Label[] lblCurrNum = new Label[8];
        private Label[] lblCurrNo = new Label[8];
        private Label[] lblWaringName = new Label[8];

        /// <summary>
        /// Display mode taken from data[0] of the panel-mode message; CurrentInfoView uses it to
        /// decide which total grid to refresh: 0, 1, or any other value.
        /// </summary>
        private int intMode;
        private int intBeforeType;
        private int intBeforeCount;
        private int intFaceValue;
        private int intTotal;
        private int intTotalView;
        private int intCount;
        /// <summary>
        /// Alarms in the current counting run; reset when a note with count 1 arrives and shown on
        /// the main panel and in the query view.
        /// </summary>
        private int intWaringCount;
        /// <summary>
        /// Level from data[1] of the panel-mode message; InfoSearch uses it as an index into
        /// Consts.VIRTUALPANEL_TEXT_INFRARED.
        /// </summary>
        private int intLinMingDu;
        /// <summary>
        /// This field and the next three are tallies changed only through SetEdithon and cleared
        /// together when a run restarts at count 1.
        /// </summary>
        private int intEdithon99;
        private int intEdithon05;
        private int intSet5;
        private int intSet4;
        /// <summary>
        /// Count of the previous message; a message with the same count is treated as a correction
        /// of the same note, not a new one.
        /// </summary>
        private int intCountBefore;
        private string strResult;
        /// <summary>
        /// This field and the next two hold the previous note's alarm state, tally byte and alarm
        /// code, which CurrentInfoView compares against the current note.
        /// </summary>
        private bool booWaringBefore;
        private int intEdithonBefore;
        private int intResultBefore;
        /// <summary>
        /// Set to 1 by MainPanelInit(1) and cleared at the end of MainPanelView, so only the first
        /// panel view after a menu switch shows a count of "0".
        /// </summary>
        private int intInitType;
        /// <summary>
        /// Skin index, cycled 0 to 3 by SkinChange_Click; 0 selects the default theme grid.
        /// </summary>
        private int intSkinChange;
        /// <summary>
        /// Selects which paged view receives page messages: 0 none, 1 the manual, 2 the
        /// serial-number list; only SubMenuView sets it.
        /// </summary>
        private int nowStatus;
        /// <summary>
        /// Index into lblTimeSet of the field being edited, kept in 0..5 by the left and right
        /// keys.
        /// </summary>
        private int timeSetFlg;

        /// <summary>
        /// Relative pack URI prefix; each image load appends a file name and builds the URI with
        /// UriKind.RelativeOrAbsolute.
        /// </summary>
        private string strImg = "/syririo;component/Resources/Images/VirtualPanel/";/** 图片路径 */
        /// <summary>
        /// Repeat timer for a long press; System.Timers.Timer raises Elapsed on a thread-pool
        /// thread, not on the dispatcher.
        /// </summary>
        private System.Timers.Timer aTimer = new System.Timers.Timer();       
        /// <summary>
        /// Current page shared by the manual and the serial-number views; SubMenuView resets it to
        /// 1 when either is entered.
        /// </summary>
        private int intPageNum = 1;
        /// <summary>
        /// Face value (boxed int) to its count from the last end-of-count message; InfoSearch sorts
        /// the keys and casts the values back to int.
        /// </summary>
        private Hashtable htFaceValue = new Hashtable();
        /// <summary>
        /// Static, so all instances of this control share one list and it outlives any one control;
        /// CurrencyNoView builds it, CurrentInfoView patches the alarm text of its last entry and
        /// CurrencyNoViewChange pages it.
        /// </summary>
        private static List<MoneyInfo> lstMoneyInfo = new List<MoneyInfo>();
        /// <summary>
        /// One row of the serial-number list; Number holds the note count as text and is matched
        /// against intCount.ToString() and the count of the serial-number message.
        /// </summary>
        private class MoneyInfo
        {
            /// <summary> 计数 </summary>
            public string Number { get; set; }
            /// <summary> 金额号码 </summary>
            public string CurrencyNo { get; set; }
            /// <summary> 告警名称 </summary>
            public string WaringName { get; set; }
        }

		/// <summary>
		/// InitializeComponent must run first because init copies the named XAML elements into the
		/// arrays; the connection thread starts last, after those arrays are filled.
		/// </summary>
		public VirtualPanelUserControl()
		{
			this.InitializeComponent();
            
            // When the vendor check returns false, the ten vendor images are hidden; otherwise
            // they keep their XAML visibility.
            if(!CheckUtils.isCalmeNexVender())
            {
                imgCalmenex1.Visibility = Visibility.Hidden;
                imgCalmenex2.Visibility = Visibility.Hidden;
                imgCalmenex3.Visibility = Visibility.Hidden;
                imgCalmenex4.Visibility = Visibility.Hidden;
                imgCalmenex5.Visibility = Visibility.Hidden;
                imgCalmenex6.Visibility = Visibility.Hidden;
                imgCalmenex7.Visibility = Visibility.Hidden;
                imgCalmenex8.Visibility = Visibility.Hidden;
                imgCalmenex9.Visibility = Visibility.Hidden;
                imgCalmenex10.Visibility = Visibility.Hidden;
            }

            init();

            // The thread runs USBConnect's endless loop; IsBackground lets the process exit
            // without this thread being stopped or joined.
            System.Threading.Thread threadDevConnect = new System.Threading.Thread(() =>
            {
                this.USBConnect();
            });
            threadDevConnect.IsBackground = true;
            threadDevConnect.Start();
		}

        /// <summary>
        /// Fills the lookup arrays so later code can index controls by numbers sent from the
        /// device, then calls Create to subscribe to device messages.
        /// </summary>
        private void init() 
        {
            img[0] = imgVersion;
            img[1] = imgSetting;
            img[2] = imgSearch;
            img[3] = imgCurrencyNo;
            img[4] = imgSupport;
            img[5] = imgManual;
            img[6] = imgUpgrade;
            img[7] = imgTimeSetting;
           
            lblTimeSet[0] = lblYear;
            lblTimeSet[1] = lblMonth;
            lblTimeSet[2] = lblDay;
            lblTimeSet[3] = lblHour;
            lblTimeSet[4] = lblMinute;
            lblTimeSet[5] = lblSecond;
            
            lblCurrNum[0] = lblCurrNoNumber1;
            lblCurrNum[1] = lblCurrNoNumber2;
            lblCurrNum[2] = lblCurrNoNumber3;
            lblCurrNum[3] = lblCurrNoNumber4;
            lblCurrNum[4] = lblCurrNoNumber5;
            lblCurrNum[5] = lblCurrNoNumber6;
            lblCurrNum[6] = lblCurrNoNumber7;
            lblCurrNum[7] = lblCurrNoNumber8;
            lblCurrNo[0] = lblCurrNo1;
            lblCurrNo[1] = lblCurrNo2;
            lblCurrNo[2] = lblCurrNo3;
            lblCurrNo[3] = lblCurrNo4;
            lblCurrNo[4] = lblCurrNo5;
            lblCurrNo[5] = lblCurrNo6;
            lblCurrNo[6] = lblCurrNo7;
            lblCurrNo[7] = lblCurrNo8;
            lblWaringName[0] = lblWaringName1;
            lblWaringName[1] = lblWaringName2;
            lblWaringName[2] = lblWaringName3;
            lblWaringName[3] = lblWaringName4;
            lblWaringName[4] = lblWaringName5;
            lblWaringName[5] = lblWaringName6;
            lblWaringName[6] = lblWaringName7;
            lblWaringName[7] = lblWaringName8;

            imgSkin[0] = imgLang;
            imgSkin[1] = imgBisuness;
            imgSkin[2] = imgUp;
            imgSkin[3] = imgBankTeller;
            imgSkin[4] = imgCurr;
            imgSkin[5] = imgLeft;
            imgSkin[6] = imgDown;
            imgSkin[7] = imgRight;
            imgSkin[8] = imgAdd;
            imgSkin[9] = imgMd;            
            imgSkin[10] = imgBack;
            imgSkin[11] = imgMenu;
            
            Create();
        }

        /// <summary>
        /// Gets the bill counter from UsbServer and, when one is returned, wraps it in a new
        /// transfer object and subscribes handle to its messages; when none is returned, no new
        /// handler is attached until a later reconnect calls Create again.
        /// </summary>
        private void Create()
        {
            try
            {
                bc = UsbServer.getBillCounter();
                if (bc != null)
                {
                    transfer = new N21virtualBoardTransfer(bc);
                    if (transfer != null)
                    {
                        transfer.msgHandle += new N21virtualBoardTransfer.msg(this.handle);
                    }
                }
            }
            catch (System.Exception e1)
            {
                // Errors are logged and not rethrown, so the constructor and the reconnect path
                // continue even if subscription fails.
                log.Error("监控虚拟面板消息失败", e1);
            }
        }

        /// <summary>
        /// Runs forever on the background thread started by the constructor, reacting to each USB
        /// connect or disconnect signal from the main window.
        /// </summary>
        private void USBConnect()
        {
            while(true)
            {
                // Clearing the handle before waiting makes the loop block until the handle is set
                // again, instead of looping repeatedly while an earlier signal is still set.
                MainWindow.USBConnect.Reset();
                MainWindow.USBConnect.WaitOne();

                // Invoke is synchronous, so the thread waits until the UI work ends; controls and
                // transfer are only touched on the dispatcher thread.
                this.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Action(() => {
                    if (!GlobalStatus.Devicestatus)
                    {
                        gridUSBConnect.Visibility = Visibility.Visible;
                        imgUSBConnect.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(strImg + "ico_usb_disconnected.png", System.UriKind.RelativeOrAbsolute));
                    }
                    else
                    {
                        // The old transfer is disposed before Create assigns a new one, so the old
                        // object is released before the field is replaced.
                        if (transfer != null)
                        {
                            transfer.Dispose();
                        }
                        Create();
                        gridUSBConnect.Visibility = Visibility.Hidden;
                        imgUSBConnect.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(strImg + "ico_usb_connected.png", System.UriKind.RelativeOrAbsolute));
                    }
                }));
            }
        }

        /// <summary>
        /// 从数钞机接收的数据处理
        /// </summary>
        /// <param name="cmd">命令种类</param>
        /// <param name="data">数据</param> 
        private void handle(int cmd, byte[] data)
        {
            // Device messages can arrive on a non-UI thread, so all work runs through
            // Dispatcher.Invoke, which blocks the caller until the UI thread finishes.
            this.Dispatcher.Invoke(new Action(() =>
            {
                try
                {
                    // The date and time labels come from the PC clock and refresh on every message
                    // of any kind, not on a timer.
                    lblDate.Content = System.DateTime.Now.ToString("MM-dd");
                    lblTime.Content = System.DateTime.Now.ToString("HH:mm");
                    // The command is formatted as at least two uppercase hex digits, for example
                    // 48 gives "30" and 176 gives "B0"; the case labels are written in that form.
                    string cData = cmd.ToString("X2");
                    switch (cData)
                    {
                        case "08": // 进入面板模式
                            MainPanelInit(0);
                            MainPanelView(data);
                            break;
                        case "10":// 当前钞票信息（每张都返回）
                            // Per-note messages with this code are ignored; counting data is taken
                            // only from code "11".
                            break;
                        case "11":// 当前钞票信息
                            CurrentInfoView(data);
                            break;
                        case "12":// 钞票冠字号码
                            CurrencyNoView(data);
                            break;
                        case "13":// 自检完成，状态正确
                            gridWaringDialog.Visibility = Visibility.Hidden;
                            break;
                        case "14":// 自检失败，请拔掉数钞机USB连接线，重新连接                            
                            gridWaringDialog.Visibility = Visibility.Hidden;
                            break;
                        case "15":// 数钞完成时张数、金额
                            FaceValueView(data);
                            break;
                        case "30":// 菜单模式切换                        
                            MenuPanelView(data);
                            break;
                        case "31":// 进入子菜单
                            SubMenuView(data);
                            break;
                        case "32":// 子菜单下翻页
                            PageChange(data);
                            break;
                        case "33":// 参数设置
                            ParaSetting(data);
                            break;
                        case "34":// 软件升级                           
                            SoftwareUpgrade(data);
                            break;
                        case "38":// 时间设置
                            TimeSetting(data);
                            break;
                        case "B0":// SD卡
                            {
                                // int.Parse of a byte's text gives the byte value; 0 selects the
                                // no-card icon and any other value the card icon.
                                if (int.Parse(data[0].ToString()) == 0)
                                {
                                    this.imgSD.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(strImg + "ico_nosd.png", System.UriKind.RelativeOrAbsolute));
                                }
                                else
                                {
                                    this.imgSD.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(strImg + "ico_sd.png", System.UriKind.RelativeOrAbsolute));
                                }
                                break;
                            }
                        default:
                            break;
                    }
                }
                catch (System.Exception ex)
                {
                    // Any exception from a view method is logged here, so one bad message can
                    // leave the panel partly updated but does not stop later messages.
                    log.Error("虚拟面板处理失败！", ex);
                }
            }));
        }

        /// <summary>
        /// 进入面板模式
        /// </summary>
        /// <param name="type"></param>
        private void MainPanelInit(int type)
        {
            // Clears the counting display and intTotal; MainPanelView and CurrentInfoView fill
            // these labels again as new data arrives.
            lblWaringTitle.Visibility = Visibility.Hidden;
            lblWaringCount.Visibility = Visibility.Hidden;
            lblWaringCount.Content = "0";
            lblCurrentCount.Content = "0";
            lblNowMoney.Content = "";
            lblTotal.Content = "0";
            lblCurrencyNo.Content = "";
            intTotal = 0;
            // Only MenuPanelView passes 1, which also clears the "before" values and sets
            // intInitType so the next panel view shows a zero count.
            if (type == 1)
            {
                lblBeforeValue.Content = "0";
                lblTotalOtherValue.Content = "0";
                intBeforeCount = 0;
                intInitType = 1;
            }
        }

        /// <summary>
        ///  进入面板模式
        /// </summary>
        /// <param name="data">数据</param>
        private void MainPanelView(byte[] data)
        {
            // intVal is reused for several unrelated fields below; dataB holds two-byte values.
            int intVal = 0;
            byte[] dataB = new byte[2];
            // Messages shorter than 8 bytes are ignored, leaving the previous grids visible.
            if (data.Length >= 8)
            {                
                gridParaSetting.Visibility = Visibility.Hidden;//参数设置子菜单                
                gridSearch.Visibility = Visibility.Hidden;//查询子菜单
                gridVersion.Visibility = Visibility.Hidden;//版本查询
                gridSupport.Visibility = Visibility.Hidden;//技术支持
                gridManual.Visibility = Visibility.Hidden;//机器操作说明书
                gridCurrencyNo.Visibility = Visibility.Hidden;//冠字号码查看
                gridMenuPanel.Visibility = Visibility.Hidden;//菜单模式
                gridTimeSetting.Visibility = Visibility.Hidden;//时间设置图片
                gridUpgrade.Visibility = Visibility.Hidden;//软件升级
                gridMainPanel.Visibility = Visibility.Visible;

                // Mode 3 is accepted but leaves the mode and clearing images as they were; modes
                // outside 0..6 also change no images.
                intMode = int.Parse(data[0].ToString());
                if (intMode >= 0 && intMode <= 6)
                {
                    if (intMode != 3)
                    {
                        imgMode.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(strImg + Consts.VIRTUALPANEL_MODE[intMode][0], System.UriKind.RelativeOrAbsolute));
                        imgQingFen.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(strImg + Consts.VIRTUALPANEL_MODE[intMode][1], System.UriKind.RelativeOrAbsolute));
                    }
                }
                // Level 0 hides the icon, 1..4 select an image, and any other value leaves the
                // icon unchanged.
                intLinMingDu = int.Parse(data[1].ToString());
                if (intLinMingDu >= 0 && intLinMingDu <= 4)
                {
                    if (intLinMingDu == 0)
                    {
                        imgLinMingDu.Visibility = Visibility.Hidden;
                    }
                    else
                    {
                        imgLinMingDu.Visibility = Visibility.Visible;
                        imgLinMingDu.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(strImg + Consts.VIRTUALPANEL_SEN[intLinMingDu], System.UriKind.RelativeOrAbsolute));
                    }
                }

                dataB[0] = data[2];
                dataB[1] = data[3];
                // BitConverter reads the two bytes in host byte order, low byte first on a
                // little-endian machine: bytes 0x2C, 0x01 give 300; 0 hides the label.
                intVal = BitConverter.ToInt16(dataB, 0);
                if (intVal == 0)
                {
                    lblBat.Visibility = Visibility.Hidden;
                }
                else
                {
                    lblBat.Visibility = Visibility.Visible;
                    lblBat.Content = string.Format(ConvertUtils.GetResource("VIRTUALPANEL_INITCOUNT"), intVal);
                }

                // The low two bits of data[4] index the infrared resource name: 0x06 & 3 gives 2;
                // only index 0 gets the first brush, any other index the second.
                intVal = int.Parse(data[4].ToString()) & 3;
                if (intVal >= 0 && intVal <= 3)
                {
                    lblInfrare.Content = ConvertUtils.GetResource(Consts.VIRTUALPANEL_IMGAGE_INFRARED[intVal]);
                    if (intVal == 0)
                    {
                        lblInfrare.Foreground = new SolidColorBrush(Color.FromArgb(255, 112, 112, 106));
                    }
                    else
                    {
                        lblInfrare.Foreground = new SolidColorBrush(Color.FromArgb(255, 232, 240, 66));
                    }
                }
                // Bit 2 of data[4] is reduced to 0 or 1 to index the accumulate image: 0x06 & 4 is
                // 4, which becomes 1.
                intVal = int.Parse(data[4].ToString()) & 4;
                if (intVal != 0)
                {
                    intVal = 1;
                }
                imgAccumulate.Source = new BitmapImage(new System.Uri(strImg + Consts.VIRTUALPANEL_ACCUMULATE[intVal], System.UriKind.RelativeOrAbsolute));
                // data[5] minus one; type 1 shows a piece count, other types show the face value
                // with the currency unit.
                intBeforeType = int.Parse(data[5].ToString()) - 1;
                if (intBeforeType <= 2)
                {
                    // Mode 0 uses the main total grid, mode 1 shows the running total in the other
                    // grid, and all remaining modes show face value or count in the other grid.
                    if (intMode == 0)
                    {
                        gridTotalMain.Visibility = Visibility.Visible;
                        gridTotalOther.Visibility = Visibility.Hidden;
                        imgBeforeView.Source = new BitmapImage(new System.Uri(strImg + Consts.VIRTUALPANEL_BEFOREVIEW[intBeforeType], System.UriKind.RelativeOrAbsolute));
                        lblBeforeView.Content = ConvertUtils.GetResource("VIRTUALPANEL_YUAN");
                        lblBeforeValue.Content = intFaceValue.ToString();
                        if (intBeforeType == 1)
                        {
                            lblBeforeView.Content = ConvertUtils.GetResource("VIRTUALPANEL_PIECES");
                            // Right after a menu switch intInitType is 1, so "0" is shown instead
                            // of the count left over from the previous run.
                            lblBeforeValue.Content = (intInitType == 1 ? "0" : intCount.ToString());
                        }
                    }
                    else if (intMode == 1)
                    {
                        gridTotalMain.Visibility = Visibility.Hidden;
                        gridTotalOther.Visibility = Visibility.Visible;
                        imgTotalOther.Source = new BitmapImage(new System.Uri(strImg + Consts.VIRTUALPANEL_BEFOREVIEW[intBeforeType], System.UriKind.RelativeOrAbsolute));
                        lblTotalOtherView.Content = ConvertUtils.GetResource("VIRTUALPANEL_YUAN");
                        lblTotalOtherValue.Content = intTotal.ToString();
                    }
                    else
                    {
                        gridTotalMain.Visibility = Visibility.Hidden;
                        gridTotalOther.Visibility = Visibility.Visible;
                        imgTotalOther.Source = new BitmapImage(new System.Uri(strImg + Consts.VIRTUALPANEL_BEFOREVIEW[intBeforeType], System.UriKind.RelativeOrAbsolute));
                        lblTotalOtherView.Content = ConvertUtils.GetResource("VIRTUALPANEL_YUAN");
                        lblTotalOtherValue.Content = intFaceValue.ToString();
                        if (intBeforeType == 1)
                        {
                            lblTotalOtherView.Content = ConvertUtils.GetResource("VIRTUALPANEL_PIECES");
                            lblTotalOtherValue.Content = (intInitType == 1 ? "0" : intCount.ToString());
                        }
                    }
                }
                // data[6] minus one must fall in 0..10 to select a currency mark: data[6] = 1
                // gives index 0; other values keep the previous image.
                intVal = int.Parse(data[6].ToString()) - 1;
                if (intVal >= 0 && intVal <= 10)
                {
                    imgCurrency.Source = new BitmapImage(new System.Uri(strImg + Consts.VIRTUALPANEL_MONEYMARK[intVal], System.UriKind.RelativeOrAbsolute));
                }
                // Cleared so later panel views show the real count again.
                intInitType = 0;
            }
        }

        /// <summary>
        /// 钞票信息
        /// </summary>
        /// <param name="data">数据</param>
        private void CurrentInfoView(byte[] data)
        {
            // Payload layout: bytes 0-1 note count, 2-5 total amount, 6-7 alarm code, 8-9 pre-set
            // count, 10 face value, 11 tally flags; messages under 12 bytes are ignored.
            int intVal = 0;
            if (data.Length >= 12)
            {
                byte[] cbyte = new byte[2];
                cbyte[0] = data[0];
                cbyte[1] = data[1];
                // Two-byte count in host byte order: bytes 0x05, 0x00 give 5.
                intCount = BitConverter.ToInt16(cbyte, 0);
                lblCurrentCount.Content = intCount.ToString();
                byte[] tbyte = new byte[4];
                tbyte[0] = data[2];
                tbyte[1] = data[3];
                tbyte[2] = data[4];
                tbyte[3] = data[5];
                // Four-byte total; the copy in intTotalView is what InfoSearch later shows.
                intTotal = BitConverter.ToInt32(tbyte, 0);
                intTotalView = intTotal;
                lblTotal.Content = intTotal.ToString();
                byte[] acbyte = new byte[2];
                acbyte[0] = data[6];
                acbyte[1] = data[7];
                bool booStatus = false;
                // Alarm code 0 marks a normal note and stores "√", which CurrencyNoViewChange
                // compares against to style rows.
                if (BitConverter.ToInt16(acbyte, 0) == 0)//正常
                {
                    booStatus = false;
                    strResult = "√";
                }
                else
                {
                    booStatus = true;
                    // A non-zero code builds a resource key with at least two uppercase hex
                    // digits, for example code 10 gives "WARINGCODE_0A", and opens the warning
                    // dialog with that text.
                    strResult = ConvertUtils.GetResource("WARINGCODE_" + BitConverter.ToInt16(acbyte, 0).ToString("X2"));
                    gridWaringDialog.Visibility = Visibility.Visible;
                    lblWaringDialogContent.Content = strResult;
                }
                // Tally flag byte for this note; SetEdithon uses only its low four bits.
                intVal = int.Parse(data[11].ToString());
                // Count 1 starts a new run: the alarm and tally counters are zeroed, then this
                // note is counted once.
                if (intCount == 1)
                {
                    intWaringCount = 0;
                    intSet5 = intSet4 = 0;
                    intEdithon99 = intEdithon05 = 0;
                    if (booStatus)//告警
                    {
                        intWaringCount++;
                    }
                    if (BitConverter.ToInt16(acbyte, 0) == 0)
                    {
                        SetEdithon(intVal, intVal, 0);
                    }
                }
                else
                {
                    if (lstMoneyInfo.Count > 0)
                    {
                        // A re-report of the same note is recognized either because the last
                        // serial-number entry carries this count or because the previous message
                        // had the same count; its alarm text and tallies are then corrected
                        // instead of added again.
                        if (lstMoneyInfo[lstMoneyInfo.Count - 1].Number == intCount.ToString() || intCountBefore == intCount)
                        {
                            lstMoneyInfo[lstMoneyInfo.Count - 1].WaringName = strResult;
                            // An alarm is counted only when the same note changes from normal to
                            // alarm, so repeated alarm reports for one note add one alarm in
                            // total.
                            if (!booWaringBefore)//前一个不是告警
                            {
                                if (booStatus)//告警
                                {
                                    intWaringCount++;
                                }
                            }
                            // Both reports normal but with different flags: type 2 moves the note
                            // from its old tally to the new one.
                            if (BitConverter.ToInt16(acbyte, 0) == 0 && intResultBefore == 0)//两个都是正常信息
                            {
                                if (intEdithonBefore != intVal)
                                {
                                    SetEdithon(intEdithonBefore, intVal, 2);
                                }
                            }
                            else if (BitConverter.ToInt16(acbyte, 0) != 0 && intResultBefore == 0)//转为告警
                            {
                                // The note has become an alarm: type 1 only removes the tally
                                // added by its earlier normal report.
                                SetEdithon(intEdithonBefore, intVal, 1);
                            }
                            else if (BitConverter.ToInt16(acbyte, 0) == 0 && intResultBefore != 0)//转为正常
                            {
                                // The note has become normal: the earlier alarm report added no
                                // tally, so the current flags are added once.
                                SetEdithon(intVal, intVal, 0);
                            }
                        }
                        else
                        {
                            // A different note: an alarm raises the alarm count, a normal note is
                            // tallied by its flags.
                            if (BitConverter.ToInt16(acbyte, 0) != 0)//告警
                            {
                                intWaringCount++;
                            }
                            if (BitConverter.ToInt16(acbyte, 0) == 0)
                            {
                                SetEdithon(intVal, intVal, 0);
                            }
                        }
                    }
                    else
                    {
                        if (BitConverter.ToInt16(acbyte, 0) != 0)//告警
                        {
                            intWaringCount++;
                        }
                        if (BitConverter.ToInt16(acbyte, 0) == 0)
                        {
                            SetEdithon(intVal, intVal, 0);
                        }
                    }
                    // These two are updated only for notes after the first of a run; the lines
                    // below are updated for every note.
                    intResultBefore = BitConverter.ToInt16(acbyte, 0);
                    booWaringBefore = booStatus;
                }
                intEdithonBefore = intVal;
                intCountBefore = intCount;
                // The alarm labels are shown only while the run has at least one alarm.
                if (intWaringCount != 0)
                {
                    lblWaringTitle.Visibility = Visibility.Visible;
                    lblWaringCount.Visibility = Visibility.Visible;
                    lblWaringCount.Content = intWaringCount.ToString();
                }
                else
                {
                    lblWaringTitle.Visibility = Visibility.Hidden;
                    lblWaringCount.Visibility = Visibility.Hidden;
                }
                byte[] ibbyte = new byte[2];
                ibbyte[0] = data[8];
                ibbyte[1] = data[9];
                // Pre-set count from bytes 8-9 and face value from byte 10 feed the same label
                // MainPanelView chose for the current mode.
                intBeforeCount = BitConverter.ToInt16(ibbyte, 0);
                intFaceValue = int.Parse(data[10].ToString());
                // Follows the same mode and type rules as MainPanelView, so the label keeps
                // showing the same kind of value as the panel changes.
                if (intMode == 0)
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
                else if (intMode == 1)
                {
                    lblTotalOtherValue.Content = intTotal.ToString();
                }
                else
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

        /// <summary>
        /// 设置加标减标
        /// </summary>
        /// <param name="valB">之前钞票信息</param>
        /// <param name="valN">当前钞票信息</param>
        /// <param name="type">0:加标1:减标2:修正</param>
        private void SetEdithon(int valB, int valN, int type)
        {
            // type 0 adds valB's low nibble to the tallies; types 1 and 2 first subtract valB and
            // type 2 then adds valN. Nibble 0 counts in intSet4, 1 in intEdithon99 and intSet5,
            // every other value in intEdithon05 and intSet5; for example, type 2 with old 0x01 and
            // new 0x02 lowers intEdithon99, raises intEdithon05 and leaves intSet5 the same.
            if (type == 0)
            {
                if ((valB & 0x0F) == 0)
                {
                    intSet4++;
                    return;
                }
                else if (0x01 == (valB & 0x0F))
                {
                    intEdithon99++;
                    intSet5++;
                    return;
                }
                else if (0x02 == (valB & 0x0F))
                {
                    intEdithon05++;
                    intSet5++;
                    return;
                }
                else
                {
                    intEdithon05++;
                    intSet5++;
                    return;
                }
            }
            else
            {
                // Reverses the tally of the earlier report, using the same nibble groups as the
                // adding branch.
                if ((valB & 0x0F) == 0)
                {
                    intSet4--;
                }
                else if (0x01 == (valB & 0x0F))
                {
                    intEdithon99--;
                    intSet5--;
                }
                else if (0x02 == (valB & 0x0F))
                {
                    intEdithon05--;
                    intSet5--;
                }
                else
                {
                    intEdithon05--;
                    intSet5--;
                }
                // Only a correction adds the new flags back; type 1 stops after subtracting.
                if (type == 2)
                {
                    if ((valN & 0x0F) == 0)
                    {
                        intSet4++;
                        return;
                    }
                    else if (0x01 == (valN & 0x0F))
                    {
                        intEdithon99++;
                        intSet5++;
                        return;
                    }
                    else if (0x02 == (valN & 0x0F))
                    {
                        intEdithon05++;
                        intSet5++;
                        return;
                    }
                    else
                    {
                        intEdithon05++;
                        intSet5++;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// 冠字号码
        /// </summary>
        /// <param name="data">数据</param>
        private void CurrencyNoView(byte[] data)
        {
            // Payload layout: bytes 0-1 note count, bytes 2-11 serial number as ASCII; messages
            // under 12 bytes are ignored.
            int intVal = 0;
            string strStr = "";
            if (data.Length >= 12)
            {
                intVal = BitConverter.ToInt16(new byte[] { data[0], data[1] }, 0);
                byte[] convertByte = new byte[10];
                Array.Copy(data, 2, convertByte, 0, 10);
                // NUL padding is removed, so 8 characters followed by 2 NUL bytes become an
                // 8-character string.
                strStr = System.Text.Encoding.ASCII.GetString(convertByte).Replace("\0", "");
                lblCurrencyNo.Content = strStr;
                // Count 1 marks a new run, so the list from the previous run is emptied first.
                if (intVal == 1)
                {
                    lstMoneyInfo.Clear();
                }

                // Updates the last entry if it has the same count, otherwise appends; the alarm
                // text is whatever the latest CurrentInfoView left in strResult.
                if (lstMoneyInfo.Count > 0 && lstMoneyInfo[lstMoneyInfo.Count - 1].Number == intVal.ToString())
                {
                    lstMoneyInfo[lstMoneyInfo.Count - 1].CurrencyNo = strStr;
                    lstMoneyInfo[lstMoneyInfo.Count - 1].WaringName = strResult;
                }
                else
                {
                    MoneyInfo objMoney = new MoneyInfo();
                    objMoney.Number = intVal.ToString();
                    objMoney.CurrencyNo = strStr;
                    objMoney.WaringName = strResult;
                    lstMoneyInfo.Add(objMoney);
                }
            }
        }

        /// <summary>
        /// 点钞结束显示数据
        /// </summary>
        /// <param name="data">数据</param>
        private void FaceValueView(byte[] data)
        {
            // Payload holds five two-byte counts for the 100, 50, 20, 10 and 5 face values in
            // bytes 0-9; messages under 12 bytes are ignored.
            int intVal = 0;
            byte[] curbyte = new byte[2];
            string strNowMoney = "";
            if (data.Length >= 12)
            {
                curbyte[0] = data[0];
                curbyte[1] = data[1];
                intVal = BitConverter.ToInt16(curbyte, 0);
                // Zero counts are left out of the text but are still recorded below.
                if (intVal != 0)
                {
                    strNowMoney += "100" + ConvertUtils.GetResource("VIRTUALPANEL_YUAN") + ":" + intVal + ConvertUtils.GetResource("VIRTUALPANEL_PIECES") + " ";
                }
                // Recording zero as well replaces a non-zero count from an earlier run, so
                // InfoSearch does not show stale face values.
                CountFaceValue(100, intVal);
                curbyte[0] = data[2];
                curbyte[1] = data[3];
                intVal = BitConverter.ToInt16(curbyte, 0);
                if (intVal != 0)
                {
                    strNowMoney += "50" + ConvertUtils.GetResource("VIRTUALPANEL_YUAN") + ":" + intVal + ConvertUtils.GetResource("VIRTUALPANEL_PIECES") + " ";
                }
                CountFaceValue(50, intVal);
                curbyte[0] = data[4];
                curbyte[1] = data[5];
                intVal = BitConverter.ToInt16(curbyte, 0);
                if (intVal != 0)
                {
                    strNowMoney += "20" + ConvertUtils.GetResource("VIRTUALPANEL_YUAN") + ":" + intVal + ConvertUtils.GetResource("VIRTUALPANEL_PIECES") + " ";
                }
                CountFaceValue(20, intVal);
                curbyte[0] = data[6];
                curbyte[1] = data[7];
                intVal = BitConverter.ToInt16(curbyte, 0);
                if (intVal != 0)
                {
                    strNowMoney += "10" + ConvertUtils.GetResource("VIRTUALPANEL_YUAN") + ":" + intVal + ConvertUtils.GetResource("VIRTUALPANEL_PIECES") + " ";
                }
                CountFaceValue(10, intVal);
                curbyte[0] = data[8];
                curbyte[1] = data[9];
                intVal = BitConverter.ToInt16(curbyte, 0);
                if (intVal != 0)
                {
                    strNowMoney += "5" + ConvertUtils.GetResource("VIRTUALPANEL_YUAN") + ":" + intVal + ConvertUtils.GetResource("VIRTUALPANEL_PIECES") + " ";
                }
                CountFaceValue(5, intVal);
                // For counts 3 of 100 and 2 of 5 the label reads "100<unit>:3<pieces>
                // 5<unit>:2<pieces> ", using the resource texts for unit and pieces.
                lblNowMoney.Content = strNowMoney;
            }
        }

        /// <summary>
        /// 统计面值
        /// </summary>
        /// <param name="type">类型，面值类型</param>
        /// <param name="val">计数</param>
        private void CountFaceValue(int type, int val)
        {
            // Insert-or-replace: the last count reported for a face value wins.
            if (!htFaceValue.ContainsKey(type))
            {
                htFaceValue.Add(type, val);
            }
            else
            {
                htFaceValue[type] = val;
            }
        }

        /// <summary>
        /// 菜单模式切换
        /// </summary>
        /// <param name="data">数据</param>
        private void MenuPanelView(byte[] data)
        {
            // Hides every other grid and shows the menu grid; messages under 8 bytes are ignored.
            int intVal = 0;
            if (data.Length >= 8)
            {                
                gridMainPanel.Visibility = Visibility.Hidden;
                gridParaSetting.Visibility = Visibility.Hidden;//参数设置子菜单
                gridSearch.Visibility = Visibility.Hidden;//查询子菜单
                gridVersion.Visibility = Visibility.Hidden;//版本查询
                gridSupport.Visibility = Visibility.Hidden;//技术支持
                gridManual.Visibility = Visibility.Hidden;//机器操作说明书
                gridCurrencyNo.Visibility = Visibility.Hidden;//冠字号码查看
                gridTimeSetting.Visibility = Visibility.Hidden;//时间设置图片
                gridUpgrade.Visibility = Visibility.Hidden;//软件升级
                gridMenuPanel.Visibility = Visibility.Visible;
                intVal = int.Parse(data[0].ToString());
                // Values above 7 leave the icons unchanged but still switch grids and reset the
                // counting display.
                if (intVal <= 7)
                {
                    for (int i = 0; i < 8; i++)
                    {
                        // All eight icons are reset to their normal image first, so only the
                        // selected one keeps the "_selected" image.
                        img[i].Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(strImg + Consts.VIRTUALPANEL_MENU[i] + ".png", System.UriKind.RelativeOrAbsolute));
                    }
                    img[intVal].Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(strImg + Consts.VIRTUALPANEL_MENU[intVal] + "_selected.png", System.UriKind.RelativeOrAbsolute));
                }
                // Entering the menu clears the counting display and flags the next panel view to
                // start from zero.
                MainPanelInit(1);
            }
        }

        /// <summary>
        /// 菜单进入子菜单
        /// </summary>
        /// <param name="data">数据</param>
        private void SubMenuView(byte[] data)
        {
            int intVal = 0;
            // Reset before the length check, so any sub-menu message, even a short one, stops page
            // messages from reaching the previous paged view.
            nowStatus = 0;
            if (data.Length >= 8)
            {               
                gridMainPanel.Visibility = Visibility.Hidden;
                gridParaSetting.Visibility = Visibility.Hidden;//参数设置子菜单
                gridSearch.Visibility = Visibility.Hidden;
                gridMenuPanel.Visibility = Visibility.Hidden;
                gridVersion.Visibility = Visibility.Hidden;//版本查询
                gridSupport.Visibility = Visibility.Hidden;//技术支持
                gridManual.Visibility = Visibility.Hidden;//机器操作说明书
                gridCurrencyNo.Visibility = Visibility.Hidden;//冠字号码查看
                gridTimeSetting.Visibility = Visibility.Hidden;//时间设置图片
                gridUpgrade.Visibility = Visibility.Hidden;//软件升级
                intVal = int.Parse(data[0].ToString());
                // Items 0, 2, 3, 4, 5 and 7 each open one grid; 1, 6 and any other value leave all
                // sub-menu grids hidden.
                if (intVal == 0)
                {
                    gridVersion.Visibility = Visibility.Visible;
                    VersionSet();
                }
                else if (intVal == 2)
                {
                    gridSearch.Visibility = Visibility.Visible;
                    InfoSearch();
                }
                else if (intVal == 3)
                {
                    nowStatus = 2;
                    intPageNum = 1;
                    gridCurrencyNo.Visibility = Visibility.Visible;
                    // Page argument 0 makes CurrencyNoViewChange start from the first page.
                    CurrencyNoViewChange(0);
                }
                else if (intVal == 4)
                {
                    gridSupport.Visibility = Visibility.Visible;
                }
                else if (intVal == 5)
                {
                    nowStatus = 1;
                    intPageNum = 1;
                    gridManual.Visibility = Visibility.Visible;
                    tbManualPage1.Visibility = Visibility.Visible;
                    tbManualPage2.Visibility = Visibility.Hidden;
                    tbManualPage3.Visibility = Visibility.Hidden;
                }
                else if (intVal == 7)
                {
                    // The editor starts from the PC clock: a four-digit year and two-digit fields
                    // that the later editing methods parse back to numbers.
                    lblTimeSet[0].Content = System.DateTime.Now.ToString("yyyy");
                    lblTimeSet[1].Content = System.DateTime.Now.ToString("MM");
                    lblTimeSet[2].Content = System.DateTime.Now.ToString("dd");
                    lblTimeSet[3].Content = System.DateTime.Now.ToString("HH");
                    lblTimeSet[4].Content = System.DateTime.Now.ToString("mm");
                    lblTimeSet[5].Content = System.DateTime.Now.ToString("ss");
                    // The hour field starts selected; every field gets the normal brushes and that
                    // one the highlight brushes.
                    timeSetFlg = 3;
                    gridTimeSetting.Visibility = Visibility.Visible;
                    for (int i = 0; i < 6; i++)
                    {
                        lblTimeSet[i].Background = new SolidColorBrush(Color.FromArgb(255, 25, 25, 25));
                        lblTimeSet[i].Foreground = new SolidColorBrush(Color.FromArgb(255, 31, 171, 251));
                    }
                    lblTimeSet[timeSetFlg].Background = new SolidColorBrush(Color.FromArgb(255, 31, 171, 251));
                    lblTimeSet[timeSetFlg].Foreground = new SolidColorBrush(Colors.White);
                }
            }
        }

        /// <summary>
        /// 版本查询
        /// </summary>
        private void VersionSet()
        {
            // Each version entry fills one label by its type code; entries with other codes are
            // skipped, and labels keep old text when no entry matches.
            if (GlobalsVars.VersionInfo != null && GlobalsVars.VersionInfo.Count > 0)
            {
                foreach (var item in GlobalsVars.VersionInfo)
                {
                    if (item.versiontype == "C0003")
                    {
                        lblDisplayVer.Content = item.currenctversionno;
                    }
                    else if (item.versiontype == "C0004")
                    {
                        lblControlVer.Content = item.currenctversionno;
                    }
                    else if (item.versiontype == "C0005")
                    {
                        lblImageVer.Content = item.currenctversionno;
                    }
                }
            }

            // Set whether or not any version info is present.
            lblCalmenexVer.Content = GlobalsVars.Machineid;
        }

        /// <summary>
        /// 查询菜单
        /// </summary>
        private void InfoSearch()
        {
            // Keys are sorted ascending and read from the end, so face values are listed from
            // largest to smallest, skipping zero counts.
            ArrayList kbList = new ArrayList(htFaceValue.Keys);
            kbList.Sort();
            string strData = "";
            for (int i = kbList.Count - 1; i >= 0; i--)
            {
                if ((int)htFaceValue[kbList[i]] > 0)
                {
                    // The resource format gets face value, count and a space; with 100 to 3 and 5
                    // to 2 stored, only these two appear, 100 first.
                    strData += string.Format(ConvertUtils.GetResource("VIRTUALPANEL_COUNT"), kbList[i], htFaceValue[kbList[i]], " ");
                }
            }
            lblFaceValue.Content = "  " + strData;
            string edithon = "";
            // Each tally appears only when non-zero; all zero leaves only the leading spaces.
            if (intEdithon05 != 0)
            {
                edithon = ConvertUtils.GetResource("VIRTUALPANEL_EDITHON05") + ":" + intEdithon05 + " ";
            }
            if (intEdithon99 != 0)
            {
                edithon += ConvertUtils.GetResource("VIRTUALPANEL_EDITHON99") + ":" + intEdithon99;
            }
            lblEdithons.Content = "  " + edithon;
            string setval = "";
            if (intSet5 != 0)
            {
                setval = ConvertUtils.GetResource("VIRTUALPANEL_SET05") + ":" + intSet5 + " ";
            }
            if (intSet4 != 0)
            {
                setval += ConvertUtils.GetResource("VIRTUALPANEL_SET04") + ":" + intSet4;
            }
            lblSets.Content = "  " + setval;

            // Totals come from the last counting message: intCount and intTotalView, not the
            // end-of-count table.
            lblTotalCount.Content = "  " + intCount + ConvertUtils.GetResource("VIRTUALPANEL_PIECES");
            lblTotalAmount.Content = "  " + intTotalView + ConvertUtils.GetResource("VIRTUALPANEL_YUAN");
            // intLinMingDu indexes the text array directly, so it relies on the last panel-mode
            // message having set a valid level.
            lbDdistinguish.Content = "  " + ConvertUtils.GetResource(Consts.VIRTUALPANEL_TEXT_INFRARED[intLinMingDu]);
            lblWaringSum.Content = "  " + intWaringCount + ConvertUtils.GetResource("VIRTUALPANEL_PIECES");
        }

        /// <summary>
        ///（手册、冠字号码）翻页
        /// </summary>
        /// <param name="data">数据</param>
        private void PageChange(byte[] data)
        {
            // data[0] carries the direction and is passed on unchanged to the paged view chosen by
            // nowStatus.
            int intVal = int.Parse(data[0].ToString());
            if (data.Length >= 8)
            {
                // With no paged view open, page messages are ignored.
                if (nowStatus == 0)
                {
                    return;
                }
                else if (nowStatus == 1)
                {
                    ManualViewChange(intVal);
                }
                else if (nowStatus == 2)
                {
                    CurrencyNoViewChange(intVal);
                }

            }
        }

        /// <summary>
        /// 操作说明书翻页
        /// </summary>
        /// <param name="val">类型，1上翻页，其他下翻页</param>
        private void ManualViewChange(int val)
        {
            // Pages are kept within 1..3: an up key on page 1 or a down key on page 3 shows the
            // same page again.
            if (val == 1)
            {
                if (intPageNum != 1)
                {
                    intPageNum--;
                }
            }
            else
            {
                if (intPageNum != 3)
                {
                    intPageNum++;
                }
            }
            tbManualPage1.Visibility = Visibility.Hidden;
            tbManualPage2.Visibility = Visibility.Hidden;
            tbManualPage3.Visibility = Visibility.Hidden;
            if (intPageNum == 1)
            {
                tbManualPage1.Visibility = Visibility.Visible;
            }
            else if (intPageNum == 2)
            {
                tbManualPage2.Visibility = Visibility.Visible;
            }
            else
            {
                tbManualPage3.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// 冠字号码翻页
        /// </summary>
        /// <param name="val">类型，0首页，1上翻页，2下翻页</param>
        private void CurrencyNoViewChange(int val)
        {
            // With an empty list the page number and row labels are left untouched.
            if (lstMoneyInfo.Count != 0)
            {
                // Ceiling of count divided by 8: 17 entries give 2 + 1 = 3 pages.
                int pageCount = lstMoneyInfo.Count / 8 + (lstMoneyInfo.Count % 8 > 0 ? 1 : 0);
                if (val == 1)
                {
                    if (intPageNum != 1)
                    {
                        intPageNum--;
                    }
                }
                else if (val == 2)
                {
                    // The down key stops at the last page instead of wrapping.
                    if (intPageNum != pageCount)
                    {
                        intPageNum++;
                    }
                }
                else
                {
                    // Any value other than 1 or 2 returns to the first page.
                    intPageNum = 1;
                }

                int nowNum = 0;
                // Eight-row window: page 3 covers indexes 16 to 23, and the loop bound by list
                // length shows only index 16 when there are 17 entries.
                int starNum = (intPageNum - 1) * 8;
                int endNum = intPageNum * 8 - 1;
                // Rows are cleared first so a short last page shows no rows left over from a
                // fuller page.
                for (int i = 0; i < 8; i++)
                {
                    lblCurrNum[i].Content = "";
                    lblCurrNo[i].Content = "";
                    lblWaringName[i].Content = "";
                }

                for (int i = starNum; i <= endNum && i < lstMoneyInfo.Count; i++)
                {
                    lblCurrNum[nowNum].Content = lstMoneyInfo[i].Number + "  ";
                    lblCurrNo[nowNum].Content = "  " + lstMoneyInfo[i].CurrencyNo;
                    // Normal notes, marked "√", get the larger font and the first brush; alarm
                    // text gets the smaller font and the second brush.
                    if (lstMoneyInfo[i].WaringName == "√")
                    {
                        lblWaringName[nowNum].FontSize = 17;
                        lblWaringName[nowNum].Foreground = new SolidColorBrush(Color.FromArgb(255, 33, 236, 23));
                    }
                    else
                    {
                        lblWaringName[nowNum].FontSize = 14;
                        lblWaringName[nowNum].Foreground = new SolidColorBrush(Color.FromArgb(255, 255, 255, 255));
                    }
                    lblWaringName[nowNum].Content = lstMoneyInfo[i].WaringName;
                    nowNum++;
                }
            }
        }

        /// <summary>
        /// 参数设置
        /// </summary>
        /// <param name="data">数据</param>
        private void ParaSetting(byte[] data)
        {
            // Switches to the parameter grid and fills it from data[0] (item code) and data[1]
            // (value); messages under 8 bytes are ignored.
            int intVal = 0;
            if (data.Length >= 8)
            {
                gridMainPanel.Visibility = Visibility.Hidden;                
                gridSearch.Visibility = Visibility.Hidden;//查询子菜单
                gridMenuPanel.Visibility = Visibility.Hidden;
                gridVersion.Visibility = Visibility.Hidden;//版本查询
                gridSupport.Visibility = Visibility.Hidden;//技术支持
                gridManual.Visibility = Visibility.Hidden;//机器操作说明书
                gridCurrencyNo.Visibility = Visibility.Hidden;//冠字号码查看
                gridTimeSetting.Visibility = Visibility.Hidden;//时间设置图片
                gridUpgrade.Visibility = Visibility.Hidden;//软件升级
                gridParaSetting.Visibility = Visibility.Visible;                
                // Item 0xFF shows the factory reset prompt instead of a parameter.
                if (int.Parse(data[0].ToString()) == 0xff)//数钞机恢复初始值
                {
                    lblSetTitle.Content = ConvertUtils.GetResource("VIRTUALPANEL_FACTORYINIT");
                    gridParaStatusSet.Visibility = Visibility.Hidden;
                    gridFactorySet.Visibility = Visibility.Visible;
                    // data[1] = 1 gives the confirm border one brush and cancel the other; any
                    // other value swaps them, marking which button is selected.
                    if (int.Parse(data[1].ToString()) == 1)
                    {
                        borderConfirm.BorderBrush = new SolidColorBrush(Color.FromArgb(255, 255, 165, 0));
                        borderCancel.BorderBrush = new SolidColorBrush(Color.FromArgb(255, 31, 171, 251));
                    }
                    else
                    {
                        borderConfirm.BorderBrush = new SolidColorBrush(Color.FromArgb(255, 31, 171, 251));
                        borderCancel.BorderBrush = new SolidColorBrush(Color.FromArgb(255, 255, 165, 0));
                    }
                }
                else
                {                    
                    gridFactorySet.Visibility = Visibility.Hidden;
                    gridParaStatusSet.Visibility = Visibility.Visible;
                    // Codes from 0x80 up are on/off switches; the item name key is "SETTING_" plus
                    // the code in hex, for example 0x85 gives "SETTING_85".
                    if (int.Parse(data[0].ToString()) >= 0x80)//开关类参数设置
                    {
                        lblSetTitle.Content = ConvertUtils.GetResource("VIRTUALPANEL_SWITCHSET");
                        lblItem.Content = ConvertUtils.GetResource(string.Format("SETTING_{0}", data[0].ToString("X2")));

                        gridSetPara.Visibility = Visibility.Hidden;
                        gridSetStatus.Visibility = Visibility.Visible;
                        string strVal = ConvertUtils.GetResource("SETTING_SELECT_ON");
                        string strVal2 = ConvertUtils.GetResource("SETTING_SELECT_OFF");
                        // Item 0x82 replaces the on/off texts with two other resource texts.
                        if (int.Parse(data[0].ToString()) == 0x82)//工作显示
                        {
                            strVal = ConvertUtils.GetResource("SETTING_SELECT_NUMBER");
                            strVal2 = ConvertUtils.GetResource("SETTING_SELECT_FACEVALUE");
                        }
                        lblSelectOn.Content = strVal;
                        lblSelectOff.Content = strVal2;
                        // data[1] = 1 checks the first radio button; any other value checks the
                        // second.
                        if (int.Parse(data[1].ToString()) == 1)
                        {
                            rbSelectOn.IsChecked = true;
                            rbSelectOff.IsChecked = false;
                        }
                        else
                        {
                            rbSelectOn.IsChecked = false;
                            rbSelectOff.IsChecked = true;
                        }
                    }
                    else//整数类参数设置
                    {
                        lblSetTitle.Content = ConvertUtils.GetResource("VIRTUALPANEL_PARASET");
                        intVal = int.Parse(data[0].ToString());
                        gridSetPara.Visibility = Visibility.Visible;
                        gridSetStatus.Visibility = Visibility.Hidden;
                        // Codes 0x10 to 0x27 share the SETTING_10 text followed by an ordinal:
                        // 0x10 gives 1, 0x12 gives 3, 0x27 gives 24.
                        if (intVal >= 0x10 && intVal <= 0x27)
                        {
                            intVal = intVal - 0x0f;
                            lblItem.Content = ConvertUtils.GetResource("SETTING_10") + intVal;
                        }
                        else
                        {
                            lblItem.Content = ConvertUtils.GetResource(string.Format("SETTING_{0}", data[0].ToString("X2")));
                        }
                        // The value byte is shown as a plain decimal number.
                        lblSetPara.Content = data[1].ToString();
                    }
                }
            }
        }

        /// <summary>
        /// 软件升级
        /// </summary>
        /// <param name="data">数据</param>
        private void SoftwareUpgrade(byte[] data)
        {
            // Shows the upgrade grid and marks one of three targets from data[0]; messages under 8
            // bytes are ignored.
            int intVal = 0;
            if (data.Length >= 8)
            {                
                gridMainPanel.Visibility = Visibility.Hidden;
                gridSearch.Visibility = Visibility.Hidden;//查询子菜单
                gridMenuPanel.Visibility = Visibility.Hidden;
                gridVersion.Visibility = Visibility.Hidden;//版本查询
                gridSupport.Visibility = Visibility.Hidden;//技术支持
                gridManual.Visibility = Visibility.Hidden;//机器操作说明书
                gridCurrencyNo.Visibility = Visibility.Hidden;//冠字号码查看
                gridTimeSetting.Visibility = Visibility.Hidden;//时间设置图片
                gridUpgrade.Visibility = Visibility.Visible;//软件升级
                // All three icons are reset first, so at most one keeps its "_s" image; values
                // other than 1..3 leave none marked.
                imgUpgradeZK.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(strImg + "ico_upgrade_zk.png", System.UriKind.RelativeOrAbsolute));
                imgUpgradeTX.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(strImg + "ico_upgrade_tx.png", System.UriKind.RelativeOrAbsolute));
                imgUpgradeWL.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(strImg + "ico_upgrade_wl.png", System.UriKind.RelativeOrAbsolute));
                intVal = int.Parse(data[0].ToString());
                if (intVal == 1)
                {
                    imgUpgradeZK.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(strImg + "ico_upgrade_zk_s.png", System.UriKind.RelativeOrAbsolute));
                }
                else if (intVal == 2)
                {
                    imgUpgradeTX.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(strImg + "ico_upgrade_tx_s.png", System.UriKind.RelativeOrAbsolute));
                }
                else if (intVal == 3)
                {
                    imgUpgradeWL.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(strImg + "ico_upgrade_wl_s.png", System.UriKind.RelativeOrAbsolute));
                }
            }
        }

        /// <summary>
        /// 时间设置
        /// </summary>
        /// <param name="data">数据</param>
        private void TimeSetting(byte[] data)
        {
            // Handles editor keys from data[0]; the edited values exist only in the lblTimeSet
            // labels.
            int intVal = 0;
            if (data.Length >= 8)
            {
                intVal = int.Parse(data[0].ToString());
                if (intVal == 0x0C)//确定设置
                {
                    // Confirming parses the six labels as integers and sends them to the device as
                    // the new time.
                    EvroRel.USBInterface.timeAsyn(
                            int.Parse(lblTimeSet[0].Content.ToString()),
                            int.Parse(lblTimeSet[1].Content.ToString()),
                            int.Parse(lblTimeSet[2].Content.ToString()),
                            int.Parse(lblTimeSet[3].Content.ToString()),
                            int.Parse(lblTimeSet[4].Content.ToString()),
                            int.Parse(lblTimeSet[5].Content.ToString()));
                }
                else if (intVal == 0x02)//增加
                {
                    DateTimeChange(1);
                }
                else if (intVal == 0x03)//左翻
                {
                    // Left moves the selection back and wraps from year (0) to seconds (5); right
                    // wraps from 5 to 0.
                    if (timeSetFlg == 0)
                    {
                        timeSetFlg = 5;
                    }
                    else
                    {
                        timeSetFlg--;
                    }
                }
                else if (intVal == 0x06)//右翻
                {
                    if (timeSetFlg == 5)
                    {
                        timeSetFlg = 0;
                    }
                    else
                    {
                        timeSetFlg++;
                    }
                }
                else if (intVal == 0x07)//减少
                {
                    DateTimeChange(0);
                }
                // Highlights are redrawn only after the selection moves; value changes keep the
                // current brushes.
                if (intVal == 0x03 || intVal == 0x06)
                {
                    for (int i = 0; i < 6; i++)
                    {
                        lblTimeSet[i].Background = new SolidColorBrush(Color.FromArgb(255, 25, 25, 25));
                        lblTimeSet[i].Foreground = new SolidColorBrush(Color.FromArgb(255, 31, 171, 251));
                    }
                    lblTimeSet[timeSetFlg].Background = new SolidColorBrush(Color.FromArgb(255, 31, 171, 251));
                    lblTimeSet[timeSetFlg].Foreground = new SolidColorBrush(Colors.White);
                }
            }
        }

        /// <summary>
        /// 时间修改
        /// </summary>
        /// <param name="flg">1增加，其他减少</param>
        private void DateTimeChange(int flg)
        {
            // Sends the change to the method for the selected field; year is handled here.
            int intVal = 0;
            if (timeSetFlg == 0)// 年
            {
                if (flg == 1)
                {
                    intVal = int.Parse(lblTimeSet[timeSetFlg].Content.ToString());
                    intVal += 1;
                    lblTimeSet[timeSetFlg].Content = intVal.ToString();
                }
                else
                {
                    intVal = int.Parse(lblTimeSet[timeSetFlg].Content.ToString());
                    // Decreasing stops at 2000; increasing has no upper limit.
                    if (intVal != 2000)
                    {
                        intVal -= 1;
                        lblTimeSet[timeSetFlg].Content = intVal.ToString();
                    }
                }
            }
            else if (timeSetFlg == 1)// 月
            {
                MontheChange(flg);
            }
            else if (timeSetFlg == 2)//日
            {
                DayChange(flg);
            }
            else if (timeSetFlg == 3)//时
            {
                // Hours wrap within 0..23, minutes and seconds within 0..59.
                TimeChange(flg, 23, 0);
            }
            else if (timeSetFlg == 4)//分
            {
                TimeChange(flg, 59, 0);
            }
            else if (timeSetFlg == 5)//秒
            {
                TimeChange(flg, 59, 0);
            }
        }

        /// <summary>
        /// 月修改
        /// </summary>
        /// <param name="flg">1增加，其他减少</param>
        private void MontheChange(int flg)
        {
            // Months wrap: 12 up gives 1, 1 down gives 12.
            int intVal = int.Parse(lblTimeSet[timeSetFlg].Content.ToString());
            if (flg == 1)
            {
                if (intVal == 12)
                {
                    intVal = 1;
                }
                else
                {
                    intVal++;
                }
            }
            else
            {
                if (intVal == 1)
                {
                    intVal = 12;
                }
                else
                {
                    intVal--;
                }
            }
            // Written with two digits, so month 3 is shown as "03".
            lblTimeSet[timeSetFlg].Content = intVal.ToString("00");
            // February clamps the day to the month length by the Gregorian leap rule: with year
            // 2023 day 31 becomes 28, with 2024 it becomes 29; 1900 is not a leap year, 2000 is.
            if (intVal == 2)
            {
                int intYear = int.Parse(lblTimeSet[0].Content.ToString());
                if (intYear % 4 == 0 && intYear % 100 != 0 || intYear % 400 == 0)
                {
                    intVal = int.Parse(lblTimeSet[2].Content.ToString());
                    if (intVal > 29)
                    {
                        lblTimeSet[2].Content = "29";
                    }
                }
                else
                {
                    intVal = int.Parse(lblTimeSet[2].Content.ToString());
                    if (intVal > 28)
                    {
                        lblTimeSet[2].Content = "28";
                    }
                }
            }
            else if ("135781012".IndexOf(intVal.ToString()) == -1)
            {
                // Months whose number text is not found in "135781012", that is 4, 6, 9 and 11,
                // clamp day 31 to 30.
                intVal = int.Parse(lblTimeSet[2].Content.ToString());
                if (intVal == 31)
                {
                    lblTimeSet[2].Content = "30";
                }
            }
        }

        /// <summary>
        /// 日修改
        /// </summary>
        /// <param name="flg">1增加，其他减少</param>
        private void DayChange(int flg)
        {
            // Month length starts at 31 and is cut to 28 or 29 for February, or 30 for months 4,
            // 6, 9 and 11, by the same rules as MontheChange.
            int intDay = 31;
            int intYear = int.Parse(lblTimeSet[0].Content.ToString());
            int intMonth = int.Parse(lblTimeSet[1].Content.ToString());
            int intVal = int.Parse(lblTimeSet[timeSetFlg].Content.ToString());
            if (intMonth == 2)
            {
                if (intYear % 4 == 0 && intYear % 100 != 0 || intYear % 400 == 0)
                {
                    intDay = 29;
                }
                else
                {
                    intDay = 28;
                }
            }
            else if ("135781012".IndexOf(intMonth.ToString()) == -1)
            {
                intDay = 30;
            }
            // Days wrap within the month: in February 2024 day 29 up gives 01, and in April day 01
            // down gives 30.
            if (flg == 1)
            {
                if (intVal == intDay)
                {
                    intVal = 1;
                }
                else
                {
                    intVal++;
                }
            }
            else
            {
                if (intVal == 1)
                {
                    intVal = intDay;
                }
                else
                {
                    intVal--;
                }
            }
            lblTimeSet[timeSetFlg].Content = intVal.ToString("00");
        }

        /// <summary>
        /// 时分秒修改
        /// </summary>
        /// <param name="flg">1增加，其他减少</param>
        /// <param name="max">上限值</param>
        /// <param name="min">下限值</param>
        private void TimeChange(int flg, int max, int min)
        {
            // Wraps between min and max: with max 23, hour 23 up gives 00 and 00 down gives 23.
            int intVal = int.Parse(lblTimeSet[timeSetFlg].Content.ToString());
            if (flg == 1)
            {
                if (intVal == max)
                {
                    intVal = min;
                }
                else
                {
                    intVal++;
                }
            }
            else
            {
                if (intVal == min)
                {
                    intVal = max;
                }
                else
                {
                    intVal--;
                }
            }
            lblTimeSet[timeSetFlg].Content = intVal.ToString("00");
        }
        #region 按钮事件

        /// <summary>
        /// Each button handler sends one key code to the device; the panel shows no change until
        /// the device replies with a message.
        /// </summary>
        private void Currency_Click(object sender, RoutedEventArgs e)
        {
            EvroRel.USBInterface.SimulateKeys(EvroRel.Common.myEnums.KeyType.Curr);
        }

        private void AddOrSen_Click(object sender, RoutedEventArgs e)
        {
            EvroRel.USBInterface.SimulateKeys(EvroRel.Common.myEnums.KeyType.Add);
        }

        private void Langage_Click(object sender, RoutedEventArgs e)
        {
            EvroRel.USBInterface.SimulateKeys(EvroRel.Common.myEnums.KeyType.Lang);
        }

        private void Mode_Click(object sender, RoutedEventArgs e)
        {
            EvroRel.USBInterface.SimulateKeys(EvroRel.Common.myEnums.KeyType.Md);
        }

        private void BatOrBack_Click(object sender, RoutedEventArgs e)
        {
            EvroRel.USBInterface.SimulateKeys(EvroRel.Common.myEnums.KeyType.Back);
        }

        private void MenuOrOK_Click(object sender, RoutedEventArgs e)
        {
            EvroRel.USBInterface.SimulateKeys(EvroRel.Common.myEnums.KeyType.OK);
        }

        private void UP_Click(object sender, RoutedEventArgs e)
        {
            EvroRel.USBInterface.SimulateKeys(EvroRel.Common.myEnums.KeyType.Up);
        }

        private void DOWN_Click(object sender, RoutedEventArgs e)
        {
            EvroRel.USBInterface.SimulateKeys(EvroRel.Common.myEnums.KeyType.Down);
        }

        private void RIGHT_Click(object sender, RoutedEventArgs e)
        {
            EvroRel.USBInterface.SimulateKeys(EvroRel.Common.myEnums.KeyType.Right);
        }

        private void LEFT_Click(object sender, RoutedEventArgs e)
        {
            EvroRel.USBInterface.SimulateKeys(EvroRel.Common.myEnums.KeyType.Left);
        }

        /// <summary>
        /// 面板皮肤切换
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SkinChange_Click(object sender, RoutedEventArgs e)
        {
            // Each click moves to the next of four skins and repaints the main grid background for
            // it.
            string strPage = "";
            // Cycles 0, 1, 2, 3, 0.
            if (++intSkinChange > 3)
            {
                intSkinChange = 0;
            }
            if (intSkinChange == 0)
            {
                gridThemeMain.Visibility = Visibility.Visible;
                gridThemeOthers.Visibility = Visibility.Hidden;
                girdMain.Background = new SolidColorBrush(Color.FromArgb(255, 39, 85, 134));
            }
            else
            {
                for (int i = 0; i < 12; i++)
                {
                    // File name built from skin name and image index: skin 2, index 5 gives
                    // "ico_theme_<name>_5.png" under strImg.
                    strPage = strImg + "ico_theme_" + Consts.VIRTUALPANEL_SKIN_NAME[intSkinChange] + "_" + i + ".png";
                    imgSkin[i].Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(strPage, System.UriKind.RelativeOrAbsolute));
                }
                gridThemeMain.Visibility = Visibility.Hidden;
                gridThemeOthers.Visibility = Visibility.Visible;
                if (intSkinChange == 1)
                {
                    girdMain.Background = new SolidColorBrush(Color.FromArgb(255, 74, 84, 111));
                }
                else if (intSkinChange == 2)
                {
                    girdMain.Background = new SolidColorBrush(Color.FromArgb(255, 31, 26, 23));
                }
                else
                {
                    girdMain.Background = new SolidColorBrush(Color.FromArgb(255, 195, 195, 193));
                }
            }
        }
        
        #endregion

        /// <summary>
        /// 界面加载时判断数钞机是否处于连接状态
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void VirtualPanel_Loaded(object sender, RoutedEventArgs e)
        {
            // Sets the overlay from the status at load time, since the background thread only
            // reacts to later signals.
            if (!EvroRel.Common.GlobalStatus.Devicestatus)//数钞机处于断开状
            {
                gridUSBConnect.Visibility = Visibility.Visible;
                imgUSBConnect.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(strImg + "ico_usb_disconnected.png", System.UriKind.RelativeOrAbsolute));
            }
            else
            {
                gridUSBConnect.Visibility = Visibility.Hidden;
                imgUSBConnect.Source = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(strImg + "ico_usb_connected.png", System.UriKind.RelativeOrAbsolute));
            }
        }

        /// <summary>
        /// 加标长按
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AddOrSen_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // One key is sent at once so a short press still registers, then the timer repeats it.
            EvroRel.USBInterface.SimulateKeys(EvroRel.Common.myEnums.KeyType.Add);
            // Removing before adding leaves exactly one subscription, so repeated presses do not
            // multiply the repeat rate.
            aTimer.Elapsed -= new ElapsedEventHandler(OnTimedEvent);
            aTimer.Elapsed += new ElapsedEventHandler(OnTimedEvent);
            // 80 ms gives about twelve repeats per second while the button is held.
            aTimer.Interval = 80;
            aTimer.Start();
        }

        /// <summary>
        /// 加标长按停止
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AddOrSen_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Stopping keeps the handler attached; the next press only restarts the timer.
            aTimer.Stop();
        }

        /// <summary>
        /// Static and touches no controls, so it can run on the timer's thread-pool thread without
        /// the dispatcher.
        /// </summary>
        private static void OnTimedEvent(Object source, ElapsedEventArgs e)
        {
            EvroRel.USBInterface.SimulateKeys(EvroRel.Common.myEnums.KeyType.Add);
        }
        
	}
}
