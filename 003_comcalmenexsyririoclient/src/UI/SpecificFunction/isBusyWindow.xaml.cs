/*
 * Shows a small window that a click closes, placed by the caller's coordinates.
 */
using System.Windows;
using System.Windows.Controls;

namespace com.calmenex.syririo.client.UI.SpecificFunction
{
    /// <summary>
    /// isBusyWindow.xaml 的交互逻辑
    /// </summary>
    public partial class isBusyWindow:Window
    {
        public isBusyWindow(double top, double left)
        {
            InitializeComponent();
            // Centres the window inside a 900 by 672 area whose top-left corner is the given
            // position.
            Top = top + (672 - this.Height) / 2;
            Left = left + (900 - this.Width) / 2;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
