/*
 * Loads today's records for the logged-in operator from the local SQLite store, shows them in a
 * list, and can export that list to CSV. The constructor places the window, runs the query once,
 * scrolls to the last row and focuses the close button. The query formats a SQL template with
 * today's start and end times and the operator id, then turns each row into a FakeInfo item with a
 * sequence number and a warning text. The export button is enabled only when at least one item was
 * loaded. Export reads the items back from the list view instead of querying again.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using com.calmenex.syririo.client.Common;
using System;
using System.Data;
using System.Globalization;
using com.calmenex.syririo.client.Common.DataBean;
using log4net;

namespace com.calmenex.syririo.client.UI.RealTimeView
{
    /// <summary>
    /// FakenNoteSearchWindow.xaml 的交互逻辑
    /// </summary>
    public partial class FakeNoteSearchWindow : Window
    {
        private static readonly ILog log = LogManager.GetLogger("syririoLogger");

        /// <summary>
        /// 构造函数
        /// </summary>
        public FakeNoteSearchWindow(double top, double left)
        {
            InitializeComponent();
            // Offsets the window from the given top and left by half the difference between 672
            // and its own height, and between 900 and its width; with Height 400 it sits 136 below
            // top. Height and Width come from the XAML, so this must follow InitializeComponent.
            this.Top = top + (672 - this.Height) / 2;
            this.Left = left + (900 - this.Width) / 2;


            //查询当日假币
            getFakeNoteData();

            // Runs after getFakeNoteData has set ItemsSource; on an empty list or a failed query
            // nothing is scrolled.
            if (FakeNoteListView.Items != null && FakeNoteListView.Items.Count > 0)
            {
                FakeNoteListView.ScrollIntoView(this.FakeNoteListView.Items[this.FakeNoteListView.Items.Count - 1]);
            }

            btnClose.Focus();//显示的时候默认选中id为btnClose的控件
        }



        #region 查询假币
        /// <summary>
        /// On any exception the error is logged and the method returns early: ItemsSource and the
        /// export button keep their previous state, and the closing log line is not written.
        /// </summary>
        private void getFakeNoteData()
        {
            log.Info("取得当日假币信息开始！");
            // Day bounds as yyyy-MM-dd HH:mm:ss text from the local clock; the invariant culture
            // keeps the digits and separators the same on every locale.
            string sdt = DateTime.Now.ToString("yyyy-MM-dd", DateTimeFormatInfo.InvariantInfo) + " 00:00:00";
            string edt = System.DateTime.Now.ToString("yyyy-MM-dd", DateTimeFormatInfo.InvariantInfo) + " 23:59:59"; 
            string strSql = string.Format(ConstsSQL.SQL_SELECT_TODAYFAKENOTE, sdt, edt, GlobalsVars.LoginInfo.Operatorid);
            try
            {
                DataSet dataSet = SQLiteDBManager.Query(strSql);
                List<FakeInfo> FakeNoteInfoAll = new List<FakeInfo>();
                // Only the first table of the result is read, and zero rows gives an empty list. A
                // businesstype of "1" maps to the pay text, and any other value maps to the
                // collect text.
                for (int i = 0; i < dataSet.Tables[0].Rows.Count; i++)
                {
                    //业务类型
                    string businesstype = dataSet.Tables[0].Rows[i]["businesstype"].ToString() == "1" ? ConvertUtils.GetResource("BUSINESSTYPE_PAY") : ConvertUtils.GetResource("BUSINESSTYPE_COLLECT");

                    //假币标志
                    string warningcode = (string)ConvertUtils.GetResource("WARINGCODE_" + int.Parse(dataSet.Tables[0].Rows[i]["realfakeflag"].ToString()).ToString("X2"));

                    // The warning text above is the resource key WARINGCODE_ plus realfakeflag in
                    // two uppercase hex digits (10 gives WARINGCODE_0A). When alarmid is above 1,
                    // the row's alarmname replaces it. Both columns must parse as integers, or the
                    // whole query falls into the catch.
                    if (Int32.Parse(dataSet.Tables[0].Rows[i]["alarmid"].ToString()) > 1)
                    {
                        warningcode = (string)dataSet.Tables[0].Rows[i]["alarmname"].ToString();
                    }

                    // Number is the 1-based position padded to four digits, so row 0 becomes 0001.
                    // Time takes characters 11 to 18 of currencycountdate, which is the HH:mm:ss
                    // part of a yyyy-MM-dd HH:mm:ss value; a shorter string throws. CurrencyType
                    // indexes CommonCurrency by the currencytype column, or shows -- when that
                    // table is null.
                    FakeInfo FakeNoteInfo = new FakeInfo
                    {
                        Number = (i + 1).ToString("0000"),//编号
                        DateTime = dataSet.Tables[0].Rows[i]["currencycountdate"].ToString(),//日期时间
                        Time = dataSet.Tables[0].Rows[i]["currencycountdate"].ToString().Substring(11, 8),//点检时间
                        CurrencyType = GlobalsVars.CommonCurrency == null ? "--" : GlobalsVars.CommonCurrency[Convert.ToInt32(dataSet.Tables[0].Rows[i]["currencytype"])].currencyname,//货币种类
                        CurrencyValue = dataSet.Tables[0].Rows[i]["currencyvalue"].ToString(),//货币价值
                        BusinessType = businesstype,//业务类型

                        CurrencyNO = dataSet.Tables[0].Rows[i]["currencyno"].ToString(),//货币号码
                        WaringCode = warningcode,
                        OperatorID = dataSet.Tables[0].Rows[i]["nickname"].ToString()//操作员ID
                    };
                    FakeNoteInfoAll.Add(FakeNoteInfo);
                }
                // Setting ItemsSource replaces any earlier items; ExportButton_Click later
                // enumerates these same FakeInfo objects.
                FakeNoteListView.ItemsSource = FakeNoteInfoAll;

                //是否可以导出数据
                if (FakeNoteInfoAll.Count > 0)
                {
                    this.btnExport.IsEnabled = true;
                }
                else
                {
                    btnExport.IsEnabled = false;
                }
            }
            catch (Exception ex)
            {
                log.Error("查询当日假币信息失败！", ex);
                return;
            }

            log.Info("查询当日假币信息结束！");
        }
        #endregion //查询假币

        #region 窗口是否处理
        /// <summary>
        /// 拖动窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Moves the window while the left button stays pressed; DragMove needs the button
            // down, which holds inside this handler.
            this.DragMove();
        }
        #endregion

        #region 导出功能
        /// <summary>
        ///  当日假币导出功能
        /// </summary>
        private void ExportButton_Click(object sender, RoutedEventArgs e)
        {
            log.Info("导出当日假币信息开始！");
            try
            {
                // An empty list shows a warning and returns; that return also skips the closing
                // log line.
                if (FakeNoteListView.Items.Count == 0)
                {
                    MessageBox.Show(ConvertUtils.GetResource("DATAEXPORT_NODATA"), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }

                System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();

                List<string> lStringHeader = new List<string>();
                // Every cell goes through ExportDataToExcel.Format with the CSV type, and each
                // list of cells becomes one row through BuilderStringOfRow, with the header row
                // written first.
                string currenttype = "CSV";
                // Header texts are taken from the list view's column headers, so they follow the
                // displayed language.
                lStringHeader.Add(ExportDataToExcel.Format(REALTIMEVIEW_NUMBER.Header.ToString(),currenttype));
                lStringHeader.Add(ExportDataToExcel.Format(REALTIMEVIEW_TIME.Header.ToString(),currenttype));
                lStringHeader.Add(ExportDataToExcel.Format(REALTIMEVIEW_CURRENCYTYPE.Header.ToString(),currenttype));
                lStringHeader.Add(ExportDataToExcel.Format(REALTIMEVIEW_CURRENCYVALUE.Header.ToString(),currenttype));
                lStringHeader.Add(ExportDataToExcel.Format(REALTIMEVIEW_BUSINESSTYPE.Header.ToString(),currenttype));
                lStringHeader.Add(ExportDataToExcel.Format(REALTIMEVIEW_CURRENCYNO.Header.ToString(),currenttype));
                lStringHeader.Add(ExportDataToExcel.Format(REALTIMEVIEW_WARINGCODE.Header.ToString(),currenttype));
                ExportDataToExcel.BuilderStringOfRow(strBuilder, lStringHeader, currenttype);

                foreach (FakeInfo info in FakeNoteListView.Items)
                {
                    // The same list is cleared and refilled for each data row. The second cell
                    // carries the full DateTime text, not only Time.
                    lStringHeader.Clear();
                    lStringHeader.Add(ExportDataToExcel.Format(info.Number,currenttype));
                    lStringHeader.Add(ExportDataToExcel.Format(info.DateTime,currenttype));
                    lStringHeader.Add(ExportDataToExcel.Format(info.CurrencyType,currenttype));
                    lStringHeader.Add(ExportDataToExcel.Format(info.CurrencyValue.ToString(),currenttype));
                    lStringHeader.Add(ExportDataToExcel.Format(info.BusinessType,currenttype));
                    lStringHeader.Add(ExportDataToExcel.Format(info.CurrencyNO,currenttype));
                    lStringHeader.Add(ExportDataToExcel.Format(info.WaringCode,currenttype));
                    ExportDataToExcel.BuilderStringOfRow(strBuilder, lStringHeader, currenttype);
                }
                // The built text is passed on together with the REPORT_FAKENOTE resource text. A
                // failure here or above is only logged, and no message is shown.
                ExportDataToExcel.ExportToCsv(strBuilder.ToString(), ConvertUtils.GetResource("REPORT_FAKENOTE"));
            }
            catch (Exception ex)
            {
                log.Error("导出当日假币信息失败！", ex);
            }

            log.Info("导出当日假币信息结束！");
        }
        #endregion

        #region 退出
        /// <summary>
        ///退出当前界面
        /// </summary>
        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
        #endregion
    }
}
