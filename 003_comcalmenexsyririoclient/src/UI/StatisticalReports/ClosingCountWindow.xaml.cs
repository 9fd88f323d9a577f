/*
 * Runs the closing-count report: opening the window switches the shared GlobalsVars into
 * closing-count mode and starts a background thread that drains GlobalsVars' money queue into the
 * list view, numbering each entry. Export turns the list into CSV text and saves it under the
 * report name. Cancel and Alt+F4 both go through closeWindow, which turns the mode off, re-enables
 * tab switching and stops the thread before closing. The mode flag and queue are state shared with
 * the rest of the client.
 */
namespace com.calmenex.syririo.client.UI.StatisticalReports
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Threading;
    using com.calmenex.syririo.client.Common;
    using com.calmenex.syririo.client.Common.DataBean;
    using log4net;

    /// <summary>
    /// 稽核报表---关班清点
    /// </summary>
    public partial class ClosingCountWindow : Window
    {
        private static readonly ILog log = LogManager.GetLogger("syririoLogger");

        /// <summary>
        /// Alt键是不是被按下
        /// </summary>
        private bool AltDown = false;

        /// <summary>
        /// 监听投币线程
        /// </summary>
        private Thread td = null;


        #region  constructor
        public ClosingCountWindow(double top, double left)
        {
            InitializeComponent();

            this.Top = top + (672 - this.Height) / 2;
            this.Left = left + (900 - this.Width) / 2;

            // Called last, so the listener starts only once the window is built and positioned.
            this.InitMoneyInput();
        }
        #endregion

        /// <summary>
        ///  初始化投币操作
        /// </summary>
        private void InitMoneyInput()
        {
            // Mode is switched on before the listener thread starts and is switched off again only
            // in closeWindow.
            GlobalsVars.SetClosingCountMode(true);

            td = new Thread(() =>
            {
                this.listenPutMoney();
            });

            // A background thread does not keep the process alive on its own if the window goes
            // away without closeWindow.
            td.IsBackground = true;
            td.Start();
        }

        //向列表中添加数据
        private void listenPutMoney()
        {
            // The counter is local to this loop, so numbering restarts at 1 for each window;
            // "0000" pads it, so 1 becomes "0001" and 10000 stays "10000".
            int intNumber = 1;

            while (true)
            {
                // The count is checked on this worker thread, but the item is taken and added
                // inside Invoke on the UI thread, which owns the list view and button; Invoke
                // blocks until done, so intNumber is never changed by two threads at once and at
                // most one item is moved per pass.
                if (GlobalsVars.ClosingMoneyInfoCount != 0)
                {
                    this.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Action(() =>
                    {
                        MoneyInfo mi = GlobalsVars.ClosingMoneyInfoOut();
                        mi.Number = intNumber.ToString("0000");
                        this.MoneyListView.Items.Add(mi);

                        intNumber++;

                        //导出按钮激活可使用
                        this.btnExport.IsEnabled = true;
                    }));
                }

                // The 20 ms pause keeps the endless poll from spinning a core; the loop only ends
                // when the thread is aborted or the process exits.
                Thread.Sleep(20);
            }
        }

        private void ExportButton_Click(object sender, RoutedEventArgs e)
        {
            //////////////////////////////////////导出数据////////////////////////////////
            //无数据则警告
            if (MoneyListView.Items.Count == 0)
            {
                //提示 
                MessageBox.Show(ConvertUtils.GetResource("DATAEXPORT_NODATA"), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            // One builder collects the header row first and then one row per item; the column
            // order below must stay the same as the header order.
            StringBuilder strLineData = new StringBuilder();

            List<string> liststr = new List<string>();

            // The same "CSV" mode is passed to every Format and row-building call so fields and
            // rows are formatted consistently.
            string strisCsv = "CSV";

            liststr.Add(ExportDataToExcel.Format(REALTIMEVIEW_NUMBER.Header.ToString(), strisCsv));
            liststr.Add(ExportDataToExcel.Format(REALTIMEVIEW_TIME.Header.ToString(), strisCsv));
            liststr.Add(ExportDataToExcel.Format(REALTIMEVIEW_CURRENCYTYPE.Header.ToString(), strisCsv));
            liststr.Add(ExportDataToExcel.Format(REALTIMEVIEW_CURRENCYVALUE.Header.ToString(), strisCsv));
            liststr.Add(ExportDataToExcel.Format(REALTIMEVIEW_BUSINESSTYPE.Header.ToString(), strisCsv));
            liststr.Add(ExportDataToExcel.Format(REALTIMEVIEW_CURRENCYNO.Header.ToString(), strisCsv));
            liststr.Add(ExportDataToExcel.Format(REALTIMEVIEW_REALMONEY.Header.ToString(), strisCsv));
            liststr.Add(ExportDataToExcel.Format(REALTIMEVIEW_WARINGTYPE.Header.ToString(), strisCsv));
            liststr.Add(ExportDataToExcel.Format(REALTIMEVIEW_OPERATORID.Header.ToString(), strisCsv));
      
            ExportDataToExcel.BuilderStringOfRow(strLineData, liststr, strisCsv);

            foreach (MoneyInfo mi in MoneyListView.Items)
            {
                // The list is reused for each row and must be cleared so the previous row's fields
                // are not carried over.
                liststr.Clear();
                liststr.Add(ExportDataToExcel.Format(mi.Number, strisCsv));
                liststr.Add(ExportDataToExcel.Format(mi.DateTime, strisCsv));
                liststr.Add(ExportDataToExcel.Format(mi.CurrencyType, strisCsv));
                liststr.Add(ExportDataToExcel.Format(mi.CurrencyValue.ToString(), strisCsv));
                liststr.Add(ExportDataToExcel.Format(mi.BusinessType, strisCsv));
                liststr.Add(ExportDataToExcel.Format(mi.CurrencyNO, strisCsv));
                liststr.Add(ExportDataToExcel.Format( mi.RealMoney, strisCsv));
                liststr.Add(ExportDataToExcel.Format( mi.WaringCode.ToString(), strisCsv));
                liststr.Add(ExportDataToExcel.Format(mi.OperatorID, strisCsv));
               
                ExportDataToExcel.BuilderStringOfRow(strLineData, liststr, strisCsv);
            }

            // The whole text is written in one call, with the localized report name passed as the
            // file name.
            ExportDataToExcel.ExportToCsv(strLineData.ToString(), ConvertUtils.GetResource("REPORT_CLOSINGCOUNT"));
        }

        #region 窗口Window
        /// <summary>
        /// 窗口移动
        /// </summary>
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }
        #endregion

      

        #region 取消按钮
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.closeWindow();
        }

        private void closeWindow()
        {
            try
            {
                // Each step here sits inside the try, so if any of them throws, the window still
                // closes below; the mode and tab switching are restored before the listener is
                // stopped.
                GlobalsVars.SetClosingCountMode(false);
                GlobalsVars.SetChangeTabIsEnable(true);

                if (td != null && td.IsAlive)
                {
                    td.Abort();
                }
            }
            catch
            {// nothing to do
            }

            this.Close();
        }
        #endregion
        #region 关闭窗口(alt + f4方式)
        /// <summary>
        /// KeyDown事件(仅需要获取Alt键是不是被按下)
        /// </summary>
        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Alt and F4 come in as SystemKey, so the window tracks Alt itself and routes Alt+F4
            // through closeWindow, which runs the same cleanup as Cancel.
            if (e.SystemKey == Key.LeftAlt || e.SystemKey == Key.RightAlt)
            {// 按下Alt键
                this.AltDown = true;
                return;
            }

            if (e.SystemKey == Key.F4 && this.AltDown)
            {// 按下F4键，并且之前Alt键已经按下了
                this.closeWindow();
            }
        }
        /// <summary>
        /// KeyUp事件(仅需要获取Alt键是不是被按下)
        /// </summary>
        private void Window_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            // Releasing Alt clears the flag, so a later F4 alone does not close the window.
            if (e.SystemKey == Key.LeftAlt || e.SystemKey == Key.RightAlt)
            {// 松开Alt键
                this.AltDown = false;
            }
        }
        #endregion
    }
}
