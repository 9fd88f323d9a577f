/*
 * Reads the device's control parameters over USB on a background thread and sorts each one by
 * category (0, 1, 2) into three observable lists bound to list boxes, advancing a progress bar
 * through the Dispatcher. The user edits values by clicking an image to toggle between zero and
 * one, or with the add and delete buttons. Three write buttons then pack one list into a 12-byte
 * array indexed by parameter number and send it back. isChecking stops a second read from
 * starting, and tab switching is disabled from the click until the worker's exit paths turn it
 * back on. The return button replaces the maintenance tab's content with a new
 * MaintenanceUserControl.
 */
using System;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using com.calmenex.syririo.client.Common;
using com.calmenex.syririo.client.Common.DataBean;
using Enums = com.calmenex.syririo.client.Common.Enums;
using EvroRel;
using EvroRel.Common;
using EvroRel.Common.DataBeans;

namespace com.calmenex.syririo.client.UI.Maintenance
{
    /// <summary>
    /// CheckingParmsUserControl.xaml 的交互逻辑
    /// </summary>
    public partial class CheckingParmsUserControl : UserControl
    {
        /// <summary>
        /// Set on the UI thread in StartChecking_Click and cleared by CheckingMethod when it
        /// finishes; while it is true, further clicks return early, so this control starts only one
        /// read thread at a time.
        /// </summary>
        private bool isChecking = false;        
        private Thread CheckingThread;

        /// <summary>
        /// Holds category 0 parameters read with values 1 to 8; MainControlButton_Click writes
        /// exactly this list back, so entries filtered out here are sent as 0.
        /// </summary>
        private ObservableCollection<MainCtlSensorParms> MainControlList;
        private ObservableCollection<MainCtlSensorParms> SwitchSetList;
        private ObservableCollection<MainCtlSensorParms> ImageSensityList;


        /// <summary>
        /// Used only as the progress bar maximum, with 35 passed to StrToInt as the fallback. The
        /// bar advances once per parameter read, so it ends exactly full only when the device
        /// returns this many items.
        /// </summary>
        private int TotalNumber = ConvertUtils.StrToInt(GlobalsVars.getSysParameter(Enums.SysParametersType.DEVICE_CHECKING_PARMS_NUM),35);

        private static readonly log4net.ILog log = log4net.LogManager.GetLogger("syririoLogger");

        /// <summary>
        /// The three lists are created once and bound here; later code only clears and adds to
        /// them, so the bindings keep showing their current contents.
        /// </summary>
        public CheckingParmsUserControl()
        {
            InitializeComponent();

            MainControlList = new ObservableCollection<MainCtlSensorParms>();
            SwitchSetList = new ObservableCollection<MainCtlSensorParms>();
            ImageSensityList = new ObservableCollection<MainCtlSensorParms>();

            CheckProgBar.Maximum = TotalNumber;
            CheckProgBar.Value = 0;

            MainControlListBox.ItemsSource = MainControlList;
            SwitchSetListBox.ItemsSource = SwitchSetList;
            ImageSensityListBox.ItemsSource = ImageSensityList; 
        }

        /// <summary>
        /// The device check and the re-entry guard come before any UI change. The lists are cleared
        /// here on the UI thread before the worker starts, so every item the worker adds lands in
        /// empty lists. A background thread does not keep the process alive on exit.
        /// </summary>
        public void StartChecking_Click(object sender, RoutedEventArgs e)
        {
            if (!GlobalStatus.Devicestatus)
            {
                MessageBox.Show(ConvertUtils.GetResource("MAINTENANCE_DEVICENOTFOUND"), ConvertUtils.GetResource("TITLE_WARING"), MessageBoxButton.OK, MessageBoxImage.Warning);

                return;
            }
            if (this.isChecking)
            {
                return;
            }
            GlobalsVars.SetChangeTabIsEnable(false);
            
            this.isChecking = true;

            this.CheckLabel.Content = this.TryFindResource("PARAMSET_READPARAMS") as string;
            this.CheckDetailInfo.Text = string.Empty;
            this.CheckDetailInfo.Visibility = Visibility.Visible;
            this.Stop.Visibility = Visibility.Hidden;
            this.CheckLabel.Foreground = new SolidColorBrush(Colors.Gray);
            this.CheckProgBar.Value = 0;

            this.MainControlStackPanel.Visibility = Visibility.Collapsed;
            this.SwitchSetStackPanel.Visibility = Visibility.Collapsed;
            this.ImageSensityStackPanel.Visibility = Visibility.Collapsed;

            this.MainControlButton.Visibility = Visibility.Collapsed;
            this.SwitchSetButton.Visibility = Visibility.Collapsed;
            this.ImageSensityButton.Visibility = Visibility.Collapsed;

            this.btnReturn.Visibility = Visibility.Hidden;

            this.MainControlList.Clear();
            this.SwitchSetList.Clear();
            this.ImageSensityList.Clear();

            this.CheckingThread = new Thread(CheckingMethod);
            this.CheckingThread.IsBackground = true;
            this.CheckingThread.Start();
        }

