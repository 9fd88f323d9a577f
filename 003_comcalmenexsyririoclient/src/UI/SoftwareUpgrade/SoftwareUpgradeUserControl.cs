/*
 * Shows the installed and latest versions of the desktop client and, depending on the connected
 * counter's type, of its device components, and runs their upgrades. Version rows come from a
 * local SQLite table through GetVersion, and InitData turns them into label text, button
 * visibility and the alUpdateList queue that the update-all button works through. Device upgrades
 * run on worker threads: UpdateMC asks the web service for a package, downloads it, checks its
 * MD5, unzips it, pushes it to the machine over USB and then writes the new current version back
 * to SQLite, with every UI change marshalled through the Dispatcher. The client upgrade instead
 * swaps in a patch program and launches it. B-type and ZRB-type counters have their own query and
 * update pairs, which keep the pending package URL, MD5, version and remark in GlobalsVars between
 * the check and the update.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Threading;
using com.calmenex.syririo.client.Common;
using com.calmenex.syririo.client.Common.DataBean;
using com.calmenex.syririo.client.Common.Enums;
using com.calmenex.syririo.client.Net;
using com.calmenex.syririo.client.ws;
using EvroRel;
using EvroRel.BtypeCounter;
using EvroRel.Common;
using EvroRel.ZRBtypeCounter;

namespace com.calmenex.syririo.client.UI.SoftwareUpgrade
{
	public partial class SoftwareUpgradeUserControl : UserControl
	{
		private static readonly ILog log = LogManager.GetLogger("syririoLogger");

		/// <summary>
		/// Guards the USB-change subscription in UserControl_Loaded. Loaded can fire more than once
		/// for a WPF control, and without this flag the handler would be added again each time.
		/// </summary>
		private bool isFirstLoad = true;

		/// <summary>
		/// Set and cleared only by IsUpdating. While it is true, UserControl_Loaded skips its
		/// refresh, and the USB handler may abort updateThread.
		/// </summary>
		private bool isupdating = false;

		/// <summary>
		/// True only between IsUpdating calls that pass the client code "C0002". While it is set,
		/// InitData and the USB handler leave the busy UI alone, and the USB handler does not abort
		/// updateThread.
		/// </summary>
		private bool isClientUpdaing = false;

		/// <summary>
		/// Three slots, filled by InitData and ws_OnUpdateEventHandler: index 0 holds the
		/// master-control code, 1 the image code and 2 the vision code. An empty string means that
		/// component has nothing pending. btnUpdateAll_Click walks the slots in this order.
		/// </summary>
		private string[] alUpdateList = null;

		/// <summary>
		/// Last VersionInfo read for each component. Each is refreshed by InitData or the
		/// web-service update event, and is null when GetVersion found no row or failed.
		/// </summary>
		private VersionInfo viImage = null;

		private VersionInfo viClient = null;

		private VersionInfo viMasterControl = null;

		private VersionInfo viVision = null;

		/// <summary>
		/// Version-type codes used as the versiontype key in SQLite, as button CommandParameter
		/// values and as status-message SubType values. GetMCTypeEnum, getUpdateName and
		/// SetIsUpdateSuccess switch on the same literals, so a change here must be mirrored there.
		/// </summary>
		private string clientvertype = "C0002";

		private string mastercontrolvertype = "C0004";

		private string imagevertype = "C0005";

		private string visionvertype = "C0003";

		/// <summary>
		/// True when at least one of the three device components is behind. It decides whether
		/// btnUpdateAll is shown, and it is reset at the start of every InitData pass.
		/// </summary>
		private bool hasUpdate;

		/// <summary>
		/// The latest single-item or update-all worker. The USB-change handler aborts it when it is
		/// still alive and the running update is not the client one.
		/// </summary>
		private Thread updateThread;

		/// <summary>
		/// Check-update workers, kept in fields so that BusyButton_Click can abort a query that is
		/// still running.
		/// </summary>
		private Thread getBtypeUpdateInfo;

		private Thread getZRBtypeUpdateInfo;

		/// <summary>
		/// Builds the XAML tree first, because the vendor check and the event subscription below
		/// touch named controls and this instance's handler.
		/// </summary>
		public SoftwareUpgradeUserControl()
		{
			InitializeComponent();
			// When CheckUtils.isCalmeNexVender returns false, the software-name label shows the
			// SOFTWAREUPDATE_SOFTWARENAME_TY resource instead of its XAML content.
			if (!CheckUtils.isCalmeNexVender())
			{
				lblSoftwareName.Content = ConvertUtils.GetResource("SOFTWAREUPDATE_SOFTWARENAME_TY");
			}
			// Subscribing here sends server-pushed version notices to ws_OnUpdateEventHandler for
			// as long as this instance is subscribed.
			CommandSoftwareDownload.OnUpdateEventHandler += ws_OnUpdateEventHandler;
		}

		/// <summary>
		/// Reads the version-control row for one type code and copies its columns into a
		/// VersionInfo. Only the first row of the first table is used. It returns null when the
		/// query yields no rows, and also on any exception, such as int.Parse failing on an empty
		/// commandid; the exception is only logged.
		/// </summary>
		private VersionInfo GetVersion(string strVersionType)
		{
			VersionInfo versionInfo = null;
			DataSet dataSet = null;
			try
			{
				string empty = string.Empty;
				// Device rows are keyed by the connected machine's id. The client row is looked up
				// under machine id "0" instead, so finding it does not depend on
				// GlobalsVars.Machineid.
				empty = GlobalsVars.Machineid;
				if (strVersionType == clientvertype)
				{
					empty = "0";
				}
				// The SQL template takes the type code as {0} and the machine id as {1}.
				string cmdText = string.Format(ConstsSQL.SQL_SELECT_VERSIONCONTROL, strVersionType, empty);
				dataSet = SQLiteDBManager.Query(cmdText);
				// A non-null DataSet is assumed to have a first table. An empty table, like a null
				// DataSet, yields null.
				if (dataSet != null && dataSet.Tables[0].Rows.Count > 0)
				{
					versionInfo = new VersionInfo();
					versionInfo.machineid = dataSet.Tables[0].Rows[0]["machineid"].ToString();
					versionInfo.versiontype = dataSet.Tables[0].Rows[0]["versiontype"].ToString();
					versionInfo.currenctversionno = dataSet.Tables[0].Rows[0]["currentversionno"].ToString();
					versionInfo.latestversionno = dataSet.Tables[0].Rows[0]["latestversionno"].ToString();
					versionInfo.releasedate = dataSet.Tables[0].Rows[0]["releasedate"].ToString();
					versionInfo.commandid = int.Parse(dataSet.Tables[0].Rows[0]["commandid"].ToString());
					versionInfo.feedbackflag = dataSet.Tables[0].Rows[0]["feedbackflag"].ToString();
					versionInfo.remark = dataSet.Tables[0].Rows[0]["remark"].ToString();
				}
				else
				{
					versionInfo = null;
				}
			}
			catch (Exception ex)
			{
				log.Error("SoftwareUpgradeUserControl.GetVersion", ex);
			}
			return versionInfo;
		}

		/// <summary>
		/// Deletes depth-first: the files in each directory, then its subdirectories through
		/// recursion, then the directory itself. A missing path does nothing. IO exceptions reach
		/// the caller; btnCleintUpdate_Click catches them around each call.
		/// </summary>
		public void DeleteFolder(string dir)
		{
			if (Directory.Exists(dir))
			{
				string[] fileSystemEntries = Directory.GetFileSystemEntries(dir);
				foreach (string text in fileSystemEntries)
				{
					if (File.Exists(text))
					{
						File.Delete(text);
					}
					else
					{
						DeleteFolder(text);
					}
				}
				Directory.Delete(dir, recursive: true);
			}
		}

		/// <summary>
		/// Rebuilds the whole panel from SQLite and GlobalStatus. isconnect is the device
		/// connection state, and callers pass GlobalStatus.Devicestatus. It touches controls
		/// directly, so it must run on the UI thread; worker threads reach it through
		/// Dispatcher.Invoke. alUpdateList and hasUpdate are rebuilt from scratch on each call, so
		/// the pending queue reflects only this pass.
		/// </summary>
		private void InitData(bool isconnect)
		{
			viClient = GetVersion(clientvertype);
			if (viClient != null)
			{
				bool flag = false;
				// The client update button is hidden when the numbers are equal or when
				// CheckUtils.IsNewer says the latest is not newer; the force-update out flag is
				// ignored here. For example, current "1.2" and latest "1.2" hides the button. The
				// client row is drawn whether or not a device is connected.
				if (viClient.currenctversionno == viClient.latestversionno || !CheckUtils.IsNewer(viClient.currenctversionno, viClient.latestversionno, out flag))
				{
					btnCleintUpdate.Visibility = Visibility.Hidden;
					lblClientVerInfo.Text = string.Format(ConvertUtils.GetResource("SOFTWAREUPDATE_ISNEWVERSION"), ConvertUtils.GetResource("SOFTWAREUPDATE_CURRENCYVER"), viClient.currenctversionno);
				}
				else
				{
					btnCleintUpdate.Visibility = Visibility.Visible;
					btnCleintUpdate.IsEnabled = true;
					// An empty remark leaves whatever tooltip the button already had. The same
					// holds for the device rows below.
					if (viClient.remark != "")
					{
						btnCleintUpdate.ToolTip = viClient.remark;
					}
					lblClientVerInfo.Text = string.Format(ConvertUtils.GetResource("SOFTWAREUPDATE_HASNEWVERSION"), ConvertUtils.GetResource("SOFTWAREUPDATE_CURRENCYVER"), viClient.currenctversionno, viClient.latestversionno);
				}
			}
			// Starts a fresh three-slot queue of empty strings. The device rows below fill a slot
			// only when that component is behind.
			alUpdateList = new string[3]
			{
				string.Empty,
				string.Empty,
				string.Empty
			};
			hasUpdate = false;
			// The machine code is appended to the heading only for counter type "A" with a
			// connected device and a non-empty machine id.
			if (GlobalsVars.Machineid != "" && isconnect && GlobalStatus.CounterType == "A")
			{
				lblMachineCode.Content = ConvertUtils.GetResource("SOFTWAREUPDATE_MACHINEINFO") + "(" + ConvertUtils.GetResource("SOFTWAREUPDATE_MACHINECODE") + GlobalsVars.Machineid + ")";
			}
			else
			{
				lblMachineCode.Content = ConvertUtils.GetResource("SOFTWAREUPDATE_MACHINEINFO");
			}
			// B-type section. With no pending URL it shows the current version and the check
			// button. Once queryBtypeUpdateInfo has stored a URL, it shows the update button with
			// the remark tooltip and the "new version" suffix.
			if (GlobalStatus.CounterType == "B" && isconnect)
			{
				BtypeVerInfo.Visibility = Visibility.Visible;
				if (CheckUtils.IsStrNullOrEmpty(GlobalsVars.BtypeUpdateUrl))
				{
					BtypeVerInfo.Text = ConvertUtils.GetResource("SOFTWAREUPDATE_CURRENCYVER") + GlobalStatus.BtypeVersion;
					BtypeCheckUpdate.Visibility = Visibility.Visible;
					BtypeCheckUpdate.IsEnabled = true;
					BtypeUpdate.Visibility = Visibility.Hidden;
				}
				else
				{
					BtypeCheckUpdate.Visibility = Visibility.Hidden;
					BtypeUpdate.Visibility = Visibility.Visible;
					BtypeUpdate.IsEnabled = true;
					BtypeUpdate.ToolTip = GlobalsVars.BtypeRemark;
					BtypeVerInfo.Text = ConvertUtils.GetResource("SOFTWAREUPDATE_CURRENCYVER") + GlobalStatus.BtypeVersion + ConvertUtils.GetResource("SOFTWAREUPDATE_NEWVERSION");
				}
			}
			else
			{
				// Whenever the B section is hidden, its C000B status message and the menu's update
				// mark are also cleared, so the menu does not keep flagging an update for a
				// counter that is not attached.
				GlobalsVars.RemoveStatusMessage(MenuID.SoftwareUpgrade, "C000B");
				GlobalValuesManager.removeUpdateMark(MenuID.SoftwareUpgrade);
				BtypeUpdate.Visibility = Visibility.Hidden;
				BtypeVerInfo.Visibility = Visibility.Hidden;
				BtypeCheckUpdate.Visibility = Visibility.Hidden;
			}
			// ZRB-type section, laid out like the B section but using the ZRB globals and the
			// status code "C000D".
			if (GlobalStatus.CounterType == "ZRB" && isconnect)
			{
				ZRBtypeVerInfo.Visibility = Visibility.Visible;
				if (CheckUtils.IsStrNullOrEmpty(GlobalsVars.ZRBtypeUpdateUrl))
				{
					ZRBtypeVerInfo.Text = ConvertUtils.GetResource("SOFTWAREUPDATE_CURRENCYVER") + GlobalStatus.ZRBtypeVersion;
					ZRBtypeCheckUpdate.Visibility = Visibility.Visible;
					ZRBtypeCheckUpdate.IsEnabled = true;
					ZRBtypeUpdate.Visibility = Visibility.Hidden;
				}
				else
				{
					ZRBtypeCheckUpdate.Visibility = Visibility.Hidden;
					ZRBtypeUpdate.Visibility = Visibility.Visible;
					ZRBtypeUpdate.IsEnabled = true;
					ZRBtypeUpdate.ToolTip = GlobalsVars.ZRBtypeRemark;
					ZRBtypeVerInfo.Text = ConvertUtils.GetResource("SOFTWAREUPDATE_CURRENCYVER") + GlobalStatus.ZRBtypeVersion + ConvertUtils.GetResource("SOFTWAREUPDATE_NEWVERSION");
				}
			}
			else
			{
				GlobalsVars.RemoveStatusMessage(MenuID.SoftwareUpgrade, "C000D");
				GlobalValuesManager.removeUpdateMark(MenuID.SoftwareUpgrade);
				ZRBtypeUpdate.Visibility = Visibility.Hidden;
				ZRBtypeVerInfo.Visibility = Visibility.Hidden;
				ZRBtypeCheckUpdate.Visibility = Visibility.Hidden;
			}
			// Only counter type "A" shows the three device rows. Any other type hides all of them
			// and forces hasUpdate back to false.
			if (GlobalStatus.CounterType == "A")
			{
				lblMainControlVerInfo.Visibility = Visibility.Visible;
				viMasterControl = GetVersion(mastercontrolvertype);
				if (viMasterControl != null && isconnect)
				{
					// Counts as up to date when the numbers match or the current number is empty.
					// Any other string difference counts as an update, with no IsNewer ordering
					// check as the client row has. For example, current "2.0" and latest "2.1"
					// sets slot 0 to C0004 and labels the button "update now".
					if (viMasterControl.currenctversionno == viMasterControl.latestversionno || viMasterControl.currenctversionno == "")
					{
						btnMainControlVerUpdate.Visibility = Visibility.Hidden;
						lblMainControlVerInfo.Text = string.Format(ConvertUtils.GetResource("SOFTWAREUPDATE_ISNEWVERSION"), ConvertUtils.GetResource("SOFTWAREUPDATE_MASTERCONTROLVER"), viMasterControl.currenctversionno);
					}
					else
					{
						hasUpdate = true;
						alUpdateList[0] = mastercontrolvertype;
						btnMainControlVerUpdate.Visibility = Visibility.Visible;
						if (viMasterControl.remark != "")
						{
							btnMainControlVerUpdate.ToolTip = viMasterControl.remark;
						}
						btnMainControlVerUpdate.Content = ConvertUtils.GetResource("SOFTWAREUPDATE_UPDATERIGHTNOW");
						lblMainControlVerInfo.Text = string.Format(ConvertUtils.GetResource("SOFTWAREUPDATE_HASNEWVERSION"), ConvertUtils.GetResource("SOFTWAREUPDATE_MASTERCONTROLVER"), viMasterControl.currenctversionno, viMasterControl.latestversionno);
					}
				}
				else if (viMasterControl != null)
				{
					GlobalsVars.RemoveStatusMessage(MenuID.SoftwareUpgrade, viMasterControl.versiontype);
					GlobalValuesManager.removeUpdateMark(MenuID.SoftwareUpgrade);
					btnMainControlVerUpdate.Visibility = Visibility.Hidden;
					lblMainControlVerInfo.Text = "";
				}
				lblImageVerInfo.Visibility = Visibility.Visible;
				viImage = GetVersion(imagevertype);
				if (viImage != null && isconnect)
				{
					if (viImage.currenctversionno == viImage.latestversionno || viImage.currenctversionno == "")
					{
						btnImageVerUpdate.Visibility = Visibility.Hidden;
						lblImageVerInfo.Text = string.Format(ConvertUtils.GetResource("SOFTWAREUPDATE_ISNEWVERSION"), ConvertUtils.GetResource("SOFTWAREUPDATE_IMAGEVER"), viImage.currenctversionno);
					}
					else
					{
						hasUpdate = true;
						alUpdateList[1] = imagevertype;
						btnImageVerUpdate.Visibility = Visibility.Visible;
						if (viImage.remark != "")
						{
							btnImageVerUpdate.ToolTip = viImage.remark;
						}
						btnImageVerUpdate.Content = ConvertUtils.GetResource("SOFTWAREUPDATE_UPDATERIGHTNOW");
						lblImageVerInfo.Text = string.Format(ConvertUtils.GetResource("SOFTWAREUPDATE_HASNEWVERSION"), ConvertUtils.GetResource("SOFTWAREUPDATE_IMAGEVER"), viImage.currenctversionno, viImage.latestversionno);
					}
				}
				else if (viImage != null)
				{
					GlobalsVars.RemoveStatusMessage(MenuID.SoftwareUpgrade, viImage.versiontype);
					GlobalValuesManager.removeUpdateMark(MenuID.SoftwareUpgrade);
					btnImageVerUpdate.Visibility = Visibility.Hidden;
					lblImageVerInfo.Text = "";
				}
				lblVisionVerInfo.Visibility = Visibility.Visible;
				viVision = GetVersion(visionvertype);
				if (viVision != null && isconnect)
				{
					// Unlike the master-control and image rows, an up-to-date vision row also
					// clears its status message and the menu update mark.
					if (viVision.currenctversionno == viVision.latestversionno || viVision.currenctversionno == "")
					{
						GlobalsVars.RemoveStatusMessage(MenuID.SoftwareUpgrade, viVision.versiontype);
						GlobalValuesManager.removeUpdateMark(MenuID.SoftwareUpgrade);
						btnVisionVerUpdate.Visibility = Visibility.Hidden;
						lblVisionVerInfo.Text = string.Format(ConvertUtils.GetResource("SOFTWAREUPDATE_ISNEWVERSION"), ConvertUtils.GetResource("SOFTWAREUPDATE_VISIONVER"), viVision.currenctversionno);
					}
					else
					{
						hasUpdate = true;
						alUpdateList[2] = visionvertype;
						btnVisionVerUpdate.Visibility = Visibility.Visible;
						if (viVision.remark != "")
						{
							btnVisionVerUpdate.ToolTip = viVision.remark;
						}
						btnVisionVerUpdate.Content = ConvertUtils.GetResource("SOFTWAREUPDATE_UPDATERIGHTNOW");
						lblVisionVerInfo.Text = string.Format(ConvertUtils.GetResource("SOFTWAREUPDATE_HASNEWVERSION"), ConvertUtils.GetResource("SOFTWAREUPDATE_VISIONVER"), viVision.currenctversionno, viVision.latestversionno);
					}
				}
				else if (viVision != null)
				{
					GlobalsVars.RemoveStatusMessage(MenuID.SoftwareUpgrade, viVision.versiontype);
					GlobalValuesManager.removeUpdateMark(MenuID.SoftwareUpgrade);
					btnVisionVerUpdate.Visibility = Visibility.Hidden;
					lblVisionVerInfo.Text = "";
				}
			}
			else
			{
				hasUpdate = false;
				btnImageVerUpdate.Visibility = Visibility.Hidden;
				lblImageVerInfo.Visibility = Visibility.Hidden;
				btnMainControlVerUpdate.Visibility = Visibility.Hidden;
				lblMainControlVerInfo.Visibility = Visibility.Hidden;
				btnVisionVerUpdate.Visibility = Visibility.Hidden;
				lblVisionVerInfo.Visibility = Visibility.Hidden;
			}
			if (hasUpdate)
			{
				btnUpdateAll.Visibility = Visibility.Visible;
			}
			else
			{
				btnUpdateAll.Visibility = Visibility.Hidden;
			}
			if (isconnect)
			{
				lblMachineCode.Visibility = Visibility.Visible;
				lineMachineCode.Visibility = Visibility.Visible;
			}
			else
			{
				lblMachineCode.Visibility = Visibility.Hidden;
				lineMachineCode.Visibility = Visibility.Hidden;
			}
			// Re-stamps the type codes on the three device buttons. btnUpdate_Click reads them
			// back as CommandParameter.
			SetMachineUpdateCode();
			// While a client update is running, the busy UI is left untouched. Otherwise the
			// progress bar is hidden and every update button is re-enabled.
			if (!isClientUpdaing)
			{
				IsUpdating(isUpdateing: false, "");
			}
		}

		/// <summary>
		/// Runs synchronously on the UI thread and disables tab switching for its whole duration.
		/// It re-reads the client row and acts only when the latest version is newer and IsNewer
		/// does not report a forced update; in any other case it just refreshes the panel. On a
		/// confirmed package it hands over to the external patch program instead of returning to
		/// the refresh.
		/// </summary>
		private void btnCleintUpdate_Click(object sender, RoutedEventArgs e)
		{
			GlobalsVars.SetChangeTabIsEnable(isenable: false);
			try
			{
				VersionInfo version = GetVersion(clientvertype);
				if (version != null)
				{
					// The initial value is overwritten by IsNewer's out parameter before it is
					// read.
					bool isForceUpdate = true;
					bool isNewer = CheckUtils.IsNewer(version.currenctversionno, version.latestversionno, out isForceUpdate);
					if (version.currenctversionno != version.latestversionno && isNewer && !isForceUpdate)
					{
						IsUpdating(isUpdateing: true, version.versiontype);
						WebServiceUtils webServiceUtils = new WebServiceUtils();
						ResultType resultType = ResultType.failure;
						// requestServiceData returns an object that is cast to wsSoftwareUpgrade.
						// Only success and exception results are handled; a failure result falls
						// through to the refresh at the end with no message.
						wsSoftwareUpgrade wsSoftwareUpgrade = (wsSoftwareUpgrade)webServiceUtils.requestServiceData(RequestType.updateSoftware, version, out resultType);
						switch (resultType)
						{
						case ResultType.success:
							if (wsSoftwareUpgrade != null && !CheckUtils.IsStrNullOrEmpty(wsSoftwareUpgrade.url))
							{
								// Leftover backup and update directories are cleared before
								// downloading. A deletion error is logged, and the upgrade carries
								// on.
								if (Directory.Exists(GlobalsVars.SWUpdateBackUpDir))
								{
									log.Info("清除之前备份文件夹开始");
									try
									{
										DeleteFolder(GlobalsVars.SWUpdateBackUpDir);
									}
									catch (Exception ex)
									{
										log.Error("清除之前备份文件夹失败：", ex);
									}
									log.Info("清除之前备份文件夹结束");
								}
								if (Directory.Exists(GlobalsVars.SWUpdateDir))
								{
									log.Info("清除之前更新文件夹开始");
									try
									{
										DeleteFolder(GlobalsVars.SWUpdateDir);
									}
									catch (Exception ex2)
									{
										log.Error("清除之前残留更新文件夹失败：", ex2);
									}
									log.Info("清除之前更新文件夹结束");
								}
								string url = wsSoftwareUpgrade.url;
								// The local file name is everything after the URL's last "/". For
								// example, ".../pkg/client_1.3.zip" becomes SWUpdateDir +
								// "client_1.3.zip". With no "/" at all, LastIndexOf gives -1,
								// Remove(0, 0) removes nothing, and the whole URL is appended.
								string text = GlobalsVars.SWUpdateDir + url.Remove(0, url.LastIndexOf("/") + 1);
								switch (FileDownload.DownloadFile(url, text, pbUpdate))
								{
								case DownloadEnum.Success:
								{
									// The MD5 sent by the web service must match the downloaded
									// file. On a mismatch the warning below is shown and the zip
									// is deleted.
									if (CheckUtils.IsDownloadFileIntegrity(text, wsSoftwareUpgrade.md5))
									{
										// Extracts into the same update directory. list receives
										// the extracted names relative to that directory. An empty
										// list leaves the switch with no message and goes on to
										// the refresh.
										if (FileZip.DeCompressionZip(text, GlobalsVars.SWUpdateDir, out List<string> list))
										{
											if (list.Count <= 0)
											{
												break;
											}
											File.Delete(text);
											// The user must confirm before the patch program is
											// started. Cancel leaves the extracted files in
											// SWUpdateDir and refreshes the panel.
											MessageBoxResult messageBoxResult = MessageBox.Show(ConvertUtils.GetResource("SOFTWAREUPDATE_NOTICEIFUPDATE"), ConvertUtils.GetResource("SOFTWAREUPDATE_IFUPDATETITLE"), MessageBoxButton.OKCancel, MessageBoxImage.Question);
											if (messageBoxResult != MessageBoxResult.OK)
											{
												break;
											}
											try
											{
												// The tray icon of the first MainWindow found is
												// closed before the patch program takes over.
												foreach (Window window in Application.Current.Windows)
												{
													if (window.GetType() == typeof(MainWindow))
													{
														((MainWindow)window).CloseNotifyIcon();
														break;
													}
												}
												// Any extracted name ending in updatepatches.exe,
												// compared case-insensitively, replaces the patch
												// program in the application directory. The current
												// copy is saved as updatepatches_bak.exe, the
												// package copy is written over it, and the package
												// copy is then deleted.
												foreach (string item in list)
												{
													if (item.ToLower().EndsWith("updatepatches.exe"))
													{
														File.Copy(Consts.currentDir + item, Consts.currentDir + "updatepatches_bak.exe", overwrite: true);
														File.Copy(GlobalsVars.SWUpdateDir + item, Consts.currentDir + "updatepatches.exe", overwrite: true);
														File.Delete(GlobalsVars.SWUpdateDir + item);
													}
												}
												// The patch program receives "<current
												// version>,<language code>," as its single argument.
												// The return that follows skips both the refresh and
												// the SetChangeTabIsEnable(true) call at the end of
												// this method.
												Process.Start(AppDomain.CurrentDomain.BaseDirectory + "updatePatches.exe", version.currenctversionno + "," + GlobalsVars.getSysParameter(SysParametersType.CURRENT_LANGCD) + ",");
												return;
											}
											catch (Exception ex3)
											{
												MessageBox.Show(ConvertUtils.GetResource("SOFTWAREUPDATE_NOUPDATEPATCHES"), ConvertUtils.GetResource("TITLE_ERROR"), MessageBoxButton.OK, MessageBoxImage.Hand);
												log.Error("SoftwareUpgrade", ex3);
											}
											break;
										}
										// Decompression failed. The user is told the file is
										// damaged, and the zip is removed.
										MessageBox.Show(ConvertUtils.GetResource("SOFTWAREUPDATE_DAMAGEFILE"), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Asterisk);
										File.Delete(text);
										break;
									}
									MessageBox.Show(ConvertUtils.GetResource("SOFTWAREUPDATE_DAMAGEFILE"), ConvertUtils.GetResource("TITLE_WARING"), MessageBoxButton.OK, MessageBoxImage.Exclamation);
									File.Delete(text);
									break;
								}
								// Download failures leave the downloaded file where it is and show
								// either a generic failure or a network hint, depending on the
								// DownloadEnum value.
								case DownloadEnum.IOException:
								case DownloadEnum.OtherException:
									MessageBox.Show(ConvertUtils.GetResource("SOFTWAREUPDATE_UPDATEFAILD"), ConvertUtils.GetResource("TITLE_ERROR"), MessageBoxButton.OK, MessageBoxImage.Hand);
									break;
								case DownloadEnum.NetWorkException:
								case DownloadEnum.ProtocolViolationException:
									MessageBox.Show(ConvertUtils.GetResource("SOFTWAREUPDATE_CHECKNETWORK"), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Exclamation);
									break;
								}
							}
							else
							{
								MessageBox.Show(ConvertUtils.GetResource("SOFTWAREUPDATE_SERVICEDATANULL"), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Exclamation);
							}
							break;
						case ResultType.exception:
							MessageBox.Show(ConvertUtils.GetResource("SOFTWAREUPDATE_SERVICECONNECTFAILD"), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Exclamation);
							break;
						}
					}
				}
				// Every outcome except a launched patch program ends here: the panel is rebuilt
				// and the busy state is cleared.
				InitData(GlobalStatus.Devicestatus);
				IsUpdating(isUpdateing: false, "");
			}
			catch (Exception ex4)
			{
				MessageBox.Show(ConvertUtils.GetResource("SOFTWAREUPDATE_UPDATEFAILD"), ConvertUtils.GetResource("TITLE_ERROR"), MessageBoxButton.OK, MessageBoxImage.Hand);
				log.Error("升级失败！", ex4);
			}
			GlobalsVars.SetChangeTabIsEnable(isenable: true);
		}

		/// <summary>
		/// Runs the queued device updates one after another on a new thread, in slot order: master
		/// control, image, vision. UpdateMC gets isUpdateAll true, which suppresses the per-item
		/// success box for master control and image. The loop stops at the first failure. A slot is
		/// emptied only after its item succeeds, and the final refresh rebuilds the queue from
		/// SQLite anyway.
		/// </summary>
		private void btnUpdateAll_Click(object sender, RoutedEventArgs e)
		{
			updateThread = new Thread(delegate()
			{
				bool isSuccess = false;
				GlobalsVars.SetChangeTabIsEnable(isenable: false);
				for (int i = 0; i < alUpdateList.Length; i++)
				{
					if (alUpdateList[i] != null && alUpdateList[i] != string.Empty)
					{
						// Each item is bracketed by synchronous Invoke calls that switch the busy
						// UI on and off. The worker therefore waits until the UI state has changed
						// before starting the next step.
						base.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate
						{
							IsUpdating(isUpdateing: true, "");
						});
						isSuccess = UpdateMC(alUpdateList[i], isUpdateAll: true);
						base.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate
						{
							IsUpdating(isUpdateing: false, "");
						});
						if (!isSuccess)
						{
							break;
						}
						alUpdateList[i] = string.Empty;
					}
				}
				// The rebuild runs on the UI thread after the loop, whether it finished or stopped
				// early, so the panel shows whatever SQLite now holds.
				base.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate
				{
					InitData(GlobalStatus.Devicestatus);
					IsUpdating(isUpdateing: false, "");
				});
				GlobalsVars.SetChangeTabIsEnable(isenable: true);
			});
			updateThread.Name = "一键更新";
			updateThread.Start();
		}

		/// <summary>
		/// Updates the single component whose button was clicked. The busy UI is switched on
		/// immediately on the UI thread, and the work then moves to a new thread. UpdateMC's return
		/// value is ignored, because the refresh afterwards redraws the row from SQLite.
		/// </summary>
		private void btnUpdate_Click(object sender, RoutedEventArgs e)
		{
			IsUpdating(isUpdateing: true, "");
			updateThread = new Thread(delegate()
			{
				GlobalsVars.SetChangeTabIsEnable(isenable: false);
				string updatetype = "";
				// e.Source is a UI element, so its CommandParameter (set by SetMachineUpdateCode)
				// is read through the Dispatcher, not from the worker thread.
				base.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate
				{
					updatetype = ((Button)e.Source).CommandParameter.ToString();
				});
				UpdateMC(updatetype, isUpdateAll: false);
				base.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate
				{
					InitData(GlobalStatus.Devicestatus);
					IsUpdating(isUpdateing: false, "");
				});
				GlobalsVars.SetChangeTabIsEnable(isenable: true);
			});
			updateThread.Name = "单条更新";
			updateThread.Start();
		}

		/// <summary>
		/// Runs on a worker thread and performs one device-component upgrade end to end:
		/// web-service request, download, MD5 check, unzip, USB transfer, SQLite version update
		/// and, for master control and image, server feedback. It returns true only when the device
		/// reported success and the SQLite update matched its row check. Every error path deletes
		/// the package files where shown and reports through the Dispatcher.
		/// </summary>
		private bool UpdateMC(string versiontype, bool isUpdateAll)
		{
			bool result = false;
			try
			{
				VersionInfo versionInfo = null;
				string vertype = versiontype;
				// Each type has its own working directory under MCUpdateDir. For example, C0004
				// uses MCUpdateDir + "C0004\\".
				string text = GlobalsVars.MCUpdateDir + vertype + "\\";
				// The component number for USBInterface.UpdateClient: C0004 maps to 2 and C0005 to
				// 1. The vision branch below passes its own numbers 4 and 3 instead.
				ushort mCTypeEnum = GetMCTypeEnum(vertype);
				versionInfo = GetVersion(vertype);
				// With no row, or with current equal to latest, nothing is requested and false is
				// returned.
				if (versionInfo != null && versionInfo.currenctversionno != versionInfo.latestversionno)
				{
					WebServiceUtils webServiceUtils = new WebServiceUtils();
					// The initial value is overwritten by requestServiceData's out parameter.
					ResultType resultType = ResultType.success;
					wsSoftwareUpgrade wsSoftwareUpgrade = (wsSoftwareUpgrade)webServiceUtils.requestServiceData(RequestType.updateSoftware, versionInfo, out resultType);
					switch (resultType)
					{
					case ResultType.success:
						if (wsSoftwareUpgrade != null && !CheckUtils.IsStrNullOrEmpty(wsSoftwareUpgrade.url))
						{
							string url = wsSoftwareUpgrade.url;
							string text2 = text + url.Remove(0, url.LastIndexOf("/") + 1);
							// Only top-level files of the working directory are removed before
							// downloading; subdirectories are left as they are.
							if (Directory.Exists(text))
							{
								string[] files = Directory.GetFiles(text);
								foreach (string text3 in files)
								{
									if (File.Exists(text3))
									{
										File.Delete(text3);
									}
								}
							}
							base.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate
							{
								lblPBMessage.Content = ConvertUtils.GetResource("SOFTWAREUPDATE_ISDOWNLOADING");
							});
							switch (FileDownload.DownloadFile(url, text2, pbUpdate))
							{
							case DownloadEnum.Success:
								if (CheckUtils.IsDownloadFileIntegrity(text2, wsSoftwareUpgrade.md5))
								{
									if (FileZip.DeCompressionZip(text2, text, out List<string> list))
									{
										if (list.Count <= 0)
										{
											break;
										}
										// Without a connected device, nothing is sent. The user
										// gets the connect-machine notice, and the zip and
										// extracted files are deleted.
										if (GlobalStatus.Devicestatus)
										{
											// A vision package is sent in two stages. Each ".res"
											// file goes with component 4. Then, if the device
											// reported success or the package had no .res file,
											// each ".bin" file goes with component 3.
											if (vertype == "C0003")
											{
												bool hasResFile = false;
												foreach (string item in list)
												{
													if (item.ToLower().EndsWith(".res"))
													{
														hasResFile = true;
														base.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate
														{
															pbUpdate.IsIndeterminate = false;
															pbUpdate.Maximum = 100.0;
														});
														// UpdateClient yields progress codes. 0 to 99 is the
														// deleting phase and is shown as is; 100 to 199 is
														// the sending phase and is shown minus 100, so 145
														// appears as "sending" at 45; 200 means finished.
														// Each value is pushed to the progress bar through a
														// synchronous Invoke.
														foreach (int value in USBInterface.UpdateClient(text + item, 4))
														{
															int progress = Convert.ToInt32(value.ToString());
															if (progress < 100 && progress >= 0)
															{
																base.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate
																{
																	lblPBMessage.Content = ConvertUtils.GetResource("SOFTWAREUPDATE_VISIONRES") + ConvertUtils.GetResource("SOFTWAREUPDATE_DELETINGDATA");
																	pbUpdate.Value = progress;
																});
															}
															else if (progress < 200 && progress >= 100)
															{
																base.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate
																{
																	lblPBMessage.Content = ConvertUtils.GetResource("SOFTWAREUPDATE_VISIONRES") + ConvertUtils.GetResource("SOFTWAREUPDATE_SENDINGDATA");
																	pbUpdate.Value = progress - 100;
																});
															}
														}
													}
												}
												// GetLastResult is read after the enumeration has
												// finished and holds the outcome of the last
												// transfer.
												log.Info("Status=" + USBInterface.GetLastResult + "__0x04");
												// A failed .res transfer deletes the zip and every
												// extracted file, and skips the .bin stage.
												if (!USBInterface.GetLastResult && hasResFile)
												{
													File.Delete(text2);
													foreach (string item2 in list)
													{
														File.Delete(text + item2);
													}
												}
												else
												{
													foreach (string item3 in list)
													{
														if (item3.ToLower().EndsWith(".bin"))
														{
															base.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate
															{
																pbUpdate.IsIndeterminate = false;
																pbUpdate.Maximum = 100.0;
															});
															foreach (int value in USBInterface.UpdateClient(text + item3, 3))
															{
																int progress = Convert.ToInt32(value.ToString());
																if (progress < 100 && progress >= 0)
																{
																	base.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate
																	{
																		lblPBMessage.Content = ConvertUtils.GetResource("SOFTWAREUPDATE_VISIONBIN") + ConvertUtils.GetResource("SOFTWAREUPDATE_DELETINGDATA");
																		pbUpdate.Value = progress;
																	});
																}
																else if (progress < 200 && progress >= 100)
																{
																	base.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate
																	{
																		lblPBMessage.Content = ConvertUtils.GetResource("SOFTWAREUPDATE_VISIONBIN") + ConvertUtils.GetResource("SOFTWAREUPDATE_SENDINGDATA");
																		pbUpdate.Value = progress - 100;
																	});
																}
																else if (progress == 200)
																{
																	base.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate
																	{
																		IsUpdating(isUpdateing: false, "");
																	});
																}
															}
														}
													}
												}
											}
											else if (vertype == "C0004" || vertype == "C0005")
											{
												base.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate
												{
													pbUpdate.IsIndeterminate = false;
													pbUpdate.Maximum = 100.0;
												});
												foreach (int value in USBInterface.UpdateClient(text + list[0], mCTypeEnum))
												{
													int progress = Convert.ToInt32(value.ToString());
													if (progress < 100 && progress >= 0)
													{
														base.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate
														{
															lblPBMessage.Content = getUpdateName(vertype) + ConvertUtils.GetResource("SOFTWAREUPDATE_DELETINGDATA");
															pbUpdate.Value = progress;
														});
													}
													else if (progress < 200 && progress >= 100)
													{
														base.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate
														{
															lblPBMessage.Content = getUpdateName(vertype) + ConvertUtils.GetResource("SOFTWAREUPDATE_SENDINGDATA");
															pbUpdate.Value = progress - 100;
														});
													}
													else if (progress == 200)
													{
														base.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate
														{
															lblPBMessage.Content = getUpdateName(vertype) + ConvertUtils.GetResource("SOFTWAREUPDATE_UPDATINGDATA");
														});
													}
												}
											}
											log.Info("Status=" + USBInterface.GetLastResult + "__" + vertype);
											if (USBInterface.GetLastResult)
											{
												// For vision, any positive row count from the
												// version update counts as success. No feedback is
												// sent to the server, and the success box is shown
												// even during update-all.
												if (vertype == "C0003")
												{
													string cmdText = string.Format(ConstsSQL.SQL_UPDATE_CURRENTVERSIONNO, versionInfo.latestversionno, versionInfo.versiontype, Common.GlobalsVars.Machineid);
													if (SQLiteDBManager.ExecuteSql(cmdText) > 0)
													{
														File.Delete(text2);
														foreach (string item5 in list)
														{
															File.Delete(text + item5);
														}
														GlobalValuesManager.setSoftwareUpgradeToGlobal();
														result = true;
														base.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate
														{
															GlobalsVars.RemoveStatusMessage(MenuID.SoftwareUpgrade, vertype);
															GlobalValuesManager.removeUpdateMark(MenuID.SoftwareUpgrade);
															SetIsUpdateSuccess(vertype);
															MessageBox.Show(ConvertUtils.GetResource("SOFTWAREUPDATE_VISIONSENDSUCCESS"), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Asterisk);
														});
													}
												}
												else
												{
													// Master control and image require exactly one
													// updated row before the files are deleted, the
													// status message and menu mark are cleared, and the
													// command result is fed back to the server.
													string cmdText2 = string.Format(ConstsSQL.SQL_UPDATE_CURRENTVERSIONNO, versionInfo.latestversionno, versionInfo.versiontype, Common.GlobalsVars.Machineid);
													if (SQLiteDBManager.ExecuteSql(cmdText2) == 1)
													{
														File.Delete(text2);
														foreach (string item6 in list)
														{
															File.Delete(text + item6);
														}
														GlobalValuesManager.setSoftwareUpgradeToGlobal();
														base.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate
														{
															GlobalsVars.RemoveStatusMessage(MenuID.SoftwareUpgrade, vertype);
															GlobalValuesManager.removeUpdateMark(MenuID.SoftwareUpgrade);
														});
														// The feedback call uses the commandid stored in the
														// row. Only a successful feedback sets feedbackflag
														// to "Y"; a failed one does not change this method's
														// result.
														ResultType resultType2 = webServiceUtils.feedBackCommandResult(versionInfo.commandid, "", "completed", "success");
														if (resultType2 == ResultType.success)
														{
															string cmdText3 = string.Format(ConstsSQL.SQL_UPDATE_FEEDBACKFLAG, "Y", versionInfo.versiontype, Common.GlobalsVars.Machineid);
															SQLiteDBManager.ExecuteSql(cmdText3);
														}
														result = true;
														base.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate
														{
															SetIsUpdateSuccess(vertype);
															if (!isUpdateAll)
															{
																MessageBox.Show(ConvertUtils.GetResource("SOFTWAREUPDATE_UPDATESUCCESS"), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Asterisk);
															}
														});
													}
												}
											}
											else
											{
												// The device reported failure. The error is shown,
												// and the zip and extracted files are deleted, so
												// the next attempt downloads again.
												base.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate
												{
													MessageBox.Show(ConvertUtils.GetResource("SOFTWAREUPDATE_UPDATEFAILD"), ConvertUtils.GetResource("TITLE_ERROR"), MessageBoxButton.OK, MessageBoxImage.Hand);
												});
												File.Delete(text2);
												foreach (string item7 in list)
												{
													File.Delete(text + item7);
												}
											}
										}
										else
										{
											base.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate
											{
												MessageBox.Show(ConvertUtils.GetResource("SOFTWAREUPDATE_CONNECTMACHINENOTE"), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Exclamation);
											});
											File.Delete(text2);
											foreach (string item4 in list)
											{
												File.Delete(text + item4);
											}
										}
									}
									else
									{
										base.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate
										{
											MessageBox.Show(ConvertUtils.GetResource("SOFTWAREUPDATE_DAMAGEFILE"), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Exclamation);
										});
										File.Delete(text2);
									}
								}
								else
								{
									base.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate
									{
										MessageBox.Show(ConvertUtils.GetResource("SOFTWAREUPDATE_DAMAGEFILE"), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Exclamation);
									});
									File.Delete(text2);
								}
								break;
							// These download errors end the method with false and no message of
							// their own.
							case DownloadEnum.IOException:
							case DownloadEnum.OtherException:
								break;
							case DownloadEnum.NetWorkException:
							case DownloadEnum.ProtocolViolationException:
								base.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate
								{
									MessageBox.Show(ConvertUtils.GetResource("SOFTWAREUPDATE_CHECKNETWORK"), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Exclamation);
								});
								break;
							}
						}
						else
						{
							base.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate
							{
								MessageBox.Show(ConvertUtils.GetResource("SOFTWAREUPDATE_SERVICEDATANULL"), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Exclamation);
							});
						}
						break;
					case ResultType.exception:
						base.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate
						{
							MessageBox.Show(ConvertUtils.GetResource("SOFTWAREUPDATE_SERVICECONNECTFAILD"), ConvertUtils.GetResource("TITLE_ERROR"), MessageBoxButton.OK, MessageBoxImage.Hand);
						});
						break;
					// A failure result gets the same connect-failed error as an exception.
					case ResultType.failure:
						base.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate
						{
							MessageBox.Show(ConvertUtils.GetResource("SOFTWAREUPDATE_SERVICECONNECTFAILD"), ConvertUtils.GetResource("TITLE_ERROR"), MessageBoxButton.OK, MessageBoxImage.Hand);
						});
						break;
					}
				}
			}
			catch (Exception ex)
			{
				base.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate
				{
					MessageBox.Show(ConvertUtils.GetResource("SOFTWAREUPDATE_UPDATEFAILD"), ConvertUtils.GetResource("TITLE_ERROR"), MessageBoxButton.OK, MessageBoxImage.Hand);
				});
				log.Error("升级失败！", ex);
			}
			return result;
		}

		/// <summary>
		/// Switches the busy display. When busy, the progress bar replaces gridAdvBottom and the
		/// four update buttons plus update-all are disabled; otherwise they are restored.
		/// isClientUpdaing changes only when vertype is "C0002", so calls passing "" leave it as it
		/// is. The B and ZRB buttons are not affected.
		/// </summary>
		private void IsUpdating(bool isUpdateing, string vertype)
		{
			if (isUpdateing)
			{
				if (vertype == "C0002")
				{
					isClientUpdaing = true;
				}
				isupdating = true;
				pbUpdate.Visibility = Visibility.Visible;
				gridAdvBottom.Visibility = Visibility.Hidden;
				// The progress caption uses getUpdateName, so an empty or unknown code inserts an
				// empty name into the format.
				lblPBMessage.Content = string.Format(ConvertUtils.GetResource("SOFTWAREUPDATE_PROGRESSINFO"), getUpdateName(vertype));
				btnCleintUpdate.IsEnabled = false;
				btnMainControlVerUpdate.IsEnabled = false;
				btnImageVerUpdate.IsEnabled = false;
				btnVisionVerUpdate.IsEnabled = false;
				btnUpdateAll.IsEnabled = false;
			}
			else
			{
				if (vertype == "C0002")
				{
					isClientUpdaing = false;
				}
				isupdating = false;
				pbUpdate.Visibility = Visibility.Hidden;
				gridAdvBottom.Visibility = Visibility.Visible;
				btnCleintUpdate.IsEnabled = true;
				btnMainControlVerUpdate.IsEnabled = true;
				btnImageVerUpdate.IsEnabled = true;
				btnVisionVerUpdate.IsEnabled = true;
				btnUpdateAll.IsEnabled = true;
			}
		}

		/// <summary>
		/// Relabels the finished component's button as "update complete". Codes other than the
		/// three device codes are ignored.
		/// </summary>
		private void SetIsUpdateSuccess(string vertype)
		{
			switch (vertype)
			{
			case "C0004":
				btnMainControlVerUpdate.Content = ConvertUtils.GetResource("SOFTWAREUPDATE_UPDATECOMPLETE");
				break;
			case "C0005":
				btnImageVerUpdate.Content = ConvertUtils.GetResource("SOFTWAREUPDATE_UPDATECOMPLETE");
				break;
			case "C0003":
				btnVisionVerUpdate.Content = ConvertUtils.GetResource("SOFTWAREUPDATE_UPDATECOMPLETE");
				break;
			}
		}

		/// <summary>
		/// Display name for a type code, or empty for an unknown code. C0003 returns a fixed
		/// literal, not a resource, so it is not localised like the others.
		/// </summary>
		private string getUpdateName(string vertype)
		{
			string text = "";
			switch (vertype)
			{
			case "C0002":
				text = ConvertUtils.GetResource("SOFTWAREUPDATE_CLIENTNAME");
				break;
			case "C0004":
				text = ConvertUtils.GetResource("SOFTWAREUPDATE_MASTERCONTROLVER");
				break;
			case "C0005":
				text = ConvertUtils.GetResource("SOFTWAREUPDATE_IMAGEVER");
				break;
			case "C0003":
				text = "机具的显示板";
				break;
			}
			return text;
		}

		/// <summary>
		/// Maps a type code to the component number passed to USBInterface.UpdateClient, with 0 for
		/// unknown codes. UpdateMC uses it only for C0004 and C0005; its vision branch passes 4 and
		/// 3 directly.
		/// </summary>
		private ushort GetMCTypeEnum(string vertype)
		{
			ushort result = 0;
			switch (vertype)
			{
			case "C0004":
				result = 2;
				break;
			case "C0005":
				result = 1;
				break;
			case "C0003":
				result = 3;
				break;
			default:
				result = 0;
				break;
			}
			return result;
		}

		private void SetMachineUpdateCode()
		{
			btnMainControlVerUpdate.CommandParameter = "C0004";
			btnImageVerUpdate.CommandParameter = "C0005";
			btnVisionVerUpdate.CommandParameter = "C0003";
		}

		/// <summary>
		/// Subscribes to USB connect and disconnect changes on the first load only. Each load then
		/// refreshes the panel unless an update is running, so a busy display is not overwritten.
		/// </summary>
		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
			if (isFirstLoad)
			{
				MainWindow.OnUsbDeviceChanged += MainWindow_OnUsbDeviceChanged;
				isFirstLoad = false;
			}
			if (!isupdating)
			{
				InitData(GlobalStatus.Devicestatus);
			}
		}

		/// <summary>
		/// On a device change, a live non-client update thread is aborted. The panel is then
		/// rebuilt on the UI thread from the new connection state, and the busy display is cleared
		/// unless a client update is running.
		/// </summary>
		protected void MainWindow_OnUsbDeviceChanged(object sender, MainWindow.UsbDeviceConnectEventArgs e)
		{
			if (isupdating && !isClientUpdaing && updateThread != null && updateThread.IsAlive)
			{
				updateThread.Abort();
			}
			base.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate
			{
				InitData(GlobalStatus.Devicestatus);
				if (!isClientUpdaing)
				{
					IsUpdating(isUpdateing: false, "");
				}
			});
		}

		/// <summary>
		/// Applies a server-pushed notice for one version type on the UI thread. The new version
		/// number comes from the event rather than from SQLite. After the switch, every section
		/// that does not match the notice's type is hidden: a device notice hides the B and ZRB
		/// controls, a B or ZRB notice or a client notice hides the device rows and clears
		/// hasUpdate, and update-all visibility follows hasUpdate.
		/// </summary>
		protected void ws_OnUpdateEventHandler(object sender, UpdateEventArgs e)
		{
			base.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate
			{
				switch (e.Versiontype)
				{
				case "C0004":
					// The row is re-read from SQLite so that the label shows the current version
					// alongside the pushed one, and the slot is queued for update-all.
					viMasterControl = GetVersion("C0004");
					hasUpdate = true;
					alUpdateList[0] = mastercontrolvertype;
					btnMainControlVerUpdate.Visibility = Visibility.Visible;
					// The button gets the event's remark as its tooltip, but only when the stored
					// row's remark is non-empty.
					if (viMasterControl.remark != "")
					{
						btnMainControlVerUpdate.ToolTip = e.Remark;
					}
					btnMainControlVerUpdate.Content = ConvertUtils.GetResource("SOFTWAREUPDATE_UPDATERIGHTNOW");
					lblMainControlVerInfo.Visibility = Visibility.Visible;
					lblMainControlVerInfo.Text = string.Format(ConvertUtils.GetResource("SOFTWAREUPDATE_HASNEWVERSION"), ConvertUtils.GetResource("SOFTWAREUPDATE_MASTERCONTROLVER"), viMasterControl.currenctversionno, e.Verison);
					break;
				case "C0005":
					viImage = GetVersion("C0005");
					hasUpdate = true;
					alUpdateList[1] = imagevertype;
					btnImageVerUpdate.Visibility = Visibility.Visible;
					if (viImage.remark != "")
					{
						btnImageVerUpdate.ToolTip = e.Remark;
					}
					btnImageVerUpdate.Content = ConvertUtils.GetResource("SOFTWAREUPDATE_UPDATERIGHTNOW");
					lblImageVerInfo.Visibility = Visibility.Visible;
					lblImageVerInfo.Text = string.Format(ConvertUtils.GetResource("SOFTWAREUPDATE_HASNEWVERSION"), ConvertUtils.GetResource("SOFTWAREUPDATE_IMAGEVER"), viImage.currenctversionno, e.Verison);
					break;
				case "C0003":
					viVision = GetVersion("C0003");
					hasUpdate = true;
					alUpdateList[2] = visionvertype;
					btnVisionVerUpdate.Visibility = Visibility.Visible;
					if (viVision.remark != "")
					{
						btnVisionVerUpdate.ToolTip = e.Remark;
					}
					btnVisionVerUpdate.Content = ConvertUtils.GetResource("SOFTWAREUPDATE_UPDATERIGHTNOW");
					lblVisionVerInfo.Visibility = Visibility.Visible;
					lblVisionVerInfo.Text = string.Format(ConvertUtils.GetResource("SOFTWAREUPDATE_HASNEWVERSION"), ConvertUtils.GetResource("SOFTWAREUPDATE_VISIONVER"), viVision.currenctversionno, e.Verison);
					break;
				case "C000B":
					BtypeVerInfo.Visibility = Visibility.Visible;
					// The B update button is shown when the counter's reported version differs
					// from the new version stored by queryBtypeUpdateInfo; otherwise the check
					// button is shown and the tooltip is cleared.
					if (GlobalStatus.BtypeVersion != GlobalsVars.BtypeNewVersion)
					{
						BtypeUpdate.Visibility = Visibility.Visible;
						BtypeCheckUpdate.Visibility = Visibility.Hidden;
						BtypeUpdate.ToolTip = e.Remark;
						BtypeVerInfo.Text = ConvertUtils.GetResource("SOFTWAREUPDATE_CURRENCYVER") + GlobalStatus.BtypeVersion + ConvertUtils.GetResource("SOFTWAREUPDATE_NEWVERSION");
					}
					else
					{
						BtypeUpdate.Visibility = Visibility.Hidden;
						BtypeCheckUpdate.Visibility = Visibility.Visible;
						BtypeUpdate.ToolTip = string.Empty;
						BtypeVerInfo.Text = ConvertUtils.GetResource("SOFTWAREUPDATE_CURRENCYVER") + GlobalStatus.BtypeVersion;
					}
					break;
				case "C000D":
					ZRBtypeVerInfo.Visibility = Visibility.Visible;
					if (GlobalStatus.ZRBtypeVersion != GlobalsVars.ZRBtypeNewVersion)
					{
						ZRBtypeUpdate.Visibility = Visibility.Visible;
						ZRBtypeCheckUpdate.Visibility = Visibility.Hidden;
						ZRBtypeUpdate.ToolTip = e.Remark;
						ZRBtypeVerInfo.Text = ConvertUtils.GetResource("SOFTWAREUPDATE_CURRENCYVER") + GlobalStatus.ZRBtypeVersion + ConvertUtils.GetResource("SOFTWAREUPDATE_NEWVERSION");
					}
					else
					{
						ZRBtypeUpdate.Visibility = Visibility.Hidden;
						ZRBtypeCheckUpdate.Visibility = Visibility.Visible;
						ZRBtypeUpdate.ToolTip = string.Empty;
						ZRBtypeVerInfo.Text = ConvertUtils.GetResource("SOFTWAREUPDATE_CURRENCYVER") + GlobalStatus.ZRBtypeVersion;
					}
					break;
				case "C0002":
					btnCleintUpdate.Visibility = Visibility.Visible;
					if (e.Remark != "")
					{
						btnCleintUpdate.ToolTip = e.Remark;
					}
					// The client label uses the cached viClient from the last InitData together
					// with the pushed version.
					lblClientVerInfo.Text = string.Format(ConvertUtils.GetResource("SOFTWAREUPDATE_HASNEWVERSION"), ConvertUtils.GetResource("SOFTWAREUPDATE_CURRENCYVER"), viClient.currenctversionno, e.Verison);
					break;
				}
				if (e.Versiontype != "C0005" && e.Versiontype != "C0004" && e.Versiontype != "C0003")
				{
					hasUpdate = false;
					btnImageVerUpdate.Visibility = Visibility.Hidden;
					lblImageVerInfo.Visibility = Visibility.Hidden;
					btnMainControlVerUpdate.Visibility = Visibility.Hidden;
					lblMainControlVerInfo.Visibility = Visibility.Hidden;
					btnVisionVerUpdate.Visibility = Visibility.Hidden;
					lblVisionVerInfo.Visibility = Visibility.Hidden;
				}
				if (e.Versiontype != "C000B")
				{
					BtypeUpdate.Visibility = Visibility.Hidden;
					BtypeCheckUpdate.Visibility = Visibility.Hidden;
					BtypeVerInfo.Visibility = Visibility.Hidden;
				}
				if (e.Versiontype != "C000D")
				{
					ZRBtypeUpdate.Visibility = Visibility.Hidden;
					ZRBtypeCheckUpdate.Visibility = Visibility.Hidden;
					ZRBtypeVerInfo.Visibility = Visibility.Hidden;
				}
				if (hasUpdate)
				{
					btnUpdateAll.Visibility = Visibility.Visible;
				}
				else
				{
					btnUpdateAll.Visibility = Visibility.Hidden;
				}
			});
		}

		/// <summary>
		/// Runs a B-type counter upgrade on a background thread. It first re-queries the server,
		/// which refreshes the URL, MD5, version and old-counter flag, and stops if no URL comes
		/// back. It then clears the working directory, downloads, checks the MD5, unzips and
		/// streams list[0] to the counter, showing the progress. The finally block always restores
		/// the busy display and re-enables both B buttons, including after an early return.
		/// </summary>
		private void BtypeUpdate_Click(object sender, RoutedEventArgs e)
		{
			new Thread(delegate()
			{
				try
				{
					queryBtypeUpdateInfo();
					// Both B buttons are disabled for the run, except that the update button is
					// re-enabled at once when the query found no URL.
					base.Dispatcher.Invoke((Action)delegate
					{
						BtypeUpdate.IsEnabled = false;
						BtypeCheckUpdate.IsEnabled = false;
						if (CheckUtils.IsStrNullOrEmpty(GlobalsVars.BtypeUpdateUrl))
						{
							BtypeUpdate.IsEnabled = true;
						}
					});
					// No URL means the counter is already current or the query failed; the query
					// has already told the user.
					if (CheckUtils.IsStrNullOrEmpty(GlobalsVars.BtypeUpdateUrl))
					{
						return;
					}
					string btypeUpdateUrl = GlobalsVars.BtypeUpdateUrl;
					// The B package uses its own working directory, MCUpdateDir + "C000B\\", and
					// only its top-level files are cleared before downloading.
					string text = GlobalsVars.MCUpdateDir + "C000B\\";
					string url = btypeUpdateUrl;
					string fileDownLoadPath = text + url.Remove(0, url.LastIndexOf("/") + 1);
					if (Directory.Exists(text))
					{
						string[] files = Directory.GetFiles(text);
						foreach (string text2 in files)
						{
							if (File.Exists(text2))
							{
								File.Delete(text2);
							}
						}
					}
					base.Dispatcher.Invoke((Action)delegate
					{
						IsUpdating(isUpdateing: true, "");
						pbUpdate.Maximum = 100.0;
						pbUpdate.Value = 0.0;
						lblPBMessage.Content = ConvertUtils.GetResource("SOFTWAREUPDATE_ISDOWNLOADING");
					});
					DownloadEnum downloadEnum = FileDownload.DownloadFile(url, fileDownLoadPath, pbUpdate);
					switch (downloadEnum)
					{
					case DownloadEnum.Success:
					{
						if (CheckUtils.IsDownloadFileIntegrity(fileDownLoadPath, GlobalsVars.BtypeMD5))
						{
							if (FileZip.DeCompressionZip(fileDownLoadPath, text, out List<string> list))
							{
								if (list.Count > 0)
								{
									base.Dispatcher.Invoke((Action)delegate
									{
										lblPBMessage.Content = ConvertUtils.GetResource("SOFTWAREUPDATE_SENDINGDATA");
										pbUpdate.Maximum = 100.0;
										pbUpdate.Value = 0.0;
									});
									// Counters flagged as old by the server go through updateOldBC
									// and first need the user's OK. Cancel returns, and the
									// finally block still restores the UI.
									if (GlobalsVars.IsOldBtype)
									{
										MessageBoxResult messageBoxResult = MessageBox.Show(ConvertUtils.GetResource("SOFTWAREUPDATE_WROldBC_NOTIFY"), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OKCancel, MessageBoxImage.Asterisk);
										if (messageBoxResult == MessageBoxResult.OK)
										{
											using IEnumerator<int> enumerator = transfer.updateOldBC(GlobalStatus.BtypeCounter, text + list[0]).GetEnumerator();
											// Each yielded value is written straight to the
											// progress bar, whose maximum was set to 100 above.
											while (enumerator.MoveNext())
											{
												int pro = enumerator.Current;
												base.Dispatcher.Invoke((Action)delegate
												{
													pbUpdate.Value = pro;
												});
											}
										}
										else
										{
											return;
										}
									}
									else
									{
										using IEnumerator<int> enumerator2 = transfer.update(GlobalStatus.BtypeCounter, text + list[0]).GetEnumerator();
										while (enumerator2.MoveNext())
										{
											int pro = enumerator2.Current;
											base.Dispatcher.Invoke((Action)delegate
											{
												pbUpdate.Value = pro;
											});
										}
									}
									// getLastResult is read after the transfer has been fully
									// enumerated. On success the label shows the new version, and
									// the URL is cleared so that the next InitData shows the check
									// button again.
									if (transfer.getLastResult)
									{
										base.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate
										{
											GlobalsVars.RemoveStatusMessage(MenuID.SoftwareUpgrade, "C000B");
											GlobalValuesManager.removeUpdateMark(MenuID.SoftwareUpgrade);
											BtypeUpdate.Visibility = Visibility.Hidden;
											BtypeCheckUpdate.Visibility = Visibility.Visible;
											BtypeCheckUpdate.IsEnabled = true;
											BtypeVerInfo.Text = ConvertUtils.GetResource("SOFTWAREUPDATE_CURRENCYVER") + GlobalsVars.BtypeNewVersion;
										});
										GlobalsVars.SetBtypeUpdateUrl(null);
										MessageBox.Show(ConvertUtils.GetResource("SOFTWAREUPDATE_BUPDATESUCCESS"), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Asterisk);
									}
									else
									{
										MessageBox.Show(ConvertUtils.GetResource("SOFTWAREUPDATE_UPDATEFAILD"), ConvertUtils.GetResource("TITLE_ERROR"), MessageBoxButton.OK, MessageBoxImage.Hand);
									}
								}
								else
								{
									MessageBox.Show(ConvertUtils.GetResource("SOFTWAREUPDATE_DAMAGEFILE"), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Asterisk);
								}
							}
							else
							{
								MessageBox.Show(ConvertUtils.GetResource("SOFTWAREUPDATE_DAMAGEFILE"), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Asterisk);
							}
						}
						else
						{
							MessageBox.Show(ConvertUtils.GetResource("SOFTWAREUPDATE_DAMAGEFILE"), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Asterisk);
						}
						break;
					}
					// I/O and other local download errors show the same network hint as network
					// failures.
					case DownloadEnum.IOException:
					case DownloadEnum.OtherException:
						base.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate
						{
							MessageBox.Show(ConvertUtils.GetResource("SOFTWAREUPDATE_CHECKNETWORK"), ConvertUtils.GetResource("TITLE_WARING"), MessageBoxButton.OK, MessageBoxImage.Exclamation);
						});
						break;
					case DownloadEnum.NetWorkException:
					case DownloadEnum.ProtocolViolationException:
						base.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate
						{
							MessageBox.Show(ConvertUtils.GetResource("SOFTWAREUPDATE_CHECKNETWORK"), ConvertUtils.GetResource("TITLE_WARING"), MessageBoxButton.OK, MessageBoxImage.Exclamation);
						});
						break;
					}
				}
				catch (Exception ex)
				{
					log.Error("本厂BC类机升级失败！", ex);
					if (GlobalsVars.IsOldBtype && ex.Message.Contains("0xEB"))
					{
						MessageBox.Show(ConvertUtils.GetResource("SOFTWAREUPDATE_UPDATEFAILD_OVERTIME"), ConvertUtils.GetResource("TITLE_WARING"), MessageBoxButton.OK, MessageBoxImage.Exclamation);
					}
					else
					{
						MessageBox.Show(ConvertUtils.GetResource("SOFTWAREUPDATE_UPDATEFAILD"), ConvertUtils.GetResource("TITLE_ERROR"), MessageBoxButton.OK, MessageBoxImage.Hand);
					}
				}
				finally
				{
					// BeginInvoke queues the UI restore without blocking this worker.
					base.Dispatcher.BeginInvoke((Action)delegate
					{
						IsUpdating(isUpdateing: false, "");
						BtypeUpdate.IsEnabled = true;
						BtypeCheckUpdate.IsEnabled = true;
					});
				}
			})
			{
				IsBackground = true
			}.Start();
		}

		/// <summary>
		/// Disables the check button and shows the busy indicator. The query then runs on a
		/// background thread kept in a field, so the busy indicator's button can abort it.
		/// </summary>
		private void BtypeCheckUpdate_Click(object sender, RoutedEventArgs e)
		{
			BtypeCheckUpdate.IsEnabled = false;
			busyIndicator.IsBusy = true;
			getBtypeUpdateInfo = new Thread(queryBtypeUpdateInfo);
			getBtypeUpdateInfo.IsBackground = true;
			getBtypeUpdateInfo.Start();
		}

		/// <summary>
		/// Asks the web service whether the B counter has a newer package. Every pending B global
		/// is cleared first, so a failure or a "no update" answer leaves nothing from an earlier
		/// query. It is called from the check button's thread and also at the start of
		/// BtypeUpdate_Click.
		/// </summary>
		private void queryBtypeUpdateInfo()
		{
			try
			{
				GlobalsVars.SetBtypeUpdateUrl(null);
				GlobalsVars.SetBtypeMD5(null);
				GlobalsVars.setBtypeNewVersion(null);
				GlobalsVars.SetBtypeRemark(null);
				GlobalsVars.SetIsOldBtype("N");
				WebServiceUtils webServiceUtils = new WebServiceUtils();
				ResultType resultType = ResultType.failure;
				wsSoftwareBCV2 wsSoftwareBCV = (wsSoftwareBCV2)webServiceUtils.requestServiceData(RequestType.btypeUpdateInfo, GlobalStatus.BtypeVersion, out resultType);
				// A null response, or a version equal to the counter's, is treated as up to date:
				// the check button comes back, the C000B status is cleared and the "newest
				// version" box is shown.
				if (wsSoftwareBCV == null || GlobalStatus.BtypeVersion == wsSoftwareBCV.ver)
				{
					base.Dispatcher.BeginInvoke((Action)delegate
					{
						BtypeUpdate.Visibility = Visibility.Hidden;
						BtypeCheckUpdate.Visibility = Visibility.Visible;
						BtypeCheckUpdate.IsEnabled = true;
						BtypeUpdate.ToolTip = string.Empty;
						GlobalsVars.RemoveStatusMessage(MenuID.SoftwareUpgrade, "C000B");
						GlobalValuesManager.removeUpdateMark(MenuID.SoftwareUpgrade);
						BtypeVerInfo.Text = ConvertUtils.GetResource("SOFTWAREUPDATE_CURRENCYVER") + GlobalStatus.BtypeVersion;
						MessageBox.Show(ConvertUtils.GetResource("SOFTWAREUPDATE_NEWESTVERINFO"), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Asterisk);
					});
					return;
				}
				// The package details are stored even without permission. Only users with the
				// upgrade permission get the status message, the menu mark and the update button.
				GlobalsVars.SetBtypeUpdateUrl(wsSoftwareBCV.url);
				GlobalsVars.SetBtypeMD5(wsSoftwareBCV.md5);
				GlobalsVars.setBtypeNewVersion(wsSoftwareBCV.ver);
				GlobalsVars.SetBtypeRemark(wsSoftwareBCV.remark);
				GlobalsVars.SetIsOldBtype(wsSoftwareBCV.isOld);
				if (CheckUtils.HavePermission(CheckUtils.PermissionType.SOFTWAREUPGRADE_HEADER))
				{
					// SubType "C000B" is the key that RemoveStatusMessage uses elsewhere to take
					// this message down again.
					GlobalsVars.AddStatusMessage(new StatusMessage
					{
						MsgInfo = string.Format(ConvertUtils.GetResource("STATUSBAR_SOFTUPDATEMSG"), ConvertUtils.GetResource("SOFTUPDATE_MASTERCONTROL")),
						MsgType = MenuID.SoftwareUpgrade,
						DelFlg = false,
						SubType = "C000B"
					});
					GlobalValuesManager.addUpdateMark(MenuID.SoftwareUpgrade);
					base.Dispatcher.Invoke((Action)delegate
					{
						BtypeVerInfo.Text = ConvertUtils.GetResource("SOFTWAREUPDATE_CURRENCYVER") + GlobalStatus.BtypeVersion + ConvertUtils.GetResource("SOFTWAREUPDATE_NEWVERSION");
						BtypeUpdate.ToolTip = wsSoftwareBCV.remark;
						BtypeUpdate.Visibility = Visibility.Visible;
						BtypeUpdate.IsEnabled = true;
						BtypeCheckUpdate.Visibility = Visibility.Hidden;
					});
				}
			}
			catch (Exception ex)
			{
				GlobalsVars.SetBtypeUpdateUrl(null);
				GlobalsVars.SetBtypeMD5(null);
				GlobalsVars.setBtypeNewVersion(null);
				GlobalsVars.SetBtypeRemark(null);
				GlobalsVars.SetIsOldBtype("N");
				Dispatcher.BeginInvoke((Action)delegate
				{
					MessageBox.Show(string.Format(ConvertUtils.GetResource("SOFTWAREUPDATE_GETUPDATEINFOFAIL"), ex.Message), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Asterisk);
				});
			}
			finally
			{
				base.Dispatcher.BeginInvoke((Action)delegate
				{
					BtypeCheckUpdate.IsEnabled = true;
					busyIndicator.IsBusy = false;
				});
			}
		}

		/// <summary>
		/// ZRB-type counter upgrade, with the same flow as BtypeUpdate_Click. It uses the ZRB
		/// globals, the "C000D" working directory and ZRBtypeCounter.update, and has no old-counter
		/// path.
		/// </summary>
		private void ZRBtypeUpdate_Click(object sender, RoutedEventArgs e)
		{
			new Thread(delegate()
			{
				try
				{
					queryZRBtypeUpdateInfo();
					base.Dispatcher.Invoke((Action)delegate
					{
						ZRBtypeUpdate.IsEnabled = false;
						ZRBtypeCheckUpdate.IsEnabled = false;
						if (CheckUtils.IsStrNullOrEmpty(GlobalsVars.ZRBtypeUpdateUrl))
						{
							ZRBtypeUpdate.IsEnabled = true;
						}
					});
					if (CheckUtils.IsStrNullOrEmpty(GlobalsVars.ZRBtypeUpdateUrl))
					{
						return;
					}
					string zRBtypeUpdateUrl = GlobalsVars.ZRBtypeUpdateUrl;
					string text = GlobalsVars.MCUpdateDir + "C000D\\";
					string url = zRBtypeUpdateUrl;
					string fileDownLoadPath = text + url.Remove(0, url.LastIndexOf("/") + 1);
					if (Directory.Exists(text))
					{
						string[] files = Directory.GetFiles(text);
						foreach (string text2 in files)
						{
							if (File.Exists(text2))
							{
								File.Delete(text2);
							}
						}
					}
					base.Dispatcher.Invoke((Action)delegate
					{
						IsUpdating(isUpdateing: true, "");
						pbUpdate.Maximum = 100.0;
						pbUpdate.Value = 0.0;
						lblPBMessage.Content = ConvertUtils.GetResource("SOFTWAREUPDATE_ISDOWNLOADING");
					});
					DownloadEnum downloadEnum = FileDownload.DownloadFile(url, fileDownLoadPath, pbUpdate);
					switch (downloadEnum)
					{
					case DownloadEnum.Success:
					{
						if (CheckUtils.IsDownloadFileIntegrity(fileDownLoadPath, GlobalsVars.ZRBtypeMD5))
						{
							if (FileZip.DeCompressionZip(fileDownLoadPath, text, out List<string> list))
							{
								if (list.Count > 0)
								{
									base.Dispatcher.Invoke((Action)delegate
									{
										lblPBMessage.Content = ConvertUtils.GetResource("SOFTWAREUPDATE_SENDINGDATA");
										pbUpdate.Maximum = 100.0;
										pbUpdate.Value = 0.0;
									});
									// The enumerator is disposed in the finally block even if a
									// progress update throws.
									IEnumerator<int> enumerator = ZRBtypeCounter.update(text + list[0], null).GetEnumerator();
									try
									{
										while (enumerator.MoveNext())
										{
											int pro = enumerator.Current;
											base.Dispatcher.Invoke((Action)delegate
											{
												pbUpdate.Value = pro;
											});
										}
									}
									finally
									{
										if (enumerator != null)
										{
											enumerator.Dispose();
										}
									}
									// On success the label shows the new ZRB version, and the URL
									// is cleared so that InitData later shows the check button.
									if (ZRBtypeCounter.getLastResult)
									{
										base.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate
										{
											GlobalsVars.RemoveStatusMessage(MenuID.SoftwareUpgrade, "C000D");
											GlobalValuesManager.removeUpdateMark(MenuID.SoftwareUpgrade);
											ZRBtypeUpdate.Visibility = Visibility.Hidden;
											ZRBtypeCheckUpdate.Visibility = Visibility.Visible;
											ZRBtypeCheckUpdate.IsEnabled = true;
											ZRBtypeVerInfo.Text = ConvertUtils.GetResource("SOFTWAREUPDATE_CURRENCYVER") + GlobalsVars.ZRBtypeNewVersion;
										});
										GlobalsVars.SetZRBtypeUpdateUrl(null);
										MessageBox.Show(ConvertUtils.GetResource("SOFTWAREUPDATE_BUPDATESUCCESS"), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Asterisk);
									}
									else
									{
										MessageBox.Show(ConvertUtils.GetResource("SOFTWAREUPDATE_UPDATEFAILD"), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Asterisk);
									}
								}
								else
								{
									MessageBox.Show(ConvertUtils.GetResource("SOFTWAREUPDATE_DAMAGEFILE"), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Asterisk);
								}
							}
							else
							{
								MessageBox.Show(ConvertUtils.GetResource("SOFTWAREUPDATE_DAMAGEFILE"), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Asterisk);
							}
						}
						else
						{
							MessageBox.Show(ConvertUtils.GetResource("SOFTWAREUPDATE_DAMAGEFILE"), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Asterisk);
						}
						break;
					}
					case DownloadEnum.IOException:
					case DownloadEnum.OtherException:
						base.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate
						{
							MessageBox.Show(ConvertUtils.GetResource("SOFTWAREUPDATE_CHECKNETWORK"), ConvertUtils.GetResource("TITLE_WARING"), MessageBoxButton.OK, MessageBoxImage.Exclamation);
						});
						break;
					case DownloadEnum.NetWorkException:
					case DownloadEnum.ProtocolViolationException:
						base.Dispatcher.Invoke(DispatcherPriority.Normal, (Action)delegate
						{
							MessageBox.Show(ConvertUtils.GetResource("SOFTWAREUPDATE_CHECKNETWORK"), ConvertUtils.GetResource("TITLE_WARING"), MessageBoxButton.OK, MessageBoxImage.Exclamation);
						});
						break;
					}
				}
				catch (Exception ex)
				{
					log.Error("中融BC类机升级失败！", ex);
					MessageBox.Show(ConvertUtils.GetResource("SOFTWAREUPDATE_UPDATEFAILD"), ConvertUtils.GetResource("TITLE_ERROR"), MessageBoxButton.OK, MessageBoxImage.Hand);
				}
				finally
				{
					base.Dispatcher.BeginInvoke((Action)delegate
					{
						IsUpdating(isUpdateing: false, "");
						ZRBtypeUpdate.IsEnabled = true;
						ZRBtypeCheckUpdate.IsEnabled = true;
					});
				}
			})
			{
				IsBackground = true
			}.Start();
		}

		/// <summary>
		/// Starts the ZRB query on a background thread kept in a field, so BusyButton_Click can
		/// abort it.
		/// </summary>
		private void ZRBtypeCheckUpdate_Click(object sender, RoutedEventArgs e)
		{
			ZRBtypeCheckUpdate.IsEnabled = false;
			busyIndicator.IsBusy = true;
			getZRBtypeUpdateInfo = new Thread(queryZRBtypeUpdateInfo);
			getZRBtypeUpdateInfo.IsBackground = true;
			getZRBtypeUpdateInfo.Start();
		}

		/// <summary>
		/// Asks the web service for a newer ZRB package. The pending ZRB globals are cleared first,
		/// and there is no old-counter flag here. Permission gates the status message and the
		/// update button, as in the B query.
		/// </summary>
		private void queryZRBtypeUpdateInfo()
		{
			try
			{
				GlobalsVars.SetZRBtypeUpdateUrl(null);
				GlobalsVars.SetZRBtypeMD5(null);
				GlobalsVars.setZRBtypeNewVersion(null);
				GlobalsVars.SetZRBtypeRemark(null);
				WebServiceUtils webServiceUtils = new WebServiceUtils();
				ResultType resultType = ResultType.failure;
				wsSoftwareBC wsSoftwareBC = (wsSoftwareBC)webServiceUtils.requestServiceData(RequestType.zrbtypeUpdateInfo, GlobalStatus.ZRBtypeVersion, out resultType);
				if (wsSoftwareBC == null || GlobalStatus.ZRBtypeVersion == wsSoftwareBC.ver)
				{
					base.Dispatcher.BeginInvoke((Action)delegate
					{
						ZRBtypeUpdate.Visibility = Visibility.Hidden;
						ZRBtypeCheckUpdate.Visibility = Visibility.Visible;
						ZRBtypeCheckUpdate.IsEnabled = true;
						ZRBtypeUpdate.ToolTip = string.Empty;
						GlobalsVars.RemoveStatusMessage(MenuID.SoftwareUpgrade, "C000D");
						GlobalValuesManager.removeUpdateMark(MenuID.SoftwareUpgrade);
						ZRBtypeVerInfo.Text = ConvertUtils.GetResource("SOFTWAREUPDATE_CURRENCYVER") + GlobalStatus.ZRBtypeVersion;
						MessageBox.Show(ConvertUtils.GetResource("SOFTWAREUPDATE_NEWESTVERINFO"), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Asterisk);
					});
					return;
				}
				GlobalsVars.SetZRBtypeUpdateUrl(wsSoftwareBC.url);
				GlobalsVars.SetZRBtypeMD5(wsSoftwareBC.md5);
				GlobalsVars.setZRBtypeNewVersion(wsSoftwareBC.ver);
				GlobalsVars.SetZRBtypeRemark(wsSoftwareBC.remark);
				if (CheckUtils.HavePermission(CheckUtils.PermissionType.SOFTWAREUPGRADE_HEADER))
				{
					GlobalsVars.AddStatusMessage(new StatusMessage
					{
						MsgInfo = string.Format(ConvertUtils.GetResource("STATUSBAR_SOFTUPDATEMSG"), ConvertUtils.GetResource("SOFTUPDATE_MASTERCONTROL")),
						MsgType = MenuID.SoftwareUpgrade,
						DelFlg = false,
						SubType = "C000D"
					});
					GlobalValuesManager.addUpdateMark(MenuID.SoftwareUpgrade);
					base.Dispatcher.Invoke((Action)delegate
					{
						ZRBtypeVerInfo.Text = ConvertUtils.GetResource("SOFTWAREUPDATE_CURRENCYVER") + GlobalStatus.ZRBtypeVersion + ConvertUtils.GetResource("SOFTWAREUPDATE_NEWVERSION");
						ZRBtypeUpdate.ToolTip = wsSoftwareBC.remark;
						ZRBtypeUpdate.Visibility = Visibility.Visible;
						ZRBtypeUpdate.IsEnabled = true;
						ZRBtypeCheckUpdate.Visibility = Visibility.Hidden;
					});
				}
			}
			catch (Exception ex)
			{
				GlobalsVars.SetZRBtypeUpdateUrl(null);
				GlobalsVars.SetZRBtypeMD5(null);
				GlobalsVars.setZRBtypeNewVersion(null);
				GlobalsVars.SetZRBtypeRemark(null);
				Dispatcher.BeginInvoke((Action)delegate
				{
					MessageBox.Show(string.Format(ConvertUtils.GetResource("SOFTWAREUPDATE_GETUPDATEINFOFAIL"), ex.Message), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Asterisk);
				});
			}
			finally
			{
				base.Dispatcher.BeginInvoke((Action)delegate
				{
					ZRBtypeCheckUpdate.IsEnabled = true;
					busyIndicator.IsBusy = false;
				});
			}
		}

		/// <summary>
		/// Aborts whichever check query is still running. Abort raises ThreadAbortException in the
		/// worker, so the worker's catch resets the pending globals and shows the failure box, and
		/// its finally re-enables the check button and hides the busy indicator.
		/// </summary>
		private void BusyButton_Click(object sender, RoutedEventArgs e)
		{
			if (getBtypeUpdateInfo != null && getBtypeUpdateInfo.IsAlive)
			{
				getBtypeUpdateInfo.Abort();
			}
			if (getZRBtypeUpdateInfo != null && getZRBtypeUpdateInfo.IsAlive)
			{
				getZRBtypeUpdateInfo.Abort();
			}
		}
	}
}
