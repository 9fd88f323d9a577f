/*
 * Shows a repair-information window centred over a 900 by 672 area whose top-left corner the
 * caller passes in. When CheckUtils.isCalmeNexVender returns false, it hides the branding image,
 * swaps the title text and hides the hotline panel. The button closes the window, and moving the
 * mouse with the left button held drags it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Effects;
using System.Windows.Controls.Primitives;
using System.Windows.Resources;
using EvroRel.Common;
using EvroRel;
using com.calmenex.syririo.client.Common;
using log4net;

namespace com.calmenex.syririo.client.UI.Maintenance {
    /// <summary>
    /// EquipmentRepairWindow.xaml 的交互逻辑
    /// </summary>
    public partial class EquipmentRepairWindow : Window {
        private static readonly ILog log = LogManager.GetLogger("syririoLogger");
        public EquipmentRepairWindow(Double top, Double left) {
            InitializeComponent();
            // Example: with top 100 and a window height of 372, Top becomes 100 + (672 - 372) / 2
            // = 250; Left is centred the same way within 900.
            this.Top = top + (672 - this.Height) / 2;
            this.Left = left + (900 - this.Width) / 2;
            if (!CheckUtils.isCalmeNexVender()) {
                this.imgCalmenex.Visibility = Visibility.Collapsed;
                this.lblMainTenanceTitleCalmenex.Text = String.Empty;
                this.lblMainTenanceTitleWillSolve.Text = ConvertUtils.GetResource("MAINTENANCE_TITLE_WILLSOLVE_TY");
                this.spHotLine.Visibility = Visibility.Collapsed;
            }
        }
        private void Button_Click(object sender, RoutedEventArgs e) { this.Close(); }
        /// <summary>
        /// 鼠标拖拽画面移动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_MouseMove(object sender, MouseEventArgs e) {
            if (e.LeftButton == MouseButtonState.Pressed) {
                this.DragMove();
            }
        }
    }
}