        /// <summary>
        /// Runs on the worker thread and touches controls and bound lists only inside
        /// Dispatcher.Invoke, which waits for the delegate to finish. Because of that wait, each
        /// delegate sees the mcsp of its own iteration.
        /// </summary>
        private void CheckingMethod()
        {
            GlobalsVars.SetChangeTabIsEnable(false);
            
            // With no bill counter, only the stop and return controls are shown, and the label
            // still reads as in progress. The flag and tab switching are restored so a new read
            // can be started.
            wrBillCounter bc = UsbServer.getBillCounter();
            if (bc == null)
            {
                this.Dispatcher.Invoke(new Action(delegate
                {
                    Stop.Visibility = Visibility.Visible;
                    this.btnReturn.Visibility = Visibility.Visible;
                }));
                this.isChecking = false;
                GlobalsVars.SetChangeTabIsEnable(true);
                return;
            }

            // Currentcount serves as the category and as the first index into
            // MAINTENANCE_PARAMSNAME, and ParamNum serves as the second index. Both must be valid
            // indexes into that table.
            foreach (GetContralParamValue item in USBInterface.getContralParam())
            {
                MainCtlSensorParms mcsp = new MainCtlSensorParms();
                mcsp.Category = item.Currentcount;
                mcsp.ParmsNum = item.ParamNum;
                mcsp.ParmsName = ConvertUtils.GetResource(Consts.MAINTENANCE_PARAMSNAME[item.Currentcount][item.ParamNum]);
                mcsp.ParmsValue = item.ParamValue;
                this.Dispatcher.Invoke(new Action(delegate
                {
                    //自检系统的选项界面
                    CheckDetailInfo.Text = mcsp.ParmsName;
                    // Categories 0 and 2 keep only values from 1 to 8, so a value of 0 or 9 is
                    // dropped, but their panel is still revealed. Category 1 keeps every value and
                    // reveals its panel only when something is added.
                    switch(mcsp.Category)
                    {
                        case 0:
                            if (mcsp.ParmsValue > 0 && mcsp.ParmsValue < 9)
                            {
                                this.MainControlList.Add(mcsp);
                            }
                            if (MainControlStackPanel.Visibility != Visibility.Visible)
                            {
                                MainControlStackPanel.Visibility = Visibility.Visible;
                                MainControlListBox.Visibility = Visibility.Visible;
                            }
                            break;
                        case 1:
                            // IsMatch has no anchors, so the pattern is found anywhere in the
                            // upper-cased machine number. For such machines, parameters 10 and 11
                            // are left out of the switch list and are sent as 0 on write.
                            if (!(Regex.IsMatch(bc.machineNo.ToUpper(), "WR--N21A") &&
                                 (mcsp.ParmsNum == 10 || mcsp.ParmsNum == 11)))
                            {
                                this.SwitchSetList.Add(mcsp);
                                if (SwitchSetStackPanel.Visibility != Visibility.Visible)
                                {
                                    SwitchSetStackPanel.Visibility = Visibility.Visible;
                                    SwitchSetListBox.Visibility = Visibility.Visible;
                                }
                            }
                        break;
                        case 2:
                            if (mcsp.ParmsValue > 0 && mcsp.ParmsValue < 9)
                            {
                                this.ImageSensityList.Add(mcsp);
                            }
                            if (ImageSensityStackPanel.Visibility != Visibility.Visible)
                            {
                                ImageSensityStackPanel.Visibility = Visibility.Visible;
                                ImageSensityListBox.Visibility = Visibility.Visible;
                            }
                            break;
                    }
                    // Runs for every item read, whether or not it was added to a list.
                    CheckProgBar.Value += 1;
                    myScrollView.ScrollToEnd();
                }));
                // Spaces out the updates. For example, 35 items add about 2.1 seconds of sleep.
                Thread.Sleep(60);
            }
            this.Dispatcher.Invoke(new Action(delegate
            {
                CheckDetailInfo.Text = string.Empty;
                CheckDetailInfo.Visibility = Visibility.Hidden;
                Stop.Visibility = Visibility.Visible;
                this.btnReturn.Visibility = Visibility.Visible;
                // The write buttons are shown only when the last USB result succeeded, so values
                // can be written back only after a successful read.
                if (USBInterface.GetLastResult)
                {
                    CheckLabel.Foreground = Brushes.Green;
                    CheckLabel.Content = ConvertUtils.GetResource("PARAMSET_READOVER");

                    this.MainControlButton.Visibility = Visibility.Visible;
                    this.SwitchSetButton.Visibility = Visibility.Visible;
                    this.ImageSensityButton.Visibility = Visibility.Visible;
                }
                else
                {
                    CheckLabel.Foreground = Brushes.OrangeRed;
                    CheckLabel.Content = ConvertUtils.GetResource("PARAMSET_READFAILE");
                }
                myScrollView.ScrollToEnd();
            }));
            // Cleared only after the final Invoke has returned, so a new read cannot start before
            // the result is shown.
            this.isChecking = false;

            GlobalsVars.SetChangeTabIsEnable(true);
        }

