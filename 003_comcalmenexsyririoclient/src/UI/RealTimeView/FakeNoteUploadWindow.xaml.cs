/*
 * Runs a window that reads fake-note images from a device and uploads them to a local database.
 * The constructor starts a background listener that polls the shared
 * GlobalsVars.FakeNoteUploadMode every 200 ms. When the mode is 2, the listener sets it to 3 and
 * runs a reader thread for the newest UploadFakeInfo entry. It then blocks on breakFakeImg until
 * that thread ends, and sets the mode back to 1. The upload button zips each pending entry's five
 * files and inserts them through SQLiteDBManager on another thread, and worker threads touch the
 * UI only through the Dispatcher. closeWindow stops both threads, sets the mode to 0 and clears
 * the shared list, and ThreadClose tells Window_Closing whether that cleanup has already run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Runtime.InteropServices;
using System.Threading;
using com.calmenex.syririo.client.Common;
using com.calmenex.syririo.client.Common.DataBean;
using System.IO;
using System.Windows.Media.Imaging;
using log4net;
using System.Text;

namespace com.calmenex.syririo.client.UI.RealTimeView
{
    /// <summary>
    /// FakeNoteUploadWindow.xaml 的交互逻辑
    /// </summary>
    public partial class FakeNoteUploadWindow : Window
    {
        /// <summary>
        /// Shared named logger, used for read and upload failures and for upload start and end
        /// messages.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger("syririoLogger");

        /// <summary>
        /// Win32 message that asks a window to close, posted by closeMessageBox to leftover message
        /// boxes.
        /// </summary>
        public const int WM_CLOSE = 0x0010;
        [DllImport("user32.dll", EntryPoint = "FindWindow", CharSet = CharSet.Auto)]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);
        [DllImport("user32.dll", EntryPoint = "PostMessage", CharSet = CharSet.Auto)]
        public static extern int PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Signalled by the reader thread when it finishes, and by closeWindow or UploadCancel
        /// after an abort, to release the listener's WaitOne. It starts unsignalled.
        /// </summary>
        private AutoResetEvent breakFakeImg = new AutoResetEvent(false);
        /// <summary>
        /// 窗体是否显示
        /// </summary>
        private bool isOpen = true;
        /// <summary>
        /// Set while Left or Right Alt is held, so PreviewKeyDown can recognise Alt+F4.
        /// </summary>
        private bool AltDown=false;
        /// <summary>
        /// True when closing was started by code that calls Close itself; Window_Closing then skips
        /// closeWindow so cleanup runs only once.
        /// </summary>
        private bool ThreadClose = false;

        /// <summary>
        /// 假币图像监听线程
        /// </summary>
        private Thread td;
        /// <summary>
        /// Reader thread for the current read round, replaced each time the listener sees mode 2.
        /// </summary>
        private Thread getFakeImg;

        /// <summary>
        /// 构造方法
        /// </summary>
        public FakeNoteUploadWindow(double top, double left)
        {
            InitializeComponent();
            // Centres the window in a 900×672 area at the given position. For example, with Height
            // 400 and top 100, Top becomes 100 + (672 − 400) / 2 = 236.
            this.Top = top + (672 - this.Height) / 2;
            this.Left = left + (900 - this.Width) / 2;

            string index = GlobalsVars.LocalCurrency;
            // LocalCurrency is a string index into CommonCurrency. When CommonCurrency is null, no
            // currency code goes into the default image path.
            string currencyCode = (GlobalsVars.CommonCurrency == null) ? "" : GlobalsVars.CommonCurrency[Convert.ToInt16(index)].currencycd;
            this.imgFakeNote.Source = new BitmapImage(new Uri(string.Format("/syririo;component/Resources/Images/RealTimeView/ico_FakeNote_{0}.jpg", currencyCode), UriKind.RelativeOrAbsolute));

            this.InitFakeNoteUpload();

            //窗体是否显示
            this.isOpen = true;
        }

        /// <summary>
        /// 假币图像读取线程
        /// </summary>
        private void InitFakeNoteUpload()
        {
            td = new Thread(() =>
            {
                listenReadFakeNote();
            });
            td.IsBackground = true;
            td.Start();
        }

        /// <summary>
        /// Loops until isOpen is false and handles one read round at a time, because it waits for
        /// each reader thread before polling again.
        /// </summary>
        private void listenReadFakeNote()
        {
            while (isOpen)
            {
                try
                {
                    if (GlobalsVars.FakeNoteUploadMode == 2)
                    {
                        // Closes any warning or information box still open from an earlier round
                        // before a new read begins.
                        closeMessageBox();
                        GlobalsVars.SetFakeNoteUploadMode(3);

                        // Clears a stale signal so that WaitOne below waits for this round's
                        // reader and is not released at once.
                        this.breakFakeImg.Reset();
                        getFakeImg = new Thread(() =>
                        {
                            readFakeNoteImage();
                            this.breakFakeImg.Set();
                        });
                        getFakeImg.IsBackground = true;
                        getFakeImg.Start();
                        // Blocks the listener until the reader calls Set, or until closeWindow or
                        // UploadCancel calls Set after aborting it.
                        this.breakFakeImg.WaitOne();
                        GlobalsVars.SetFakeNoteUploadMode(1);
                    }
                    Thread.Sleep(200);
                }
                catch (Exception ex)
                {
                    // Errors are logged and the loop keeps polling. An abort of this thread still
                    // ends it, because ThreadAbortException is re-raised at the end of the catch.
                    log.Error("监听假币图像是否可以读取", ex);
                }
            }
        }

        /// <summary>
        /// 设备上读取假币图像
        /// </summary>
        private void readFakeNoteImage()
        {
            // Invoke is synchronous, so the busy indicator is already showing before the transfers
            // start.
            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
            {
                this.BusyIndicator.IsBusy = true;
            }));
            try
            {
                bool flg = false;

                // Takes the path up to its last backslash, so a value such as "a\b\" gives the
                // folder "a\b".
                string directory = Consts.UPDOWNFILE_DIRECTORY.Substring(0, Consts.UPDOWNFILE_DIRECTORY.LastIndexOf("\\"));
                bool isDirExists = Directory.Exists(directory);     //判断upfile文件夹是否存在
                if (!isDirExists)
                {
                    Directory.CreateDirectory(directory);   //创建文件夹
                }

                Thread.Sleep(1000);

                // Fetches the four images of the newest entry. Each index i pairs FileName[i] with
                // FAKENOT_IMAGECODE[i].
                for (int i = 0; i < 4; i++)
                {
                    String filepath = Consts.UPDOWNFILE_DIRECTORY + GlobalsVars.UploadFakeInfo[GlobalsVars.UploadFakeInfo.Count - 1].FileName[i];
                    // PUpload yields progress counts while it writes filepath, and each count
                    // updates the busy text. The Invoke is synchronous, so the captured i is still
                    // this iteration's value.
                    foreach (int count in EvroRel.USBInterface.PUpload(filepath, Consts.FAKENOT_IMAGECODE[i]))
                    {
                        this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(()=>
                        {
                            string waitingMessages = string.Format(ConvertUtils.GetResource("READIMAGE_WAITINGMESSAGE"), i + 1 , count);
                            this.BusyText.Content = waitingMessages;
                        }));
                    }
                    // flg becomes true if at least one of the four files exists afterwards. Only a
                    // round with no files at all counts as failed.
                    if (File.Exists(filepath))
                    {
                        flg = true;
                    }
                }
                if (!flg)
                {
                    //删除当前的本交易获取的上传图像，继续使用上次交易的图像
                    GlobalsVars.RemoveUploadFakeInfo(GlobalsVars.UploadFakeInfo.Count() - 1);
                    this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(()=>
                    {
                        this.BusyIndicator.IsBusy = false;
                    }));
                    this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
                    {
                        MessageBox.Show(ConvertUtils.GetResource("REALTIMEVIEW_GETFAKENOTEIMGERROR"), ConvertUtils.GetResource("TITLE_WARING"), MessageBoxButton.OK, MessageBoxImage.Warning);
                    }));
                 
                }
                else
                {
                    // Searches from index 3 down to 0, so the highest-numbered image that was
                    // written is the one shown.
                    for (int i = 3; i >= 0; i--)
                    {
                        String filepath = Consts.UPDOWNFILE_DIRECTORY + GlobalsVars.UploadFakeInfo[GlobalsVars.UploadFakeInfo.Count - 1].FileName[i];
                        if (File.Exists(filepath))
                        {
                            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
                            {
                                this.imgFakeNote.Source = new BitmapImage(new Uri(filepath, UriKind.RelativeOrAbsolute));
                                this.listUploadFakeNote.ItemsSource = null;
                                // Setting ItemsSource to null first forces the list to rebind to
                                // the same list instance.
                                this.listUploadFakeNote.ItemsSource = GlobalsVars.UploadFakeInfo;

                            }));
                            break;
                        }
                    }

                    // FileName[4] is a text file that gets the entry's SensorData appended to it
                    // (append mode, system default encoding).
                    String filepathTxt = Consts.UPDOWNFILE_DIRECTORY + GlobalsVars.UploadFakeInfo[GlobalsVars.UploadFakeInfo.Count - 1].FileName[4];
                    using (StreamWriter sw = new StreamWriter(filepathTxt, true, Encoding.Default))
                    {
                        sw.WriteLine(GlobalsVars.UploadFakeInfo[GlobalsVars.UploadFakeInfo.Count - 1].SensorData);
                        sw.Flush();
                    }

                    this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
                    {
                        this.BusyIndicator.IsBusy = false;
                    }));
                }
            }
            catch (ThreadAbortException)
            {
                // Cancelled by the user: no error box. When the window is closing the list is
                // cleared by closeWindow.
                if (this.isOpen)
                {
                    GlobalsVars.RemoveUploadFakeInfo(GlobalsVars.UploadFakeInfo.Count() - 1);
                }
            }
            catch (Exception ex)
            {
                //删除当前的本交易获取的上传图像，继续使用上次交易的图像
                GlobalsVars.RemoveUploadFakeInfo(GlobalsVars.UploadFakeInfo.Count() - 1);
                log.Error("假币图像读取失败！", ex);
                this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(()=>
                {
                    this.BusyIndicator.IsBusy = false;
                }));
                this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
                {
                    MessageBox.Show(ConvertUtils.GetResource("REALTIMEVIEW_GETFAKENOTEIMGERROR"), ConvertUtils.GetResource("TITLE_WARING"), MessageBoxButton.OK, MessageBoxImage.Warning);
                }));
            }
            // Runs after a completed round or a general failure. Upload is enabled only while at
            // least one entry remains.
            if (GlobalsVars.UploadFakeInfo.Count() != 0)
            {
      
                this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(()=>
                {
                    this.btnUpload.IsEnabled = true;
                }));
            }
            else
            {
           
                this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(()=>
                {
                    this.btnUpload.IsEnabled = false;
                }));
            }
        }

        /// <summary>
        /// SQL文字列值转义
        /// </summary>
        private static string EscapeSqlValue(object value)
        {
            // Doubles single quotes so a value fits inside a quoted SQL literal, for example "a'b"
            // becomes "a''b". Null stays null.
            return value == null ? null : value.ToString().Replace("'", "''");
        }

        /// <summary>
        /// 上传按钮事件
        /// </summary>
        private void btnUpload_Click(object sender, RoutedEventArgs e)
        {
            log.Info("假币上传开始！");
            // Mode 4 marks an upload in progress. A partial failure sets it back to 1, and a full
            // success closes the window, which sets 0.
            GlobalsVars.SetFakeNoteUploadMode(4);

            if (GlobalsVars.UploadFakeInfo.Count() > 0)
            {
                int intCount = 0;
                //窗体BusyIndicator动作
                this.BusyIndicatorUpload.BusyContent = ConvertUtils.GetResource("UPLOADIMAGE_WAITINGMESSAGE");
                this.BusyIndicatorUpload.IsBusy = true;
                this.btnUpload.IsEnabled = false;
                Thread t = new Thread(new ThreadStart(()=>
                {
                    try
                    {
                        // Entries whose UploadFlg is "NG" or empty are sent. Any other flag is
                        // treated as already uploaded and counted as success.
                        List<UploadFakeInfo> listUfi = GlobalsVars.UploadFakeInfo;
                        for (int i = 0; i < listUfi.Count(); i++)
                        {
                            try
                            {
                                if (listUfi[i].UploadFlg == "NG" || listUfi[i].UploadFlg == "")
                                {
                                    //生成zip文件
                                    string[] filesFullName = new string[5];
                                    for (int j = 0; j < filesFullName.Length; j++)
                                    {
                                        filesFullName[j] = Consts.UPDOWNFILE_DIRECTORY + listUfi[i].FileName[j];
                                    }
                                    // Each zip gets a millisecond timestamp name so successive
                                    // entries do not overwrite each other.
                                    string fileName = Consts.UPDOWNFILE_DIRECTORY + "upload_" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".zip";
                                    Boolean flg = FileZip.CreateZipFile(filesFullName, fileName, "");
                                    if (!flg)
                                    {
                                        listUfi[i].UploadFlg = "NG";
                                        continue;
                                    }
                                    //读入图像数据
                                    using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))	//创建流
                                    {
                                        byte[] fileByte = new byte[fs.Length];	//申请一个和文件长度一样的字节数组
                                        fs.Read(fileByte, 0, fileByte.Length);	//读取文件里的数据，保存在字节数组里
                                        listUfi[i].FileInfo = fileByte;
                                    }

                                    // When disconnected the entry is skipped with its flag
                                    // unchanged, so it is not counted and shows up as a failure in
                                    // the final message.
                                    if (!GlobalsVars.ConnectStatus)
                                    {
                                        continue;
                                    }
                                    //图像数据插入数据库

                                    string strSql = string.Format(ConstsSQL.SQL_INSERT_FAKENOTEUPLOAD_INFO, EscapeSqlValue(listUfi[i].CurrencyNO), EscapeSqlValue(listUfi[i].CurrencyTypeUpload), EscapeSqlValue(listUfi[i].CurrencyValue), EscapeSqlValue(listUfi[i].BusinessTypeUpload), EscapeSqlValue(listUfi[i].RealMoneyUpload), EscapeSqlValue(listUfi[i].WaringCodeUpload), BitConverter.ToString((byte[])listUfi[i].FileInfo).Replace("-", ""));
                                    int ret = SQLiteDBManager.ExecuteSql(strSql);
                                    // A positive row count from ExecuteSql counts as a successful
                                    // insert.
                                    if (ret > 0)
                                    {
                                        listUfi[i].UploadFlg = "OK";
                                        intCount++;
                                    }
                                    else
                                    {
                                        listUfi[i].UploadFlg = "NG";
                                    }
                                }
                                else
                                {
                                    intCount++;
                                }
                            }
                            catch (Exception ex)
                            {
                                listUfi[i].UploadFlg = "NG";
                                log.Error("假币上传失败! ", ex);
                            }
                        }
                        // intCount counts prior successes plus new inserts. For example, with 3
                        // entries where one was already OK, one inserts and one fails, intCount is
                        // 2 and the message reports 1 failure.
                        this.Dispatcher.Invoke(
                        new Action(() =>
                        {
                            try
                            {
                                if (intCount == listUfi.Count())
                                {
                                    MessageBox.Show(ConvertUtils.GetResource("REALTIMEVIEW_UPLOADSUCCESS"), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Information);
                                    // ThreadClose is set before closeWindow so that it calls Close
                                    // and Window_Closing does not repeat the cleanup.
                                    this.ThreadClose = true;
                                    this.closeWindow();
                                }
                                else
                                {
                                    string warningMessage = string.Format(ConvertUtils.GetResource("REALTIMEVIEW_UPLOADFAILURE"),  listUfi.Count() - intCount);
                                    System.Windows.MessageBox.Show(warningMessage, ConvertUtils.GetResource("TITLE_WARING"), System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
                                    // Writes the list with its updated OK/NG flags back to the
                                    // shared state so a retry sends only the NG entries.
                                    GlobalsVars.SetUploadFakeInfo(listUfi);
                                    this.listUploadFakeNote.ItemsSource = null;
                                    this.listUploadFakeNote.ItemsSource = listUfi;
                                    GlobalsVars.SetFakeNoteUploadMode(1);
                                }
                            }
                            catch (Exception ex)
                            {
                                log.Error("假币上传失败! ", ex);
                            }
                        }));
                    }
                    catch
                    {
                    }
                    finally
                    {
                        // BeginInvoke queues the reset without blocking this worker thread.
                        this.Dispatcher.BeginInvoke(new Action(()=>
                        {
                            this.BusyIndicatorUpload.IsBusy = false;
                            this.btnUpload.IsEnabled = true;
                        }));
                    }
                }));

                t.IsBackground = true;
                t.Start();
            }
            else
            {
                this.btnUpload.IsEnabled = false;
                GlobalsVars.SetFakeNoteUploadMode(1);
            }
            // Logged as soon as the worker thread starts, not when the upload finishes.
            log.Info("假币上传结束！");
        }

        /// <summary>
        /// Lets the user drag the window by pressing the left button anywhere on it.
        /// </summary>
        private void Window_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            //窗体移动
            this.DragMove();
        }

        private void FakeNoteUpload_CloseButton_Click(object sender, RoutedEventArgs e)
        {
            this.ThreadClose = true;
            this.closeWindow();
     
        }

        /// <summary>
        /// 窗口关闭处理
        /// </summary>
        private void closeWindow()
        {
            //关闭图像读取线程
            try
            {
                this.imgFakeNote.Source = null;
                this.isOpen = false;
                // Waits longer than the listener's 200 ms poll so it can see isOpen = false and
                // leave its loop by itself.
                Thread.Sleep(300);
                if (getFakeImg != null && getFakeImg.IsAlive)
                {
                    getFakeImg.Abort();
                    // The aborted reader never reaches its own Set, so the listener is released
                    // here instead of staying blocked on WaitOne.
                    this.breakFakeImg.Set();
                }
                if (td != null && td.IsAlive)
                {
                    td.Abort();
                }

                GlobalsVars.SetFakeNoteUploadMode(0);
                // Clears the shared list. Since isOpen is already false, the reader's abort
                // handler does not also remove an entry.
                GlobalsVars.ClearUploadFakeInfo();
            }
            catch
            {
            }
            // Close is called only when the close came from this class's own paths. When
            // Window_Closing calls this method the window is already closing.
            if (this.ThreadClose)
            {
                this.Close();
            }
        }

        /// <summary>
        /// 选择一行时，显示假币图像
        /// </summary>
        private void listUploadFakeNote_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (this.listUploadFakeNote.SelectedItems.Count != 0)
            {
                // Shows the highest-numbered image file that exists for the selected row, the same
                // choice the reader makes after a read.
                for (int i = 3; i >= 0; i--)
                {
                    string filename = ((UploadFakeInfo)this.listUploadFakeNote.SelectedItems[0]).FileName[i];
                    if (File.Exists(Consts.UPDOWNFILE_DIRECTORY + filename))
                    {
                        this.imgFakeNote.Source = new BitmapImage(new Uri(Consts.UPDOWNFILE_DIRECTORY + filename, UriKind.RelativeOrAbsolute));
                        break;
                    }
                }
            }
        }

        private void Window_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // WPF reports Alt and Alt combinations as system keys, so the actual key is read from
            // SystemKey rather than Key.
            if (e.SystemKey == System.Windows.Input.Key.LeftAlt || e.SystemKey == System.Windows.Input.Key.RightAlt)
            {
                this.AltDown = true;
            }
            else if (e.SystemKey == System.Windows.Input.Key.F4 && this.AltDown)
            {
                this.ThreadClose = true;
                this.closeWindow();
            }
        }

        private void Window_PreviewKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.SystemKey == System.Windows.Input.Key.LeftAlt || e.SystemKey == System.Windows.Input.Key.RightAlt)
            {
                this.AltDown = false;
            }
        }

        /// <summary>
        /// ×关闭按钮事件
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // For closes not started by this class, such as the title-bar button, cleanup runs
            // here. Otherwise it has already run.
            if (!this.ThreadClose)
            {
                this.closeWindow();
            }

            GlobalsVars.SetFakeNoteUploadMode(0);
        }

        /// <summary>
        /// 图像读取界面 中断 按钮事件
        /// </summary>
        private void UploadCancel_Click(object sender, RoutedEventArgs e)
        {
            // Aborting the reader makes its abort handler remove the current entry while isOpen is
            // true. Set then releases the listener, which returns the mode to 1.
            if (getFakeImg != null && getFakeImg.IsAlive)
            {
                getFakeImg.Abort();
                this.breakFakeImg.Set();
                this.BusyIndicator.IsBusy = false;
            }

            // The reader's button update is skipped on abort, so the button state is set here from
            // the list's count.
            if (GlobalsVars.UploadFakeInfo.Count()==0)
            {
                this.btnUpload.IsEnabled=false;

            }
            else
            {
                this.btnUpload.IsEnabled = true;
            }
        }
        /// <summary>
        /// 关闭提示窗
        /// </summary>
        private void closeMessageBox()
        {
            //窗体对话框
            IntPtr ptrWarning = FindWindow(null, ConvertUtils.GetResource("TITLE_WARING"));
            // FindWindow matches a top-level window by exact title, and only the first match for
            // each title is closed. PostMessage queues WM_CLOSE without waiting for it.
            if (ptrWarning != System.IntPtr.Zero)
            {
                PostMessage(ptrWarning, WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
            }
            IntPtr ptrInfo = FindWindow(null, ConvertUtils.GetResource("TITLE_INFORMATION"));
            if (ptrInfo != System.IntPtr.Zero)
            {
                PostMessage(ptrInfo, WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
            }
        }
    }
}
