/*
 * Shows a rotating carousel of advert images in a list box. The list holds three built-in default
 * images, and entries from AdvertViewManager can replace some of them, while a DispatcherTimer
 * moves the selection along. Loading the control fills the list, selects the first item and starts
 * the timer, and unloading stops the timer. The same fill routine runs again each time
 * CommandAdvertDownload raises OnUpdateAdvert. Clicking an advert looks up its link from the code
 * in the item's label and opens it only on the vendor's devices and only for http or https
 * addresses.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Threading;
using com.calmenex.syririo.client.Common;
using com.calmenex.syririo.client.Net;
using log4net;
using System.Diagnostics;
using com.calmenex.syririo.client.Common.DataBean;
namespace com.calmenex.syririo.client.UI.AdvertView
{
    /// <summary>
    /// AdvertViewUserControl.xaml 的交互逻辑
    /// </summary>
    public partial class AdvertViewUserControl : UserControl
    {
        private static readonly ILog log = LogManager.GetLogger("syririoLogger");
        //计数
        private DispatcherTimer timer;
        //第一次加载标识
        private bool isFirst = true;

        public AdvertViewUserControl()
        {
            InitializeComponent();
            timer = new DispatcherTimer();
            // The rotation period in milliseconds comes from the ADVERT_CHANGE_TIME system
            // parameter, with 2000 passed to StrToInt as the default.
            timer.Interval = TimeSpan.FromMilliseconds(
                ConvertUtils.StrToInt(
                    GlobalsVars.getSysParameter(Common.Enums.SysParametersType.ADVERT_CHANGE_TIME),
                    2000)
                );
            timer.Tick += new EventHandler(timer_Tick);

            //注册更新广告推送
            if (isFirst)
            {
                // The subscription is never removed in Unloaded, so later advert updates still
                // refill this control.
                CommandAdvertDownload.OnUpdateAdvert += new UpdateAdvert(initAdvertInfo);
                isFirst = false;
            }
        }

        #region 初始化广告数据
        /// <summary>
        /// 初始化广告数据
        /// </summary>
        private void initAdvertInfo()
        {
            // Dispatcher.Invoke runs the body on the thread that owns listBoxPic and blocks the
            // caller until it finishes, so ItemsSource is set on the UI thread whichever thread
            // raises the update.
            this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(
                   () =>
                   {
                       try
                       {
                           log.Info("初始化轮播广告信息开始");
                           List<ViewAdvert> listNewAdvert = new List<ViewAdvert>();
                           List<ViewAdvert> listReplaceAdvert = new List<ViewAdvert>();

                           //默认广告
                           for (int i = 1; i < 4; i++)
                           {
                               // Slots 1 to 3 start as packaged images, and each also gets its
                               // selected and unselected navigation icon formatted with its
                               // number.
                               ViewAdvert advert = new ViewAdvert()
                               {
                                   AdvertViewCD = "default_" + i,
                                   AdvertImage = string.Format("/syririo;component/Resources/Images/AdvertView/default_{0}.png", i),
                                   NaviImageSelected = string.Format(@Consts.ADVERTVIEW_SELECTICONLIST[0],i),
                                   NaviImageNotSelected = string.Format(@Consts.ADVERTVIEW_SELECTICONLIST[1],i)
                               };
                               listNewAdvert.Add(advert);
                           }
                           //获得替换广告数据
                           listReplaceAdvert = AdvertViewManager.getAdvertPicture("C");
                           //替换默认广告
                           if (listReplaceAdvert != null && listReplaceAdvert.Count>0)
                           {
                               foreach (ViewAdvert replaceAdvert in listReplaceAdvert)
                               {
                                   // The slot is chosen from the code's characters after the first
                                   // two, minus one; a code such as "XX2" gives "2" and fills
                                   // index 1, the second slot. A number outside 1 to 3 throws, the
                                   // catch logs it, and the previous ItemsSource stays in place.
                                   int index = int.Parse(
                                       replaceAdvert.AdvertViewCD.Substring(2)
                                       ) - 1;
                                   listNewAdvert[index].AdvertViewCD = replaceAdvert.AdvertViewCD;
                                   // Only the code and image are replaced, so the navigation icons
                                   // keep their default numbering.
                                   listNewAdvert[index].AdvertImage = replaceAdvert.AdvertImage;
                               }
                           }
                           //设定轮播广告的数据
                           listBoxPic.ItemsSource = listNewAdvert;
                       }
                       catch (Exception e)
                       {
                           log.Error("初始化轮播广告信息失败！",e);
                       }
                       finally
                       {
                           log.Info("初始化轮播广告信息结束");
                       }
                   }
                   ));
        }
        #endregion

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            initAdvertInfo();
            // Selection is set after the items are bound so that index 0 exists before the timer
            // starts advancing it.
            listBoxPic.SelectedIndex = 0;
            timer.Start();
        }

        /// <summary>
        /// 定时切换广告
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timer_Tick(object sender, EventArgs e)
        {
            try
            {
                if (listBoxPic.Items.Count > 0)
                {
                    // This wraps around the list. With three items, index 2 goes back to 0, and
                    // index -1 (nothing selected) advances to 0.
                    if (listBoxPic.SelectedIndex == listBoxPic.Items.Count - 1)
                    {
                        listBoxPic.SelectedIndex = 0;
                    }
                    else
                    {
                        listBoxPic.SelectedIndex = listBoxPic.SelectedIndex + 1;
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// 点击广告打开相应链接
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AdvertImage_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                log.Info("点击轮播广告开始");
                string advertOpenURL = "";

                Grid g = sender as Grid;
                
                // The item template's grid is expected to hold a label at child 1 whose content is
                // the advert code used to look up the link.
                Label s = g.Children[1] as Label;
                // The click is marked handled before the vendor check, so it does not bubble
                // further even when no link is opened.
                e.Handled = true;
                //仅本厂商设备有效
                if (!CheckUtils.isCalmeNexVender())
                {
                    return;
                }

                advertOpenURL = AdvertViewManager.getAdvertOpenURL(s.Content.ToString());

                if (advertOpenURL != "" && isWebLink(advertOpenURL))
                {
                    // Only FileName is set, so the process start hands the URL to the system to
                    // open.
                    Process myprocess = new Process();
                    myprocess.StartInfo.FileName = advertOpenURL;
                    myprocess.Start();
                }
            }
            catch (Exception ee)
            {
                log.Error("点击轮播广告异常",ee);
            }
            finally
            {
                log.Info("点击轮播广告结束");
            }
        
        
        }

        private static bool isWebLink(string url)
        {
            Uri uri;
            return Uri.TryCreate(url, UriKind.Absolute, out uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
        }

        /// <summary>
        /// 页面关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // The timer only stops here; the next Loaded event starts it again.
            timer.Stop();
        }
    }
}
