/*
 * Lets the user pick an operator, a currency type, a pay or collect direction and a date range,
 * then counts matching records in the local SQLite database and shows them as real and fake totals
 * plus a per-value column chart. On load, initialContent fills the two combo boxes from queries
 * and restores the filter values that the Unloaded handler saved in instance fields, or uses
 * defaults on first load. The report button builds a WHERE fragment with QueryCondition on the UI
 * thread. It then runs three queries on a background thread and passes the results back through
 * the Dispatcher. The pay/collect flag is static, so every instance shares it and it keeps its
 * value when the control is recreated.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using com.calmenex.syririo.client.Common;
using com.calmenex.syririo.client.Common.CustomChart.PieChart;
using System.Windows.Media.Imaging;
using System.Collections.ObjectModel;
using System.Windows.Controls.DataVisualization.Charting;
using log4net;

namespace com.calmenex.syririo.client.UI.StatisticalReports
{
    /// <summary>
    /// StatisticalReportsUserControl.xaml 的交互逻辑
    /// </summary>
    public partial class StatisticalReportsUserControl : UserControl
    {
        #region < NOTES >
        /// <summary>
        /// 首页 --> 数据统计（StatisticalReportsUserControl.xaml.cs）
        /// </summary>
        #endregion

        #region Log
        private static readonly ILog log = LogManager.GetLogger("syririoLogger");
        #endregion

        #region Members

        /// <summary>
        /// Holds the real and fake totals from the last report run; each run builds a new
        /// collection and sets it as the control's DataContext instead of changing this one.
        /// </summary>
        private ObservableCollection<ViewDataBinding> piechart = null;

        private string[] arrPayCollect = new string[] { ConvertUtils.GetResource("BUSINESSTYPE_PAY"), ConvertUtils.GetResource("BUSINESSTYPE_COLLECT") }; // 收付款选项
        /// <summary>
        /// True means collect. QueryCondition turns true into businesstype '2' and false into
        /// businesstype '1'. Being static, the choice is shared by all instances and survives
        /// unload and reload.
        /// </summary>
        private static bool bolIsCollectMoney = true; // 默认收款

        private string[] arrRealFake = new string[] { ConvertUtils.GetResource("FAKENOTE"), ConvertUtils.GetResource("REALNOTE") }; // 真伪选项

        /// <summary>
        /// These four fields are written only by StatisticalReports_Unloaded and read during
        /// initialContent. A null value means nothing has been saved yet, so the loader uses its
        /// default instead.
        /// </summary>
        private string operater;
        private string curType;
        private DateTime? beginDT;
        private DateTime? endDT;

        /// <summary>
        /// One bar of the column chart: currencyValueItem is the category label taken from the
        /// query's value column, and currencyValueCount is the bar height taken from its count
        /// column.
        /// </summary>
        public class currencyValueInfoList
        {
            public string currencyValueItem { get; set; }
            public int currencyValueCount { get; set; }
        }

        #endregion

        #region 构造函数

        public StatisticalReportsUserControl()
        {
            InitializeComponent();
        }

        #endregion

        #region < StatisticalReports_Loaded >

        /// <summary>
        /// StatisticalReports_Loaded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StatisticalReports_Loaded(object sender, RoutedEventArgs e)
        {
            //初始化
            initialContent();
        }
        #endregion

        #region 方法：initialContent

        /// <summary>
        /// 初始化内容
        /// </summary>
        private void initialContent()
        {
            //加载操作员
            initialOperatorID();

            //加载币别
            initialCurrencyType();

            //时间范围筛选条件显示
            //开始时间
            try
            {
                // On first load the start date defaults to seven days before now, keeping the
                // current time of day. Any exception while restoring the saved date also falls
                // back to that default.
                if (beginDT==null) dtpStartDate.SelectedDate = System.DateTime.Now.AddDays(-7);
                else dtpStartDate.SelectedDate = beginDT;
            }
            catch
            {
                dtpStartDate.SelectedDate = System.DateTime.Now.AddDays(-7);
            }
            //截止时间
            try
            {
                // The end date defaults to now on first load or when restoring the saved date
                // throws.
                if (endDT==null) dtpEndDate.SelectedDate = System.DateTime.Now;
                else dtpEndDate.SelectedDate = endDT;
            }
            catch
            {
                dtpEndDate.SelectedDate = System.DateTime.Now;
            }

            //当前日期
            dtpStartDate.DisplayDateEnd = System.DateTime.Now;
            // Both calendars stop at today, so no future day can be picked.
            dtpEndDate.DisplayDateEnd = System.DateTime.Now;

            //日期控件不可输入
            dtpStartDate.Focusable = false;
            // With focus disabled the date text cannot be typed, so the dates are chosen from the
            // calendar only.
            dtpEndDate.Focusable = false;

            // The white cover starts at full size, 632 by 336. A report that finds records shrinks
            // it to 1 by 1 and makes it transparent, and a report with no records restores these
            // exact values.
            borderCover.Background = new SolidColorBrush(Colors.White);
            lblCover.Content = string.Empty;

            borderCover.Height = 336;
            borderCover.Width = 632;

            //图表
            ColumnSeries RealColumn = new ColumnSeries();
            RealColumn.Title = ConvertUtils.GetResource("REALNOTE");

            ColumnSeries FakeColumn = new ColumnSeries();
            FakeColumn.Title = ConvertUtils.GetResource("FAKENOTE");

            // Starts the chart with two empty titled series, real first and fake second, the same
            // order the report handler uses when it replaces them.
            columnChart.Series.Clear();
            columnChart.Series.Add(RealColumn);
            columnChart.Series.Add(FakeColumn);
        }
        #endregion
       
        #region  方法 initialCurrencyType

        /// <summary>
        ///  初始化币别选项
        /// </summary>
        private void initialCurrencyType()
        {
            //从本地数据库SQL查询currency
            DataSet myDataSet = new DataSet();
            // The new DataSet is replaced by the query result. The guard below skips all filling
            // when the result is null, has no tables or has no rows, which leaves the combo box
            // empty.
            myDataSet = SQLiteDBManager.Query(ConstsSQL.SQL_SELECT_CURRENCYTYPE);

            if (myDataSet != null && myDataSet.Tables.Count > 0 && myDataSet.Tables[0].Rows.Count > 0)
            {
                // Adds a display column. Each row's currencytype is converted to an integer and
                // used as an index into GlobalsVars.CommonCurrency to get its name, and "--" is
                // used when that list is null.
                myDataSet.Tables[0].Columns.Add("CurrencyTypeName", typeof(string));

                foreach (DataRow row in myDataSet.Tables[0].Rows)
                {
                    row["CurrencyTypeName"] = (GlobalsVars.CommonCurrency == null) ? "--" : GlobalsVars.CommonCurrency[Convert.ToInt32(row["currencytype"])].currencyname;
                }

                cboCurrencyType.ItemsSource = myDataSet.Tables[0].DefaultView;//指定combobox数据源
                // SelectedValue becomes the currencytype column value. QueryCondition and the
                // report handler read it back as the currency filter.
                cboCurrencyType.SelectedValuePath = "currencytype";//选择器属性对应表字段
                cboCurrencyType.DisplayMemberPath = "CurrencyTypeName";//显示属性

                // First load selects the first row. Later loads reselect the value saved at
                // unload.
                if (curType == null) cboCurrencyType.SelectedIndex = 0;//设置默认选项
                else cboCurrencyType.SelectedValue = curType;
            }
        }

        #endregion

        #region 方法 initialOperatorID

        /// <summary>
        ///  初始化操作员选项
        /// </summary>
        private void initialOperatorID()
        {
            //从本地数据库SQL查询operator
            DataSet myDataSet = new DataSet();
            // Same guard as the currency query: a null or empty result takes the else branch
            // below.
            myDataSet = SQLiteDBManager.Query(ConstsSQL.SQL_SELECT_OPERATORID);

            if (myDataSet != null && myDataSet.Tables.Count > 0 && myDataSet.Tables[0].Rows.Count > 0)
            {
                //构造一行“全部”选项
                DataRow myRow = myDataSet.Tables[0].NewRow();
                // 为第一列赋值  
                myRow["operatorid"] = ConvertUtils.GetResource("DATASEARCH_SELECTALL");
                // The inserted "all" row uses the localized select-all text as both id and display
                // name. QueryCondition recognizes that exact text and then leaves out the operator
                // filter.
                myRow["nickname"] = ConvertUtils.GetResource("DATASEARCH_SELECTALL");

                // 将该行插入到第一行  
                myDataSet.Tables[0].Rows.InsertAt(myRow, 0);

                // Row 0 is the "all" row, so on first load the logged-in operator is preselected
                // if that id appears among the rows.
                cboOperatorID.ItemsSource = myDataSet.Tables[0].DefaultView;//指定combobox数据源
                cboOperatorID.SelectedValuePath = "operatorid";//选择器属性对应表字段
                cboOperatorID.DisplayMemberPath = "nickname";//显示属性

                //设置默认选项：当前操作员
                if (operater == null) cboOperatorID.SelectedValue = GlobalsVars.LoginInfo.Operatorid;
                else cboOperatorID.SelectedValue = operater;
            }
            else
            {
                // With no operator rows, only the select-all text is added as a plain item.
                // SelectedValue is then null or that text, and either one makes QueryCondition
                // skip the operator filter.
                cboOperatorID.Items.Add(ConvertUtils.GetResource("DATASEARCH_SELECTALL"));
            }
        }
        #endregion

        #region < 事件：付款 / 收款单据 切换>

        /// <summary>
        /// 事件：收款 / 付款
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void imgServiceType_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Only flips the static flag and swaps the icon and the two labels; the change takes
            // effect at the next report run.
            if (!bolIsCollectMoney)
            {
                bolIsCollectMoney = true;
                imgServiceType.Source = new BitmapImage(new Uri("/syririo;component/Resources/Images/DataSearch/ico_Collect_Money.png", UriKind.RelativeOrAbsolute));
                lblServiceTypeCol.Visibility = Visibility.Visible;
                lblServiceTypePay.Visibility = Visibility.Hidden;
            }
            else
            {
                bolIsCollectMoney = false;
                imgServiceType.Source = new BitmapImage(new Uri("/syririo;component/Resources/Images/DataSearch/ico_Pay_Money.png", UriKind.RelativeOrAbsolute));
                lblServiceTypeCol.Visibility = Visibility.Hidden;
                lblServiceTypePay.Visibility = Visibility.Visible;
            }
        }
        #endregion

        #region 方法：QueryCondition

        /// <summary>
        /// 检索条件
        /// </summary>
        /// <returns></returns>
        private string QueryCondition()
        {
            // Each optional clause ends with " AND ", and the closing date range has no trailing
            // AND, so the result is always a complete boolean expression without a leading WHERE.
            // For example, operator op1, currency 1, collect, and start and end days D1 and D2
            // give "operatorid = 'op1' AND currencytype = '1' AND businesstype = '2' AND
            // currencycountdate >= 'D1 00:00:00' AND currencycountdate <= 'D2 23:59:59'". Single
            // quotes in the selected values are doubled.
            string where = "";
            //操作员
            if (cboOperatorID.SelectedValue != null && cboOperatorID.SelectedValue.ToString() != ConvertUtils.GetResource("DATASEARCH_SELECTALL"))
            {
                where = where + " operatorid = '" + cboOperatorID.SelectedValue.ToString().Replace("'", "''") + "' AND ";
            }
            //币别
            if (cboCurrencyType.SelectedValue != null && cboCurrencyType.SelectedValue.ToString() != ConvertUtils.GetResource("DATASEARCH_SELECTALL"))
            {
                where = where + " currencytype = '" + cboCurrencyType.SelectedValue.ToString().Replace("'", "''") + "' AND ";
            }
            //收付类型
            if (bolIsCollectMoney)
            {
                where += " businesstype = '2' AND ";
            }
            else
            {
                where += " businesstype = '1' AND ";
            }

            //开始时间
            String strStartDate = dtpStartDate.SelectedDate.Value.ToString("yyyy-MM-dd") + " 00:00:00";
            //截止时间
            String strEndDate = dtpEndDate.SelectedDate.Value.ToString("yyyy-MM-dd") + " 23:59:59";

            where = where + " currencycountdate >= '" + strStartDate + "' AND " + " currencycountdate <= '" + strEndDate + "' ";

            // The fixed yyyy-MM-dd HH:mm:ss bounds compare as text against values stored in the
            // same format, and they cover the whole of both end days.
            return where;
        }

        #endregion

        #region < 事件：数据统计>
        /// <summary>
        /// 数据统计
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnStatisticalReport_Click(object sender, RoutedEventArgs e)
        {
            #region <Validation>
            /*
             * 检索验证，如果起始日期大于截止日期，提示错误
             */
            if (int.Parse(dtpEndDate.SelectedDate.Value.ToString("yyyyMMdd")) < int.Parse(dtpStartDate.SelectedDate.Value.ToString("yyyyMMdd")))
            {
                // The check compares yyyyMMdd integers, so only calendar days count. An end date
                // on the same day as the start date passes whatever the times are.
                MessageBox.Show(ConvertUtils.GetResource("DATASEARCH_DATACHECK"), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            #endregion

            //正在查询动画
            BusyIndicator.IsBusy = true;

            // Controls belong to the UI thread, so the currency value and the condition are read
            // here, before the worker thread starts, and captured by the delegate.
            string strCurrencyTypeSelectedValue = Convert.ToString(cboCurrencyType.SelectedValue);
            string queryCondition = QueryCondition();

            // The worker runs three queries with the same condition. The real-money template gets
            // "=0" as its second argument for real notes and "<>0" for fake notes, and the count
            // template gives the overall total.
            Thread patrol = new Thread(delegate()
            {
                log.Info("数据统计按钮响应函数开始");
                string sqlRealMoney = String.Format(ConstsSQL.SQL_SELECT_COUNT_REALMONEY, strCurrencyTypeSelectedValue, "=0", queryCondition);
                DataSet RealDsData = new DataSet();
                RealDsData = SQLiteDBManager.Query(sqlRealMoney);

                sqlRealMoney = String.Format(ConstsSQL.SQL_SELECT_COUNT_REALMONEY, strCurrencyTypeSelectedValue, "<>0", queryCondition);
                DataSet FakeDsData = new DataSet();
                FakeDsData = SQLiteDBManager.Query(sqlRealMoney);

                string sqlCount = String.Format(ConstsSQL.SQL_SELECT_COUNT, queryCondition);
                DataSet DsDataCount = new DataSet();
                DsDataCount = SQLiteDBManager.Query(sqlCount);

                // num is the total number of matching records for the filter; zero takes the
                // early-return path below.
                int num = Convert.ToInt32(DsDataCount.Tables[0].Rows[0]["count"]);
                log.Info("数据统计DB查询结束");
                if (num == 0)
                {
                    // BeginInvoke queues the reset without waiting. The cover is restored, the
                    // busy indicator is cleared and a warning is shown. The charts and the
                    // DataContext from the previous run are left as they were.
                    Dispatcher.BeginInvoke(new Action(delegate()
                    {
                        borderCover.Background = new SolidColorBrush(Colors.White);
                        lblCover.Content = string.Empty;
                        borderCover.Height = 336;
                        borderCover.Width = 632;

                        BusyIndicator.IsBusy = false;
                        lblRecordCount.Content = ConvertUtils.GetResource("DATASEARCH_RECORDCOUNTZERO");

                        //没有查询到相应内容的提示信息。
                        MessageBox.Show(ConvertUtils.GetResource("DATASEARCH_NOQUERYCONTENT"), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Warning);
                    }));
                    return;
                }

                // Invoke waits until the UI thread has hidden the cover and written the record
                // count, and only then continues with the totals.
                Dispatcher.Invoke(new Action(delegate()
                {
                    borderCover.Background = new SolidColorBrush(Colors.Transparent);
                    lblCover.Content = string.Empty;
                    borderCover.Height = 1;
                    borderCover.Width = 1;

                    lblRecordCount.Content = ConvertUtils.GetResource("DATASEARCH_RECORDCOUNTA").ToString() + " " + num.ToString() + " " + ConvertUtils.GetResource("DATASEARCH_RECORDCOUNTB").ToString();
                }));

                // Each total is the sum of the count column over all returned rows. For example,
                // real rows with counts 3 and 5 give realCount 8.
                int realCount = 0;
                int fakeCount = 0;
                foreach (DataRow re in RealDsData.Tables[0].Rows)
                {
                    realCount += Convert.ToInt32(re["count"]);
                }
                foreach (DataRow fa in FakeDsData.Tables[0].Rows)
                {
                    fakeCount = fakeCount + Convert.ToInt32(fa["count"]);
                }
                Dispatcher.Invoke(new Action(delegate()
                {
                    // The real entry comes before the fake entry. A new collection replaces the
                    // DataContext so bindings see the new values.
                    List<ViewDataBinding> viewBindings = new List<ViewDataBinding>();
                    viewBindings.Add(new ViewDataBinding { Name = ConvertUtils.GetResource("REALNOTE"), Count = realCount });
                    viewBindings.Add(new ViewDataBinding { Name = ConvertUtils.GetResource("FAKENOTE"), Count = fakeCount });

                    piechart = new ObservableCollection<ViewDataBinding>(viewBindings);
                    this.DataContext = piechart;
                }));

                List<currencyValueInfoList> realCountList = new List<currencyValueInfoList>();
                List<currencyValueInfoList> fakeCountList = new List<currencyValueInfoList>();

                // Each list starts with a placeholder category "0" with count 0 before the
                // database rows. For example, real rows (100, 4) and (50, 2) give the items "0":0,
                // "100":4 and "50":2.
                realCountList.Add(new currencyValueInfoList() { currencyValueItem = "0", currencyValueCount = 0 });
                fakeCountList.Add(new currencyValueInfoList() { currencyValueItem = "0", currencyValueCount = 0 });

                foreach (DataRow re in RealDsData.Tables[0].Rows)
                {
                    realCountList.Add(new currencyValueInfoList()
                    {
                        currencyValueItem = Convert.ToString(re["value"]),
                        currencyValueCount = Convert.ToInt32(re["count"])
                    });
                }

                foreach (DataRow fa in FakeDsData.Tables[0].Rows)
                {
                    fakeCountList.Add(new currencyValueInfoList()
                    {
                        currencyValueItem = Convert.ToString(fa["value"]),
                        currencyValueCount = Convert.ToInt32(fa["count"])
                    });
                }

                Dispatcher.Invoke(new Action(delegate()
                {
                    // Chart series are UI objects, so they are built inside the Dispatcher call.
                    // The bindings take each column's category from currencyValueItem and its
                    // height from currencyValueCount.
                    ColumnSeries realColumn = new ColumnSeries();
                    realColumn.ItemsSource = realCountList;
                    realColumn.Title = ConvertUtils.GetResource("REALNOTE");
                    realColumn.IndependentValueBinding = new Binding("currencyValueItem");
                    realColumn.DependentValueBinding = new Binding("currencyValueCount");

                    ColumnSeries fakeColumn = new ColumnSeries();
                    fakeColumn.ItemsSource = fakeCountList;
                    fakeColumn.Title = ConvertUtils.GetResource("FAKENOTE");
                    fakeColumn.IndependentValueBinding = new Binding("currencyValueItem");
                    fakeColumn.DependentValueBinding = new Binding("currencyValueCount");

                    // Replacing both series keeps real first and fake second, the same order
                    // initialContent sets up.
                    columnChart.Series.Clear();
                    columnChart.Series.Add(realColumn);
                    columnChart.Series.Add(fakeColumn);

                    // On the path with records, this is where the busy indicator set before the
                    // thread started is cleared.
                    BusyIndicator.IsBusy = false;
                }));

                log.Info("数据统计按钮响应函数结束");
            });
            // As a background thread it does not keep the process alive if the application exits
            // while a query is still running.
            patrol.IsBackground = true;
            patrol.Start();
        }
        #endregion

        #region < 事件：清机人民币点验 >
        /// <summary>
        /// 清机人民币点验
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClosingCount_Click(object sender, RoutedEventArgs e)
        {
            // Tab switching is turned off before the closing-count window opens at the main
            // window's stored position; ShowDialog blocks here until that window closes.
            GlobalsVars.SetChangeTabIsEnable(false);
            ClosingCountWindow myClosingCount = new ClosingCountWindow(MainWindow.dblTop, MainWindow.dblLeft);
            myClosingCount.ShowDialog();
        }
        #endregion

        #region < 方法：币别文本框鼠标获得焦点和失去焦点背景颜色处理>
        /// <summary>
        /// 币别文本框鼠标获得焦点背景变色
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cboCurrencyType_GotFocus(object sender, RoutedEventArgs e)
        {
            // The brush is a vertical gradient from white at the top to light blue at the bottom;
            // sender is the combo box that got focus.
            System.Windows.Controls.ComboBox combobox = sender as System.Windows.Controls.ComboBox;
            LinearGradientBrush brush = new LinearGradientBrush();
            brush.EndPoint = new Point(0.5, 1);
            brush.StartPoint = new Point(0.5, 0);
            brush.GradientStops.Add(new GradientStop(Colors.White, 0));
            brush.GradientStops.Add(new GradientStop(Color.FromRgb(132, 164, 220), 1));
            combobox.Background = brush;
        }

        /// <summary>
        /// 币别文本框鼠标失去焦点，背景变为白色
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cboCurrencyType_LostFocus(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.ComboBox combobox = sender as System.Windows.Controls.ComboBox;
            // Undoes the focus gradient by setting a plain white background.
            combobox.Background = Brushes.White;
        }
        #endregion

        /// <summary>
        /// Saves the current filters so the next Loaded restores them. The string casts need
        /// SelectedValue to be a string or null, otherwise they throw InvalidCastException.
        /// </summary>
        private void StatisticalReports_Unloaded(object sender, RoutedEventArgs e)
        {
            operater = (string)cboOperatorID.SelectedValue;
            curType = (string)cboCurrencyType.SelectedValue;
            beginDT = dtpStartDate.SelectedDate;
            endDT = dtpEndDate.SelectedDate;
        }
    }
}
