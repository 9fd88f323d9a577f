using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using com.calmenex.syririo.client.Common;
using com.calmenex.syririo.client.Common.DataBean;
using com.calmenex.syririo.client.Common.Enums;
using com.calmenex.syririo.client.UI.CircleBusyIndicate;
using System.Threading;
using log4net;
using EvroRel;
using EvroRel.Common;
using com.calmenex.syririo.client.Net;
using com.calmenex.syririo.client.ws;

namespace com.calmenex.syririo.client.UI.SpecificFunction
{
    using SpecificFunction = com.calmenex.syririo.client.Common.DataBean.SpecificFunction;

    /// <summary>
    /// SpecificFunctionUserControl.xaml 的交互逻辑
    /// </summary>
    public partial class SpecificFunctionUserControl : UserControl
    {

        /// <summary>
        /// Shared by every instance; the loading, purchasing and voice-upgrade paths all write
        /// their progress and errors here.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger("syririoLogger");
        // 启动下载、升级线程用字典
        private static Dictionary<string, Thread> threadDic;
        /// <summary>
        /// Maps main type ("language", "voice", "currency") to item type to the item's Code, which
        /// comes from the sortno column or from the GlobalsVars list. btnDownload_Click reads it to
        /// get the number it sends to the device. It is created in the constructor and is not
        /// cleared when the tiles are rebuilt, and an existing item key is not overwritten, so an
        /// item keeps the first code recorded for it.
        /// </summary>
        private Dictionary<string, Dictionary<string, int>> speDic;
        /// <summary>
        /// Rows loaded for the current machine number. It is null when no counter is connected or
        /// when the query or row parsing throws.
        /// </summary>
        private List<SpecificFunction> sfList;
        /// <summary>
        /// The three lists are recreated on each InitSpecificFunction run. The click handlers and
        /// languageChange walk them to relabel the other buttons of the same kind when one item
        /// becomes the one in use.
        /// </summary>
        private List<specificBtn> languageBtn;
        private List<specificBtn> voiceBtn;
        private List<specificBtn> currencyBtn;
        /// <summary>
        /// Pairs a tile button with its item type and a status string that starts as the order
        /// status ("1" to "4"). The handlers change it in memory together with the database, so the
        /// status "4" marks the item currently in use within a kind.
        /// </summary>
        private class specificBtn
        {
            public string status { get; set; }
            public string name { get; set; }
            public Button btn { get; set; }
        }

        // 支付链接
        private string payLink;
        /// <summary>
        /// Hand-off slots for updateVoice, which takes no arguments. btnDownload_Click fills them
        /// together with gpb, gbtn and gbi right before it starts the thread, and updateVoice
        /// copies them into locals as its first step.
        /// </summary>
        private string gstrMainType;
        private string gstrSubType;
        // 机器序列号
        private string machineID;

        // 更新语音需要用到的控件
        private ProgressBar gpb;
        /// <summary>
        /// The button, busy indicator and progress bar of the tile whose voice pack is being
        /// installed.
        /// </summary>
        private Button gbtn;
        /// <summary>
        /// Busy indicator of the tile whose voice pack is being installed; updateVoice stops it
        /// when the work ends.
        /// </summary>
        private CircleBusyIndicate.CircleBusyIndicate gbi;
        /// <summary>
        /// Modal busy window that is open while a voice pack installs. updateVoice closes it on
        /// every exit path it queues to the UI thread.
        /// </summary>
        private isBusyWindow ibw;
        /// <summary>
        /// Reads the pay-link format from the system parameters. Because threadDic is static,
        /// building another instance replaces the dictionary that all instances share.
        /// </summary>
        public SpecificFunctionUserControl()
        {
            InitializeComponent();

            // 取得购买增值服务链接
            payLink = GlobalsVars.getSysParameter(SysParametersType.SPECIFICFUNC_PAY_LINK);
            // When no parameter is configured, a built-in format string is used. It has five
            // placeholders that btnBuy_Click and btnPay_Click fill, in order, with the Base64 form
            // of the main type, sub type, order number, operator id and machine number.
            if (payLink == null)
            {
                payLink = "http://www.shop.example/business/buypage.jsp?mainType={0}&subType={1}&orderNumber={2}&account={3}&machineCode={4}";
            }

            // Started threads are stored here under their button name so that a cancel click, a
            // USB change, a server message or unloading can find and abort them.
            threadDic = new Dictionary<string, Thread>();
            speDic = new Dictionary<string, Dictionary<string, int>>();
        }

        // 界面载入事件
        private void gridSpecificFunction_Loaded(object sender, RoutedEventArgs e)
        {
            // 设置语言Event
            GlobalStatus.languageChanged += languageChange;

            // These subscriptions are removed in UserControl_Unloaded. Loaded can run again after
            // an unload, so each subscribe here has a matching unsubscribe there.
            com.calmenex.syririo.client.Common.SpecificFunction.msgHandle += this.netFresh;
            // The device event can fire off the UI thread. reFresh aborts the running workers and
            // then queues the rebuild through the Dispatcher.
            UsbServer.UsbDeviceChanged += new UsbServer.UsbDeviceChangedEventHandler(reFresh);

            // 得到话音数据，初始化界面
            InitSpecificFunction();
        }

        /// <summary>
        /// 初始化增值服务界面
        /// </summary>
        private void InitSpecificFunction()
        {
            // Rebuilds every tile from scratch. It runs on Loaded, and reFresh and netFresh queue
            // it onto the UI thread after a device change or a server message.
            log.Info("初始化增值服务界面");

            // These lists are recreated so that buttons from the previous build no longer get
            // status updates. threadDic is replaced as well, which drops the entries for threads
            // that reFresh or netFresh has just aborted.
            languageBtn = new List<specificBtn>();
            voiceBtn = new List<specificBtn>();
            currencyBtn = new List<specificBtn>();
            threadDic = new Dictionary<string, Thread>();
            // Returns null when no counter is connected. In that case no machine number is
            // available and the fallback list below is used.
            wrBillCounter bc = UsbServer.getBillCounter();

            if (bc != null)
            {
                // The machine number is the key for every database read and write in this control
                // and is also passed to the pay link.
                machineID = bc.machineNo;

                // 从DB取得增值服务列表
                sfList = getSpecificFunctionViaMachine(machineID);
            }
            else
            {
                machineID = null;
                sfList = null;
            }

            // i_* is the column inside a row and x_* is the row. Language and voice tiles sit at
            // (15 + 115·column, 25 + 155·row) with five per row, and currency tiles sit at (10 +
            // 110·column, 10 + 155·row) with two per row. For example, the sixth language item
            // wraps to column 0, row 1, which gives a margin of (15, 180).
            int i_lang = 0;
            int i_sound = 0;
            int i_currency = 0;

            int x_lang = 0;
            int x_sound = 0;
            int x_currency = 0;

            // This is only an initial value. Every placement below replaces it with the grid
            // returned by ViewSpecificFunction.
            Grid g = new Grid();

            // Clearing the panels removes the old tiles. The progress-bar names that earlier tiles
            // registered on gridSpecificFunction stay registered.
            gridLang.Children.Clear();
            gridSound.Children.Clear();
            gridCurrency.Children.Clear();

            // This is the list kept in GlobalsVars. It is read only when the device is missing or
            // has not reported its currency settings.
            List<SpecificFunction> l_sf = GlobalsVars.SpecificFunction;

            // 意外情况处理，当没有设备时和连设备设置失败时从GlobalsVars取数据
            if (bc == null || bc.currencyType == null || bc.currencyTypeSwitch == null)
            {
                // In this fallback only the simplechinese language, the chinese voice and the CNY
                // currency are shown. The row-wrap checks are not applied here, so repeated
                // matching entries would continue along the same row.
                if (l_sf != null && l_sf.Count > 0)
                {
                    foreach (SpecificFunction sf in l_sf)
                    {
                        switch (sf.specificfunctiontype)
                        {
                            case "language":
                                // continue moves on to the next item, so other language entries
                                // get no tile.
                                if (sf.itemtype != "simplechinese") continue;
                                // 显示语言
                               
                                g = ViewSpecificFunction(15 + 115 * i_lang, 25 + x_lang * 155, sf);
                                i_lang++;
                                gridLang.Children.Add(g);

                                break;
                            case "voice":
                                if (sf.itemtype != "chinese") continue;
                                // 显示语音
                               
                                g = ViewSpecificFunction(15 + 115 * i_sound, 25 + x_sound * 155, sf);
                                i_sound++;
                               
                                gridSound.Children.Add(g);
                                break;
                            case "currency":
                                if (sf.itemtype != "CNY") continue;
                                // 显示货币类型
                                
                                g = ViewSpecificFunction(10 + 110 * i_currency, 10 + x_currency * 155, sf);
                                i_currency++;
                                gridCurrency.Children.Add(g);

                                break;
                            default:
                                break;
                        }
                    }
                }
            }
            else
            {
                // An empty or null list leaves the three panels empty.
                if (sfList != null && sfList.Count > 0)
                {
                    // 为增值服务控件显示位置
                    foreach (SpecificFunction sf in sfList)
                    {
                        // The wrap checks run before each placement and track each kind on its
                        // own. A currency item therefore does not move the language counters, even
                        // though all three checks run for every item.
                        if (i_lang == 5)
                        {
                            i_lang = 0;
                            x_lang++;
                        }
                        if (i_sound == 5)
                        {
                            i_sound = 0;
                            x_sound++;
                        }

                        if (i_currency == 2)
                        {
                            i_currency = 0;
                            x_currency++;
                        }

                        // Rows whose type is none of the three names are skipped and get no tile.
                        switch (sf.specificfunctiontype)
                        {
                            case "language":
                                // 显示语言
                                g = ViewSpecificFunction(15 + 115 * i_lang, 25 + x_lang * 155, sf);
                                i_lang++;

                                gridLang.Children.Add(g);
                                break;
                            case "voice":
                                // 显示语音
                                g = ViewSpecificFunction(15 + 115 * i_sound, 25 + x_sound * 155, sf);
                                i_sound++;

                                gridSound.Children.Add(g);
                                break;
                            case "currency":
                                // 显示货币类型
                                g = ViewSpecificFunction(10 + 110 * i_currency, 10 + x_currency * 155, sf);
                                i_currency++;

                                gridCurrency.Children.Add(g);
                                break;
                            default:
                                break;
                        }
                    }
                }
            }

            log.Info("初始化增值服务界面结束");
        }

