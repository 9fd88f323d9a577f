/*
 * Shows the two sides of a note image captured over USB and saves them as vertically enlarged BMP
 * files. A background listener polls the shared GlobalsVars.IntRGBImageStatus every 200 ms. When
 * the status reads 2, the listener sets it to 3, starts a reader thread, and blocks on an
 * AutoResetEvent until the reader ends or the cancel button signals; it then sets the status to 1.
 * The reader fetches side A and, only if that succeeded, side B, converting each bitmap to a WPF
 * image on the UI thread and keeping the last bitmap of each side for saving. Closing aborts both
 * threads, sets the status to 0 and asks the device to leave RGB mode.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Threading;
using System.Drawing;
using System.Drawing.Imaging;
using com.calmenex.syririo.client.Common;
using com.calmenex.syririo.client.Common.DataBean;
using log4net;
using EvroRel;
using System.Runtime.InteropServices;
using Color = System.Drawing.Color;
using PixelFormat = System.Drawing.Imaging.PixelFormat;

namespace com.calmenex.syririo.client.UI.RealTimeView
{
    /// <summary>
    /// RBGImageSave.xaml 的交互逻辑
    /// </summary>
    public partial class RGBImageSave : Window
    {
        private static readonly ILog log = LogManager.GetLogger("syririoLogger");

        /// <summary>
        /// Windows message that closeMessageBox posts to close another top-level window.
        /// </summary>
        public const  int WM_CLOSE = 0x10;

        /// <summary>
        /// FindWindow finds a top-level window by its title, PostMessage queues a message without
        /// waiting, and DeleteObject frees the GDI handle made by Bitmap.GetHbitmap.
        /// </summary>
        [DllImport("user32.dll", SetLastError = false, CharSet = CharSet.Auto)]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        [DllImport("gdi32.dll", SetLastError = true)]
        private static extern bool DeleteObject(IntPtr hObject);

        /// <summary>
        /// Starts unsignaled. It is Reset before each read, then Set either by the reader when it
        /// ends or by UploadCancel_Click; either Set releases the listener's WaitOne.
        /// </summary>
        private AutoResetEvent breakFakeImg = new AutoResetEvent(false);

        private Boolean AltDown = false;

        /// <summary>
        /// Listener thread that runs listenReadFakeNote until the window closes.
        /// </summary>
        Thread td = null;

        /// <summary>
        /// Current reader thread; it stays null until the first read begins.
        /// </summary>
        Thread getFakeImg = null;

        /// <summary>
        /// Last bitmap received for side A. btnSave_Click copies it on the UI thread before saving.
        /// </summary>
        private Bitmap newBmpA;

        private Bitmap newBmpB;

        /// <summary>
        /// Handle shared by both sides' conversions; it is only touched on the UI thread inside
        /// Dispatcher.Invoke.
        /// </summary>
        private IntPtr hBitmap = IntPtr.Zero;

        private ImageSource wpfBitmap;

        /// <summary>
        /// Loop condition of listenReadFakeNote; otherwise the listener ends through Thread.Abort
        /// in Window_Closing.
        /// </summary>
        private bool isOpen = true;

        public RGBImageSave(double top, double left)
        {
            InitializeComponent();
            this.Top = top + (672 - this.Height) / 2;
            this.Left = left + (900 - this.Width) / 2;

            //假币照片
            String CurrencyCode = GlobalsVars.LocalCurrency;
            // LocalCurrency is parsed as a 16-bit integer to index CommonCurrency. When that table
            // is null the code is empty, and the resource becomes ico_FakeNote_.jpg.
            String CurrencyCd = GlobalsVars.CommonCurrency == null ? "" : GlobalsVars.CommonCurrency[Convert.ToInt16(CurrencyCode)].currencycd;
            imgFakeNoteA.Source = new BitmapImage(new Uri(string.Format("/syririo;component/Resources/Images/RealTimeView/ico_FakeNote_{0}.jpg", CurrencyCd), UriKind.RelativeOrAbsolute));
            // The listener starts after the placeholder image is set, so the first read replaces
            // it.
            InitFakeNoteUpload();
             isOpen = true;
        }

        /// <summary>
        /// 如果摄像头没有连接好，启动系统不运行该线程
        /// </summary>
        private void InitFakeNoteUpload()
        {
            // Marked as a background thread so it does not keep the process alive.
            td = new Thread(() =>
            {
                listenReadFakeNote();
            });

            td.IsBackground = true;
            td.Start();
        }

        /// <summary>
        /// 监听是否假币图像已经可以读取
        /// </summary>
        /// 
        private void listenReadFakeNote()
        {
            // Each pass checks the status once and then sleeps 200 ms.
            while (isOpen)
            {
                try
                {

                    #region 监听是否假币图像已经可以读取
                    if (GlobalsVars.IntRGBImageStatus == 2)
                    {
                        // Status 3 is set before anything else, so the next poll cannot see 2 and
                        // start a second read.
                        GlobalsVars.SetIntRGBImageStatus(3);
                        // Invoke blocks until the UI thread has disabled Save, so Save is off
                        // before the reader starts.
                        this.Dispatcher.Invoke((Action)(() =>
                        {
                            btnSave.IsEnabled = false;
                        }));

                        // Reset clears a signal left by an earlier cancel, so WaitOne waits for
                        // this read.
                        breakFakeImg.Reset();
                        this.getFakeImg = new Thread(() =>
                        {
                            this.readFakeNoteImage();
                            this.breakFakeImg.Set();
                        });
                        this.getFakeImg.IsBackground = true;
                        this.getFakeImg.Start();
                        // The listener blocks here until the reader ends or a cancel sets the
                        // event. Only then does the status return to 1, so a new read cannot begin
                        // while one is running.
                        this.breakFakeImg.WaitOne();
                        GlobalsVars.SetIntRGBImageStatus(1);
                    }//endif 监听是否假币图像已经可以读取
                    #endregion //监听是否假币图像已经可以读取
                    Thread.Sleep(200);
                }
                catch (Exception e)
                {
                    // Errors are logged and the loop continues. A ThreadAbortException from
                    // Window_Closing is caught here too, but the runtime raises it again at the
                    // end of the catch, which ends the loop.
                    log.Error("监听假币图像是否可以读取", e);
                }
            }//endwhile
        }

        #region 读取图像
        /// <summary>
        /// Runs on the reader thread. Side B is read only when side A's GetLastResult is true, and
        /// Save is re-enabled only when the final result is true. Any exception lands in the catch
        /// and shows the error box, including one that Dispatcher.Invoke passes back from the UI
        /// thread.
        /// </summary>
        private void readFakeNoteImage()
        {
            Boolean flagResult = false;

            try
            {
                this.Dispatcher.Invoke((Action)(() =>
                {
                    this.rgbImgTab.SelectedIndex = 0;
                }));

                // Pauses one second after switching to the side A tab before requesting the image.
                Thread.Sleep(1000);

                //读取A面
                foreach (Bitmap bitmap in USBInterface.rgbImgUpload(1))
                {
                    // Each bitmap yielded replaces the one shown, so newBmpA ends as the last
                    // image of the sequence.
                    newBmpA = bitmap;
                    this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)(() =>
                    {
                        // GetHbitmap creates a GDI bitmap that the WPF copy does not own, so it is
                        // deleted right after conversion; otherwise each image would leave a
                        // handle behind. A failed delete throws Win32Exception, which Invoke
                        // passes back to the reader's catch.
                        hBitmap = newBmpA.GetHbitmap();
                        wpfBitmap = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                        if (!DeleteObject(hBitmap))
                        {
                            throw new System.ComponentModel.Win32Exception();
                        }
                        imgFakeNoteA.Source = wpfBitmap;
                    }));
                }//endfor

                //假币号码上传成功
                flagResult = USBInterface.GetLastResult;

                // If side A failed, side B is skipped and flagResult stays false, which leads to
                // the warning below.
                if (flagResult)
                {

                    this.Dispatcher.Invoke((Action)(() =>
                    {
                        this.rgbImgTab.SelectedIndex = 1;                  
                    }));

                    //读取B面
                    foreach (Bitmap bitmap in USBInterface.rgbImgUpload(2))
                    {
                        newBmpB = bitmap;
                        this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)(() =>
                        {
                            hBitmap = newBmpB.GetHbitmap();
                            wpfBitmap = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                            if (!DeleteObject(hBitmap))
                            {
                                throw new System.ComponentModel.Win32Exception();
                            }
                            imgFakeNoteB.Source = wpfBitmap;
                        }));
                    }//endfor

                    //假币号码上传成功
                    flagResult = USBInterface.GetLastResult;
                }

                if (flagResult)
                {
                    // BeginInvoke returns at once, so the reader signals the event and the
                    // listener sets status 1 while the success box may still be open.
                    this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)(() =>
                    {
                        btnSave.IsEnabled = true;
                        MessageBox.Show(ConvertUtils.GetResource("RGBIMAGEVIEW_GETFAKENOTEIMGSUCCESS"), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Information);
                    }));
                }
                else
                {
                    // Invoke blocks until the warning is dismissed, so the status stays 3 and no
                    // new read starts until then.
                    this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)(() =>
                    {
                        MessageBox.Show(ConvertUtils.GetResource("RGBIMAGEVIEW_GETFAKENOTEIMGERROR"), ConvertUtils.GetResource("TITLE_WARING"), MessageBoxButton.OK, MessageBoxImage.Warning);
                    }));

                }

            }
            catch (Exception e)
            {
                log.Error("纸币图像获取失败！", e);

                this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)(() =>
                {
                    MessageBox.Show(ConvertUtils.GetResource("RGBIMAGEVIEW_GETFAKENOTEIMGERROR"), ConvertUtils.GetResource("TITLE_WARING"), MessageBoxButton.OK, MessageBoxImage.Warning);
                }));
            }

        }
        #endregion //读取图像
        /// <summary>
        /// 拖动窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {

            this.DragMove();
        }

        /// <summary>
        /// 退出窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FakeNoteUpload_CloseButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 窗口关闭处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            try
            {
                // Each Abort has its own empty catch, so a null getFakeImg (no read started) or a
                // failed abort does not stop the rest of the shutdown.
                this.td.Abort();
            }
            catch
            {
            }

            try
            {
                this.getFakeImg.Abort();
            }
            catch
            {
            }

            // Status 0 is written only after both threads have been told to abort.
            GlobalsVars.SetIntRGBImageStatus(0);

            Thread.Sleep(300);

            // The || short-circuits, so inRGBmode(false) is called only when Devicestatus is true.
            // Either failure shows the busy warning, but the window still closes.
            if (!EvroRel.Common.GlobalStatus.Devicestatus || !USBInterface.inRGBmode(false))//鉴伪仪忙，取消切换RGB模式
            {
                MessageBox.Show(ConvertUtils.GetResource("SPECIFICFUNCTION_CONNECTMACHINE_BUSY"), ConvertUtils.GetResource("TITLE_WARING"), MessageBoxButton.OK, MessageBoxImage.Warning);
            }

        }


        /// <summary>
        /// 中断图像上传线程
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UploadCancel_Click(object sender, RoutedEventArgs e)
        {
            // Abort ends the reader before it reaches its own Set, so the event is set here to
            // release the listener, which then sets status 1.
            if (this.getFakeImg != null && this.getFakeImg.IsAlive)//如果还存在线程
            {
                this.getFakeImg.Abort();
                breakFakeImg.Set();
            }
        }

        /// <summary>
        /// Posts WM_CLOSE to the first top-level window titled with the warning caption, then to
        /// the one titled with the information caption. The messages are queued, and the method
        /// does not wait for either window to close.
        /// </summary>
        private void closeMessageBox()
        {
            IntPtr w = FindWindow(null, ConvertUtils.GetResource("TITLE_WARING"));
            if (w != IntPtr.Zero)//找到窗口
            {
                PostMessage(w, WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
            }

            IntPtr w1 = FindWindow(null, ConvertUtils.GetResource("TITLE_INFORMATION"));
            if (w1 != IntPtr.Zero)//找到窗口
            {
                PostMessage(w1, WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
            }
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            // A cancelled dialog returns without saving anything.
            if (folderBrowserDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            string folder = folderBrowserDialog.SelectedPath;
            // The folder name is the RGBIMAGE_RGBTITLE text plus a timestamp to the second.
            // CreateDirectory also succeeds when the folder exists, so two saves within one second
            // write into the same folder and replace A.bmp and B.bmp.
            string subfolder = string.Format("{0}\\{1}_{2}", folder, ConvertUtils.GetResource("RGBIMAGE_RGBTITLE"), DateTime.Now.ToString("yyyyMMddHHmmss"));
            System.IO.Directory.CreateDirectory(subfolder);

            string saveNameA = string.Format("{0}\\A.bmp", subfolder);
            string saveNameB = string.Format("{0}\\B.bmp", subfolder);

            // GetPixel and SetPixel run once per pixel, so the work goes to a background thread
            // behind the busy indicator. UI updates from that thread go through the Dispatcher.
            // Copies taken on the UI thread, so a read that starts during the save cannot change
            // them.
            Bitmap srcA = newBmpA == null ? null : new Bitmap(newBmpA);
            Bitmap srcB = newBmpB == null ? null : new Bitmap(newBmpB);
            // The indicator is cleared only in the thread's finally, so it stays up until both
            // files are written or an error occurs.
            this.BusyIndicator.IsBusy = true;
            this.BusyText.Content = ConvertUtils.GetResource("READIMAGE_WAITINGSAVE");
            new System.Threading.Thread(() =>
            {
                try
                {
                    #region 处理图像
                    // Output has three rows for every source row except the last, so a height of H
                    // gives 3(H-1) rows. A null source (no read yet) throws
                    // NullReferenceException. A source one pixel high gives zero height, which
                    // Bitmap rejects. Both cases reach the catch and show the error text.
                    int width = srcA.Width;
                    int height = srcA.Height - 1;
                    Bitmap newbmp = new Bitmap(width, height * 3, PixelFormat.Format24bppRgb);
                    for (int y = 0; y < height; y++)
                    {
                        for (int x = 0; x < width; x++)
                        {
                            //得到原图像第y行的像素点信息  
                            Color tempColor = srcA.GetPixel(x, y);
                            Color tempColorNext = srcA.GetPixel(x, y + 1);
                            // Row y is copied to row 3y, and rows 3y+1 and 3y+2 lie one third and
                            // two thirds of the way toward row y+1. R 30 then 90 gives 30, 50, 70;
                            // R 90 then 30 gives 90, 70, 50, because integer division truncates
                            // toward zero. The last source row is only ever read as the next row
                            // and is never copied itself.
                            newbmp.SetPixel(x, 3 * y, tempColor);
                            //进行  亮度  的处理  
                            Color newColor = Color.FromArgb((tempColorNext.R - tempColor.R) / 3 + tempColor.R, (tempColorNext.G - tempColor.G) / 3 + tempColor.G, (tempColorNext.B - tempColor.B) / 3 + tempColor.B);
                            newbmp.SetPixel(x, 3 * y + 1, newColor);
                            newColor = Color.FromArgb((tempColorNext.R - tempColor.R) * 2 / 3 + tempColor.R, (tempColorNext.G - tempColor.G) * 2 / 3 + tempColor.G, (tempColorNext.B - tempColor.B) * 2 / 3 + tempColor.B);
                            newbmp.SetPixel(x, 3 * y + 2, newColor);
                        }
                    }
                    newbmp.Save(saveNameA, ImageFormat.Bmp);

                    width = srcB.Width;
                    height = srcB.Height - 1;
                    newbmp = new Bitmap(width, height * 3, PixelFormat.Format24bppRgb);
                    // Same expansion for side B, with x as the row index and y as the column.
                    for (int x = 0; x < height; x++)
                    {
                        for (int y = 0; y < width; y++)
                        {
                            //得到原图像第y行的像素点信息  
                            Color tempColor = srcB.GetPixel(y, x);
                            Color tempColorNext = srcB.GetPixel(y, x + 1);
                            newbmp.SetPixel(y, 3 * x, tempColor);
                            //进行  亮度  的处理  
                            Color newColor = Color.FromArgb((tempColorNext.R - tempColor.R) / 3 + tempColor.R, (tempColorNext.G - tempColor.G) / 3 + tempColor.G, (tempColorNext.B - tempColor.B) / 3 + tempColor.B);
                            newbmp.SetPixel(y, 3 * x + 1, newColor);
                            newColor = Color.FromArgb((tempColorNext.R - tempColor.R) * 2 / 3 + tempColor.R, (tempColorNext.G - tempColor.G) * 2 / 3 + tempColor.G, (tempColorNext.B - tempColor.B) * 2 / 3 + tempColor.B);
                            newbmp.SetPixel(y, 3 * x + 2, newColor);
                        }
                    }
                    newbmp.Save(saveNameB, ImageFormat.Bmp);

                    #endregion //处理图像
                    //图像保存成功
                    this.Dispatcher.BeginInvoke(new Action(() => {
                        MessageBox.Show(ConvertUtils.GetResource("REALTIMEVIEW_RGBFAKENOTE_SAVESUC"), ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Information);
                    }));
                }//endtry
                catch (Exception err)
                {
                    //图像保存失败
                    this.Dispatcher.BeginInvoke(new Action(() => {
                        // Both result boxes go through BeginInvoke because this code runs off the
                        // UI thread; the failure text inserts err.Message into the
                        // REALTIMEVIEW_RGBFAKENOTE_SAVEERR format.
                        MessageBox.Show(String.Format(ConvertUtils.GetResource("REALTIMEVIEW_RGBFAKENOTE_SAVEERR"), err.Message), ConvertUtils.GetResource("TITLE_WARING"), MessageBoxButton.OK, MessageBoxImage.Warning);
                    }));
                }//endcatch
                finally
                {
                    // Runs after success or failure, so the busy indicator is cleared in both
                    // cases.
                    this.Dispatcher.BeginInvoke(new Action(() => {
                        this.BusyIndicator.IsBusy = false;
                    }));
                }
            })
            { IsBackground = true }.Start();
        }



        /// <summary>
        /// 按百分比改变图像亮度
        /// </summary>
        /// <param name="b">当前位图</param>
        /// <param name="nBrightness">亮度百分比</param>
        public static void Brightness(Bitmap b, int nBrightness)
        {
            float val;
            // nBrightness is a percentage: 100 leaves channels unchanged, and below 100 darkens.
            // At 150, R 100 becomes 150 and R 200 is clamped to 255; fractions are cut off by the
            // byte cast. The bitmap b is changed in place, and FromArgb with three values sets
            // alpha to 255.
            val = nBrightness / (float)100.0;
            Color pixel;
            for (int y = 0; y < b.Height; y++)
            {
                for (int x = 0; x < b.Width; x++)
                {
                    pixel = b.GetPixel(x, y);
                    // r,g,b按比例缩放,使图像变亮或变暗  
                    byte r = (byte)(pixel.R * val > 255 ? 255 : pixel.R * val);
                    byte g = (byte)(pixel.G * val > 255 ? 255 : pixel.G * val);
                    byte b1 = (byte)(pixel.B * val > 255 ? 255 : pixel.B * val);
                    pixel = Color.FromArgb(r, g, b1);
                    b.SetPixel(x, y, pixel);
                }
            }
        }



    
}
}
