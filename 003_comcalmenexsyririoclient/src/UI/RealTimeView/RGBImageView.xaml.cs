/*
 * Shows a window while the device is in RGB image mode. The constructor sets the shared status to
 * 1 and starts a background thread that waits for status 2. On status 2, the thread closes this
 * window on the UI thread and opens RGBImageSave as a modal dialog unless one is already open.
 * intThreadClose tells Window_Closing which kind of close is happening: user closes must pass
 * inRGBmode(false), while an automatic close skips that check.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using com.calmenex.syririo.client.Common;
using log4net;


namespace com.calmenex.syririo.client.UI.RealTimeView
{
    /// <summary>
    /// 真钞入库
    /// </summary>
    public partial class RGBImageView : Window
    {
        private static readonly ILog log = LogManager.GetLogger("syririoLogger");
        /// <summary>
        /// Set while an Alt key is held, so the key-down handler can recognize Alt+F4.
        /// </summary>
        private bool AltDown;
        private int intThreadClose; //0:界面点了右上角“X”关闭,1：界面点了取消关闭，2：自动关闭

        //监听放入真币的线程
        private Thread td = null;

        public RGBImageView(double top, double left)
        {
            InitializeComponent();
            // Centers the window on a 900 by 672 area at the given corner; for example, top 100
            // and height 300 give 100 + 186 = 286.
            Top = top + (672 - this.Height) / 2;
            Left = left + (900 - this.Width) / 2;

            GlobalsVars.SetIntRGBImageStatus(1); //进入真钞模式
            //监听放入假币
            this.td = new Thread(() =>
                {
                    listenPutCash();
                });
            this.td.IsBackground = true;
            this.td.Start();
        }

        /// <summary>
        /// 监听是否已关闭
        /// </summary>
        private void listenPutCash()
        {
            try
            {
                // Polls every 10 ms; the thread leaves the loop only on status 2 or ends when
                // closeWindow aborts it.
                while (GlobalsVars.IntRGBImageStatus != 2)
                {
                    Thread.Sleep(10);
                }
                // Invoke blocks this thread until the UI work, including the modal RGBImageSave
                // dialog, has finished.
                Dispatcher.Invoke(
                    System.Windows.Threading.DispatcherPriority.Send,
                    new Action(() =>
                    {
                        // Set before Close so that Window_Closing skips the device check and
                        // leaves the status unchanged.
                        intThreadClose = 2;
                        //关闭“真钞入库”窗口
                        this.Close();
                        //判断"真钞入库“窗口是否已打开
                        bool isOpen = false;
                        foreach (Window w in Application.Current.Windows)
                        {
                            if (w.GetType() == typeof(RGBImageSave))
                            {
                                isOpen = true;
                                break;
                            }
                        }
                        //打开"假钞入库“窗口
                        if (!isOpen)
                        {
                            RGBImageSave rgbImageSavewindow = new RGBImageSave(MainWindow.dblTop, MainWindow.dblLeft);
                            rgbImageSavewindow.ShowDialog();
                        }
                    }
                ));
            }
            catch (Exception tet)
            {
                log.Error("监听假币是否已放入异常", tet);
            }
        }

        private void Window_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            DragMove();
        }

        /// <summary>
        /// 取消
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Closes only when inRGBmode(false) returns true; otherwise a busy warning is shown
            // and the window stays open.
            if (EvroRel.USBInterface.inRGBmode(false))
            {
                intThreadClose = 1;
                this.Close();
            }
            else
            {
                MessageBox.Show(ConvertUtils.GetResource("SPECIFICFUNCTION_CONNECTMACHINE_BUSY"), ConvertUtils.GetResource("TITLE_WARING"), MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }
        /// <summary>
        /// 关闭监听放入真币的线程
        /// </summary>
        private void closeWindow()
        {
            try
            {

                if (this.td != null && this.td.IsAlive)
                {
                    this.td.Abort();
                }

            }
            catch { }
        }
        /// <summary>
        /// 按下发送
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Alt presses arrive as SystemKey, and remembering them lets a later F4 press be
            // matched as Alt+F4.
            if (e.SystemKey == System.Windows.Input.Key.LeftAlt || e.SystemKey == System.Windows.Input.Key.RightAlt)
            {
                AltDown = true;
                return;
            }
            //如果键入的是alt+F4
            if (e.SystemKey == System.Windows.Input.Key.F4 && AltDown)
            {
                if (EvroRel.USBInterface.inRGBmode(false))
                {
                    intThreadClose = 1;
                    closeWindow();
                }
                else
                {
                    MessageBox.Show(ConvertUtils.GetResource("SPECIFICFUNCTION_CONNECTMACHINE_BUSY"), ConvertUtils.GetResource("TITLE_WARING"), MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
        }

        /// <summary>
        /// 松开按键
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_PreviewKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.SystemKey == System.Windows.Input.Key.LeftAlt || e.SystemKey == System.Windows.Input.Key.RightAlt)
            {
                AltDown = false;
            }
        }

        /// <summary>
        /// 关闭假币窗口时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Values 0 and 1 come from the user and must pass the device check, and a refused
            // check cancels the close. Value 2 comes from the listener and only needs the thread
            // stopped.
            if (intThreadClose < 2)
            {
                //设备动作结束才能关
                if (EvroRel.USBInterface.inRGBmode(false))
                {
                    // The status is reset only on a user close; an automatic close leaves it at
                    // the value the listener found.
                    GlobalsVars.SetIntRGBImageStatus(0); //退出真钞模式
                    this.closeWindow();
                }
                else
                {
                    MessageBox.Show(ConvertUtils.GetResource("SPECIFICFUNCTION_CONNECTMACHINE_BUSY"), ConvertUtils.GetResource("TITLE_WARING"), MessageBoxButton.OK, MessageBoxImage.Warning);
                    e.Cancel = true;
                }
            }
            else
            {
                this.closeWindow();
            }
        }

    }
}