        /// <summary>
        /// 显示每一个增值服务控件
        /// </summary>
        /// <returns></returns>
        private Grid ViewSpecificFunction(int intX, int intY, SpecificFunction sf)
        {
            #region 控件应用

            // The fixed order of the children is used elsewhere: border 0, overlay label 1,
            // progress bar 2, caption 3, button 4, busy indicator 5. btnDownload_Click takes the
            // progress bar as Children[2], and btnBuy_Click and btnDownload_Click take the busy
            // indicator as the last child, so inserting or reordering children would break them.
            Grid g = new Grid();
            g.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            g.Height = 148;
            g.Margin = new Thickness(intX, intY, 0, 0);
            g.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            g.Width = 91;

            Border b = new Border();
            b.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            b.Height = 90;
            b.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            b.Width = 90;
            b.CornerRadius = new CornerRadius(5);

            ImageSource imgSource = null;
            Label l = new Label();

            // A currency icon is looked up by item type in the Images/SpecificFunction resources.
            // If building that image throws, the generic 2.PNG is used instead.
            if (sf.specificfunctiontype == "currency")
            {
                try
                {
                    imgSource = new System.Windows.Media.Imaging.BitmapImage(new Uri(String.Format("pack://application:,,,/Resources/Images/SpecificFunction/{0}.PNG", sf.itemtype), UriKind.RelativeOrAbsolute));

                }
                catch
                {
                    imgSource = new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/Resources/Images/SpecificFunction/2.PNG", UriKind.RelativeOrAbsolute));
                }
            }
            else
            {
                // Languages use 2.PNG and everything else uses 3.PNG. If loading fails, imgSource
                // stays null and the border gets an ImageBrush with no image.
                try
                {
                    if (sf.specificfunctiontype == "language")
                    {
                        imgSource = new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/Resources/Images/SpecificFunction/2.PNG", UriKind.RelativeOrAbsolute));
                    }
                    else
                    {
                        imgSource = new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/Resources/Images/SpecificFunction/3.PNG", UriKind.RelativeOrAbsolute));
                    }
                }
                catch
                {
                    // 意外情况，忽略
                }
                
                // Non-currency icons get the item text drawn over them in white. Currency icons
                // rely on the picture alone.
                l.Content = sf.messagecontent;
                l.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                l.Margin = new Thickness(0, 22, 0, 0);
                l.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                l.Width = 90;
                l.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                l.FontSize = 20;
                l.Foreground = new SolidColorBrush(Colors.White);
            }

            b.Background = new ImageBrush(imgSource);

            g.Children.Add(b);

            // The label is added even when it is empty, as it is for currency, so that the
            // progress bar stays at index 2.
            g.Children.Add(l);

            // 进度条
            string strName = "pb" + sf.specificfunctiontype + "_" + sf.itemtype;
            // The bar stays hidden until a voice download makes it visible. pb.Maximum is set
            // again to 100 in downloadToCounter before progress values arrive.
            ProgressBar pb = new ProgressBar();
            pb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            pb.Maximum = 100;
            pb.Height = 12;
            pb.Margin = new Thickness(8, 66, 0, 0);
            pb.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            pb.Width = 77;

            pb.Visibility = System.Windows.Visibility.Hidden;

            // The name follows the pattern "pb{type}_{item}", which is the button name with "pb"
            // in place of "btn".
            pb.Name = strName;
            // RegisterName throws when the name already exists in the scope. Without this check, a
            // rebuild would throw for each tile shown before. The earlier registration is kept and
            // still refers to the first progress bar.
            if (gridSpecificFunction.FindName(strName) == null)
            {
                gridSpecificFunction.RegisterName("pb" + sf.specificfunctiontype + "_" + sf.itemtype, pb);
            }
            g.Children.Add(pb);

            // Gray caption under the icon, showing the same messagecontent text.
            Label l1 = new Label();
            l1.Content = sf.messagecontent;
            l1.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            l1.Margin = new Thickness(0, 90, 0, 0);
            l1.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            l1.Height = 28;
            l1.Width = 90;
            l1.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
            l1.FontSize = 15;
            l1.Foreground = new SolidColorBrush(Colors.Gray);

            g.Children.Add(l1);

            Button btn = new Button();
            string strTxt = "";
            // The order status sets the button. "1" shows buy and goes to btnBuy_Click, and "2"
            // shows pay and goes to btnPay_Click. "3" shows switch for a language, download for a
            // voice or open for a currency, and goes to btnDownload_Click. "4" and any other value
            // show opened or use with the button disabled, with no handler.
            switch (sf.orderstatus)
            {
                case "1":
                    strTxt = ConvertUtils.GetResource("SPECIFICFUNCTION_BUY");
                    btn.Click += btnBuy_Click;
                    break;
                case "2":
                    strTxt = ConvertUtils.GetResource("SPECIFICFUNCTION_PAY");
                    btn.Click += btnPay_Click;
                    break;
                case "3":
                    if (sf.specificfunctiontype == "language")
                    {
                        strTxt = ConvertUtils.GetResource("SPECIFICFUNCTION_SWITCH");
                    }
                    else if (sf.specificfunctiontype == "voice")
                    {
                        strTxt = ConvertUtils.GetResource("SPECIFICFUNCTION_DOWNLOAD");
                    }
                    else
                    {
                        strTxt = ConvertUtils.GetResource("SPECIFICFUNCTION_OPEN");
                    }
                    btn.Click += btnDownload_Click;
                    break;
                case "4":
                    if (sf.specificfunctiontype == "currency")
                    {
                        strTxt = ConvertUtils.GetResource("SPECIFICFUNCTION_OPENED");
                    }
                    else
                    {
                        strTxt = ConvertUtils.GetResource("SPECIFICFUNCTION_USE");
                    }
                    btn.IsEnabled = false;
                    break;
                default:
                    if (sf.specificfunctiontype == "currency")
                    {
                        strTxt = ConvertUtils.GetResource("SPECIFICFUNCTION_OPENED");
                    }
                    else
                    {
                        strTxt = ConvertUtils.GetResource("SPECIFICFUNCTION_USE");
                    }
                   
                    btn.IsEnabled = false;
                    break;
            }

            // Any type that is not language or voice is put in currencyBtn, together with its
            // initial status and item type.
            if (sf.specificfunctiontype == "language")
            {
                languageBtn.Add(new specificBtn() { status = sf.orderstatus, btn = btn, name = sf.itemtype });
            }
            else if (sf.specificfunctiontype == "voice")
            {
                voiceBtn.Add(new specificBtn() { status = sf.orderstatus, btn = btn, name = sf.itemtype });
            }
            else
            {
                currencyBtn.Add(new specificBtn() { status = sf.orderstatus, btn = btn, name = sf.itemtype });
            }

            // The label set here is the localized resource text. btnBuy_Click later compares the
            // button Content with the same resource to tell a buy click from a cancel click.
            btn.Content = strTxt;
            btn.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            btn.Margin = new Thickness(10, 120, 0, 0);
            btn.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            btn.Width = 80;
            btn.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
            btn.Background = new SolidColorBrush(Colors.White);
            btn.BorderBrush = new SolidColorBrush(Color.FromArgb(255, 0x22, 0xBD, 0x12));
            btn.Foreground = new SolidColorBrush(Color.FromArgb(255, 0x22, 0xBD, 0x12));
            btn.Height = 25d;
            // The handlers get the types back with Split('_')[0].Substring(3) and Split('_')[1].
            // For example, "btnvoice_chinese" gives "voice" and "chinese". An item type that
            // contains '_' would be cut off at that character.
            btn.Name = "btn" + sf.specificfunctiontype + "_" + sf.itemtype;

            g.Children.Add(btn);

            // The busy indicator is added last, so Children[Count - 1] finds it in the click
            // handlers.
            CircleBusyIndicate.CircleBusyIndicate cb = new CircleBusyIndicate.CircleBusyIndicate();
            cb.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            cb.Height = 45;
            cb.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            cb.Width = 45;
            cb.Margin = new Thickness(22.5, 22.5, 0, 0);

            g.Children.Add(cb);

            // The first item recorded for a type and item key keeps its Code, and later duplicates
            // are ignored. The inner dictionary is created the first time its main type appears.
            if (speDic.ContainsKey(sf.specificfunctiontype))
            {
                if (!speDic[sf.specificfunctiontype].ContainsKey(sf.itemtype))
                {
                    speDic[sf.specificfunctiontype].Add(sf.itemtype, sf.Code);
                }
            }
            else
            {
                Dictionary<string, int> item = new Dictionary<string, int>();
                item.Add(sf.itemtype, sf.Code);

                speDic.Add(sf.specificfunctiontype, item);
            }

            #endregion

            return g;
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string EscapeSql(string value)
        {
            // Doubles every single quote so the value can sit inside a quoted SQL literal, for
            // example O'Neil becomes O''Neil. A null value is passed through unchanged. Every
            // value built into the SQL strings below goes through this method, except
            // GlobalsVars.Langcd.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 从DB中读取当前机器相关的增值服务
        /// </summary>
        /// <param name="machineid">机器序列号</param>
        /// <returns></returns>
        private List<SpecificFunction> getSpecificFunctionViaMachine(string machineid)
        {
            // Returns an empty list when there are no rows and null when anything throws.
            // InitSpecificFunction treats both as nothing to show.
            List<SpecificFunction> lSf = new List<SpecificFunction>();

            try
            {
                // The machine number is escaped before it goes into the query, while the language
                // code is used as stored.
                string strsql = String.Format(ConstsSQL.SQL_SELECT_SPE_VARMID, EscapeSql(machineid), GlobalsVars.Langcd);
                DataSet ds = SQLiteDBManager.Query(strsql);
                if (ds != null && ds.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        SpecificFunction sf = new SpecificFunction();
                        sf.specificfunctiontype = ds.Tables[0].Rows[i]["specificfunctiontype"].ToString();
                        sf.itemtype = ds.Tables[0].Rows[i]["itemtype"].ToString();
                        sf.itemiconname = ds.Tables[0].Rows[i]["itemiconname"].ToString();
                        sf.orderno = ds.Tables[0].Rows[i]["orderno"].ToString();
                        sf.orderstatus = ds.Tables[0].Rows[i]["orderstatus"].ToString();
                        sf.orderdate = ds.Tables[0].Rows[i]["orderdate"].ToString();
                        sf.commandid = ds.Tables[0].Rows[i]["commandid"].ToString();
                        // The display text is taken from the itemiconname column, the same column
                        // as itemiconname above.
                        sf.messagecontent = ds.Tables[0].Rows[i]["itemiconname"].ToString();
                        // A sortno value that is not numeric makes int.Parse throw. The catch then
                        // discards every row read so far and returns null.
                        sf.Code = int.Parse(ds.Tables[0].Rows[i]["sortno"].ToString());

                        // 添加增值服务记录
                        lSf.Add(sf);
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("DB中取得增值服务信息失败！", ex);
                lSf = null;
            }

            return lSf;
        }

        #region 增值服务界面单击事件

        /// <summary>
        /// “购买”单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnBuy_Click(object sender, RoutedEventArgs e)
        {
            /*
             * 1、按条件生成个性软件处理订单，得到orderidstr、orderstate
             * 
             * 如果orderstate为passing或passed，则直接更改状态值3表示“可以下载”
             *  2、更新本地DB，此个性软件处理的订单号就是物理机器号加个性软件的主类型（索引ID）加个性软件的子类型（索引ID）三获取更新语音的链接
             * 如果订单状态为processing
             *  2、传入生成的该订单号，用IE打开支付链接
             *  3、更改状态值为2表示“去支付”
             */

            GlobalsVars.SetChangeTabIsEnable(false);

            // The counter supplies the machine number for the confirmation text, the saved order
            // row and the pay link.
            wrBillCounter billcounter = UsbServer.getBillCounter();

            // The request payload is operator id, main type and sub type, in that order. The same
            // array later fills the SQL and the pay link.
            string[] strOrderInfo = new string[3];
            Button btn = e.Source as Button;

            strOrderInfo[0] = GlobalsVars.AdminOperatorid;
            // For "btncurrency_CNY", Substring(3) of "btncurrency" gives "currency" and the second
            // part gives "CNY".
            strOrderInfo[1] = btn.Name.Split('_')[0].Substring(3);
            strOrderInfo[2] = btn.Name.Split('_')[1];

            // 获得进度条控制件
            Grid g = btn.Parent as Grid;

            // The busy indicator is the last child that ViewSpecificFunction added to the tile.
            CircleBusyIndicate.CircleBusyIndicate cb = g.Children[g.Children.Count - 1] as CircleBusyIndicate.CircleBusyIndicate;

            // The same button serves both as buy and as cancel. While a request is running its
            // Content is the cancel text, so a second click goes to the else branch and aborts the
            // worker.
            if ((String)btn.Content == ConvertUtils.GetResource("SPECIFICFUNCTION_BUY"))
            {
                string strBuy = "";
                switch (strOrderInfo[1])
                {
                    case "currency":
                        strBuy = ConvertUtils.GetResource("SPECIFICFUNCTION_CURRENCY");
                        break;
                    case "language":
                        strBuy = ConvertUtils.GetResource("SPECIFICFUNCTION_LANGUAGE");
                        break;
                    case "voice":
                        strBuy = ConvertUtils.GetResource("SPECIFICFUNCTION_VOICE");
                        break;

                    default:
                        break;
                }

                // The dialog shows which kind of item is being bought and the machine number.
                // Cancel leaves the tile unchanged.
                if (MessageBox.Show(String.Format(ConvertUtils.GetResource("SPECIFICFUNCTION_PAYINFO"),
                    strBuy, billcounter.machineNo), ConvertUtils.GetResource("SPECIFICFUNCTION_BUY"), MessageBoxButton.OKCancel, MessageBoxImage.Information) == MessageBoxResult.OK)
                {
                    cb.IsBusy = true;
                    // Switching the label to cancel is what sends the next click to the abort
                    // branch.
                    btn.Content = ConvertUtils.GetResource("BUTTON_CANCEL");

                    ThreadStart ts = new ThreadStart(() =>
                    {

                        WebServiceUtils ws = new WebServiceUtils();
                        ResultType resultType;

                        // 生成订单
                        wsIndividualOrder strOrder = ws.requestServiceData(RequestType.createOrder, strOrderInfo, out resultType) as wsIndividualOrder;

                        // createOrder returns the order number and state. On success, a "passed"
                        // order is stored with status 3 and can be downloaded at once; any other
                        // state is stored with status 2 and the payment page is opened.
                        if (ResultType.success == resultType)
                        {
                            if (strOrder.orderState == "passed")
                            {
                                // 订单已经支付过
                                // 从“已购买”变更为“免费下载”
                                string strSql = String.Format(ConstsSQL.SQL_INSERT_SPECIFICFUNCTION, EscapeSql(strOrder.orderNumber), "3", "", EscapeSql(strOrderInfo[1]),
                                    EscapeSql(strOrderInfo[2]), EscapeSql(billcounter.machineNo));
                                // The database write runs on the worker thread. Only the control
                                // changes that follow are marshalled to the UI thread.
                                SQLiteDBManager.ExecuteSql(strSql);

                                // The button, the busy indicator and threadDic are changed on the
                                // UI thread. Invoke waits, so the entry is removed before the
                                // worker ends.
                                Dispatcher.Invoke(new Action(() =>
                                {
                                    cb.IsBusy = false;
                                    btn.Content = ConvertUtils.GetResource("SPECIFICFUNCTION_DOWNLOAD");
                                    // The handler is swapped so that the next click downloads or
                                    // opens instead of buying again. The Content change keeps the
                                    // label matching the new handler.
                                    btn.Click -= new RoutedEventHandler(btnBuy_Click);
                                    btn.Click += new RoutedEventHandler(btnDownload_Click);
                                    // The worker removes its own entry here, so a later cancel
                                    // click finds no entry for this button.
                                    threadDic.Remove(btn.Name);

                                    MessageBox.Show(ConvertUtils.GetResource("SPECIFICFUNCTION_HASPAYED"),
                                        ConvertUtils.GetResource("TITLE_INFORMATION"),
                                        MessageBoxButton.OK,
                                        MessageBoxImage.Information);
                                }));
                            }
                            else
                            {
                                string strSql = String.Format(ConstsSQL.SQL_INSERT_SPECIFICFUNCTION, EscapeSql(strOrder.orderNumber), "2", "", EscapeSql(strOrderInfo[1]),
                                    EscapeSql(strOrderInfo[2]), EscapeSql(billcounter.machineNo));
                                SQLiteDBManager.ExecuteSql(strSql);

                                Dispatcher.Invoke(new Action(() =>
                                {
                                    cb.IsBusy = false;
                                    btn.Content = ConvertUtils.GetResource("SPECIFICFUNCTION_PAY");
                                    btn.Click -= new RoutedEventHandler(btnBuy_Click);
                                    btn.Click += new RoutedEventHandler(btnPay_Click);
                                    threadDic.Remove(btn.Name);

                                    // On success the payment page for this new order opens at
                                    // once. Later clicks on the pay button open it again through
                                    // btnPay_Click.
                                    System.Diagnostics.Process p = new System.Diagnostics.Process();
                                    // The five Base64 values fill the payLink placeholders in the
                                    // order main type, sub type, order number, operator id,
                                    // machine number.
                                    p.StartInfo.FileName = String.Format(payLink, ConvertUtils.Base64Encode(strOrderInfo[1]),
                                        ConvertUtils.Base64Encode(strOrderInfo[2]), ConvertUtils.Base64Encode(strOrder.orderNumber),
                                        ConvertUtils.Base64Encode(GlobalsVars.AdminOperatorid), ConvertUtils.Base64Encode(billcounter.machineNo));
                                    p.Start();
                                }));
                            }
                        }
                        else
                        {
                            // A failed request restores the buy label. The Click handler was never
                            // swapped, so the user can try again.
                            Dispatcher.Invoke(new Action(() =>
                                {
                                    cb.IsBusy = false;
                                    btn.Content = ConvertUtils.GetResource("SPECIFICFUNCTION_BUY");
                                    threadDic.Remove(btn.Name);

                                    MessageBox.Show(ConvertUtils.GetResource("SPECIFICFUNCTION_CREATEORDERFAILURE"),
                                           ConvertUtils.GetResource("TITLE_WARING"),
                                           MessageBoxButton.OK,
                                           MessageBoxImage.Warning);
                                }));
                        }
                    });

                    // A background thread does not keep the process alive on exit. The entry is
                    // stored under the button name before Start so that cancel can find it.
                    Thread th = new Thread(ts);
                    th.IsBackground = true;
                    threadDic.Add(btn.Name, th);
                    th.Start();
                }
            }
            else
            {
                // The cancel branch restores the buy state at once. Abort errors and a missing key
                // are ignored, and the finally block removes the entry either way.
                btn.Content = ConvertUtils.GetResource("SPECIFICFUNCTION_BUY");
                cb.IsBusy = false;
                try
                {
                    threadDic[btn.Name].Abort();
                }
                catch { }
                finally
                {
                    threadDic.Remove(btn.Name);
                }
            }

            // Tab switching is turned back on as soon as the click returns, while the order
            // request may still be running.
            GlobalsVars.SetChangeTabIsEnable(true);
        }

        /// <summary>
        /// “支付”单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPay_Click(object sender, RoutedEventArgs e)
        {
            // Opens the payment page again for an order that was saved earlier with status 2.
            GlobalsVars.SetChangeTabIsEnable(false);

            Button btn = e.Source as Button;

            // The types are read back from the button name, as in btnBuy_Click.
            string strMainType = btn.Name.Split('_')[0].Substring(3);
            string strSubType = btn.Name.Split('_')[1];

            wrBillCounter billcounter = UsbServer.getBillCounter();

            // Finds the saved order number for this machine, main type and sub type.
            string strsql = String.Format(ConstsSQL.SQL_SELECT_SPECIFICFUNCTION_ORDERNO, EscapeSql(strMainType),
                    EscapeSql(strSubType), EscapeSql(billcounter.machineNo));

            DataSet ds = SQLiteDBManager.Query(strsql);

            // When no order row is found the click does nothing apart from toggling tab switching.
            if (ds != null && ds.Tables[0].Rows.Count != 0)
            {
                System.Diagnostics.Process p = new System.Diagnostics.Process();
                p.StartInfo.FileName = String.Format(payLink, ConvertUtils.Base64Encode(strMainType),
                    ConvertUtils.Base64Encode(strSubType), ConvertUtils.Base64Encode(ds.Tables[0].Rows[0]["orderno"].ToString()),
                    ConvertUtils.Base64Encode(GlobalsVars.AdminOperatorid), ConvertUtils.Base64Encode(billcounter.machineNo));
                p.Start();
            }

            GlobalsVars.SetChangeTabIsEnable(true);
        }

        /// <summary>
        /// “下载”单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDownload_Click(object sender, RoutedEventArgs e)
        {
            /* 
             * 1、获取当前物理机器号+个性软件的主类型（索引ID）+个性软件的子类型（索引ID)
             * 2、获取下载链接，然后下载到个性软件目录
             * 3、用USB通讯协议传输到点钞机
             * 4、如从点钞机读取保存成功，则更新状态值为4“已使用”
             *    更新本地DB状态为”已使用“
            */

            GlobalsVars.SetChangeTabIsEnable(false);

            // The machine number is used in every status update below.
            wrBillCounter billcounter = UsbServer.getBillCounter();
            Button btn = e.Source as Button;

            // 获得进度条控制件
            Grid g = btn.Parent as Grid;

            // The busy indicator is needed only on the voice path, where it spins while the pack
            // installs.
            CircleBusyIndicate.CircleBusyIndicate cb = g.Children[g.Children.Count - 1] as CircleBusyIndicate.CircleBusyIndicate;

            string strMainType = btn.Name.Split('_')[0].Substring(3);
            string strSubType = btn.Name.Split('_')[1];

            // Currency: the Code recorded in speDic is sent to the device with turnSwitch(true,
            // code). On success the button becomes opened and disabled, and the row is saved with
            // status 4.
            if (strMainType == "currency")
            {
                // 货币类型
                if (speDic.ContainsKey(strMainType) && speDic[strMainType].ContainsKey(strSubType))
                {
                    // A missing entry in speDic skips the device call and only logs the
                    // dictionary. No message box is shown in that case.
                    if (USBInterface.turnSwitch(true, speDic[strMainType][strSubType]))
                    {
                        btn.Content = ConvertUtils.GetResource("SPECIFICFUNCTION_OPENED");
                        btn.IsEnabled = false;
                        SQLiteDBManager.ExecuteSql(String.Format(ConstsSQL.SQL_UPDATE_SPECIFICFUNCTION_BTNPRESS,
                        "4", EscapeSql(billcounter.machineNo), EscapeSql(strMainType), EscapeSql(strSubType)));

                        //获取正在打开的货币号
                        ThreadStart ts = new ThreadStart(() =>
                            {
                                StringBuilder sb = new StringBuilder();

                                foreach (specificBtn sb1 in currencyBtn)
                                {
                                    if (sb1.name == strSubType)
                                    {
                                        sb1.status = "4";
                                    }
                                    if (sb1.status == "4")
                                    {
                                        sb.Append(sb1.name);
                                        sb.Append(",");
                                    }
                                }

                                sendStatus(null, null, sb.ToString());
                            });

                        Thread th = new Thread(ts);
                        th.IsBackground = true;
                        th.Start();

                        MessageBox.Show(ConvertUtils.GetResource("SPECIFICFUNCTION_CURTYPE_SUCCESS"),
                        ConvertUtils.GetResource("TITLE_INFORMATION"),
                        MessageBoxButton.OK,
                        MessageBoxImage.Information);
                    }
                    else
                    {
                        MessageBox.Show(ConvertUtils.GetResource("SPECIFICFUNCTION_CURTYPE_FAIL"),
                            ConvertUtils.GetResource("TITLE_INFORMATION"),
                            MessageBoxButton.OK,
                            MessageBoxImage.Information);
                    }
                }
                else
                {
                    // Writes every recorded type, item and code to the log, so that a lookup miss
                    // can be compared with what was actually loaded.
                    StringBuilder sb = new StringBuilder();
                    foreach (string m in speDic.Keys)
                    {
                        foreach (string s in speDic[m].Keys)
                        {
                            sb.Append(String.Format("mainType:{0},subType:{1},Code:{2}\r\n", m, s, speDic[m][s]));
                        }
                    }
                    log.Error(String.Format("字典中没有找到mainType:{0},subType:{1}的编号。\r\n{2}", strMainType, strSubType, sb.ToString()));
                }
            }

            // 语言
            if (strMainType == "language")
            {
                // Language: changeLanguage gets the item's Code. A missing code leaves isSuccess
                // false, which leads to the busy message below.
                bool isSuccess = false;
                if (speDic.ContainsKey(strMainType) && speDic[strMainType].ContainsKey(strSubType))
                {
                    isSuccess = USBInterface.changeLanguage(speDic[strMainType][strSubType]);
                }
                else
                {
                    StringBuilder sb = new StringBuilder();
                    foreach (string m in speDic.Keys)
                    {
                        foreach (string s in speDic[m].Keys)
                        {
                            sb.Append(String.Format("mainType:{0},subType:{1},Code:{2}\r\n", m, s, speDic[m][s]));
                        }
                    }
                    log.Error(String.Format("字典中没有找到mainType:{0},subType:{1}的编号。\r\n{2}", strMainType, strSubType, sb.ToString()));
                }

                if (isSuccess)
                {
                    ArrayList strSqlTran = new ArrayList();
                    string strSql = string.Empty;

                    // Only one language is in use at a time. The clicked item becomes "4",
                    // disabled and without its handler, and the one that was "4" becomes "3" with
                    // the switch label and the handler added back. Both database updates are
                    // collected for one transaction.
                    foreach (specificBtn sb in languageBtn)
                    {
                        if (sb.btn.Name == btn.Name)
                        {
                            strSql = String.Format(ConstsSQL.SQL_UPDATE_SPECIFICFUNCTION_BTNPRESS,
                                "4",
                                EscapeSql(billcounter.machineNo), EscapeSql(strMainType), EscapeSql(strSubType));
                            strSqlTran.Add(strSql);
                            sb.btn.Content = ConvertUtils.GetResource("SPECIFICFUNCTION_USE");
                            sb.btn.Click -= new RoutedEventHandler(btnDownload_Click);
                            sb.btn.IsEnabled = false;

                            sb.status = "4";
                        }
                        else
                        {
                            if (sb.status == "4")
                            {
                                string MainType = string.Empty;
                                string SubType = string.Empty;

                                // This handler already runs on the UI thread, so Invoke runs the
                                // delegate at once and MainType and SubType are set before the SQL
                                // is built.
                                Dispatcher.Invoke(new Action(()=>
                                    {
                                        MainType = sb.btn.Name.Split('_')[0].Substring(3);
                                        SubType = sb.btn.Name.Split('_')[1];
                                    }));

                                strSql = String.Format(ConstsSQL.SQL_UPDATE_SPECIFICFUNCTION_BTNPRESS,
                                    "3",
                                    EscapeSql(billcounter.machineNo), EscapeSql(MainType), EscapeSql(SubType));
                                strSqlTran.Add(strSql);

                                Dispatcher.Invoke(new Action(()=>
                                    {
                                        sb.btn.Content = ConvertUtils.GetResource("SPECIFICFUNCTION_SWITCH");
                                        sb.btn.Click += new RoutedEventHandler(btnDownload_Click);
                                        sb.btn.IsEnabled = true;
                                    }));

                                sb.status = "3";
                            }
                        }
                    }
                    // All status rows are written together, so the database does not end up with
                    // two languages marked in use or with none.
                    SQLiteDBManager.ExecuteSqlTran(strSqlTran);

                    // The new language is reported in the language slot on a background thread, so
                    // a slow web call does not hold up the message box.
                    ThreadStart ts = new ThreadStart(() =>
                        {
                            sendStatus(null, strSubType, null);
                        });

                    Thread th = new Thread(ts);
                    th.IsBackground = true;
                    th.Start();

                    MessageBox.Show(ConvertUtils.GetResource("SPECIFICFUNCTION_LANGUAGE_SUCCESS"),
                        ConvertUtils.GetResource("TITLE_INFORMATION"),
                        MessageBoxButton.OK,
                        MessageBoxImage.Information);
                }
                else
                {
                    // A failed device call, or a code that was not found, leaves every button and
                    // row unchanged.
                    MessageBox.Show(ConvertUtils.GetResource("SPECIFICFUNCTION_CONNECTMACHINE_BUSY"),
                           ConvertUtils.GetResource("TITLE_WARING"),
                           MessageBoxButton.OK,
                           MessageBoxImage.Warning);
                }
            }

            // 语音
            if (strMainType == "voice")
            {
                // Voice: the user confirms the long download first. Cancel returns early and turns
                // tab switching back on before returning.
                MessageBoxResult MBR = MessageBox.Show(ConvertUtils.GetResource("SPECIFICFUNCTION_DOWNLOAD_NEEDLONG"), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OKCancel,
                    MessageBoxImage.Question);

                if (MBR == MessageBoxResult.Cancel)
                {
                    GlobalsVars.SetChangeTabIsEnable(true);
                    return;
                }

                // 获得进度条控制件
                ProgressBar pb = g.Children[2] as ProgressBar;

                // The progress bar comes from Children[2] of the tile. The button is disabled
                // while the download runs and is enabled again on every exit path in updateVoice.
                btn.Content = ConvertUtils.GetResource("SPECIFICFUNCTION_DOWNLOADING");
                btn.IsEnabled = false;

                cb.IsBusy = true;
                pb.Visibility = Visibility.Visible;

                // updateVoice takes no arguments, so it reads these fields. They must hold this
                // tile's values before Start.
                gstrMainType = strMainType;
                gstrSubType = strSubType;
                gpb = pb;
                gbtn = btn;
                gbi = cb;

                Thread th = new Thread(updateVoice);
                th.IsBackground = true;

                // Stored under the button name so that reFresh, netFresh and Unloaded can abort
                // it. updateVoice removes the entry when it finishes.
                threadDic.Add(btn.Name, th);
                th.Start();

                // ShowDialog blocks this handler until updateVoice closes ibw from the UI thread.
                // Tab switching below is therefore turned back on only after the install ends.
                ibw = new isBusyWindow(com.calmenex.syririo.client.MainWindow.dblTop, com.calmenex.syririo.client.MainWindow.dblLeft);
                ibw.ShowDialog();

            }

            // The currency and language paths reach this line right after their message boxes
            // close.
            GlobalsVars.SetChangeTabIsEnable(true);
        }

        #endregion

        #region 更新操作

        /// <summary>
        /// 下载文件到本地目录
        /// </summary>
        /// <param name="fileurl">下载链接</param>
        /// <param name="pb">进度条</param>
        /// <returns>下载是否成功</returns>
        private bool downloadVoice(string fileurl, string md5, ProgressBar pb, out string url)
        {
            // url stays null when the download itself fails and is set once the file is saved.
            // updateVoice uses this to choose between the network message and the damaged-file
            // message. The saved name is the text after the last '/' of fileurl, so a URL ending
            // in /pack.zip is saved as pack.zip under SPECIFICFUNCTION_SAVEDIRECTORY.
            url = null;

            // 保存到本地文件全路径
            string strSaveUrl = Consts.SPECIFICFUNCTION_SAVEDIRECTORY + fileurl.Remove(0, fileurl.LastIndexOf("/") + 1);

            // The progress bar is shown through the Dispatcher because this method runs on the
            // worker thread.
            this.Dispatcher.Invoke(new Action(() => { pb.Visibility = Visibility.Visible; }));

            // 下载文件到本地目录
            DownloadEnum de = FileDownload.DownloadFile(fileurl, strSaveUrl, pb);

            // Any result other than Success returns with url still null.
            if (de != DownloadEnum.Success)
            {
                return false;
            }

            // 保存下载的路径
            url = strSaveUrl;

            // MD5验证
            if (!CheckUtils.IsDownloadFileIntegrity(strSaveUrl, md5))
            {
                // A checksum mismatch returns with url already set, which is reported as a damaged
                // file.
                return false;
            }

            // 解压文件
            List<String> strListFile;
            // The archive is unpacked into SWUpdateDir, and the names of the extracted files come
            // back in strListFile.
            if (!FileZip.DeCompressionZip(strSaveUrl, GlobalsVars.SWUpdateDir, out strListFile))
            {
                return false;
            }

            // 重置url为文件解压后的路径
            if (strListFile == null || strListFile.Count == 0) return false;
            // The archive is deleted only after a successful unpack. The extracted file is deleted
            // later by updateVoice.
            File.Delete(strSaveUrl); // 删除文件，保证电脑不留下大量语音包，文件会越来越大
            // Only the first extracted file is used. The path is built by plain concatenation, so
            // SWUpdateDir has to end with a path separator.
            url = GlobalsVars.SWUpdateDir + strListFile[0];
            return true;
        }

        /// <summary>
        /// 实现下载功能里下载已购买且已上传服务器的个性软件,并更新线程用的进度条
        /// </summary>
        /// <param name="fileurl">文件本地存放路径</param>
        private bool downloadToCounter(string fileurl, ProgressBar pb, ushort type)
        {
            // Runs on the worker thread. Each progress value that updateVoice yields while the
            // file goes to the counter is set on the bar through the Dispatcher.
            pb.Dispatcher.Invoke(new Action(() =>
            {
                pb.Maximum = 100;
            }));
            foreach (int process in EvroRel.USBInterface.updateVoice(fileurl))
            {
                pb.Dispatcher.Invoke(new Action(() => { pb.Value = process; }));
            }
            // The voice type is set after the transfer. The method returns GetLastResult, read
            // after this call.
            EvroRel.USBInterface.setVoiceType(type);
            return EvroRel.USBInterface.GetLastResult;
        }

        private void updateVoice()
        {
            // Worker thread started by btnDownload_Click. It finds the order, fetches the pack's
            // URL and MD5, downloads and checks it, sends it to the counter, updates the database
            // and the server, and resets the tile on every exit.
            log.Info("开始更新语音包");

            // The hand-off fields are copied into locals at the very start, so the UI callbacks
            // below refer to this tile.
            string strMainType = gstrMainType;
            string strSubType = gstrSubType;
            ProgressBar pb = gpb;
            Button btn = gbtn;
            CircleBusyIndicate.CircleBusyIndicate cb = gbi;

            wrBillCounter billcounter = UsbServer.getBillCounter();

            try
            {
                // The voice type comes from the last character of the item type. A digit gives its
                // own value, so "pack2" gives 2 and "pack12" also gives 2. "english" in any case
                // gives 1, and anything else, such as "chinese", gives 0.
                UInt16 type = 0;
                char lastChar = strSubType[strSubType.Length - 1];
                if (lastChar >= '0' && lastChar <= '9')
                {
                    type = (UInt16)(lastChar - '0');
                }
                else if (strSubType.ToLower() == "english")
                {
                    type = 1;
                }
                else
                {
                    type = 0;
                }
                // The order number is read first, even for the chinese pack, which does not use
                // it. With no row, the worker only resets the tile.
                string strsql = String.Format(ConstsSQL.SQL_SELECT_SPECIFICFUNCTION_ORDERNO, EscapeSql(strMainType),
                    EscapeSql(strSubType), EscapeSql(billcounter.machineNo));

                DataSet ds = SQLiteDBManager.Query(strsql);

                if (ds == null || ds.Tables[0].Rows.Count == 0)
                {
                    // 意外情况忽略
                    log.Info("本地DB取增值服务失败。");

                    // BeginInvoke queues the reset and lets the worker end at once. The reset also
                    // closes the busy window so that btnDownload_Click can continue.
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        btn.Content = ConvertUtils.GetResource("SPECIFICFUNCTION_DOWNLOAD");
                        btn.IsEnabled = true;
                        threadDic.Remove(btn.Name);
                        cb.IsBusy = false;
                        pb.Visibility = Visibility.Hidden;
                        if (ibw != null) ibw.Close();
                    }));
                }
                else
                {
                    WebServiceUtils ws = new WebServiceUtils();

                    // 返回值声明
                    ResultType resultType = ResultType.failure;

                    // 未登录的客户也要能正常获取语言包
                    wsIndividualSoftware strIndividualSoftware;
                    // The chinese voice pack is requested without an order number, and every other
                    // pack by the order number stored for it.
                    if (strMainType.ToLower() == "voice" && strSubType.ToLower() == "chinese")
                    {
                        strIndividualSoftware = ws.requestServiceData(RequestType.individualSoftwareVoiceCN, null, out resultType) as wsIndividualSoftware;
                    }
                    else
                    {
                        strIndividualSoftware = ws.requestServiceData(RequestType.individualSoftware, ds.Tables[0].Rows[0]["orderno"], out resultType) as wsIndividualSoftware;
                    }
                    // On success the pack is installed. An exception or any other result shows the
                    // network message and then runs the reset after the switch.
                    switch (resultType)
                    {
                        case ResultType.success:
                            // 下载个性软件，升级
                            if (strIndividualSoftware != null)
                            {
                                #region 下载

                                // 文件保存连接
                                string strSaveFile;

                                // 下载语音包
                                if (!downloadVoice(strIndividualSoftware.url, strIndividualSoftware.md5, pb, out strSaveFile))
                                {
                                    // strSaveFile is null only when the download failed, which
                                    // gives the network message. A non-null value means the
                                    // checksum or unpack step failed, which gives the damaged-file
                                    // message.
                                    Dispatcher.BeginInvoke(new Action(() =>
                                        {
                                            try
                                            {
                                                btn.Content = ConvertUtils.GetResource("SPECIFICFUNCTION_DOWNLOAD");
                                                threadDic.Remove(btn.Name);
                                                cb.IsBusy = false;
                                                pb.Visibility = Visibility.Hidden;

                                                btn.IsEnabled = true;
                                            }
                                            catch (Exception ex)
                                            {
                                                log.Error("下载语音失败后更新界面按钮时出错：", ex);
                                            }
                                            finally
                                            {
                                                if (ibw != null) ibw.Close();
                                                if (strSaveFile == null)
                                                {
                                                    MessageBox.Show(ConvertUtils.GetResource("SPECIFICFUNCTION_CHECKNETWORK"),
                                                        ConvertUtils.GetResource("TITLE_WARING"),
                                                        MessageBoxButton.OK,
                                                        MessageBoxImage.Warning);
                                                }
                                                else
                                                {
                                                    MessageBox.Show(ConvertUtils.GetResource("SPECIFICFUNCTION_DAMAGEFILE"),
                                                        ConvertUtils.GetResource("TITLE_WARING"),
                                                        MessageBoxButton.OK,
                                                        MessageBoxImage.Warning);
                                                }
                                            }
                                        }));

                                    return;
                                }

                                // Invoke waits, so the label reads as the update step before the
                                // transfer to the counter begins.
                                Dispatcher.Invoke(new Action(() =>
                                    {
                                        btn.Content = ConvertUtils.GetResource("SPECIFICFUNCTION_UPDATE");
                                    }));

                                #endregion

                                #region 上传

                                // The extracted file is sent to the counter together with the
                                // voice type worked out above.
                                bool isSucess = downloadToCounter(strSaveFile, pb, type);

                                if (!isSucess)
                                {
                                    // On a failed transfer the tile is reset and the extracted
                                    // file is deleted. The message box is shown in finally, so it
                                    // appears even if the reset throws.
                                    Dispatcher.BeginInvoke(new Action(() =>
                                        {
                                            try
                                            {
                                                btn.Content = ConvertUtils.GetResource("SPECIFICFUNCTION_DOWNLOAD");
                                                btn.IsEnabled = true;
                                                cb.IsBusy = false;
                                                pb.Visibility = Visibility.Hidden;

                                                threadDic.Remove(btn.Name);

                                                File.Delete(strSaveFile);
                                            }
                                            catch (Exception ex1)
                                            {
                                                log.Error("更新语音到点钞机失败后更新界面按钮时出错：", ex1);
                                            }
                                            finally
                                            {
                                                if (ibw != null) ibw.Close();
                                                MessageBox.Show(ConvertUtils.GetResource("SPECIFICFUNCTION_VOICE_FAILE"),
                                                    ConvertUtils.GetResource("TITLE_WARING"),
                                                    MessageBoxButton.OK,
                                                    MessageBoxImage.Warning);
                                            }
                                        }));

                                    return;
                                }

                                // After a successful transfer the extracted file is no longer
                                // needed. A failure to delete it is ignored, so it does not turn a
                                // successful install into an error.
                                try
                                {
                                    File.Delete(strSaveFile);
                                }
                                catch
                                {
                                    // 意外情况忽略
                                }
                                #endregion

                                // If the matching GlobalsVars entry has a numeric commandid, the
                                // server is told that the command completed. An entry whose
                                // commandid does not parse is skipped without a report.
                                foreach (SpecificFunction sf in GlobalsVars.SpecificFunction)
                                {
                                    if (sf.specificfunctiontype == strMainType && sf.itemtype == strSubType)
                                    {
                                        int cmdid = 0;

                                        if (!int.TryParse(sf.commandid, out cmdid))
                                        {
                                            break;
                                        }

                                        ws.feedBackCommandResult(cmdid, "", "completed", "success");
                                        break;
                                    }
                                }

                                // 成功则对应的按钮状态必须设置为“使用”
                                // 成功则更新所有DB中的所有语言按钮状态，选中按钮的状态为使用状态，DB正好为当前按钮状态为使用状态
                                ArrayList strSqlTran = new ArrayList();
                                // Two statements run in one transaction, in this order: the first
                                // is formatted with (3, machine, main type, 4) and the second with
                                // (4, machine, main type, sub type). The button loop below makes
                                // the same change in memory: the voice that was in use goes back
                                // to 3 and this one becomes 4.
                                strSqlTran.Add(String.Format(ConstsSQL.SQL_UPDATE_SPECIFICFUNCTION_SWITCH, "3",
                                    EscapeSql(billcounter.machineNo), EscapeSql(strMainType), "4"));
                                strSqlTran.Add(String.Format(ConstsSQL.SQL_UPDATE_SPECIFICFUNCTION_BTNPRESS,
                                    "4",
                                    EscapeSql(billcounter.machineNo), EscapeSql(strMainType), EscapeSql(strSubType)));

                                SQLiteDBManager.ExecuteSqlTran(strSqlTran);

                                // Removes the pending status message for this item from the
                                // SpecificFunction menu. It runs on the UI thread and Invoke waits
                                // for it.
                                Dispatcher.Invoke(new Action(() =>
                                    {
                                        GlobalsVars.RemoveStatusMessage(MenuID.SpecificFunction, strSubType);
                                    }));

                                // Unlike the language and currency paths, this report runs on the
                                // worker thread itself, before the buttons are updated.
                                sendStatus(strSubType, null, null);

                                // The clicked voice becomes use and disabled, and the previous
                                // voice in use gets its download button back. The message box is
                                // shown in finally, so it appears even if this update throws.
                                Dispatcher.BeginInvoke(new Action(() =>
                                    {
                                        try
                                        {
                                            foreach (specificBtn sb in voiceBtn)
                                            {
                                                if (sb.btn.Name == btn.Name)
                                                {
                                                    sb.btn.Content = ConvertUtils.GetResource("SPECIFICFUNCTION_USE");
                                                    sb.btn.IsEnabled = false;
                                                    sb.btn.Click -= new RoutedEventHandler(btnDownload_Click);
                                                    sb.status = "4";
                                                }
                                                else
                                                {
                                                    if (sb.status == "4")
                                                    {
                                                        sb.status = "3";
                                                        sb.btn.Content = ConvertUtils.GetResource("SPECIFICFUNCTION_DOWNLOAD");
                                                        sb.btn.IsEnabled = true;
                                                        sb.btn.Click += new RoutedEventHandler(btnDownload_Click);
                                                    }
                                                }
                                            }

                                            threadDic.Remove(btn.Name);
                                            cb.IsBusy = false;
                                            pb.Visibility = Visibility.Hidden;
                                        }
                                        catch (Exception ex2)
                                        {
                                            log.Error("更新语音成功后更新界面按钮时出错：", ex2);
                                        }
                                        finally
                                        {
                                            if (ibw != null) ibw.Close();
                                            MessageBox.Show(ConvertUtils.GetResource("SPECIFICFUNCTION_VOICE_SUCCESS"),
                                            ConvertUtils.GetResource("TITLE_INFORMATION"),
                                            MessageBoxButton.OK,
                                            MessageBoxImage.Information);
                                        }
                                    }));
                                // Returning here skips the shared reset after the switch, which
                                // would otherwise put this tile back to download.
                                return;
                            }
                            else
                            {
                                // A success result with no pack data reports the failure. The
                                // break below then reaches the shared reset.
                                Dispatcher.BeginInvoke(new Action(() =>
                                    {
                                        if (ibw != null) ibw.Close();
                                        MessageBox.Show(ConvertUtils.GetResource("SPECIFICFUNCTION_DOWNLOADING_FAIL"),
                                            ConvertUtils.GetResource("TITLE_WARING"),
                                            MessageBoxButton.OK,
                                            MessageBoxImage.Warning);
                                    }));
                            }
                            break;
                        case ResultType.exception:
                            Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    if (ibw != null) ibw.Close();
                                    MessageBox.Show(ConvertUtils.GetResource("SPECIFICFUNCTION_CHECKNETWORK"),
                                        ConvertUtils.GetResource("TITLE_WARING"),
                                        MessageBoxButton.OK,
                                        MessageBoxImage.Warning);
                                }));
                            break;
                        default:
                            Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    if (ibw != null) ibw.Close();
                                    MessageBox.Show(ConvertUtils.GetResource("SPECIFICFUNCTION_CHECKNETWORK"),
                                        ConvertUtils.GetResource("TITLE_WARING"),
                                        MessageBoxButton.OK,
                                        MessageBoxImage.Warning);
                                }));
                            break;
                    }

                    // Every path that leaves the switch without returning puts the tile back to
                    // download. This makes another attempt possible and lets the busy window
                    // close.
                    log.Info("本地DB取增值服务失败。");
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        btn.Content = ConvertUtils.GetResource("SPECIFICFUNCTION_DOWNLOAD");
                        btn.IsEnabled = true;
                        threadDic.Remove(btn.Name);
                        cb.IsBusy = false;
                        pb.Visibility = Visibility.Hidden;

                        if (ibw != null) ibw.Close();
                    }));
                }


                // 语言的不在这里更新
            }
            catch (Exception e)
            {
                // An abort from reFresh, netFresh or Unloaded raises ThreadAbortException, which
                // this catch also receives, so the reset is queued before the thread ends. It also
                // covers the empty item type and the null counter cases.
                log.Error("升级语音出错：", e);
                Dispatcher.BeginInvoke(new Action(() =>
                {
                    btn.Content = ConvertUtils.GetResource("SPECIFICFUNCTION_DOWNLOAD");
                    btn.IsEnabled = true;
                    threadDic.Remove(btn.Name);
                    cb.IsBusy = false;
                    pb.Visibility = Visibility.Hidden;
                    if (ibw != null) ibw.Close();
                }));
            }
        }

        #endregion

        /// <summary>
        /// 在点钞机连接状态变化后重新初始化索引
        /// 注意：如果在升级的过程中，需要做判断，如果在升级则关掉升级线程
        /// </summary>
        private void reFresh(object sender, UsbConnectionEventArgs e)
        {
            // Aborts every worker that is still running, including buy requests and voice
            // installs. InitSpecificFunction then replaces threadDic, which drops the entries.
            foreach (string threadName in threadDic.Keys)
            {
                if (threadDic[threadName].IsAlive)
                {
                    threadDic[threadName].Abort();
                }
            }

            // The device event may come from another thread, so the rebuild is queued to the UI
            // thread instead of being run here.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                // 初始化界面
                InitSpecificFunction();
            }));
        }

        /// <summary>
        /// 使用网络升级
        /// </summary>
        public void netFresh()
        {
            // Called through the SpecificFunction.msgHandle subscription made on Loaded. It does
            // the same as reFresh, so the tiles reload their statuses from the database.
            foreach (string threadName in threadDic.Keys)
            {
                if (threadDic[threadName].IsAlive)
                {
                    threadDic[threadName].Abort();
                }
            }

            Dispatcher.BeginInvoke(new Action(() =>
            {
                // 初始化界面
                InitSpecificFunction();
            }));
        }

        /// <summary>
        /// 界面卸载后
        /// </summary>
        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // Each subscription made on Loaded is removed here. Delegate removal matches on target
            // and method, so the new delegate instances remove the ones that were added.
            UsbServer.UsbDeviceChanged -= new UsbServer.UsbDeviceChangedEventHandler(reFresh);
            GlobalStatus.languageChanged -= languageChange;

            com.calmenex.syririo.client.Common.SpecificFunction.msgHandle -= this.netFresh;

            // Workers that are still running are aborted so they do not update controls that are
            // no longer shown.
            foreach (string threadName in threadDic.Keys)
            {
                if (threadDic[threadName].IsAlive)
                {
                    threadDic[threadName].Abort();
                }
            }
        }

        /// <summary>
        /// 服务器推送语言增值服务状态变化
        /// </summary>
        /// <param name="type"></param>
        public void languageChange(int type)
        {
            // Applies a language change that the server pushed. type is an item Code, and the
            // first GlobalsVars.SpecificFunction entry of any kind with that Code decides which
            // language button becomes the one in use.
            string strMainType = string.Empty;
            string strSubType = string.Empty;

            ArrayList strSqlTran = new ArrayList();
            string strSql = string.Empty;

            wrBillCounter wbc = UsbServer.getBillCounter();
            // Without a counter there is no machine number for the updates, so the push is
            // ignored.
            if (wbc == null)
            {
                return;
            }

            foreach (SpecificFunction sf in GlobalsVars.SpecificFunction)
            {
                if (type == sf.Code)
                {
                    foreach (specificBtn sb in languageBtn)
                    {
                        // This can run off the UI thread, so each button name is read through
                        // Invoke, which waits for the result.
                        Dispatcher.Invoke(new Action(() =>
                            {
                                //避免Btn的控件的线程读取和改变线程不一样导致的异常;
                                strMainType = sb.btn.Name.Split('_')[0].Substring(3);
                                strSubType = sb.btn.Name.Split('_')[1];
                            }));

                        // The matching language becomes "4", disabled and without its handler. The
                        // language that was "4" goes back to "3" with its switch handler, as in
                        // btnDownload_Click.
                        if (strSubType == sf.itemtype)
                        {
                            strSql = String.Format(ConstsSQL.SQL_UPDATE_SPECIFICFUNCTION_BTNPRESS,
                                "4",
                                EscapeSql(wbc.machineNo), EscapeSql(strMainType), EscapeSql(strSubType));
                            strSqlTran.Add(strSql);

                            Dispatcher.Invoke(new Action(() =>
                            {
                                sb.btn.Content = ConvertUtils.GetResource("SPECIFICFUNCTION_USE");
                                sb.btn.Click -= new RoutedEventHandler(btnDownload_Click);
                                sb.btn.IsEnabled = false;

                                sb.status = "4";
                            }));
                        }
                        else
                        {
                            if (sb.status == "4")
                            {
                                string MainType = string.Empty;
                                string SubType = string.Empty;

                                Dispatcher.Invoke(new Action(() =>
                                {
                                    MainType = sb.btn.Name.Split('_')[0].Substring(3);
                                    SubType = sb.btn.Name.Split('_')[1];
                                }));

                                strSql = String.Format(ConstsSQL.SQL_UPDATE_SPECIFICFUNCTION_BTNPRESS,
                                    "3",
                                    EscapeSql(wbc.machineNo), EscapeSql(MainType), EscapeSql(SubType));
                                strSqlTran.Add(strSql);

                                Dispatcher.Invoke(new Action(() =>
                                {
                                    sb.btn.Content = ConvertUtils.GetResource("SPECIFICFUNCTION_SWITCH");
                                    sb.btn.Click += new RoutedEventHandler(btnDownload_Click);
                                    sb.btn.IsEnabled = true;

                                    sb.status = "3";
                                }));
                            }
                        }
                    }
                    // All changes for the matched Code are written in one transaction. break stops
                    // the search at the first entry with that Code.
                    SQLiteDBManager.ExecuteSqlTran(strSqlTran);

                    break;
                }
            }
        }

        /// <summary>
        /// 发送反馈状态
        /// </summary>
        /// <param name="voice"></param>
        /// <param name="language"></param>
        /// <param name="currency"></param>
        private void sendStatus(string voice, string language, string currency)
        {
            // Slot order is voice, language, currency. Each caller fills one slot and leaves the
            // others null. The reply is read into strResult and the result type is returned
            // through resultType, and this method does not use either of them.
            string[] strIndividualStatus = new string[3] { voice, language, currency };
            WebServiceUtils ws = new WebServiceUtils();
            ResultType resultType;
            // strResult值未使用
            string strResult = ws.sendData(
                FeedBackCommandType.individualStatusChange,
                strIndividualStatus,
                out resultType) as string;
        }
    }
}
