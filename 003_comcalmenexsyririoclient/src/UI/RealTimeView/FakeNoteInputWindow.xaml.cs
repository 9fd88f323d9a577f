/*
 * Waits for a fake note to be placed. On construction the window clears the upload state, sets
 * FakeNoteUploadMode to 1, deletes leftover "upload_" files and starts a background thread that
 * polls the mode every 10 ms until it becomes 2. Then, on the UI thread, the window closes itself
 * and opens FakeNoteUploadWindow if none is open. intThreadClose records how the window closed,
 * and Window_Closing resets the mode to 0 unless the polling path closed it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using log4net;
using com.calmenex.syririo.client.Common;
using System.IO;
using System.Threading;

namespace com.calmenex.syririo.client.UI.RealTimeView
{
    /// <summary>
    /// FakeNoteInputWindow.xaml 的交互逻辑
    /// </summary>
    public partial class FakeNoteInputWindow : Window
    {
        private static readonly ILog log = LogManager.GetLogger("syririoLogger");

        // alt键的检测
        private bool AltDown;
        /*
         * 线程是否已关闭变量标志位
         * 0：窗体未关闭，线程未关闭
         * 1：窗体已关闭，线程未关闭
         * 2：窗体关闭，线程关闭
         */
        private int intThreadClose;

        /// <summary>
        /// The polling thread started in InitFakeNoteInput and aborted by closeWindow.
        /// </summary>
        private Thread td;

        public FakeNoteInputWindow(double top, double left)
        {
            InitializeComponent();

            // Centres the window inside a 900 by 672 area at the given offset; for example, Height
            // 300 and top 100 give 100 + 186 = 286.
            Top = top + (672 - Height) / 2;
            Left = left + (900 - Width) / 2;

            InitFakeNoteInput();
        }

        private void InitFakeNoteInput()
        {
            #region 轨迹图片处理

            try
            {
                // 变量初始化
                GlobalsVars.ClearUploadFakeInfo();
                GlobalsVars.SetFakeNoteUploadMode(1);

                // Takes the path up to the last backslash. If there is none, Substring throws, the
                // catch below logs it and the thread still starts.
                string strDir = Consts.UPDOWNFILE_DIRECTORY.Substring(0, Consts.UPDOWNFILE_DIRECTORY.LastIndexOf("\\"));

                // 判断文件夹是否存在
                bool blnIsExist = Directory.Exists(strDir);

                if (blnIsExist)
                {
                    DirectoryInfo di = new DirectoryInfo(strDir);
                    DirectoryInfo[] directory = di.GetDirectories();                    
                    FileInfo[] fi = di.GetFiles();
                    foreach (FileInfo info in fi)
                    {
                        // 删除轨迹图片
                        if (info.Name.IndexOf("upload_") >= 0)
                        {
                            // The file name is appended to UPDOWNFILE_DIRECTORY, so that constant
                            // must end with the separator for the path to be right.
                            File.Delete(Consts.UPDOWNFILE_DIRECTORY + info.Name);
                        }
                    }
                }

            }
            catch (Exception e)
            {
                log.Error("删除上次生成的假币图像失败！", e);
            }

            #endregion

            #region 假币放入监听线程启动
            td = new Thread(() =>
            {
                listenPutFakeNote();
                }
            );
            // As a background thread it does not keep the process alive after the windows close.
            td.IsBackground = true;
            td.Start();

            #endregion
        }

        /// <summary>
        /// 监听假币放入线程
        /// </summary>
        private void listenPutFakeNote()
        {
            try
            {
                while (true)
                {
                    // The mode must become 2 elsewhere; until then this loop runs for as long as
                    // the thread lives.
                    if (GlobalsVars.FakeNoteUploadMode == 2)
                    {
                        break;
                    }
                    Thread.Sleep(10);
                }

                // 创建此窗体后台线程，用于关闭本窗口，避免线程"调用线程无法访问此对象，因为另一个线程拥有该对象"这样的问题
                Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(
                    delegate
                    {
                        // 线程已关闭
                        intThreadClose = 2;

                        // Setting intThreadClose to 2 before Close makes Window_Closing leave the
                        // mode at 2.
                        Close();
                        bool isOpen = false;
                        // Opens the upload window only if no FakeNoteUploadWindow is already open.
                        foreach (Window w in Application.Current.Windows) // 当前应用程序打开的所有窗口
                        {
                            if (w.GetType() == typeof(FakeNoteUploadWindow))
                            {
                                isOpen = true;
                                break;
                            }
                        }
                        if (!isOpen)
                        {
                            FakeNoteUploadWindow fknu = new FakeNoteUploadWindow(MainWindow.dblTop, MainWindow.dblLeft);
                            // ShowDialog blocks inside the synchronous Dispatcher.Invoke, so the
                            // worker thread waits here until the upload window closes.
                            fknu.ShowDialog();
                        }

                    }));

            }
            catch (Exception e)
            {
                log.Error("监听假币是否已放入异常", e);
            }
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }

        /// <summary>
        /// Marks a user close, so Window_Closing resets the mode to 0.
        /// </summary>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // 线程未关闭
            intThreadClose = 1;

            Close();
           
        }

        /// <summary>
        /// 释放线程
        /// </summary>
        private void closeWindow()
        {
            try
            {
                // Any exception from aborting is swallowed; the IsAlive check skips a thread that
                // has already ended.
                if (td != null && td.IsAlive)
                {
                    td.Abort();
                }
            }
            catch { }
        }

        /// <summary>
        /// 按键按下事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Alt arrives as a system key, so e.SystemKey is checked to track whether Alt is held.
            if (e.SystemKey == Key.LeftAlt || e.SystemKey == Key.RightAlt)
            {
                AltDown = true;
                return;
            }

            // On Alt+F4 the thread is aborted here, and again guarded by IsAlive in
            // Window_Closing, which the same keystroke triggers.
            if (e.SystemKey == Key.F4 && AltDown)
            {
                // 线程未关闭
                intThreadClose = 1;

                closeWindow();
            }

        }

        /// <summary>
        /// 按键抬起事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.SystemKey == Key.LeftAlt || e.SystemKey == Key.RightAlt)
            {
                AltDown = false;
            }
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Runs on every close path, so the polling thread does not outlive the window.
            closeWindow();

            // Values 0 and 1, meaning any close not made by the polling thread, reset the upload
            // mode to 0.
            if (intThreadClose < 2)
            {
                // 点击取消按钮
                GlobalsVars.SetFakeNoteUploadMode(0);
            }

            return;
        }
    }
}
