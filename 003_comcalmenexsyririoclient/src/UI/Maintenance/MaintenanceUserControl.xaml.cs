/*
 * Maintenance tab page offering parameter viewing, device checking and factory reset for the
 * connected counter. The main window reference, the two checking controls and their host grids are
 * static: the first instance creates them and later ones reuse them. Switching pages therefore
 * puts the same objects into the maintenance tab each time. Each action first requires CounterType
 * "A" and a connected device. The factory reset calls the device on the UI thread, then animates a
 * progress bar from a background thread, with isBusy blocking repeat clicks until it ends.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using EvroRel;
using EvroRel.Common;
using com.calmenex.syririo.client.Common;
using com.calmenex.syririo.client.Common.Enums;
using log4net;
using System.Threading;
using System.Windows.Threading;
using System.Windows.Media.Effects;
using System.Windows.Resources;
using System.Timers;

namespace com.calmenex.syririo.client.UI.Maintenance
{
    /// <summary>
    /// MaintenanceUserControl.xaml 的交互逻辑
    /// </summary>
    public partial class MaintenanceUserControl : UserControl
    {
        private static readonly ILog log = LogManager.GetLogger("syririoLogger");
        /// <summary>
        /// 参数查看用页面
        /// </summary>
        private static Grid ParamSetGrid = null;
        /// <summary>
        /// 设备检测用页面
        /// </summary>
        private static Grid CheckingGrid = null;
        private static CheckingUserControl CheckingUserControl = null;
        private static CheckingParmsUserControl CheckingParmsUserControl = null;
        /// <summary>
        /// First MainWindow found in Application.Current.Windows. If none exists when an instance
        /// is built, it stays null, later instances search again, and the page-switch handlers
        /// return without doing anything.
        /// </summary>
        private static Window findedWin = null;
        /// <summary>
        /// Per-instance flag guarding BackToInit_Click against overlapping resets; each exit path
        /// after it is set clears it.
        /// </summary>
        private bool isBusy = false;
        public MaintenanceUserControl()
        {
            InitializeComponent();
            if (findedWin == null)
            {
                foreach (Window win in Application.Current.Windows)
                {
                    if (win.GetType() == typeof(MainWindow))
                    {
                        findedWin = win;
                        break;
                    }
                }
            }
            if (CheckingUserControl == null)
            {
                CheckingUserControl = new CheckingUserControl();
            }
            if (CheckingParmsUserControl == null)
            {
                CheckingParmsUserControl = new CheckingParmsUserControl();
            }
            // The grids are static, so each control is added as a child only once, inside the null
            // check, and keeps a single parent.
            if (CheckingGrid == null)
            {
                CheckingGrid = new Grid();
                CheckingGrid.Margin = new Thickness(0, 0, 0, 0);
                CheckingGrid.Background = Brushes.White;
                CheckingGrid.Children.Add(CheckingUserControl);
            }
            if (ParamSetGrid == null)
            {
                ParamSetGrid = new Grid();
                ParamSetGrid.Margin = new Thickness(0, 0, 0, 0);
                ParamSetGrid.Background = Brushes.White;
                ParamSetGrid.Children.Add(CheckingParmsUserControl);
            }
        }
        /// <summary>
        /// 参数查看按钮被点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ParamSet_Click(object sender, RoutedEventArgs e)
        {
            if ("A" != GlobalStatus.CounterType)
            {
                MessageBox.Show(ConvertUtils.GetResource("NOTSUPPORT_COUNTERTYPE_BANDC"), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            if (!GlobalStatus.Devicestatus)
            {
                MessageBox.Show(ConvertUtils.GetResource("MAINTENANCE_DEVICENOTFOUND"), ConvertUtils.GetResource("TITLE_WARING"), MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            // Cancel leaves the tab unchanged; only OK goes on to swap in the parameter page.
            if (MessageBoxResult.Cancel == MessageBox.Show(ConvertUtils.GetResource("PARAMSET_WARNING"), ConvertUtils.GetResource("TITLE_WARING"), MessageBoxButton.OKCancel, MessageBoxImage.Warning))
            {
                return;
            }
            if (findedWin == null) { return; }
            MainWindow mainwin = findedWin as MainWindow;
            for (int index = 0; index < mainwin.calmenexTabControl.Items.Count; index++)
            {
                TabItem item = mainwin.calmenexTabControl.Items[index] as TabItem;
                // Tab items are matched by name: the characters after the first four are parsed as
                // an integer and compared with MenuID.Maintenance. A name shorter than four
                // characters, or with a non-numeric tail, makes Substring or int.Parse throw.
                if (int.Parse(item.Name.Substring(4)) == (int)MenuID.Maintenance)
                {
                    item.Content = ParamSetGrid;
                    break;
                }
            }
            // The page is swapped in before the check starts. The handler is then called directly
            // with null sender and args, as if its button were clicked.
            CheckingParmsUserControl.StartChecking_Click(null, null);
        }
        /// <summary>
        /// 点验钞机检测ボタン被点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Checking_Click(object sender, RoutedEventArgs e)
        {
            if ("A" != GlobalStatus.CounterType)
            {
                MessageBox.Show(ConvertUtils.GetResource("NOTSUPPORT_COUNTERTYPE_BANDC"), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            if (!GlobalStatus.Devicestatus)
            {
                MessageBox.Show(ConvertUtils.GetResource("MAINTENANCE_DEVICENOTFOUND"), ConvertUtils.GetResource("TITLE_WARING"), MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            if (findedWin == null) { return; }
            MainWindow mainwin = findedWin as MainWindow;
            for (int index = 0; index < mainwin.calmenexTabControl.Items.Count; index++)
            {
                TabItem item = mainwin.calmenexTabControl.Items[index] as TabItem;
                if (int.Parse(item.Name.Substring(4)) == (int)MenuID.Maintenance)
                {
                    item.Content = CheckingGrid;
                    break;
                }
            }
            // Same pattern as the parameter page: show the checking grid first, then start its
            // check directly.
            CheckingUserControl.Restart_Click(null, null);
        }
        /// <summary>
        /// 机器恢复出厂ボタン被点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BackToInit_Click(object sender, RoutedEventArgs e)
        {
            if ("A" != GlobalStatus.CounterType)
            {
                MessageBox.Show(ConvertUtils.GetResource("NOTSUPPORT_COUNTERTYPE_BANDC"), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            // The busy test comes after the counter-type test, so an unsupported type always gets
            // its message. A second reset click while one is running returns silently.
            if (isBusy) { return; }
            isBusy = true;
            if (!GlobalStatus.Devicestatus)
            {
                MessageBox.Show(ConvertUtils.GetResource("MAINTENANCE_DEVICENOTFOUND"), ConvertUtils.GetResource("TITLE_WARING"), MessageBoxButton.OK, MessageBoxImage.Warning);
                isBusy = false;
                return;
            }
            if (Convert.ToBoolean(MessageBoxResult.Cancel == MessageBox.Show(ConvertUtils.GetResource("BACKTOINIT_WARNING"), ConvertUtils.GetResource("TITLE_WARING"), MessageBoxButton.OKCancel, MessageBoxImage.Warning)))
            {
                isBusy = false;
                return;
            }
            // BackToInit runs synchronously on the UI thread; only a true result starts the
            // progress animation.
            if (USBInterface.BackToInit())
            {
                backToFac.Value = 0;
                backToFac.Visibility = Visibility.Visible;
                ThreadStart starter = () =>
                {
                    // Ten steps 50 ms apart set the bar to 1 through 10 in about half a second.
                    // Invoke is synchronous, so each lambda reads i before the loop increments it.
                    for (int i = 0; i < 10; i++)
                    {
                        this.Dispatcher.Invoke(new Action(() =>
                        {
                            backToFac.Value = i + 1;
                        }));
                        Thread.Sleep(50);
                    }
                    // BeginInvoke queues the closing message without blocking the worker, which
                    // then ends. The message box is modal, so the bar is hidden and isBusy cleared
                    // only after it is dismissed.
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        MessageBox.Show(ConvertUtils.GetResource("BACKTOINIT_SUCCESS"), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Information);
                        backToFac.Visibility = Visibility.Collapsed;
                        isBusy = false;
                    }));
                };
                Thread backToInitworker = new Thread(starter);
                // As a background thread, it does not keep the process alive if the application
                // exits mid-animation.
                backToInitworker.IsBackground = true;
                backToInitworker.Start();
            }
            else
            {
                isBusy = false;
                MessageBox.Show(ConvertUtils.GetResource("BACKTOINIT_FAIL"), ConvertUtils.GetResource("TITLE_ERROR"), MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
