/*
 * Runs the device self-check for the maintenance screen and lists each checked item as normal or
 * as a problem. Restart_Click resets the view and starts CheckingMethod on a background thread,
 * which marshals each item onto the UI thread and then shows the score and outcome; isChecking
 * blocks new runs in the meantime. Restore_Click asks the device to repair itself and then reruns
 * the check. Button_Click reports the found error codes to the server on another thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using com.calmenex.syririo.client.Common;
using com.calmenex.syririo.client.Common.Enums;
using com.calmenex.syririo.client.Net;
namespace com.calmenex.syririo.client.UI.Maintenance {
	public partial class CheckingUserControl : System.Windows.Controls.UserControl {
		private static readonly log4net.ILog log = log4net.LogManager.GetLogger("syririoLogger");
		private System.Threading.Thread ShowThread;
		private System.Threading.Thread errReportThread;
		private bool isChecking;
		private bool checkResult;
		/// <summary>
		/// Receives the score reported by SelfChecking; it is shown only when problems were found.
		/// </summary>
		private int scort;
		private System.Collections.ObjectModel.ObservableCollection<CheckingUserControl.errparmsList> ProblemList;
		private System.Collections.ObjectModel.ObservableCollection<string> NormalList;
		private System.Threading.AutoResetEvent waitForCheck;
		public void Restart_Click (object sender, System.Windows.RoutedEventArgs e) {
			// Ignores clicks while a check is running, and refuses to start when no device is
			// connected.
			if (isChecking) {
				return;
			}
			if (!EvroRel.Common.GlobalStatus.Devicestatus) {
				MessageBox.Show (ConvertUtils.GetResource ("MAINTENANCE_DEVICENOTFOUND"), ConvertUtils.GetResource ("TITLE_WARING"), MessageBoxButton.OK, MessageBoxImage.Exclamation);
				return;
			}
			isChecking = true;
			CheckLabel.Content = this.TryFindResource ("MAINTENANCE_DIAGNOSING") as string;
			CheckDetailInfo.Visibility = Visibility.Visible;
			Restart.Visibility = Visibility.Hidden;
			CheckProgBar.Visibility = Visibility.Visible;
			myLabel.Visibility = Visibility.Hidden;
			CheckLabel.Foreground = new SolidColorBrush (Colors.Gray);
			Restore.Visibility = Visibility.Hidden;
			ProblemRepair.Visibility = Visibility.Hidden;
			myCircleProgressBar.Text = "100";
			myCircleProgressBar.Visibility = Visibility.Hidden;
			CheckTextBlock.Text = string.Empty;
			CheckTextBlock.Foreground = Brushes.Green;
			ProblemTextBlock.Text = string.Empty;
			ProblemInfo.Visibility = Visibility.Collapsed;
			// The bar counts one step per entry of the normal-item table; CheckingMethod fills it
			// to Maximum at the end even when items were skipped.
			CheckProgBar.Maximum = Consts.MAINTENANCE_SELFCHECK_NORMAL.Length;
			CheckProgBar.Value = 0;
			ProblemList.Clear ();
			NormalList.Clear ();
			btnReturn.Visibility = Visibility.Hidden;
			scoreImg.Source = new BitmapImage (new Uri ("/syririo;component/Resources/Images/Maintenance/check_point.png", UriKind.Relative));
			ShowThread = new Thread (CheckingMethod);
			// Runs as a background thread, so a check in progress does not keep the process alive
			// on exit.
			ShowThread.IsBackground = true;
			ShowThread.Start ();
		}
		/// <summary>
		/// Holds the indexes of the items that failed in SelfChecking; Button_Click sends them as
		/// the repair report.
		/// </summary>
		private System.Collections.Generic.List<int> errList;
		#region 内部类
		/// <summary>
		/// One row of the problem list: a display name plus full and short descriptions, both of
		/// which are read from the same resource.
		/// </summary>
		private class errparmsList {
			public string name { get; set; }

			public string info { get; set; }

			public string shortInfo { get; set; }
		}
		#endregion
			public CheckingUserControl () {
				InitializeComponent ();
				if (!CheckUtils.isCalmeNexVender ()) {
					lblMaintenanceTitleRepair.Text = ConvertUtils.GetResource ("MAINTENANCE_TITLE_REPAIR_TY");
				}
				ProblemList = new System.Collections.ObjectModel.ObservableCollection<CheckingUserControl.errparmsList> ();
				NormalList = new System.Collections.ObjectModel.ObservableCollection<string> ();
				waitForCheck = new AutoResetEvent (false);
				errList = new List<int> ();
				CheckProgBar.Value = 0;
				ProblemListBox.ItemsSource = ProblemList;
				NormalListBox.ItemsSource = NormalList;
			}
		/// <summary>
		/// 自检过程
		/// </summary>
		private void CheckingMethod () {
			// SelfChecking replaces errList and scort. A false result skips the item loop and ends
			// with the restart prompt.
			checkResult = EvroRel.USBInterface.SelfChecking (out errList, out scort);
			EvroRel.Common.wrBillCounter billCounter = EvroRel.Common.UsbServer.getBillCounter ();
			if (billCounter != null && billCounter.machineNo != null) {
				// The machine model decides which items are listed. Without a bill counter or its
				// machine number, the check counts as failed.
				bool isN21A = Regex.IsMatch (billCounter.machineNo.ToUpper (), "WR--N21A");
				if (checkResult) {
					// Starts at index 1, so entry 0 of the tables is never listed.
					for (int i = 1; i < Consts.MAINTENANCE_SELFCHECK_NORMAL.Length; i++) {
						// On an N21A machine only items whose second field is "1" appear; on other
						// machines every item appears. For example, an item whose field is "0" is
						// skipped on N21A, yet its 30 ms pause still runs.
						if (isN21A && Consts.MAINTENANCE_SELFCHECK_UNNORMAL [i] [1] == "1" || !isN21A) {
							// Invoke waits for the UI thread to finish, so the lambda sees the
							// current value of i rather than a later one.
							this.Dispatcher.Invoke (new Action (() => {
								if (errList.Contains (i)) {
									ProblemList.Add (new errparmsList {
										name = ConvertUtils.GetResource (Consts.MAINTENANCE_SELFCHECK_UNNORMAL [i] [0]),
										info = ConvertUtils.GetResource (Consts.MAINTENANCE_INFO [i]),
										shortInfo = ConvertUtils.GetResource (Consts.MAINTENANCE_INFO [i])
									});
									// The text is rebuilt from the running problem count each
									// time, so it always shows the total so far.
									ProblemTextBlock.Text = "," + string.Format (ConvertUtils.GetResource ("MAINTENANCE_PROBLEM"), ProblemList.Count);
									CheckTextBlock.Foreground = Brushes.OrangeRed;
									ProblemInfo.Visibility = Visibility.Visible;
								} else {
									NormalList.Add (string.Format ("{0}", ConvertUtils.GetResource (Consts.MAINTENANCE_SELFCHECK_NORMAL [i] [0])));
									CheckTextBlock.Text = string.Format (ConvertUtils.GetResource ("MAINTENANCE_CHECK"), NormalList.Count + ProblemList.Count);
									CheckDetailInfo.Text = ConvertUtils.GetResource (Consts.MAINTENANCE_SELFCHECK_NORMAL [i] [0]);
								}
								CheckProgBar.Value += 1;
								myScrollView.ScrollToEnd ();
							}));
						}
						Thread.Sleep (30);
					}
				}
			} else {
				checkResult = false;
			}
			this.Dispatcher.Invoke (new Action (() => {
				CheckDetailInfo.Text = string.Empty;
				CheckDetailInfo.Visibility = Visibility.Hidden;
				Restart.Visibility = Visibility.Visible;
				CheckProgBar.Value = CheckProgBar.Maximum;
				btnReturn.Visibility = Visibility.Visible;
				// The score and the repair buttons appear only when the check ran and found
				// problems; a failed check shows only the restart prompt.
				if (checkResult) {
					if (ProblemList.Count > 0) {
						CheckLabel.Foreground = Brushes.OrangeRed;
						CheckLabel.Content = string.Format (ConvertUtils.GetResource ("MAINTENANCE_CHECKEDWITHPROBLEM"), scort);
						Restore.Visibility = Visibility.Visible;
						myScrollView.ScrollToHome ();
						ProblemRepair.Visibility = Visibility.Visible;
						myCircleProgressBar.Text = scort.ToString ();
						scoreImg.Source = new BitmapImage (new Uri ("/syririo;component/Resources/Images/Maintenance/check_point_err.png", UriKind.Relative));
					} else {
						CheckLabel.Foreground = Brushes.Green;
						CheckLabel.Content = ConvertUtils.GetResource ("MAINTENANCE_CHECKEDWITHNOPROBLEM");
						myScrollView.ScrollToEnd ();
						myCircleProgressBar.Text = "100";
						scoreImg.Source = new BitmapImage (new Uri ("/syririo;component/Resources/Images/Maintenance/check_point.png", UriKind.Relative));
					}
					myCircleProgressBar.Visibility = Visibility.Visible;
				} else {
					CheckLabel.Foreground = Brushes.Red;
					CheckLabel.Content = ConvertUtils.GetResource ("MAINTENANCE_RESTART");
				}
			}));
			// Cleared on the worker thread after the final Invoke returns, so a new run cannot
			// start before the result is on screen.
			isChecking = false;
		}
private void Restore_Click (object sender, System.Windows.RoutedEventArgs e) {
			if (isChecking) {
				return;
			}
			// The repair runs on the UI thread and blocks it until the device answers. The check
			// is rerun whatever the outcome.
			if (!EvroRel.USBInterface.SelfRepair ()) {
				MessageBox.Show ("修复失败", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
			}
			Restart_Click (null, null);
		}
private void Button_Click (object sender, System.Windows.RoutedEventArgs e) {
			if (MessageBox.Show (ConvertUtils.GetResource ("MAINTENANCE_REPAIR_CONFIRM"), ConvertUtils.GetResource ("TITLE_INFORMATION"), MessageBoxButton.OKCancel, MessageBoxImage.Question) != MessageBoxResult.OK) {
				return;
			}
			StringBuilder errCodes = new StringBuilder ();
			// Codes are joined with a trailing comma; for example, errors 2 and 5 give "2,5,".
			foreach (int errCode in errList) {
				errCodes.Append (errCode.ToString () + ",");
			}
			BusyIndicator.IsBusy = true;
			errReportThread = new Thread (() => {
				ResultType result;
				WebServiceUtils webservice = new WebServiceUtils ();
				webservice.sendData (FeedBackCommandType.reportmachinerepair, errCodes.ToString (), out result);
				// BeginInvoke queues the result handling on the UI thread. On COMPLETE a modal
				// repair window opens at the main window's stored position; otherwise an error box
				// is shown.
				this.Dispatcher.BeginInvoke (new Action (() => {
					BusyIndicator.IsBusy = false;
					if (result == ResultType.COMPLETE) {
						EquipmentRepairWindow repairWindow = new EquipmentRepairWindow (MainWindow.dblTop, MainWindow.dblLeft);
						repairWindow.ShowDialog ();
					} else {
						MessageBox.Show (ConvertUtils.GetResource ("MAINTENANCE_REPORT"), ConvertUtils.GetResource ("TITLE_ERROR"), MessageBoxButton.OK, MessageBoxImage.Hand);
					}
				}));
			});
			errReportThread.IsBackground = true;
			errReportThread.Start ();
		}
		private void ScrollViewer_PreviewMouseWheel (object sender, System.Windows.Input.MouseWheelEventArgs e) {
			if (e.Delta > 0) {
				myScrollView.LineUp ();
			} else {
				myScrollView.LineDown ();
			}
		}
		private void btnReturn_Click (object sender, System.Windows.RoutedEventArgs e) {
			Window mainWindow = null;
			foreach (Window window in Application.Current.Windows) {
				if (window.GetType () == typeof (MainWindow)) {
					mainWindow = window;
					break;
				}
			}
			if (mainWindow == null) {
				return;
			}
			// A fresh MaintenanceUserControl replaces the content of the maintenance tab in the
			// main window.
			Grid grid = new Grid ();
			grid.Margin = new Thickness (0, 0, 0, 0);
			grid.Background = Brushes.White;
			grid.Children.Add (new MaintenanceUserControl ());
			MainWindow main = mainWindow as MainWindow;
			for (int index = 0; index < main.calmenexTabControl.Items.Count; index++) {
				TabItem tabItem = main.calmenexTabControl.Items [index] as TabItem;
				// Tabs are identified by the number that follows the first four characters of
				// their name, and the tab numbered 6 gets the maintenance view. Every tab checked
				// before it needs such a numeric name, or int.Parse throws.
				if (int.Parse (tabItem.Name.Substring (4)) == 6) {
					tabItem.Content = grid;
					return;
				}
			}
		}
		/// <summary>
		/// Hides the busy overlay and aborts the report thread if it is still running. Any
		/// exception from the abort is swallowed.
		/// </summary>
		private void BusyButton_Click (object sender, System.Windows.RoutedEventArgs e) {
			try {
				BusyIndicator.IsBusy = false;
				if (errReportThread != null && errReportThread.IsAlive) {
					errReportThread.Abort ();
				}
			} catch {
			}
		}
	}
}
