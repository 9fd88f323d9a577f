/*
 * Shows one advert image in the right-hand area and opens its link on click. viewRightAdvert runs
 * on Loaded and whenever CommandAdvertDownload raises OnUpdateAdvert; it moves to the control's
 * dispatcher and shows the first advert of type "D" from AdvertViewManager, or a built-in default
 * image. The advert ID is kept in advert_right_id, and the click handler reads it back to look up
 * a URL, which it opens only if it is an absolute http or https address.
 */
using com.calmenex.syririo.client.Common;
using com.calmenex.syririo.client.Common.DataBean;
using com.calmenex.syririo.client.Net;
using log4net;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
namespace com.calmenex.syririo.client.UI.AdvertView
{
    /// <summary>
    /// RightAdvertViewUserControl.xaml 的交互逻辑
    /// </summary>
    public partial class RightAdvertViewUserControl : UserControl
    {
        private static ILog log = LogManager.GetLogger("syririoLogger");
        //首次注册事件的Flag
        private bool isFirst = true;

        /// <summary>
        /// 构造函数
        /// </summary>
        public RightAdvertViewUserControl()
        {
            InitializeComponent();
            if (isFirst)
            {
                // The handler is registered on a static event, which therefore holds a reference
                // to this control.
                CommandAdvertDownload.OnUpdateAdvert += new UpdateAdvert(viewRightAdvert);
                isFirst = false;
            }
        }

        private void viewRightAdvert()
        {
            // Invoke runs the update on the UI thread and waits for it, since the advert event may
            // be raised from another thread.
            this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() =>
            {
                try
                {
                    log.Info("显示客户端右侧区域广告开始");
                    String showURL = "";
                    String advertID = "";

                    //展示客户端右侧区域广告
                    List<ViewAdvert> lstHoldRightAdvert = new List<ViewAdvert>();
                    lstHoldRightAdvert = AdvertViewManager.getAdvertPicture("D");
                    // A null or empty list falls back to the packaged default image and the ID
                    // "default_4".
                    if (lstHoldRightAdvert == null || lstHoldRightAdvert.Count == 0)
                    {
                        showURL = String.Format("/syririo;component/Resources/Images/AdvertView/default_{0}.png", 4);
                        advertID = "default_4";
                    }
                    else
                    {
                        // Only the first advert in the list is shown.
                        showURL = lstHoldRightAdvert[0].AdvertImage;
                        advertID = lstHoldRightAdvert[0].AdvertViewCD;

                    }
                    // RelativeOrAbsolute accepts both the pack-style default path and an absolute
                    // advert address.
                    advert_right_image.Source = new BitmapImage(new Uri(showURL, UriKind.RelativeOrAbsolute));
                    // The click handler reads this label back to find the link to open.
                    advert_right_id.Content = advertID;
                }
                catch (Exception ex)
                {
                    log.Error("显示客户端右侧区域广告异常！", ex);
                }
                finally
                {
                    log.Info("显示客户端右侧区域广告结束");
                }
            }));
        }

        /// <summary>
        /// Expects sender to be a Grid whose second child is the ID label; any other layout throws,
        /// and the exception is only logged.
        /// </summary>
        private void RightAdvert_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                log.Info("点击客户端右侧区域广告开始");
                Grid g = sender as Grid;
                Label labelAdvertID = g.Children[1] as Label;
                // The event is marked handled before the vendor check, so clicks stop bubbling
                // even when nothing is opened.
                e.Handled = true;
                if (!CheckUtils.isCalmeNexVender())
                {
                    return;
                }

                // The default ID is looked up like any other.
                String openURL = AdvertViewManager.getAdvertOpenURL(labelAdvertID.Content.ToString());
                Uri openUri;
                // Only a non-empty absolute http or https URL is started; anything else is never
                // passed to Process.
                if (openURL != ""
                    && Uri.TryCreate(openURL, UriKind.Absolute, out openUri)
                    && (openUri.Scheme == Uri.UriSchemeHttp || openUri.Scheme == Uri.UriSchemeHttps))
                {
                    System.Diagnostics.Process p = new System.Diagnostics.Process();
                    p.StartInfo.FileName = openUri.AbsoluteUri;
                    p.Start();
                }
                else if (openURL != "")
                {
                    // A non-empty invalid link is logged; an empty one is ignored silently.
                    log.Warn("客户端右侧区域广告链接不是有效的网址：" + openURL);
                }
            }
            catch (Exception ex)
            {
                log.Error("点击客户端右侧区域广告异常", ex);
            }
            finally
            {
                log.Info("点击客户端右侧区域广告结束");
            }
        }

        private void RightAdvertView_Loaded(object sender, RoutedEventArgs e)
        {
            viewRightAdvert();
        }
    }
}
