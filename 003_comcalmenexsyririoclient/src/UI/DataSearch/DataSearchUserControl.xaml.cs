/*
 * Runs a WPF search screen for counted note records. On load it fills the operator, currency type,
 * denomination, real/fake and date filters from SQLite queries, and it restores the selections
 * saved when the control was last unloaded. A search turns the filters into a SQL WHERE clause,
 * stores it, and fetches the first page through a PageQueryUserControl on a background thread,
 * handing results back to the list view through the Dispatcher. The previous, next and jump
 * handlers reuse that paging object and the stored clause. Export re-runs the stored clause page
 * by page into a CSV writer, up to a limit read from a system parameter.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using com.calmenex.syririo.client.Common;
using com.calmenex.syririo.client.Common.Enums;
using log4net;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using com.calmenex.syririo.client.Common.DataBean;
using System.Threading;
using System.Windows.Media;
using System.Windows.Threading;

namespace com.calmenex.syririo.client.UI.DataSearch
{
    /// <summary>
    /// DataSearchUserControl.xaml 的交互逻辑
    /// </summary>
    public partial class DataSearchUserControl : UserControl
    {
        /// <summary>
        /// 日志对象
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger("syririoLogger");

        /// <summary>
        /// The real/fake combo is filled once here because its items come from a fixed array. Every
        /// other filter is refilled on each Loaded event, so it can pick up new database rows and
        /// restore saved selections.
        /// </summary>
        public DataSearchUserControl()
        {
            // Must run first, because initialRealFakeNote touches cboRealFakeNote, which only
            // exists once the XAML has been built.
            InitializeComponent();
            //初始化界面显示内容
            initialRealFakeNote();
        }
        /// <summary>
        /// Holds the WHERE clause of the last search started. Paging and export compare it with a
        /// freshly built queryCondition() so that they refuse to run when the filters shown no
        /// longer match the loaded results. It stays empty until the first search.
        /// </summary>
        private string strQueryCondition = "";

        #region 控件数据初始化
        /// <summary>
        /// 显示标识
        /// </summary>
        /// 
        private static bool bolIsCollectMoney = true;

        /// <summary>
        /// 款项类型数组
        /// </summary>
        private string[] arrPayCollect = new string[] { ConvertUtils.GetResource("BUSINESSTYPE_PAY"), ConvertUtils.GetResource("BUSINESSTYPE_COLLECT") };

        /// <summary>
        /// 真假钞标识数组
        /// </summary>
        private string[] arrRealFake = new string[] { ConvertUtils.GetResource("FAKENOTE"), ConvertUtils.GetResource("REALNOTE") };

        /// <summary>
        /// 操作员昵称数据集
        /// </summary>
        private Dictionary<string, string> operatoridToNickname = new Dictionary<string, string>();

        /// <summary>
        /// 分页查询类实例化
        /// </summary>
        private PageQueryUserControl classPageQuery = new PageQueryUserControl();

        /// <summary>
        /// 数据查询界面显示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataSearch_Loaded(object sender, RoutedEventArgs e)
        {
            // The map is refilled by initialOperatorID with Dictionary.Add, which throws on a
            // duplicate key. Without this clear, the second load of the control would fail on the
            // first operator that is already present.
            operatoridToNickname.Clear();
            // Refills the operator and currency combos, which may raise
            // cboCurrencyType.SelectionChanged and so rebuild the denominations. It also sets the
            // date pickers and the page size.
            initialContent();  //各局部视图显示内容初始化
        }

        /// <summary>
        /// These five fields are written by DataSearch_Unloaded and read back by initialContent on
        /// the next Loaded. They keep the filters across tab switches. On the first load they are
        /// null or 0, which selects the defaults: the logged-in operator, index 0 ("all"), and the
        /// last seven days.
        /// </summary>
        private string operater;
        private int curType;
        private int curValue;
        private DateTime? beginDT;
        private DateTime? endDT;

        /// <summary>
        /// 各局部视图显示内容初始化
        /// </summary>
        private void initialContent()
        {
            // Operators are filled before currencies. Only the currency fill triggers a cascade,
            // because setting its SelectedIndex raises SelectionChanged and so calls
            // initialCurrencyValue, which reads curValue.
            initialOperatorID();           //初始化操作员ID
            initialCurrencyType();         //初始化币种类型
            // The saved denomination applies only to this restore; later currency type changes
            // start from "all".
            this.curValue = 0;

            // If assigning the saved start date throws, the control falls back to seven days
            // before now instead of leaving the picker empty. queryCondition later reads
            // SelectedDate.Value and needs a value there.
            try
            {
                if (!this.beginDT.HasValue)
                {
                    this.dtpStartDate.SelectedDate = DateTime.Now.AddDays(-7.0);
                }
                else
                {
                    this.dtpStartDate.SelectedDate = this.beginDT;
                }
            }
            catch
            {
                this.dtpStartDate.SelectedDate = DateTime.Now.AddDays(-7.0);
            }

            // Same fallback for the end date: a missing or rejected saved value becomes the
            // current moment.
            try
            {
                if (!this.endDT.HasValue)
                {
                    this.dtpEndDate.SelectedDate = DateTime.Now;
                }
                else
                {
                    this.dtpEndDate.SelectedDate = this.endDT;
                }
            }
            catch
            {
                this.dtpEndDate.SelectedDate = DateTime.Now;
            }
            // Caps the calendars at today, so neither bound can be set in the future.
            this.dtpStartDate.DisplayDateEnd = DateTime.Now;                       //开始日期不能超出当前日期
            this.dtpEndDate.DisplayDateEnd = DateTime.Now;                         //结束日期不能超出当前日期
            // Both date pickers are made non-focusable, the same for start and end.
            this.dtpStartDate.Focusable = false;                                   //设置失去焦点
            this.dtpEndDate.Focusable = false;                                     //设置失去焦点
            // The page size comes from a system parameter, with 50 passed to StrToInt as the
            // fallback. btnDataSearch_Click reads it again before each search, so a changed
            // parameter applies on the next query.
            this.classPageQuery.pageSize = ConvertUtils.StrToInt(GlobalsVars.getSysParameter(SysParametersType.DATASEARCH_PAGEQUERY_EACHPAGE), 50);        //每页数量
        }

        /// <summary>
        /// 初始化面值 
        /// </summary>
        private void initialCurrencyValue()
        {
            // Index 0 is the synthetic "all" row that initialCurrencyType inserts. Any higher
            // index is a real currency, whose denominations are loaded from the database.
            if (cboCurrencyType.SelectedIndex > 0)                   //第一行“全部列表”永远在第一位
            {
                cboCurrencyValue.Items.Clear();                      //清除面值集合
                cboCurrencyValue.Items.Add(ConvertUtils.GetResource("DATASEARCH_SELECTALL"));     //“全部列表” 索引0

                // SelectedValue is the currencytype column because of SelectedValuePath, so the
                // SQL template receives the currency code and not the display name.
                string strCurrencyType = cboCurrencyType.SelectedValue.ToString();       //获得当前币种类型
                string strSQL = string.Format(ConstsSQL.SQL_SELECT_CURRENCYVALUE, strCurrencyType);
                System.Data.DataSet dsALL = new System.Data.DataSet();
                // The query runs each time the currency changes. Every returned row adds one
                // denomination string after the "all" entry at index 0.
                dsALL = SQLiteDBManager.Query(strSQL);                   //每次选择币种查询一次，查询结果只有面值不同 

                // A null result, a result with no tables or an empty table leaves only the "all"
                // entry, so the search then ignores denomination.
                if (dsALL != null && dsALL.Tables.Count > 0 && dsALL.Tables[0].Rows.Count > 0)  //区域面额数据
                {
                    for (int i = 0; i < dsALL.Tables[0].Rows.Count; i++)
                    {
                        cboCurrencyValue.Items.Add(dsALL.Tables[0].Rows[i]["currencyvalue"].ToString());
                    }
                }
            }
            else                      //没有选择币种，查询所有的
            {
                cboCurrencyValue.Items.Clear();                      //清除面值集合
                cboCurrencyValue.Items.Add(ConvertUtils.GetResource("DATASEARCH_SELECTALL"));     //“全部列表” 索引0
            }
            // curValue is the saved index from the last unload during a restore, and 0 at all
            // other times. For example, a saved index of 3 reselects the fourth entry, provided
            // the same currency brings back the same list.
            cboCurrencyValue.SelectedIndex = this.curValue;
        }

        /// <summary>
        /// 初始化真假币混合下拉框
        /// </summary>
        private void initialRealFakeNote()
        {
            // The order matters: queryCondition switches on SelectedIndex, with 1 meaning real and
            // 2 meaning fake. Index 0 ("all") adds no condition.
            string[] arrRealFakeMix = { ConvertUtils.GetResource("DATASEARCH_ALLNOTE"), ConvertUtils.GetResource("DATASEARCH_REALNOTE"), ConvertUtils.GetResource("DATASEARCH_FAKENOTE") };
            cboRealFakeNote.ItemsSource = arrRealFakeMix;      //从数组获得数据源
            cboRealFakeNote.SelectedIndex = 0;              //第一行（所有标识）是默认显示内容
        }

        /// <summary>
        /// 初始化币种类型
        /// </summary>
        private void initialCurrencyType()
        {
            // The DataSet allocated here is replaced at once by the query result.
            DataSet dsALL = new DataSet();

            dsALL = SQLiteDBManager.Query(ConstsSQL.SQL_SELECT_CURRENCYTYPE);   //查询得到记录集
            // If the query returns no rows, the combo is left as it was, with no "all" row and no
            // restored index.
            if (dsALL != null && dsALL.Tables.Count > 0 && dsALL.Tables[0].Rows.Count > 0) //存在数据
            {
                // An extra display column is added to the query result, so the combo can show a
                // name while its value stays the raw currency code.
                dsALL.Tables[0].Columns.Add("CurrencyTypeName", typeof(string));
                //对查询得到的币种根据CommonCurrency进行分解，得到显示的国家和币种	
                foreach (DataRow rowCurrency in dsALL.Tables[0].Rows)
                {
                    // When CommonCurrency is null, the name column stays DBNull for every row, so
                    // those items show blank text.
                    if (GlobalsVars.CommonCurrency != null)
                    {
                        // The numeric currencytype is used directly as an index into
                        // CommonCurrency. A code outside that collection's range would throw here.
                        rowCurrency["CurrencyTypeName"] = GlobalsVars.CommonCurrency[Convert.ToInt32(rowCurrency["currencytype"])].currencyname;
                    }
                }

                //增加第一行“全部”
                DataRow rowALL = dsALL.Tables[0].NewRow();            //增加新的一行数据
                // The "all" row puts the resource text into the value column. queryCondition
                // recognises "all" by comparing SelectedValue.ToString() with that same text.
                rowALL["currencytype"] = ConvertUtils.GetResource("DATASEARCH_SELECTALL");      //对于的数据库列应当发生变化
                rowALL["CurrencyTypeName"] = ConvertUtils.GetResource("DATASEARCH_SELECTALL");  //对于的数据库列应当发生变化
                // It is inserted at position 0 so that index 0 always means "all", which
                // initialCurrencyValue and the saved curType both rely on.
                dsALL.Tables[0].Rows.InsertAt(rowALL, 0);

                // The table's DefaultView is bound, so each combo item is a DataRowView.
                // SelectedValuePath and DisplayMemberPath then pick the code and the name out of
                // it.
                this.cboCurrencyType.ItemsSource = dsALL.Tables[0].DefaultView;
                this.cboCurrencyType.SelectedValuePath = "currencytype";
                this.cboCurrencyType.DisplayMemberPath = "CurrencyTypeName";
                // Setting the index here raises SelectionChanged when it differs from the current
                // one, and that rebuilds the denomination list.
                this.cboCurrencyType.SelectedIndex = this.curType;              //第一行 币种显示内容
            }
        }

        /// <summary>
        /// 初始化操作员ID
        /// </summary>
        private void initialOperatorID()
        {
            DataSet dsALL = new DataSet();
            // Each returned row must have operatorid and nickname columns; the lines below index
            // both.
            dsALL = SQLiteDBManager.Query(ConstsSQL.SQL_SELECT_OPERATORID);
            if (dsALL != null && dsALL.Tables.Count > 0 && dsALL.Tables[0].Rows.Count > 0) //存在数据
            {
                //增加第一行“全部”
                DataRow rowALL = dsALL.Tables[0].NewRow();            //增加新的一行数据
                // The "all" entry stores the resource text as its id, and queryCondition compares
                // against that text to skip the operator filter.
                rowALL["operatorid"] = ConvertUtils.GetResource("DATASEARCH_SELECTALL");      //对于的数据库列应当发生变化
                rowALL["nickname"] = ConvertUtils.GetResource("DATASEARCH_SELECTALL");      //对于的数据库列应当发生变化
                // It goes at index 0, the same as in the currency combo, so "all" is always the
                // first choice.
                dsALL.Tables[0].Rows.InsertAt(rowALL, 0);

                this.cboOperatorID.ItemsSource = dsALL.Tables[0].DefaultView;
                this.cboOperatorID.SelectedValuePath = "operatorid";
                this.cboOperatorID.DisplayMemberPath = "nickname";
                // A null saved operator means this is the first load, so the logged-in operator is
                // preselected and the first search defaults to that operator's records.
                if (this.operater == null)
                {
                    this.cboOperatorID.SelectedValue = GlobalsVars.LoginInfo.Operatorid;
                }
                else
                {
                    this.cboOperatorID.SelectedValue = this.operater;
                }

                // Fills the id-to-nickname map used when rows are shown and exported. It includes
                // the "all" row, which maps to itself. The map was cleared in DataSearch_Loaded so
                // that Add does not meet duplicates.
                foreach (DataRow row in dsALL.Tables[0].Rows)
                {
                    operatoridToNickname.Add(row["operatorid"].ToString(), row["nickname"].ToString());
                }
            }
            else
            {
                // With no operators in the database, only the "all" text is added, as a plain
                // item.
                cboOperatorID.Items.Add(ConvertUtils.GetResource("DATASEARCH_SELECTALL"));   //添加“全部”
            }
        }
        #endregion

        #region 币种类型选择
        /// <summary>
        /// 币种类型选择改变触发事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cboCurrencyType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Each currency change rebuilds the denomination list. On a plain user change curValue
            // is 0, so "all" is selected.
            initialCurrencyValue();        //币种改变，面额也随着变化
        }
        #endregion

        #region 收付识别图片选择
        /// <summary>
        /// 鼠标左击交替改变收付款显示图片内容
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void imgServiceType_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // bolIsCollectMoney is static, so its state is shared by every instance of this
            // control and outlives an unload. Each click flips it and swaps the icon and the two
            // labels to match.
            if (bolIsCollectMoney == false)
            {
                bolIsCollectMoney = true;
                // The icon is loaded from a pack URI inside the application assembly.
                imgServiceType.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/syririo;component/Resources/Images/DataSearch/ico_Collect_Money.png", UriKind.RelativeOrAbsolute)); ;
                lblServiceTypeCol.Visibility = Visibility.Visible;
                lblServiceTypePay.Visibility = Visibility.Hidden;
            }
            else
            {
                bolIsCollectMoney = false;
                imgServiceType.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/syririo;component/Resources/Images/DataSearch/ico_Pay_Money.png", UriKind.RelativeOrAbsolute)); ;
                lblServiceTypeCol.Visibility = Visibility.Hidden;
                lblServiceTypePay.Visibility = Visibility.Visible;
            }
        }
        #endregion

        #region 数据查询
        /// <summary>
        /// 查询条件
        /// </summary>
        /// <returns></returns>
        private string queryCondition()
        {
            // This local StringBuilder has the same name as the strQueryCondition field; only the
            // local is written here. Each filter appends "condition AND", and the date range
            // always comes last without a trailing AND, so the clause is always well formed.
            // Example: " WHERE operatorid='7' AND  businesstype=2 AND  (currencycountdate>=... AND
            // currencycountdate<=...)".
            StringBuilder strQueryCondition = new StringBuilder();
            strQueryCondition.Append(" WHERE ");                                 //起始位置“WHERE”

            // The operator filter is skipped when nothing is selected or when the selection is the
            // "all" text.
            if (cboOperatorID.SelectedValue != null &&
                  cboOperatorID.SelectedValue.ToString() != ConvertUtils.GetResource("DATASEARCH_SELECTALL"))
            {
                strQueryCondition.
                    Append(string.Format("operatorid='{0}' AND ", cboOperatorID.SelectedValue));
            }

            // The currency filter uses the currencytype code taken from SelectedValuePath, not the
            // display name.
            if (cboCurrencyType.SelectedValue != null && //币种类型
                 cboCurrencyType.SelectedValue.ToString() != ConvertUtils.GetResource("DATASEARCH_SELECTALL"))
            {
                strQueryCondition.Append(string.Format(" currencytype='{0}' AND ", cboCurrencyType.SelectedValue));
            }
            // Denomination items are plain strings, so SelectedValue is the text itself, and the
            // "all" entry equals the resource text.
            if (cboCurrencyValue.SelectedValue != null &&  //币种面额
                 cboCurrencyValue.SelectedValue.ToString() != ConvertUtils.GetResource("DATASEARCH_SELECTALL"))
            {
                strQueryCondition.Append(string.Format(" currencyvalue='{0}' AND", cboCurrencyValue.SelectedValue));
            }
            // Index 0 ("all") matches no case, so no real/fake condition is added.
            switch (cboRealFakeNote.SelectedIndex)
            {
                case 1:                                                  //真钞
                    strQueryCondition.Append(" realfakeflag='0' AND");   //真钞：realfakeflag='0'
                    break;
                case 2:                                                  //假钞
                    strQueryCondition.Append(" realfakeflag!='0' AND");  //假钞：realfakeflag!='0'
                    break;
            }
            // Collect maps to businesstype 2 and pay to 1. This matches arrPayCollect, which is
            // indexed by businesstype minus 1 when rows are shown.
            strQueryCondition.Append(string.Format(" businesstype={0} AND ", (bolIsCollectMoney ? "2" : "1"))); //款项类型

            if (txtCurrencyNO.Text != null && txtCurrencyNO.Text != String.Empty)      //批次号存在
            {
                // The text is upper-cased before the regex runs, so the character class only needs
                // A-Z. For example, "ab 12" becomes "AB 12" and then "AB-12", which is searched as
                // LIKE '%AB-12%'.
                string strSource = txtCurrencyNO.Text.ToUpper();          //当前输入的编码
                string strResult = string.Empty;                          //替换序列 
                //批次号的格式仅为数字或者字母，其他字符全部替换为“-“
                strResult = Regex.Replace(strSource, @"[^0-9A-Z]", "-"); //替换
                if (strResult != string.Empty)                           //存在批次号
                {
                    strQueryCondition.Append(string.Format(" currencyno LIKE '%{0}%' AND", strResult));
                }
            }
            string sqlStartDate, sqlEndDate;
            // Both pickers must have a date, since .Value is read here. initialContent always sets
            // them.
            sqlStartDate = this.dtpStartDate.SelectedDate.Value.ToString("yyyy-MM-dd") + " 00:00:00";
            // The bounds are written as text in yyyy-MM-dd HH:mm:ss form, so the whole end day is
            // included up to 23:59:59.
            sqlEndDate = this.dtpEndDate.SelectedDate.Value.ToString("yyyy-MM-dd") + " 23:59:59";

            // The date range is appended last and has no trailing AND, which closes every chain of
            // conditions above it.
            strQueryCondition.Append(string.Format(" (currencycountdate>='{0}' AND currencycountdate<='{1}')", sqlStartDate, sqlEndDate));
            return strQueryCondition.ToString();
        }
        /// <summary>
        /// 数据查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDataSearch_Click(object sender, RoutedEventArgs e)
        {
            // Each date is turned into a yyyyMMdd integer, so only calendar days are compared and
            // the time of day is ignored. The same day for both bounds is allowed; only an end day
            // before the start day is rejected.
            if (int.Parse(dtpEndDate.SelectedDate.Value.ToString("yyyyMMdd")) < int.Parse(dtpStartDate.SelectedDate.Value.ToString("yyyyMMdd")))
            {
                MessageBox.Show(ConvertUtils.GetResource("DATASEARCH_DATACHECK"), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            log.Info("数据查询开始");

            // The old list is emptied before the query, so stale rows are not left showing if the
            // new search fails or finds nothing.
            DataSearchListView.ItemsSource = null;                        //每次查询时，清除原来列表显示信息

            // The clause is saved before the worker starts. The worker, the paging handlers and
            // the export all use this exact string, and later calls compare against it to detect
            // edited filters.
            strQueryCondition = queryCondition();                         //记录下查询条件，很重要

            // The busy indicator covers the screen until the Dispatcher callback, or the error
            // path, clears it.
            BusyIndicator.IsBusy = true;
            BusyIndicator.BusyContent = ConvertUtils.GetResource("STATISTICALREPORTS_STATISTICALING");
            // The database work runs on a background thread so the UI stays responsive. Everything
            // that touches controls goes back through Dispatcher.BeginInvoke.
            new Thread(() =>
            {
                try
                {
                    DataSet ds = new DataSet();                                   //查询记录集

                    classPageQuery.pageSize = ConvertUtils.StrToInt(GlobalsVars.getSysParameter(SysParametersType.DATASEARCH_PAGEQUERY_EACHPAGE), 50);                                                           //每页数量
                    //对查询条件进行分页查询，得到页面设置，然后或者PageQueryUserControl.cs中的pageCurrent当前页，得到不同的查询记录，
                    classPageQuery.pageQueryInitial(strQueryCondition);
                    // pageQueryInitial is called with the condition before this call, and this
                    // call then fetches the page at pageCurrent. The UI callback reads pageCount,
                    // pageCurrent and nMax from the same object afterwards.
                    ds = classPageQuery.pageQueryDisplay(classPageQuery.pageCurrent, strQueryCondition); //pageCurrent当前页默认值为0

                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        // The page label and the list are updated on the UI thread.
                        // listViewPageUpdate shows a "no content" message itself when the page is
                        // empty.
                        this.pageNumberUpdate();        //页码信息更新
                        this.listViewPageUpdate(ds);    //listView列表信息更新
                        // Jumping only makes sense with more than one page, so single-page and
                        // empty results disable it.
                        if (classPageQuery.pageCount > 1)
                        {
                            btnJumpToPage.IsEnabled = true;
                            txtJumptoPage.IsEnabled = true;
                        }
                        else
                        {
                            btnJumpToPage.IsEnabled = false;
                            txtJumptoPage.IsEnabled = false;
                        }
                        // Previous is enabled on any page after the first (index greater than 0).
                        // Next is enabled on any page before the last (index below pageCount minus
                        // 1). With 3 pages and index 2, only previous is enabled.
                        if (classPageQuery.pageCurrent > 0)
                        {
                            btnPreviousPage.IsEnabled = true;
                        }
                        else
                        {
                            btnPreviousPage.IsEnabled = false;
                        }

                        if (classPageQuery.pageCurrent < classPageQuery.pageCount - 1)
                        {
                            btnNextPage.IsEnabled = true;
                        }
                        else
                        {
                            btnNextPage.IsEnabled = false;
                        }

                        // Export is allowed once the search found at least one page.
                        if (classPageQuery.pageCount > 0)
                        {
                            btnExportData.IsEnabled = true;
                        }
                        else
                        {
                            btnExportData.IsEnabled = false;
                        }
                        BusyIndicator.IsBusy = false;
                    }));
                }
                catch (Exception ex)
                {
                    log.Error("数据查询异常", ex);
                    // Any failure in the worker is logged, and then the busy overlay is cleared
                    // and the message is shown on the UI thread.
                    this.Dispatcher.BeginInvoke((Action)(() =>
                    {
                        BusyIndicator.IsBusy = false;
                        MessageBox.Show(ex.Message, ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Warning);
                    }));
                }
            })
            { IsBackground = true }.Start();

            // This line runs right after the thread starts, so it logs before the query has
            // finished.
            log.Info("数据查询结束");
        }
        #endregion

        #region 数据导出
        /// <summary>
        /// 数据导出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnExportData_Click(object sender, RoutedEventArgs e)
        {
            // nMax is the total match count of the last search. Zero means there is nothing to
            // export, so no file is created.
            if (classPageQuery.nMax == 0)
            {
                MessageBox.Show(ConvertUtils.GetResource("DATAEXPORT_NODATA"), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            // The export re-queries using the stored clause. If the filters on screen differ from
            // it, the user is stopped, so the file cannot silently reflect different criteria from
            // the ones shown.
            if (this.strQueryCondition != queryCondition())
            {
                MessageBox.Show(ConvertUtils.GetResource("DATASEARCH_QUERYCONDITIONISCHANGED"), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            //数据导出进度线程
            log.Info("数据导出开始");

            // This is the number of rows fetched per export query, with 100 as the fallback. It
            // must not be 0, because the modulo below would then throw DivideByZeroException.
            int exportNumEach = ConvertUtils.StrToInt(GlobalsVars.getSysParameter(SysParametersType.DATASEARCH_DATAEXPORT_EACHTIME), 100); //单次一页数据量

            // This is the maximum number of rows written to the file, with 65535 as the fallback.
            int exportNumAll = ConvertUtils.StrToInt(GlobalsVars.getSysParameter(SysParametersType.DATASEARCH_DATAEXPORT_MAX), 65535);      //最多可导出数据量

            //记录全部待导出数据量
            PageQueryUserControl classExportQuery = new PageQueryUserControl();
            // A separate paging object is used so that the export does not move the list view's
            // current page. Its total is the smaller of the match count and the cap; for example,
            // 70000 matches with a cap of 65535 gives 65535.
            classExportQuery.nMax = exportNumAll < (this.classPageQuery.nMax) ? exportNumAll : (this.classPageQuery.nMax); //获得待导出数据应该在65535之间

            classExportQuery.pageSize = exportNumEach;           //单次集中查询导出数据
            // The remainder decides whether a last partial page is needed. For example, 250 rows
            // with a page size of 100 leaves a remainder of 50, so pageCount is 250 / 100 + 1 = 3.
            classExportQuery.rest = classExportQuery.nMax % classExportQuery.pageSize;

            if (classExportQuery.rest > 0)                       //求得要分多少次查询导出
            {
                classExportQuery.pageCount = classExportQuery.nMax / classExportQuery.pageSize + 1;
            }
            else
            {
                // With no remainder the division is exact; for example, 200 rows with a page size
                // of 100 gives 2 pages.
                classExportQuery.pageCount = classExportQuery.nMax / classExportQuery.pageSize;
            }

            classExportQuery.pageCurrent = 0;

            //重点关注：导出字符串，通过builder保存
            StringBuilder strBuilder = new StringBuilder();

            //需要记录的数据集
            List<string> listDataSearch = new List<string>();

            #region 数据导出CSV格式
            //CSV格式，默认情况下第一行数据为标题
            string strFormat = "CSV";
            // The header row takes most of its titles from the list view's column headers and two
            // from resource strings. The nine columns must stay in the same order as the fields
            // written for each row below.
            listDataSearch.Add(ExportDataToExcel.Format(DATASEARCH_NUMBER.Header.ToString(), strFormat));  //导出数据表“编号”列
            listDataSearch.Add(ExportDataToExcel.Format(ConvertUtils.GetResource("DATASEARCH_TIME"), strFormat)); //导出数据表“时间”列
            listDataSearch.Add(ExportDataToExcel.Format(DATASEARCH_CURRENCYTYPE.Header.ToString(), strFormat));   //导出数据表“币种类型”列
            listDataSearch.Add(ExportDataToExcel.Format(DATASEARCH_CURRENCYVALUE.Header.ToString(), strFormat)); //导出数据表“面值”列
            listDataSearch.Add(ExportDataToExcel.Format(DATASEARCH_BUSINESSTYPE.Header.ToString(), strFormat));  //导出数据表“款项类型”列
            listDataSearch.Add(ExportDataToExcel.Format(DATASEARCH_CURRENCYNO.Header.ToString(), strFormat));    //导出数据表“批次号”列
            listDataSearch.Add(ExportDataToExcel.Format(ConvertUtils.GetResource("REALTIMEVIEW_REALMONEY"), strFormat)); //导出数据表“真假币(识别结果)”列
            listDataSearch.Add(ExportDataToExcel.Format(DATASEARCH_WARINGCODE.Header.ToString(), strFormat));    //导出数据表“报警信息”列
            listDataSearch.Add(ExportDataToExcel.Format(DATASEARCH_OPERATORID.Header.ToString(), strFormat));    //导出数据表“操作员”列
            //每一条记录通过LISTSTRING记录，然后转化为StringBuilder
            ExportDataToExcel.BuilderStringOfRow(strBuilder, listDataSearch, strFormat);
            #endregion

            //注意：所有的写入文件的格式应当统一，例如采用UTF8编码方式。
            StreamWriter sw = ExportDataToExcel.ExportToCsv_DataSearch(strBuilder.ToString(), ConvertUtils.GetResource("REPORT_DATASEARCH"));
            // A null writer ends the export before the busy overlay is shown, so the UI is not
            // left in a busy state.
            if (sw == null) //如果文件对象为空，直接返回
            {
                return;
            }
            BusyIndicator.IsBusy = true;
            BusyIndicator.BusyContent = ConvertUtils.GetResource("DATASEARCH_DATAEXPORTING");
            // The export runs on a background thread. The writer, the builder and the column list
            // are captured and used only by this thread from here on.
            new Thread(() =>
            {
                try
                {
                    //分页记录导出数据
                    log.Info("数据导出线程开始");

                    System.Data.DataSet ds = new System.Data.DataSet();
                    // This running row number counts across all pages and starts at 1, so it
                    // numbers the whole file and not each page.
                    int num2 = 0;
                    string strOperatorid = "";         //操作员，采用昵称
                    bool bolIsRealMoney = true;        //是否是真币，true为真币
                    // The page is reset to 0 inside the thread as well, so the loop always starts
                    // from the first page.
                    classExportQuery.pageCurrent = 0;  //从第0页开始查询，很重要！！
                    // Each pass fetches one page with the stored clause, turns its rows into CSV
                    // text, appends that text to the file, and then moves to the next page.
                    while (classExportQuery.pageCurrent < classExportQuery.pageCount) //查询得到的集合要作为导出基础
                    {
                        ds = classExportQuery.pageQueryDisplay(classExportQuery.pageCurrent, this.strQueryCondition);
                        // The header is already in the file, so the builder is cleared each pass.
                        // Otherwise earlier pages would be written again.
                        strBuilder.Clear();  //每查询一次，strBuilder清空一次
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            // The operator is written as a nickname when the map knows the id, and
                            // as the raw id otherwise.
                            if (operatoridToNickname.ContainsKey(row["operatorid"].ToString()))
                            {
                                strOperatorid = operatoridToNickname[row["operatorid"].ToString()];
                            }
                            else
                            {
                                strOperatorid = row["operatorid"].ToString();
                            }

                            num2++;
                            string x = "";
                            if (row["realfakeflag"].ToString() != "0") //假钞:realfakeflag!='0'
                            {
                                bolIsRealMoney = false;       //假钞
                                string str1 = "WARINGCODE_";
                                // The flag is parsed as an integer and formatted as two hex digits
                                // to build the resource key. For example, a flag of "10" gives
                                // "WARINGCODE_0A".
                                x = ConvertUtils.GetResource(str1 + int.Parse((row["realfakeflag"].ToString())).ToString("X2"));

                                int dsvalue = int.Parse(row["alarmid"].ToString());

                                // An alarmid above 1 replaces the flag-based text with the row's
                                // alarmname.
                                if (dsvalue > 1)   //存在报警信息，是警告种的一种
                                {
                                    x = row["alarmname"].ToString();
                                }
                            }
                            else
                            {
                                bolIsRealMoney = true;        //真币
                                // Real notes have no warning text, so "--" fills the column.
                                x = "--";            //添加真钞描述
                            }
                            // The list held the header or the previous row, so it is cleared
                            // before this row's nine fields are added in header order.
                            listDataSearch.Clear();
                            listDataSearch.Add(ExportDataToExcel.Format(num2.ToString(), strFormat));
                            listDataSearch.Add(ExportDataToExcel.Format((row["currencycountdate"].ToString()), strFormat));

                            if (GlobalsVars.CommonCurrency != null)
                            {
                                listDataSearch.Add(ExportDataToExcel.Format(GlobalsVars.CommonCurrency[Convert.ToInt32(row["currencytype"])].currencyname, strFormat));
                            }
                            else
                            {
                                listDataSearch.Add(ExportDataToExcel.Format("--", strFormat));
                            }

                            listDataSearch.Add(ExportDataToExcel.Format((row["currencyvalue"].ToString()), strFormat));
                            // businesstype 1 gives arrPayCollect[0] (pay) and 2 gives
                            // arrPayCollect[1] (collect).
                            listDataSearch.Add(ExportDataToExcel.Format((arrPayCollect[Convert.ToInt32(row["businesstype"]) - 1]), strFormat));
                            listDataSearch.Add(ExportDataToExcel.Format((row["currencyno"].ToString()), strFormat));
                            // Converting the bool gives an index: true becomes 1 (REALNOTE) and
                            // false becomes 0 (FAKENOTE), which matches the order of arrRealFake.
                            listDataSearch.Add(ExportDataToExcel.Format((arrRealFake[Convert.ToInt32(bolIsRealMoney)]), strFormat));
                            listDataSearch.Add(ExportDataToExcel.Format(x, strFormat));
                            listDataSearch.Add(ExportDataToExcel.Format(strOperatorid, strFormat));
                            ExportDataToExcel.BuilderStringOfRow(strBuilder, listDataSearch, strFormat);
                        }

                        // Each page's text is appended to the already open writer, so the file
                        // grows page by page.
                        ExportDataToExcel.AddContentToCsv(sw, strBuilder.ToString());

                        //通过dispatcher显示
                        this.Dispatcher.BeginInvoke((Action)(() =>
                        {
                            // The progress value is pageSize times pageCurrent, read when the
                            // callback runs on the UI thread. It is clamped to nMax for display;
                            // for example, 3 pages of 100 against 250 rows shows 250 of 250.
                            int num = classExportQuery.pageSize * classExportQuery.pageCurrent;
                            BusyIndicator.BusyContent = string.Format(ConvertUtils.GetResource("DATASEARCH_DATAEXPORTING"), num > classExportQuery.nMax ? classExportQuery.nMax : num, classExportQuery.nMax);
                        }));
                        classExportQuery.pageCurrent++;
                    }
                    // The writer is closed after the last page so the file is flushed and released
                    // before the result message appears.
                    if (classExportQuery.pageCount != 0)
                    {
                        sw.Close();              //写完后必须首先关闭文件
                    }

                    log.Info("数据导出线程结束");

                    this.Dispatcher.BeginInvoke((Action)(() =>
                    {
                        this.BusyIndicator.IsBusy = false;
                        // More matching records than the cap means some were left out, so the user
                        // is warned instead of told it succeeded.
                        if (this.classPageQuery.nMax > exportNumAll)
                        {
                            // The count shown is the capped number of rows actually written, not
                            // the full match count.
                            MessageBox.Show(string.Format(ConvertUtils.GetResource("DATASEARCH_QUERYCONTENTISTOOLARGE"), classExportQuery.nMax), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Warning);
                        }
                        else
                        {
                            MessageBox.Show(ConvertUtils.GetResource("DATAEXPORT_SUCCESS"), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                    }));
                }
                catch (Exception ex)
                {
                    // The writer is closed on failure as well, so the partly written file is
                    // released. The busy overlay is cleared through the Dispatcher.
                    sw.Close();
                    this.Dispatcher.BeginInvoke((Action)(() =>
                    {
                        this.BusyIndicator.IsBusy = false;
                    }));
                    MessageBox.Show(ConvertUtils.GetResource("DATAEXPORT_FAILURE") + ex.Message, ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Information);
                    log.Error("数据导出异常", ex);
                }

            }) { IsBackground = true }.Start();
            log.Info("数据导出结束");
        }
        #endregion

        #region 分页显示
        /// <summary>
        /// 数据显示页面数字控件更新
        /// </summary>
        private void pageNumberUpdate()
        {
            // Both branches show the total page count. Only a non-empty result shows the current
            // page, as a 1-based number in the jump box; with no pages the box is emptied.
            if (classPageQuery.pageCount > 0)
            {
                lblPageCount.Content = ConvertUtils.GetResource("DATASEARCH_ALLTOGETHER") + " "
                    + classPageQuery.pageCount + " " + ConvertUtils.GetResource("DATASEARCH_PAGE");
                txtJumptoPage.Text = (classPageQuery.pageCurrent + 1) + "";
            }
            else
            {
                lblPageCount.Content = ConvertUtils.GetResource("DATASEARCH_ALLTOGETHER") + " "
                     + classPageQuery.pageCount + " " + ConvertUtils.GetResource("DATASEARCH_PAGE");
                txtJumptoPage.Text = "";
            }
        }

        /// <summary>
        /// 显示列表信息更新
        /// </summary>
        /// <param name="ds"></param>
        private void listViewPageUpdate(DataSet ds)
        {
            // When the page is empty, the overlay is cleared, the count shows zero and a warning
            // appears. The current ItemsSource is left as it is.
            if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0) //不存在数据
            {
                BusyIndicator.IsBusy = false;                                //关闭并遮罩界面
                lblRecordCount.Content = string.Format(ConvertUtils.GetResource("DATASEARCH_RECORDCOUNTZERO"), 0);

                MessageBox.Show(ConvertUtils.GetResource("DATASEARCH_NOQUERYCONTENT"), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            //绑定并设置显示内容
            List<DataSearchMoneyInfo> dataListItems = new List<DataSearchMoneyInfo>();
            int num = 0;

            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                string strOperatorid = "";
                // The nickname map is used for display, and the raw operator id is shown when the
                // id is not in it.
                if (operatoridToNickname.ContainsKey(ds.Tables[0].Rows[i]["operatorid"].ToString()))
                {
                    strOperatorid = operatoridToNickname[ds.Tables[0].Rows[i]["operatorid"].ToString()];
                }
                else
                {
                    strOperatorid = ds.Tables[0].Rows[i]["operatorid"].ToString();
                }

                string realFake = "";
                if (ds.Tables[0].Rows[i]["realfakeflag"].ToString() != "0")    //假币
                {
                    string strResourceIndex = "WARINGCODE_";
                    // The warning code is built the same way as in the export: hex formatting of
                    // the flag gives the resource key, and an alarmid above 1 replaces it with
                    // alarmname.
                    realFake = ConvertUtils.GetResource(strResourceIndex
                        + int.Parse(ds.Tables[0].Rows[i]["realfakeflag"].ToString()).ToString("X2"));

                    int nalarmid = int.Parse(ds.Tables[0].Rows[i]["alarmid"].ToString());
                    if (nalarmid > 1)   //存在报警信息，是警告种的一种
                    {
                        realFake = ds.Tables[0].Rows[i]["alarmname"].ToString();
                    }
                }
                else
                {
                    realFake = "--";          //添加真钞描述
                }

                // The row number counts across pages. For example, page index 1 with a page size
                // of 50 makes the third row 50 + 2 + 1 = 53.
                DataSearchMoneyInfo moneyInfo = new DataSearchMoneyInfo()
                {
                    Number = System.Convert.ToString(classPageQuery.pageCurrent * classPageQuery.pageSize + num + 1),
                    Date = ds.Tables[0].Rows[i]["currencycountdate"].ToString().Substring(0, 10), //只取日期
                    CurrencyType = null == GlobalsVars.CommonCurrency ? "--" : GlobalsVars.CommonCurrency[Convert.ToInt32(ds.Tables[0].Rows[i]["currencytype"])].currencyname,
                    CurrencyValue = ds.Tables[0].Rows[i]["currencyvalue"].ToString(),
                    BusinessType = arrPayCollect[Convert.ToInt32(ds.Tables[0].Rows[i]["businesstype"]) - 1],
                    CurrencyNO = ds.Tables[0].Rows[i]["currencyno"].ToString(),
                    WaringCode = realFake,          //(1)真钞,(2)操作员昵称(3)假币标识
                    OperatorID = strOperatorid //采用昵称
                };
                num++;
                dataListItems.Add(moneyInfo);
            }
            DataSearchListView.ItemsSource = dataListItems;
            // At least one item exists here because of the early return above, so indexing [0]
            // scrolls the list back to the top.
            DataSearchListView.ScrollIntoView(dataListItems[0]);

            // The label shows nMax, the total number of matches for the whole search, not the
            // number of rows on this page.
            lblRecordCount.Content = ConvertUtils.GetResource("DATASEARCH_RECORDCOUNTA").ToString() + " " + classPageQuery.nMax + " " //可能存在超出65535
                                + ConvertUtils.GetResource("DATASEARCH_RECORDCOUNTB").ToString();
        }

        /// <summary>
        /// 点击下一页数据显示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnNextPage_Click(object sender, RoutedEventArgs e)
        {
            // Paging uses the stored clause. If the filters were edited since the search, the user
            // is told to search again instead of mixing results.
            if (this.strQueryCondition != queryCondition())
            {
                MessageBox.Show(ConvertUtils.GetResource("DATASEARCH_QUERYCONDITIONISCHANGED"), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            // The page index only moves forward when a next page exists. It is incremented before
            // the thread starts, so the worker fetches the new page.
            if (classPageQuery.pageCurrent + 1 < classPageQuery.pageCount && classPageQuery.pageCurrent >= 0)
            {
                classPageQuery.pageCurrent++;//每页从0开始

                BusyIndicator.IsBusy = true;
                BusyIndicator.BusyContent = ConvertUtils.GetResource("STATISTICALREPORTS_STATISTICALING");
                // The fetch runs off the UI thread, and the list, page label and buttons are
                // refreshed through the Dispatcher. The same pattern is used for previous and
                // jump.
                new Thread(() => { //新线程中获得数据库数据，然后在主线程中显示
                    try
                    {
                        DataSet ds = new DataSet();
                        ds = classPageQuery.pageQueryDisplay(classPageQuery.pageCurrent, this.strQueryCondition);
                        this.Dispatcher.BeginInvoke((Action)(() =>
                        {
                            this.listViewPageUpdate(ds);
                            this.pageNumberUpdate();
                            // Previous is enabled on any page after index 0; next is enabled on
                            // any page before the last.
                            if (classPageQuery.pageCurrent > 0)//当前页是“首页”
                            {
                                btnPreviousPage.IsEnabled = true;
                            }
                            else
                            {
                                btnPreviousPage.IsEnabled = false;
                            }

                            if (classPageQuery.pageCurrent < classPageQuery.pageCount - 1)
                            {
                                btnNextPage.IsEnabled = true;
                            }
                            else
                            {
                                btnNextPage.IsEnabled = false;
                            }
                            BusyIndicator.IsBusy = false;
                        }));
                    }
                    catch (Exception ex)
                    {
                        log.Error("查询的翻页下一页异常", ex);
                        this.Dispatcher.BeginInvoke((Action)(() =>
                        {
                            BusyIndicator.IsBusy = false;
                            MessageBox.Show(ex.Message, ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Warning);
                        }));
                    }
                }) { IsBackground = true }.Start();  //注意创建线程的方式
            }
        }

        /// <summary>
        /// 点击上一页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPreviousPage_Click(object sender, RoutedEventArgs e)
        {
            if (this.strQueryCondition != queryCondition())
            {
                MessageBox.Show(ConvertUtils.GetResource("DATASEARCH_QUERYCONDITIONISCHANGED"), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            // Index 0 is the first page, so the index only moves back from 1 or higher.
            if (classPageQuery.pageCurrent >= 1)
            {
                classPageQuery.pageCurrent--;//每页从0开始
                BusyIndicator.IsBusy = true;
                BusyIndicator.BusyContent = ConvertUtils.GetResource("STATISTICALREPORTS_STATISTICALING");

                new Thread(() =>
                {  //新线程中获得数据库数据，然后在主线程中显示
                    try
                    {
                        DataSet ds = new DataSet();
                        ds = classPageQuery.pageQueryDisplay(classPageQuery.pageCurrent, this.strQueryCondition);
                        this.Dispatcher.BeginInvoke((Action)(() =>
                        {
                            listViewPageUpdate(ds);
                            pageNumberUpdate();
                            if (classPageQuery.pageCurrent > 0)//当前页是“首页”
                            {
                                btnPreviousPage.IsEnabled = true;
                            }
                            else
                            {
                                btnPreviousPage.IsEnabled = false;
                            }

                            if (classPageQuery.pageCurrent < classPageQuery.pageCount - 1)
                            {
                                btnNextPage.IsEnabled = true;
                            }
                            else
                            {
                                btnNextPage.IsEnabled = false;
                            }
                            BusyIndicator.IsBusy = false;
                        }));
                    }
                    catch (Exception ex)
                    {
                        log.Error("查询的翻页上一页异常", ex);
                        this.Dispatcher.BeginInvoke((Action)(() =>
                        {
                            BusyIndicator.IsBusy = false;
                            MessageBox.Show(ex.Message, ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Warning);
                        }));
                    }
                }) { IsBackground = true }.Start();  //注意创建线程的方式                
            }
        }

        /// <summary>
        /// 点击跳转
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnJumpToPage_Click(object sender, RoutedEventArgs e)
        {
            // Anything that is not all digits is put back to the current 1-based page number, with
            // no query run.
            if (!Regex.IsMatch(txtJumptoPage.Text, "^\\d+$"))
            {
                txtJumptoPage.Text = (classPageQuery.pageCurrent + 1).ToString();
                return;
            }
            // Int64 is used so that long digit strings are range-checked and not overflowed as
            // Int32. Numbers outside 1..pageCount are reset to the current page.
            if (System.Convert.ToInt64(txtJumptoPage.Text) <= 0
                || (System.Convert.ToInt64(txtJumptoPage.Text) > classPageQuery.pageCount))
            {
                txtJumptoPage.Text = (classPageQuery.pageCurrent + 1).ToString();
                return;
            }
            //获得当前页数
            classPageQuery.pageCurrent = System.Convert.ToInt32(txtJumptoPage.Text) - 1;
            BusyIndicator.IsBusy = true;
            BusyIndicator.BusyContent = ConvertUtils.GetResource("STATISTICALREPORTS_STATISTICALING");
            new Thread(() =>
            {  //新线程中获得数据库数据，然后在主线程中显示
                try
                {
                    DataSet ds = new DataSet();
                    ds = classPageQuery.pageQueryDisplay(classPageQuery.pageCurrent, this.strQueryCondition);
                    this.Dispatcher.BeginInvoke((Action)(() =>
                        {
                            listViewPageUpdate(ds);
                            pageNumberUpdate();
                            if (classPageQuery.pageCurrent > 0)//当前页是“首页”
                            {
                                btnPreviousPage.IsEnabled = true;
                            }
                            else
                            {
                                btnPreviousPage.IsEnabled = false;
                            }

                            if (classPageQuery.pageCurrent < classPageQuery.pageCount - 1)
                            {
                                btnNextPage.IsEnabled = true;
                            }
                            else
                            {
                                btnNextPage.IsEnabled = false;
                            }
                            BusyIndicator.IsBusy = false;
                        }));
                }
                catch (Exception ex)
                {
                    log.Error("查询的页码跳转异常", ex);
                    this.Dispatcher.BeginInvoke((Action)(() =>
                    {
                        BusyIndicator.IsBusy = false;
                        MessageBox.Show(ex.Message, ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Warning);
                    }));
                }
            }) { IsBackground = true }.Start();  //注意创建线程的方式
        }

        /// <summary>
        /// 输入页码文本框失去焦点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtJumptoPage_LostFocus(object sender, RoutedEventArgs e)
        {
            // The same checks as the jump button are applied when the box loses focus. An invalid
            // entry is put back to the current page, and no page is loaded.
            if (!Regex.IsMatch(txtJumptoPage.Text, "^\\d+$"))
            {
                txtJumptoPage.Text = (classPageQuery.pageCurrent + 1).ToString();
                return;
            }
            if (System.Convert.ToInt64(txtJumptoPage.Text) <= 0 ||
                 System.Convert.ToInt64(txtJumptoPage.Text) > classPageQuery.pageCount)
            {
                txtJumptoPage.Text = (classPageQuery.pageCurrent + 1).ToString();  //如果不合理设置为当前页
                return;
            }
        }

        #endregion

        #region 下拉框显示界面
        /// <summary>
        /// The handler uses the sender, so any ComboBox wired to it gets a vertical gradient while
        /// it has focus. It runs from white at the top (point 0.5,0) to a blue tone at the bottom
        /// (point 0.5,1).
        /// </summary>
        private void cboCurrencyType_GotFocus(object sender, RoutedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            LinearGradientBrush lgb = new LinearGradientBrush();
            lgb.EndPoint = new System.Windows.Point(0.5, 1);
            lgb.StartPoint = new System.Windows.Point(0.5, 0);
            lgb.GradientStops.Add(new System.Windows.Media.GradientStop(System.Windows.Media.Colors.White, 0));
            lgb.GradientStops.Add(new System.Windows.Media.GradientStop(System.Windows.Media.Color.FromRgb(132, 164, 220), 1));
            cb.Background = lgb;
        }

        /// <summary>
        /// On losing focus the combo goes back to a plain white background.
        /// </summary>
        private void cboCurrencyType_LostFocus(object sender, RoutedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            cb.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White);
        }
        #endregion

        private void DataSearch_Unloaded(object sender, RoutedEventArgs e)
        {
            // The current selections are saved so the next Loaded event can restore them through
            // initialContent. The operator value is cast to string, which assumes SelectedValue is
            // null or a string.
            this.operater = (string)this.cboOperatorID.SelectedValue;
            this.curType = this.cboCurrencyType.SelectedIndex;
            this.curValue = this.cboCurrencyValue.SelectedIndex;
            this.beginDT = this.dtpStartDate.SelectedDate;
            this.endDT = this.dtpEndDate.SelectedDate;
        }

    }
}
