/*
 * Shows or hides a busy indicator through the write-only IsBusy property, which switches the
 * control's visibility and starts or stops the "Storyboard1" animation together; the control
 * starts collapsed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace com.calmenex.syririo.client.UI.CircleBusyIndicate
{
    /// <summary>
    /// CircleBusyIndicate.xaml 的交互逻辑
    /// </summary>
    public partial class CircleBusyIndicate : UserControl
    {
        private Storyboard sb;

        public CircleBusyIndicate()
        {
            InitializeComponent();

            // FindResource throws if "Storyboard1" is not among the resources, so the XAML must
            // define it.
            sb = (Storyboard)this.FindResource("Storyboard1");

            this.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// 是否忙碌
        /// </summary>
        public bool IsBusy
        {
            set
            {
                if (value)
                { // 显示条件提示
                    this.Visibility = Visibility.Visible;
                    sb.Begin();
                }
                else
                { // 隐藏条件提示
                    this.Visibility = Visibility.Collapsed;
                    sb.Stop();
                }
            }
        }
    }
}
