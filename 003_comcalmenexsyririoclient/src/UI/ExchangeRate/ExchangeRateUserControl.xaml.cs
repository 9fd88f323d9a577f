/*
 * Shows exchange rates for a chosen source currency, both as a panel of up to four often-used
 * target currencies and as a rate-history chart for one chosen currency pair. InitData loads the
 * currency list from SQLite, fills both combo boxes once, and builds the two clickable label grids
 * from the in-memory lists dicEnable and dicOften. Clicking a label writes the often-used flag to
 * the database, moves the currency between the two lists, rebuilds the grids and refreshes the
 * rate panel. Combo changes and the Loaded handler call both InitExchangeRate overloads: the
 * one-argument form fills the four-slot panel, and the two-argument form fills lblToMoney and the
 * chart.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Resources;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using com.calmenex.syririo.client.Common;
using com.calmenex.syririo.client.Common.Enums;
using log4net;

namespace com.calmenex.syririo.client.UI.ExchangeRate {
    /// <summary>
    /// ExchangeRateUserControl.xaml 的交互逻辑
    /// </summary>
    public partial class ExchangeRateUserControl : UserControl {
        private static readonly ILog log = LogManager.GetLogger("syririoLogger");
        /// <summary>
        /// Currencies not flagged as often used. These are built from the query rows only on a
        /// first init, and after that are changed in memory by the click handlers.
        /// </summary>
        private ArrayList dicEnable;
        /// <summary>
        /// Often-used currencies, shown in the four fixed panel slots. The list order decides which
        /// slot each one fills.
        /// </summary>
        private ArrayList dicOften;
        private DataSet dscurrencyinfo;
        private DataSet dsExchangeRate;
        private DataSet dsExchangeRateHistory;
        /// <summary>
        /// Gates the one-time filling of the combo boxes, so that later InitData(false) calls do
        /// not add duplicate items.
        /// </summary>
        private bool isFirst = true;
        string defaultCurrencyType = "CNY";
        string defaultToCurrencyType = "USD";
        /// <summary>
        /// Placeholder shown in every rate label that has no data.
        /// </summary>
        string nullOfLabelContent = " - - ";

        #region 私有类

        /// <summary>
        /// Holds a currency code and its display text: "name(code)" under zh-CN, otherwise the code
        /// alone.
        /// </summary>
        private class Currency
        {
            public string CurrencyCD { get; set; }
            public string Message { get; set; }
        }

        #endregion

        /// <summary>
        /// InitData runs before the SelectionChanged handlers are attached, so setting the default
        /// SelectedIndex during filling does not trigger a rate refresh.
        /// </summary>
        public ExchangeRateUserControl() {
            InitializeComponent();

            //初始化币种信息
            InitData(true);

            //币种切换事件
            cbCurrencyType.SelectionChanged += cbType_SelectionChanged;
            cbToCurrencyType.SelectionChanged += cbType_SelectionChanged;
        }

        /// <summary>
        /// The isfirst parameter controls whether the two lists are rebuilt from the query; the
        /// isFirst field separately controls the one-time combo filling. Either way dscurrencyinfo
        /// is re-queried, so tooltips that count 'Y' flags see the current state.
        /// </summary>
        private void InitData(bool isfirst) {
            try {
                string sql = string.Format(ConstsSQL.SQL_SELECT_CURRENCYINFOANDMESSAGE,
                                           GlobalsVars.Langcd);
                dscurrencyinfo = SQLiteDBManager.Query(sql);
                // If the query returns no rows, nothing is rebuilt and the grids keep their
                // previous labels.
                if (dscurrencyinfo != null && dscurrencyinfo.Tables != null && dscurrencyinfo.Tables[0].Rows.Count > 0) {
                    if (isFirst) {
                        for (int i = 0; i < dscurrencyinfo.Tables[0].Rows.Count; i++) {
                            string curCode = dscurrencyinfo.Tables[0].Rows[i]["CURRENCYCD"].ToString();
                            string curName = dscurrencyinfo.Tables[0].Rows[i]["messagecontent"].ToString();
                            string combo_value = "";
                            if (GlobalsVars.Langcd == "zh-CN") {
                                // Items carry four leading spaces, so readers must Trim before
                                // matching. Example: code CNY gives "    <name>(CNY)" under zh-CN,
                                // or "    CNY" otherwise.
                                combo_value = "    " + curName + "(" + curCode + ")";
                            }
                            else {
                                combo_value = "    " + curCode;
                            }
                            cbCurrencyType.Items.Add(combo_value);
                            if (curCode == defaultCurrencyType) {
                                // If no row matches the default code, the combo keeps whatever
                                // selection it had, or none on first load.
                                cbCurrencyType.SelectedIndex = i;
                            }
                            cbToCurrencyType.Items.Add(combo_value);
                            if (curCode == defaultToCurrencyType) {
                                cbToCurrencyType.SelectedIndex = i;
                            }
                        }
                        isFirst = false;
                    }
                    InitEnableExchange(isfirst);
                    InitOftenUseExchange(isfirst);
                }
            }
            catch (Exception e) {
                // Any failure in loading or building is logged and swallowed, leaving the control
                // partly filled.
                log.Error("获取币种信息失败", e);
            }

            
        }

        /// <summary>
        /// 点击可选币种，将币种加入常用币种列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lblEnable_MouseClick(object sender, RoutedEventArgs e) 
        {
            var lblContent = (Label) e.Source;
            var count = gridOften.Children.Count;
            // The often-used grid holds at most four labels, matching the four panel slots and the
            // four fixed positions in InitOftenUseExchange. At four, the click does nothing, and
            // the tooltip set in InitEnableExchange tells the user why.
            if (count < 4)
            {
                // Reads the source currency now, so the panel can be refreshed after the lists
                // change.
                var curType = this.cbCurrencyType.SelectedValue.ToString().Trim();
                if (GlobalsVars.Langcd == "zh-CN")
                {
                    // Pulls the code out of the parentheses. For example, "<name>(USD)" matches,
                    // and $1 yields "USD". Outside zh-CN the trimmed item is already the code.
                    var rg = new Regex(@"\(([^)]*)\)");
                    Match ma = rg.Match(curType);

                    if (ma.Success)
                    {
                         curType = ma.Result("$1");
                    }
                }
                string sql = string.Format(ConstsSQL.SQL_UPDATE_CURRENCY_FLAG,
                               "Y",
                               lblContent.Tag);
                // The lists change only when the update reports at least one affected row, so
                // memory stays in step with the stored flag.
                int count1 = SQLiteDBManager.ExecuteSql(sql);
                if (count1 > 0)
                {
                    //从可选列表移到常用列表
                    var temp = new Currency();
                        temp.CurrencyCD = lblContent.Tag.ToString();
                        temp.Message = lblContent.Content.ToString();
                    
                    lblContent.MouseLeftButtonDown -= lblEnable_MouseClick;
                    // TabIndex was set to the label's index in dicEnable when the grid was built,
                    // so it identifies the entry to remove. The grid is rebuilt right after, which
                    // renumbers the remaining labels.
                    dicEnable.RemoveAt(lblContent.TabIndex);
                        dicOften.Add(temp);

                }
                // Passing false keeps the in-memory lists and only redraws both grids. Rebuilding
                // from rows would instead reorder them by query order.
                InitData(false);
                InitExchangeRate(curType);
            }
        } 

        /// <summary>
        /// 点击常用币种列表中的币种，从列表中移除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lblOften_MouseClick(object sender, RoutedEventArgs e) {
            var lblContent = (Label) e.Source;
            var grid = lblContent.Parent as Grid;
            var count = grid.Children.Count;
            // Returning when only one label remains keeps at least one often-used currency; that
            // label's tooltip then shows the at-least-one notice.
            if (count == 1) {
                return;
            }
            var curType = this.cbCurrencyType.SelectedValue.ToString().Trim();
            if (GlobalsVars.Langcd == "zh-CN")
            {
                var rg = new Regex(@"\(([^)]*)\)");
                Match ma = rg.Match(curType);

                if (ma.Success)
                {
                    curType = ma.Result("$1");
                }
            }
            string sql = string.Format(ConstsSQL.SQL_UPDATE_CURRENCY_FLAG,
                           "N",
                           lblContent.Tag);
            int count1 = SQLiteDBManager.ExecuteSql(sql);
            if (count1 > 0)
            {
                //从常用列表移到可选列表
                var temp = new Currency();
                temp.CurrencyCD = lblContent.Tag.ToString();
                temp.Message = lblContent.Content.ToString();

                lblContent.MouseLeftButtonDown -= lblOften_MouseClick;
                // As in the other handler, TabIndex is the label's index in dicOften. The moved
                // currency is appended to the end of dicEnable.
                dicOften.RemoveAt(lblContent.TabIndex);
                dicEnable.Add(temp);
            }
            InitData(false);
            InitExchangeRate(curType);
        }

        /// <summary>
        /// 币种类型改变触发事件CHANGE
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbType_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            string curType = this.cbCurrencyType.SelectedValue.ToString().Trim();
            string tocurType = this.cbToCurrencyType.SelectedValue.ToString().Trim();
            if (GlobalsVars.Langcd == "zh-CN")
            {
                var rg = new Regex(@"\(([^)]*)\)");
                Match ma = rg.Match(curType);

                if (ma.Success)
                {
                    curType = ma.Result("$1");
                }

                Match ma2 = rg.Match(tocurType);
                if (ma2.Success)
                {
                    tocurType = ma2.Result("$1");
                }
            }
            InitExchangeRate(curType);
            // The two overloads are independent: the first sets the panel labels, and the second
            // sets lblToMoney and the chart.
            InitExchangeRate(curType,tocurType);
        }

        private void InitEnableExchange(bool isfirst) {
            if (isfirst)
            {
                dicEnable = new ArrayList();
                //不为常用的币种
                var rows = dscurrencyinfo.Tables[0].Select(" oftenusedflag='N'");
                for (var i = 0; i < rows.Length; i++)
                {
                    var temp = new Currency();
                    temp.CurrencyCD = rows[i]["CURRENCYCD"].ToString();
                    if (GlobalsVars.Langcd == "zh-CN")
                    {
                        temp.Message = rows[i]["messagecontent"].ToString()
                                   + "(" + rows[i]["CURRENCYCD"].ToString() + ")";
                    }
                    else
                    {
                        temp.Message = rows[i]["CURRENCYCD"].ToString();
                    }
                    dicEnable.Add(temp);
                }
            }
            this.gridEnable.Children.Clear();

            for (int i = 0; i < dicEnable.Count; i++)
            {
                // Positions form a grid four wide: i%4 picks the column and i/4 picks the row. For
                // example, i=5 gives column 1 (left 105) and row 1 (top 31).
                var leftArray = new[] {5, 105, 205, 305};
                var topArray = new[] {0, 31, 62, 93};
                int wleft = 0;
                int hleft = 0;
                string tag = ((Currency) dicEnable[i]).CurrencyCD;
                string message = ((Currency) dicEnable[i]).Message;
                var label = new Label();
                label.FontSize = 12;
                label.Tag = tag;
                label.HorizontalAlignment = HorizontalAlignment.Left; 
                label.HorizontalContentAlignment = HorizontalAlignment.Center;
                label.Content = message;
                label.VerticalContentAlignment = VerticalAlignment.Center;
                label.VerticalAlignment = VerticalAlignment.Top;
                label.Width = 99;
                label.Tag = ((Currency)dicEnable[i]).CurrencyCD;
                
                label.Background =
                        new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFE7EAEF"));
                // When four currencies are already flagged, the tooltip explains that none can be
                // added; this matches the count < 4 gate in lblEnable_MouseClick.
                if (dscurrencyinfo.Tables[0].Select(" oftenusedflag='Y'").Length == 4)
                {
                    label.ToolTip = ConvertUtils.GetResource("EXCHANGERATE_NOTICE");
                }
                else
                {
                    label.ToolTip = ConvertUtils.GetResource("EXCHANGERATE_LBLTOOLTIP");
                }
                label.MouseLeftButtonDown += lblEnable_MouseClick;
                // TabIndex stores the list index that the click handler uses with RemoveAt.
                label.TabIndex = i;
                label.Height = 26;
                wleft = i%4;
                hleft = i/4;
                label.Margin = new Thickness(leftArray[wleft], topArray[hleft], 0, 0);
                this.gridEnable.Children.Add(label);
            }
        }

        private void InitOftenUseExchange(bool isfirst) {
            if (isfirst) {
                dicOften = new ArrayList();
                //为常用的币种
                var rows = dscurrencyinfo.Tables[0].Select(" oftenusedflag='Y'");
                for (var i = 0; i < rows.Length; i++) {
                    var temp = new Currency();
                    temp.CurrencyCD = rows[i]["CURRENCYCD"].ToString();
                    if (GlobalsVars.Langcd == "zh-CN")
                    {
                        temp.Message = rows[i]["messagecontent"].ToString()
                                   + "(" + rows[i]["CURRENCYCD"].ToString() + ")";
                    }
                    else
                    {
                        temp.Message = rows[i]["CURRENCYCD"].ToString();
                    }
                    dicOften.Add(temp);
                }
            }

            this.gridOften.Children.Clear();
            // Four fixed slots in a 2x2 layout, indexed directly by i. This relies on dicOften
            // holding at most four entries.
            var leftArray = new[] {30, 225, 30, 225};
            var topArray = new[] {15, 15, 70, 70};
            for (var i = 0; i < dicOften.Count; i++) {
                var label = new Label();
                label.Content = ((Currency) dicOften[i]).Message;
                label.FontSize = 12;
                label.HorizontalAlignment = HorizontalAlignment.Left; 
                label.Margin = new Thickness(leftArray[i], topArray[i], 0, 0);
                label.HorizontalContentAlignment = HorizontalAlignment.Center;
                label.VerticalContentAlignment = VerticalAlignment.Center;
                label.VerticalAlignment = VerticalAlignment.Top;
                label.Height = 32;
                label.Width = 150; 
                // With a single often-used currency, the tooltip explains that it cannot be
                // removed, matching the early return in lblOften_MouseClick.
                if (dscurrencyinfo.Tables[0].Select(" oftenusedflag='Y'").Length == 1) {
                    label.ToolTip = ConvertUtils.GetResource("EXCHANGERATE_ATLEASTONE");
                }
                else {
                    label.ToolTip = ConvertUtils.GetResource("EXCHANGERATE_LBLTOOLTIP_CANCEL");
                }
                label.Tag = ((Currency) dicOften[i]).CurrencyCD;
                label.Background =
                        new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFE7EAEF"));
                label.MouseLeftButtonDown += lblOften_MouseClick;
                label.TabIndex = i;
                this.gridOften.Children.Add(label);
            }
            // Runs after every rebuild of the often-used grid, whether on first load or after a
            // click.
            GlobalValuesManager.setCurrencyInfoToGlobal();
        }

        /// <summary>
        /// Fills the four panel slots with rates from the given source currency to each of the
        /// first four often-used currencies.
        /// </summary>
        private void InitExchangeRate(string currencytype) {
            var sql = string.Format(ConstsSQL.SQL_SELECT_EXCHANGEINFOANDMESSAGEBYTYPE,
                                    currencytype,
                                    GlobalsVars.Langcd);
            dsExchangeRate = SQLiteDBManager.Query(sql);
            if (dsExchangeRate!=null && dsExchangeRate.Tables[0].Rows.Count >0) {
                // Resets all twelve labels first, so slots beyond the number of often-used
                // currencies show the placeholder.
                SetLBLDefaultContent(); 
                for (var i = 0; i < dicOften.Count && i < 4; i++) {
                    var row =
                        dsExchangeRate.Tables[0].Select("tocurrencycd='" + ((Currency) dicOften[i]).CurrencyCD + "'");
                    if (row.Length > 0) {
                        var value = float.Parse(row[0]["rate"].ToString());
                        var vv = value.ToString("F1");
                        // The amount label shows the stored rate to one decimal, for example 650
                        // becomes "650.0". The rate label shows that value divided by
                        // EXCHANGERATE_RATEBASE to four decimals.
                        var vl = (float.Parse(row[0]["rate"].ToString())/Consts.EXCHANGERATE_RATEBASE).ToString("F4");    
                        if (i == 0) {
                            this.lblCurrencyType1.Content = ((Currency) dicOften[i]).Message;
                            this.lblMoney1.Content = vv;
                            this.lblRate1.Content = vl;
                        }
                        else if (i == 1) {
                            this.lblCurrencyType2.Content = ((Currency) dicOften[i]).Message;
                            this.lblMoney2.Content = vv;
                            this.lblRate2.Content = vl;
                        }
                        else if (i == 2) {
                            this.lblCurrencyType3.Content = ((Currency) dicOften[i]).Message;
                            this.lblMoney3.Content =vv;
                            this.lblRate3.Content = vl;
                        }
                        else if (i == 3) {
                            this.lblCurrencyType4.Content = ((Currency) dicOften[i]).Message;
                            this.lblMoney4.Content = vv;
                            this.lblRate4.Content = vl;
                        }
                    }
                    else {
                        // With no matching row, the slot shows the base amount itself and a
                        // per-unit rate of "1.0000".
                        var vv = Consts.EXCHANGERATE_RATEBASE;
                        var vl = 1.ToString("F4");
                        if (i == 0) {
                            this.lblCurrencyType1.Content = ((Currency) dicOften[i]).Message;
                            this.lblMoney1.Content = vv;
                            this.lblRate1.Content = vl;
                        }
                        else if (i == 1) {
                            this.lblCurrencyType2.Content = ((Currency) dicOften[i]).Message;
                            this.lblMoney2.Content = vv;
                            this.lblRate2.Content = vl;
                        }
                        else if (i == 2) {
                            this.lblCurrencyType3.Content = ((Currency) dicOften[i]).Message;
                            this.lblMoney3.Content = vv;
                            this.lblRate3.Content = vl;
                        }
                        else if (i == 3) {
                            this.lblCurrencyType4.Content = ((Currency) dicOften[i]).Message;
                            this.lblMoney4.Content = vv;
                            this.lblRate4.Content = vl;
                        }
                    }
                }
            }
            else
            {
                // With no rates at all, every slot shows the placeholder.
                SetLBLDefaultContent();    
            }
        }

        private void SetLBLDefaultContent() {
            lblCurrencyType1.Content = nullOfLabelContent;
            lblMoney1.Content = nullOfLabelContent;
            lblRate1.Content = nullOfLabelContent;
            lblCurrencyType2.Content = nullOfLabelContent;
            lblMoney2.Content = nullOfLabelContent;
            lblRate2.Content = nullOfLabelContent;
            lblCurrencyType3.Content = nullOfLabelContent;
            lblMoney3.Content = nullOfLabelContent;
            lblRate3.Content = nullOfLabelContent;
            lblCurrencyType4.Content = nullOfLabelContent;
            lblMoney4.Content = nullOfLabelContent;
            lblRate4.Content = nullOfLabelContent;
        }

        /// <summary>
        /// Loads the rate history for one currency pair over a number of days and feeds it to the
        /// chart.
        /// </summary>
        private void InitExchangeRate(string currencytype, string tocurrencytype) {
            var day = GlobalsVars.getSysParameter(SysParametersType.DELETE_EXCHANGERATE_MAXDAY);
            var sql = string.Format(ConstsSQL.SQL_SELECT_EXCHANGEINFOBYCURTYPE,
                                    currencytype,
                                    tocurrencytype,
                                    day == null ? "30" : day);

            dsExchangeRateHistory = SQLiteDBManager.Query(sql);
            if (dsExchangeRateHistory != null && dsExchangeRateHistory.Tables[0].Rows.Count > 0)
            {
                // Row 0 supplies the amount shown in lblToMoney.
                lblToMoney.Content = double.Parse(dsExchangeRateHistory.Tables[0].Rows[0]["rate"].ToString()).ToString("F1");
                var dic = new Dictionary<string, float>();
                var count = dsExchangeRateHistory.Tables[0].Rows.Count;
                // Walks the rows from last to first, so the chart receives points in the reverse
                // of query order. Each key is the date part of standarddate, text before the first
                // space. Dictionary.Add throws if two rows share a date.
                for (int i = count - 1; i >= 0; i--)
                {
                    dic.Add(dsExchangeRateHistory.Tables[0].Rows[i]["standarddate"].ToString().Split(' ')[0]
                            , float.Parse(dsExchangeRateHistory.Tables[0].Rows[i]["rate"].ToString()) / Consts.EXCHANGERATE_RATEBASE);
                }
                try {
                    this.chartTookit.myDictionary = dic;
                    // A single point is not charted: the chart is shown only when there are two or
                    // more rows.
                    if (count > 1) {
                        chartTookit.Title.Text = string.Format(ConvertUtils.GetResource("EXCHANGERATE_CHARTTITLE"),
                            cbCurrencyType.SelectedValue.ToString().Split('(')[0].Replace(" ", ""),
                            cbToCurrencyType.SelectedValue.ToString().Split('(')[0].Replace(" ", ""), count);
                        chartTookit.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        chartTookit.Title.Text = string.Empty;
                        chartTookit.Visibility = Visibility.Collapsed;
                    }
                }
                catch (Exception e) {
                    log.Error("汇率曲线图绑定时发生异常", e);
                }
            }
            else {
                // With no history rows, a pair of identical currencies shows the base amount, and
                // any other pair shows the placeholder. The chart is cleared and hidden in both
                // cases.
                if (currencytype == tocurrencytype)
                {
                    chartTookit.myDictionary = null;
                    lblToMoney.Content = Consts.EXCHANGERATE_RATEBASE;
                }
                else
                {
                    chartTookit.myDictionary = null;
                    lblToMoney.Content = nullOfLabelContent;
                }
                chartTookit.myCanvas.Children.Clear();
                chartTookit.Title.Text = string.Empty;
                chartTookit.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// On load, selects the source currency that matches the configured local currency, then
        /// refreshes the panel and chart for the current pair.
        /// </summary>
        public void UserControl_Loaded(object sender, RoutedEventArgs e) {
            var rg = new Regex(@"\(([^)]*)\)");
            Match ma = null;
            // The local currency setting is turned into an index into CommonCurrency, with 1
            // passed as StrToInt's second argument, and that entry's currencycd is the code to
            // find.
            string curcd = GlobalsVars.CommonCurrency[ConvertUtils.StrToInt(GlobalsVars.LocalCurrency, 1)].currencycd;
            if (cbCurrencyType.Items != null)
            {
                var index = 0;
                foreach (var item in cbCurrencyType.Items)
                {
                    if (GlobalsVars.Langcd == "zh-CN")
                    {
                        ma = rg.Match((string)item);
                        if (ma.Success)
                        {
                            if (curcd == ma.Result("$1"))
                            {
                                // Changing SelectedIndex can raise cbType_SelectionChanged, which
                                // refreshes once; the explicit calls below refresh again for the
                                // final selection.
                                cbCurrencyType.SelectedIndex = index;
                                break;
                            }
                        }
                    }
                    else
                    {
                        // Outside zh-CN, the combo items are the codes, so the trimmed item text
                        // is compared directly.
                        if (curcd == item.ToString().Trim())
                        {
                            cbCurrencyType.SelectedIndex = index;
                            break;
                        }
                    }
                    index++;
                }
            }
            curcd = cbCurrencyType.SelectedValue.ToString().Trim();
            var tocurcd = cbToCurrencyType.SelectedValue.ToString().Trim();
            if (GlobalsVars.Langcd == "zh-CN")
            {
                ma = rg.Match(curcd);
                if (ma.Success)
                {
                    curcd = ma.Result("$1");
                }

                ma = rg.Match(tocurcd);
                if (ma.Success)
                {
                    tocurcd = ma.Result("$1");
                }
            }
            InitExchangeRate(curcd);
            InitExchangeRate(curcd, tocurcd);
        }

        /// <summary>
        /// Gives the focused combo a vertical gradient from white at the top to blue at the bottom;
        /// LostFocus restores plain white.
        /// </summary>
        private void cbCurrencyType_GotFocus(object sender, RoutedEventArgs e) {
            var cb = sender as ComboBox;
            var b1 = new LinearGradientBrush();
            b1.EndPoint = new Point(0.5, 1);
            b1.StartPoint = new Point(0.5, 0);
            b1.GradientStops.Add(new GradientStop(Colors.White, 0));
            b1.GradientStops.Add(new GradientStop(Color.FromRgb((byte)0x84, (byte)0xa4, (byte)0xdc), 1));
            cb.Background = b1;
        }

        private void cbCurrencyType_LostFocus(object sender, RoutedEventArgs e) {
            var cb = sender as ComboBox;
            cb.Background = Brushes.White;
        }
    }
}
