/*
 * Shows the bottom-area advertisement image and opens its link when it is clicked. The image is
 * refreshed whenever the download command raises its update event and once when the control loads.
 * Each refresh shows the first bottom advert, or a bundled default picture, and stores that
 * advert's view code in a label. The click handler reads the label back to look up the URL.
 */
using com.calmenex.syririo.client.Common;
using com.calmenex.syririo.client.Common.DataBean;
using com.calmenex.syririo.client.Net;
using log4net;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Diagnostics;

namespace com.calmenex.syririo.client.UI.AdvertView
{
    /// <summary>
    /// 客户端主界面-下侧区域广告操作类
    /// </summary>
    public partial class BottomAdvertViewUserControl : UserControl
    {
        /**客户日志记录对象*/
        private static readonly ILog log = LogManager.GetLogger("syririoLogger");
        private bool isFirst = true;

        /// <summary>
        /// 加载下侧区域广告数据
        /// </summary>
        public BottomAdvertViewUserControl()
        {
            InitializeComponent();
            if (isFirst)
            {
                //每次上面和下面广告刷新之后,都会触发显示广告
                CommandAdvertDownload.OnUpdateAdvert += viewBottomAdvert;
                isFirst = false;
            }
        }

        /**显示更新之后的广告数据*/
        private void viewBottomAdvert()
        {
            // Dispatcher.Invoke runs the update synchronously on the control's UI thread, so the
            // controls are set correctly whichever thread raises the event.
            Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(
                delegate()
                {
                    try
                    {
                        log.Info("显示客户端下侧区域广告开始");
                        String strImagePath = "";
                        String advertViewCD = "";
                        //获取下面区域图片文件位置
                        List<ViewAdvert> listImage = new List<ViewAdvert>();
                        listImage = AdvertViewManager.getAdvertPicture("B");
                        if (listImage != null && listImage.Count != 0)
                        {
                            strImagePath = listImage[0].AdvertImage;
                            advertViewCD = listImage[0].AdvertViewCD;
                        }
                        else
                        {
                            // With no adverts, the built-in default_0 image and code are used, so
                            // a click still has a key to look up.
                            strImagePath = String.Format("/syririo;component/Resources/Images/AdvertView/default_{0}.png", 0);
                            advertViewCD = "default_0";
                        }

                        advert_bottom_image.Source = new BitmapImage(new Uri(strImagePath, UriKind.RelativeOrAbsolute));
                        advert_bottom_id.Content = advertViewCD;
                    }
                    catch (Exception ex)
                    {
                        log.Error("显示客户端下侧区域广告异常！", ex);
                    }
                    finally
                    {
                        log.Info("显示客户端下侧区域广告结束");
                    }
                }));
        }

        /// <summary>
        /// 点击下侧区域广告，
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BottomAdvert_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                log.Info("点击客户端下侧区域广告开始");
                String strURL = "";
                Grid clcikgrid = sender as Grid;
                // This relies on the grid layout: its second child must be the label that holds
                // the view code.
                Label viewCD_label = clcikgrid.Children[1] as Label;
                // The click is marked handled before the vendor check, so it stops here even when
                // nothing opens.
                e.Handled = true;

                if (!CheckUtils.isCalmeNexVender())
                {
                    return;
                }

                //获取URL
                strURL = AdvertViewManager.getAdvertOpenURL(viewCD_label.Content.ToString());
                if (strURL != "")
                {
                    Uri advertUri;
                    // Only absolute http or https URLs are opened. Anything else is logged and
                    // ignored, and an empty result is skipped silently.
                    if (!Uri.TryCreate(strURL, UriKind.Absolute, out advertUri)
                        || (advertUri.Scheme != Uri.UriSchemeHttp && advertUri.Scheme != Uri.UriSchemeHttps))
                    {
                        log.Error("客户端下侧区域广告URL无效：" + strURL);
                        return;
                    }
                    System.Diagnostics.Process p = new System.Diagnostics.Process();
                    // The URL is given to Process.Start as a file name, so the system's default
                    // handler opens it.
                    p.StartInfo.FileName = strURL;
                    p.Start();
                }
            }
            catch (Exception ex)
            {
                log.Error("点击客户端下侧区域广告异常", ex);
            }
            finally
            {
                log.Info("点击客户端下侧区域广告结束");
            }
        }

        private void BottomAdvertView_Loaded(object sender, RoutedEventArgs e)
        {
            // This shows the current advert at once, without waiting for the next update event.
            viewBottomAdvert();
        }
    }
}
