using System;
using System.Windows;
using System.Windows.Media.Animation;
using com.calmenex.syririo.client.Common;
using com.calmenex.syririo.client.Common.DataBean;

namespace com.calmenex.syririo.client.UI.Animate
{
    /// <summary>
    /// 服务器推送的消息：从屏幕右下角升起的提示窗口（由主画面定时关闭）
    /// </summary>
    public partial class AnimateWindow : Window
    {
        public AnimateWindow(AnimateWindowInfo awInfo)
        {
            InitializeComponent();
            // The main window finds this window by its title, so it is never left empty.
            this.Title = String.IsNullOrEmpty(awInfo.title) ? ConvertUtils.GetResource("TITLE_INFORMATION") : awInfo.title;
            txtTitle.Text = this.Title;
            txtContent.Text = awInfo.content;

            Rect workArea = SystemParameters.WorkArea;
            this.Left = workArea.Right - this.Width;
            this.Top = workArea.Bottom;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            DoubleAnimation rise = new DoubleAnimation(SystemParameters.WorkArea.Bottom - this.Height, TimeSpan.FromMilliseconds(500));
            this.BeginAnimation(Window.TopProperty, rise);
        }

        /// <summary>
        /// Only hides: the main window closes the window when the notify time is up.
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Hide();
        }
    }
}
