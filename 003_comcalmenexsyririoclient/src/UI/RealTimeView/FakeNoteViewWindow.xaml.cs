/*
 * Shows counterfeit-note alerts and uploads the images of the newest one. A background thread
 * started in the constructor polls the alert queue in GlobalsVars every 10 ms, appends each alert
 * to the list on the UI thread and decides whether the upload button is enabled. The upload button
 * starts a second thread that reads four images and sensor data from the USB device, zips five
 * files and inserts the zip as hex into SQLite. The GlobalsVars flag FakeNoteAutoUploading is
 * shared by both threads and by the cancel and close paths, and it keeps the button disabled while
 * an upload runs. Closing is always turned into hiding, so the same instance and its polling
 * thread stay alive.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Animation;
using com.calmenex.syririo.client.Common;
using com.calmenex.syririo.client.Common.DataBean;

using ICSharpCode.SharpZipLib.Checksum;
using ICSharpCode.SharpZipLib.Zip;
using log4net;
using EvroRel;
using System.Windows.Controls;
using EvroRel.Common.DataBeans;
using EvroRel.Common;

namespace com.calmenex.syririo.client.UI.RealTimeView
{
    /// <summary>
    /// 假币报警查看窗口
    /// </summary>
    public partial class FakeNoteViewWindow : Window
    {
        private static readonly ILog log = LogManager.GetLogger("syririoLogger");

        /// <summary>
        /// Set while either Alt key is held, so that Alt+F4 can be recognised in PreviewKeyDown.
        /// </summary>
        private bool AltDown;

        /// <summary>
        /// Polling thread running AddWaringFakeInfo. It is a background thread, so it does not keep
        /// the process alive.
        /// </summary>
        private Thread td;

        /// <summary>
        /// Current upload thread. The cancel and close paths check it and abort it if it is still
        /// alive.
        /// </summary>
        private Thread uploadThread;

        public FakeNoteViewWindow()
        {
            InitializeComponent();

            this.btnClose.Focus();
            td = new Thread(() => AddWaringFakeInfo()); 
            td.IsBackground = true;
            td.Start();//启动线程
        }
        
        /// <summary>
        /// 设置窗口的打开位置（为了在主窗口处于最小化状态的情况下可以看到报警窗口）
        /// </summary>
        /// <param name="top"></param>
        /// <param name="left"></param>
        public void SetWindowPosition(double top, double left)
        {
            // Centres the window in a box 900 wide and 845 tall whose top-left corner is (left,
            // top). For example, Height 445 with top 100 gives Top = 100 + (845 − 445) / 2 = 300.
            this.Top = top + (845 - this.Height) / 2;
            this.Left = left + (900 - this.Width) / 2;
        }

       
        /// <summary>
        /// 实时显示假币报警信息
        /// </summary>
        private void AddWaringFakeInfo()
        {
            // Never exits. Each pass runs its work synchronously on the UI dispatcher, logs any
            // exception and sleeps 10 ms before polling again.
            while (true)
            {
                try
                {
                    //向报警列表添加报警信息
	                this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(delegate()
	                {
                        //得到现在的数组下标
	                    int index = this.FakeNoteView.Items.Count;

                        //循环向报警列表显示假币报警信息
	                    while (GlobalsVars.WaringFakeInfoCount > 0)
	                    {
	                        // Numbering continues from the current item count, and the index is
	                        // incremented before use. With 6 items shown, the next alert is
	                        // numbered "0007".
	                        index++;
                            //从集合中得到假币信息数据
	                        WaringFakeInfo newWaringFakeInfo = GlobalsVars.WaringFakeInfoOut();
	                        //更新编号
	                        newWaringFakeInfo.Number = index.ToString("0000");
                            //显示假币报警数据
	                        this.FakeNoteView.Items.Add(newWaringFakeInfo);
                            //滚动条滚动到新加的报警信息的位置
	                        this.FakeNoteView.ScrollIntoView(newWaringFakeInfo);
	                    }

                        // After the loop, index equals the item count, so Items[index − 1] is the
                        // newest alert. The button is enabled only if that alert allows upload,
                        // auto-upload is on and no upload is running. If those hold but an upload
                        // is running, the button keeps its current state.
                        if (index > 0)
                        {
                            WaringFakeInfo lastWaringFakeInfo = (WaringFakeInfo)this.FakeNoteView.Items[index - 1];
                            //最后一张纸币允许上传并且允许自动上传
                            if (lastWaringFakeInfo.AutoUpload == true && GlobalsVars.FakeNoteAutoUpload)
                            {
                                //未执行上传操作
                                if (!GlobalsVars.FakeNoteAutoUploading)
                                {
                                    btnUpload.IsEnabled = true;
                                }
                            }
                            else
                            {
                                btnUpload.IsEnabled = false;
                            }
                        }
	                }));
                }
                catch (Exception ex)
                {
                    log.Error("报警窗口里假币显示异常!" + "错误消息:", ex);
                }

                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// 界面事件
        /// </summary>
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            closeWindow();
            this.Hide();
        }

        /// <summary>
        /// 上传假币图像信息
        /// </summary>
        private void btnUpload_Click(object sender, RoutedEventArgs e)
        {
            // The shared flag is set before the thread starts, so the polling loop does not
            // re-enable the button while the upload runs.
            GlobalsVars.SetFakeNoteAutoUploading(true);
            this.btnUpload.IsEnabled = false;

            uploadThread = new Thread(() => autoUploadThread());
            uploadThread.IsBackground = true;
            uploadThread.Start();
        }

        private void autoUploadThread()
        {
            // Zipping and storing happen only if reading succeeded. The uploading flag is cleared
            // afterwards whatever the outcome.
            if (autoReadFakeNote())
            {
                autoUploadFakeNote();
            }
            
            GlobalsVars.SetFakeNoteAutoUploading(false);
        }

        /// <summary>
        /// 读取假币图像数据
        /// </summary>
        /// <returns></returns>
        private bool autoReadFakeNote()
        {
            bool result = false;

            //忙提示窗口事件
            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(delegate()
            {
                this.BusyIndicator.IsBusy = true;
                // The waiting message starts at image 1 with a count of 0.
                string strWaitMsg = string.Format(ConvertUtils.GetResource("READIMAGE_WAITINGMESSAGE"), 1, 0);
                this.BusyText.Text = strWaitMsg;
            }));

            try
            {
                //判断文件目录是否存在，不存在则创建该目录
                string fileDirectory = Consts.UPDOWNFILE_DIRECTORY.Substring(0, Consts.UPDOWNFILE_DIRECTORY.LastIndexOf("\\"));
                bool blDirectory = Directory.Exists(fileDirectory);

                if (blDirectory == false)
                {
                    Directory.CreateDirectory(fileDirectory);
                }

                //完成读图
                bool blCmdSend = false;
                
                Thread.Sleep (1000);
                
                //连续4面图像读取
                for (int i = 0; i < 4; i++)
                {
                    //设置当前正在读取第几张图片
                    string fileGetPath = Consts.UPDOWNFILE_DIRECTORY + GlobalsVars.UploadFakeInfo[GlobalsVars.UploadFakeInfo.Count - 1].FileName[i];
                    int image = i;
                    // PUpload yields progress counts while it writes the file. Each count is shown
                    // as "image i+1, count" through a synchronous dispatcher call. The local copy
                    // of i is the value the delegate captures.
                    foreach (int count in USBInterface.PUpload(fileGetPath, Consts.FAKENOT_IMAGECODE[i]))
                    {
                        //令主线程更新界面
                        this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(delegate()
                        {
                            string strWaitMsg = string.Format(ConvertUtils.GetResource("READIMAGE_WAITINGMESSAGE"), image + 1, count);
                            this.BusyText.Text = strWaitMsg;
                        }));
                    }
                    //判断图片是否真的上传成功
                    if (File.Exists(fileGetPath))
                    {
                        // Becomes true if any of the four files exists and is never reset. One
                        // successful image is enough to go on.
                        blCmdSend = true;
                    }
                }

                //获取传感器参数并保存到文本文件
                if (blCmdSend)
                {
                    // The fifth file name in the newest upload entry holds the sensor data. It is
                    // appended to with the system default encoding, and an empty line is written
                    // when getSensorData returns "".
                    string sensorData = getSensorData();
                    string sensorPath = Consts.UPDOWNFILE_DIRECTORY + GlobalsVars.UploadFakeInfo[GlobalsVars.UploadFakeInfo.Count - 1].FileName[4];
                    //保存到文本文件
                    using (StreamWriter sw = new StreamWriter(sensorPath, true, Encoding.Default))
                    {
                        sw.WriteLine(sensorData);
                        sw.Flush();
                    }
                    
                    result = true;
                }
            }
            catch (Exception e)
            {
                log.Error("假币图像读取失败！", e);
            }
            finally
            {
                //读取失败，给出相关提示
                if (result == false)
                {
                    //主线程忙灯模式取消
                    this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(delegate()
                    {
                        // Only on failure, including any exception, is the busy indicator turned
                        // off here. On success it stays on through autoUploadFakeNote.
                        this.BusyIndicator.IsBusy = false;
                        //显示假币上传失败的相关信息
                        MessageBox.Show(ConvertUtils.GetResource("REALTIMEVIEW_GETFAKENOTEIMGERROR"), ConvertUtils.GetResource("TITLE_WARING"), MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    }));
                }
            }

            return result;
        }

        /// <summary>
        /// 假币图像数据上传到服务器
        /// </summary>
        private void autoUploadFakeNote()
        {
            bool result = false;

            try
            {
                //从集合中得到最近的一张假币图片数据
                List<UploadFakeInfo> uploadFakeInfoList = GlobalsVars.UploadFakeInfo;
                if (uploadFakeInfoList != null && uploadFakeInfoList.Count > 0)
                {
                    // Only the newest upload entry is kept, as a one-element list.
                    uploadFakeInfoList = uploadFakeInfoList.GetRange(uploadFakeInfoList.Count - 1, 1);
                    #region 压缩文件并上传
                    //要压缩的文件
                    string[] files = new string[5];
                    for (int i = 0; i < files.Length; i++)
                    {
                        // File names 0–3 are the images and 4 is the sensor text file written by
                        // autoReadFakeNote.
                        files[i] = Consts.UPDOWNFILE_DIRECTORY + uploadFakeInfoList[0].FileName[i];
                    }

                    //压缩后的zip包路径
                    string zipfilename = Consts.UPDOWNFILE_DIRECTORY + "upload_" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".zip";

                    if (FileZip.CreateZipFile(files, zipfilename, ""))
                    {
                        //把压缩文件读到字节数组里
                        using (FileStream fileStream = new FileStream(zipfilename, FileMode.Open, FileAccess.Read))
                        {
                            byte[] bytes = new byte[fileStream.Length];
                            fileStream.Read(bytes, 0, bytes.Length);

                            uploadFakeInfoList[0].FileInfo = bytes;
                        }
                        #endregion

                        //如果连接状态也是false,提示重新连接
                        if (GlobalsVars.ConnectStatus)
                        {
                            // The zip bytes are stored as hex: BitConverter gives "0A-1F", and
                            // removing the dashes leaves "0A1F". When ConnectStatus is false,
                            // nothing is inserted and the upload counts as failed.
                            string strSqlFakeNote = string.Format(ConstsSQL.SQL_INSERT_FAKENOTEUPLOAD_INFO,
                                    uploadFakeInfoList[0].CurrencyNO, 
                                    uploadFakeInfoList[0].CurrencyTypeUpload, 
                                    uploadFakeInfoList[0].CurrencyValue, 
                                    uploadFakeInfoList[0].BusinessTypeUpload, 
                                    uploadFakeInfoList[0].RealMoneyUpload, 
                                    uploadFakeInfoList[0].WaringCodeUpload, 
                                    BitConverter.ToString(uploadFakeInfoList[0].FileInfo).Replace("-", ""));

                            int updateCount = SQLiteDBManager.ExecuteSql(strSqlFakeNote);
                            if (updateCount > 0)
                            {
                                result = true;
                            }
                        }
                        else
                        {
                            result = false;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                log.Error("假币上传失败! " ,e);
            }
            finally
            {
                // Success clears the upload list, marks the newest alert so it cannot be uploaded
                // again and disables the button. Failure leaves the data in place and re-enables
                // the button for a retry.
                if (result)
                {
                    //清空假币上传集合
                    GlobalsVars.ClearUploadFakeInfo();
                    //修改报警数据的状态
                    this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(delegate()
                    {
                        //得到现在的数组下标
                        int index = this.FakeNoteView.Items.Count;
                        //从集合中得到假币信息数据
                        WaringFakeInfo newWaringFakeInfo = (WaringFakeInfo)this.FakeNoteView.Items[index - 1];
                        //修改报警数据为自动上传为成功。不重新上传
                        newWaringFakeInfo.AutoUpload = false;
                        // Items[index − 1] is the last alert in the list, which may not be the one
                        // whose images were read if new alerts arrived during the upload.
                        this.btnUpload.IsEnabled = false;
                        //忙提示窗口事件
                        this.BusyIndicator.IsBusy = false;
                        MessageBox.Show(ConvertUtils.GetResource("REALTIMEVIEW_AUTOUPLOADSUCCESS"), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    }));
                }
                else
                {
                    //主线程忙灯模式取消
                    this.Dispatcher.Invoke(new Action(delegate()
                    {
                        this.BusyIndicator.IsBusy = false;
                        this.btnUpload.IsEnabled = true;
                        //上传失败，给出相关提示
                        MessageBox.Show(ConvertUtils.GetResource("REALTIMEVIEW_AUTOUPLOADFAILURE"), ConvertUtils.GetResource("TITLE_WARING"), MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    }));
                }
                
            }
        }

        /// <summary>
        /// 从传感器上读出数据
        /// </summary>
        /// <returns></returns>
        private string getSensorData()
        {
            // Returns an empty string when the device returns null or no parameters, otherwise the
            // list serialised as JSON.
            string jsonData = "";
            List<GetPicParanValue> getPicParanValueList = USBInterface.GetPicParam();
            if (getPicParanValueList != null && getPicParanValueList.Count != 0)
            {
                jsonData = JSONSerializer.stringify(getPicParanValueList);
            }

            return jsonData;
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            //检索哪个Alt被按下
            if (e.SystemKey == Key.LeftAlt || e.SystemKey == Key.RightAlt)
            {
                // Alt arrives as a SystemKey. A later F4 while this flag is set hides the window
                // after resetting state in closeWindow.
                AltDown = true;
            }
            //查看F4是否被按下
            else if (e.SystemKey == Key.F4 && AltDown)
            {
                closeWindow();
                this.Hide();
            }
        }

        private void Window_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            //检索哪个Alt被放开
            if (e.SystemKey == Key.LeftAlt || e.SystemKey == Key.RightAlt)
            {
                AltDown = false;
            }
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            closeWindow();
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Closing is always cancelled and the window is only hidden. The polling thread and
            // the list contents survive for the next time it is shown.
            base.OnClosing(e);

            e.Cancel = true;
            this.Hide();
        }

        public void closeWindow()
        {
            try
            {
                // Resets the shared flags and aborts any running upload. Exceptions are ignored,
                // so hiding always goes ahead.
                GlobalsVars.SetFakeNoteWaringWindowOpend(false);
                GlobalsVars.SetFakeNoteAutoUploading(false);
                if (uploadThread != null && uploadThread.IsAlive)
                {
                    uploadThread.Abort();
                }
            }
            catch { }
        }

        /// <summary>
        /// 忙取消按钮
        /// </summary>
        private void UploadCancel_Click(object sender, RoutedEventArgs e)
        {
            // The busy indicator is cleared only when a live thread was aborted. The uploading
            // flag is cleared in every case, so the polling loop can enable the button again.
            if (uploadThread != null && uploadThread.IsAlive)
            {
                uploadThread.Abort();
                this.BusyIndicator.IsBusy = false;
            }
            GlobalsVars.SetFakeNoteAutoUploading(false);
        }
    }
}