        private void ScrollViewer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // A positive Delta means the wheel moved up. Each event scrolls one line, whatever the
            // size of Delta.
            if (e.Delta > 0) { myScrollView.LineUp(); } else { myScrollView.LineDown(); }
        }

        private void DockPanel_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Relies on the layout: a header DockPanel sits inside a StackPanel whose second child
            // is the category's ListBox. Another layout makes the casts yield null.
            if (sender is DockPanel) //鼠标点击选项自检的分类标题
            {
                DockPanel dp = sender as DockPanel;
                StackPanel sp = dp.Parent as StackPanel;
                ListBox lb = sp.Children[1] as ListBox;
                if (lb.Visibility != Visibility.Visible)
                {
                    lb.Visibility = Visibility.Visible;
                }
                else
                {
                    lb.Visibility = Visibility.Collapsed;
                }
            }
            else if (sender is Image) //鼠标点击选项自检单个选项
            {
                Image image = sender as Image;
                MainCtlSensorParms mcsp = image.DataContext as MainCtlSensorParms;
                // Any nonzero value becomes 0 and 0 becomes 1. For example, 5 goes to 0, then to 1
                // on the next click.
                if (mcsp.ParmsValue == 0)
                {
                    mcsp.ParmsValue = 1;
                }
                else
                {
                    mcsp.ParmsValue = 0;
                }
            }
        }

        private void BtnParmsAdd_Click(object sender, RoutedEventArgs e)
        {
            if (sender is Button)
            {
                Button button = sender as Button;
                MainCtlSensorParms mcsp = button.DataContext as MainCtlSensorParms;
                // No range is enforced here. The write buttons cast to byte, so 256 is sent as 0
                // and -1 as 255.
                mcsp.ParmsValue += 1;
            }
        }

        private void BtnParmsDel_Click(object sender, RoutedEventArgs e)
        {
            if (sender is Button)
            {
                Button button = sender as Button;
                MainCtlSensorParms mcsp = button.DataContext as MainCtlSensorParms;
                mcsp.ParmsValue -= 1;
            }
        }

        private void MainControlButton_Click(object sender, RoutedEventArgs e)
        {
            if (!GlobalStatus.Devicestatus)
            {
                MessageBox.Show(ConvertUtils.GetResource("MAINTENANCE_DEVICENOTFOUND"), ConvertUtils.GetResource("TITLE_WARING"), MessageBoxButton.OK,MessageBoxImage.Warning);
                return;
            }
            // Each ParmsNum is a slot in the 12-byte array. Slots with no list entry stay 0, and a
            // ParmsNum of 12 or more throws IndexOutOfRangeException.
            byte[] parms = new byte[12];
            Array.Clear(parms, 0, parms.Length);
            foreach (MainCtlSensorParms mcsp in this.MainControlList)
            {
                parms[mcsp.ParmsNum] = (byte)mcsp.ParmsValue;
               
            }

            // The first argument is the category number used in CheckingMethod's switch: 0 for the
            // main control list, 1 for switch settings, 2 for image sensitivity.
            if(USBInterface.SetControlParm(0, parms))
            {
                MessageBox.Show(ConvertUtils.GetResource("PARAMSET_SETSUCCESS"), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Information);
            }
            else
            {
                MessageBox.Show(ConvertUtils.GetResource("PARAMSET_SETFAILED"), ConvertUtils.GetResource("TITLE_WARING"), MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        private void ImageSensityButton_Click(object sender, RoutedEventArgs e)
        {
            if (!GlobalStatus.Devicestatus)
            {
                MessageBox.Show(ConvertUtils.GetResource("MAINTENANCE_DEVICENOTFOUND"), ConvertUtils.GetResource("TITLE_WARING"), MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            // Same packing as the main control write, filled from the category 2 list.
            byte[] parms = new byte[12];
            Array.Clear(parms, 0, parms.Length);
            foreach (MainCtlSensorParms mcsp in this.ImageSensityList)
            {
                parms[mcsp.ParmsNum] = (byte)mcsp.ParmsValue;
            }
            if(USBInterface.SetControlParm(2, parms))
            {
                MessageBox.Show(ConvertUtils.GetResource("PARAMSET_SETSUCCESS"), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Information);
            }
            else
            {
                MessageBox.Show(ConvertUtils.GetResource("PARAMSET_SETFAILED"), ConvertUtils.GetResource("TITLE_WARING"), MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        private void SwitchSetButton_Click(object sender, RoutedEventArgs e)
        {
            if (!GlobalStatus.Devicestatus)
            {
                MessageBox.Show(ConvertUtils.GetResource("MAINTENANCE_DEVICENOTFOUND"), ConvertUtils.GetResource("TITLE_WARING"), MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            // Same packing, filled from the category 1 list; parameters 10 and 11 left out for
            // matching machines stay 0.
            byte[] parms = new byte[12];
            Array.Clear(parms, 0, parms.Length);
            foreach (MainCtlSensorParms mcsp in this.SwitchSetList)
            {
                parms[mcsp.ParmsNum] = (byte)mcsp.ParmsValue;
               
            }
            if(USBInterface.SetControlParm(1, parms))
            {
                MessageBox.Show(ConvertUtils.GetResource("PARAMSET_SETSUCCESS"), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Information);
            }
            else
            {
                MessageBox.Show(ConvertUtils.GetResource("PARAMSET_SETFAILED"), ConvertUtils.GetResource("TITLE_WARING"), MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Uses the first open window of type MainWindow; if there is none, nothing happens.
        /// </summary>
        private void return_Click(object sender, RoutedEventArgs e)
        {
            Window window = null;
            foreach (Window window2 in Application.Current.Windows)
            {
                if (window2.GetType() == typeof(MainWindow))
                {
                    window = window2;
                    break;
                }
            }
            if (window != null)
            {
                // A fresh MaintenanceUserControl is built on each return, so the maintenance page
                // starts over rather than returning to an earlier instance.
                System.Windows.Controls.Grid grid = new System.Windows.Controls.Grid();
                grid.Margin = new Thickness(0, 0, 0, 0);
                grid.Background = System.Windows.Media.Brushes.White;
                grid.Children.Add(new MaintenanceUserControl());
                MainWindow mainWindow = window as MainWindow;
                for (int i = 0; i < mainWindow.calmenexTabControl.Items.Count; i++)
                {
                    TabItem tabItem = mainWindow.calmenexTabControl.Items[i] as TabItem;
                    // Matches the tab whose name, from the fifth character on, parses to 6. A tab
                    // earlier in the order whose name is shorter than four characters or has a
                    // non-numeric suffix makes Substring or int.Parse throw before the match is
                    // found.
                    if (int.Parse(tabItem.Name.Substring(4)) == 6)
                    {
                        tabItem.Content = grid;
                        return;
                    }
                }
            }
        }
    }
}
