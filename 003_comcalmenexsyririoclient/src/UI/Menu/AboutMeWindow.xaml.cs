/*
 * Shows the client's name and version and, when a counter is connected, its id and versions, in a
 * window placed at the centre of the main window.
 */
using System;
using System.Windows;
using System.Windows.Input;
using com.calmenex.syririo.client.Common;

namespace com.calmenex.syririo.client.UI.Menu
{
    /// <summary>
    /// 关于：客户端与所连接点钞机的名称和版本
    /// </summary>
    public partial class AboutMeWindow : Window
    {
        /// <summary>
        /// With top = 100 and a window height of 300, Top becomes 100 + (672 − 300) / 2 = 286.
        /// </summary>
        public AboutMeWindow(double top, double left)
        {
            InitializeComponent();
            // Centered in the 900 x 672 main window whose top-left corner is (left, top).
            this.Top = top + (672 - this.Height) / 2;
            this.Left = left + (900 - this.Width) / 2;

            // Chooses one of the two client-name resources by the vendor check.
            txtClientName.Text = ConvertUtils.GetResource(CheckUtils.isCalmeNexVender() ? "SOFTUPDATE_CLIENT" : "SOFTUPDATE_CLIENT_TY");
            // getClientVersionNo never throws and falls back to a default, so this line always
            // shows a version.
            txtClientVersion.Text = ConvertUtils.GetResource("VERSION") + VersionControl.getClientVersionNo();

            txtMachineInfo.Text = ConvertUtils.GetResource("SOFTWAREUPDATE_MACHINEINFO");
            // With no counter connected, only the not-connected text is shown and the version text
            // is left unset.
            if (!EvroRel.Common.GlobalStatus.Devicestatus)
            {
                txtMachineCode.Text = ConvertUtils.GetResource("USB_CONNECT_NG");
                return;
            }
            txtMachineCode.Text = ConvertUtils.GetResource("SOFTWAREUPDATE_MACHINECODE") + GlobalsVars.Machineid;
            // B and ZRB counters report a single version string. Any other type shows three lines,
            // for vision, master control and image, read from MACHINEVersion.
            switch (EvroRel.Common.GlobalStatus.CounterType)
            {
                case "B":
                    txtMachineVersion.Text = ConvertUtils.GetResource("VERSION") + EvroRel.Common.GlobalStatus.BtypeVersion;
                    break;
                case "ZRB":
                    txtMachineVersion.Text = ConvertUtils.GetResource("VERSION") + EvroRel.Common.GlobalStatus.ZRBtypeVersion;
                    break;
                default:
                    txtMachineVersion.Text = ConvertUtils.GetResource("SOFTWAREUPDATE_VISIONVER") + " " + EvroRel.Common.DataBeans.MACHINEVersion.DSP_ver + Environment.NewLine
                        + ConvertUtils.GetResource("SOFTWAREUPDATE_MASTERCONTROLVER") + " " + EvroRel.Common.DataBeans.MACHINEVersion.CTRL_ver + Environment.NewLine
                        + ConvertUtils.GetResource("SOFTWAREUPDATE_IMAGEVER") + " " + EvroRel.Common.DataBeans.MACHINEVersion.IMG_ver;
                    break;
            }
        }

        /// <summary>
        /// DragMove is only valid while the left mouse button is pressed, which holds inside this
        /// handler.
        /// </summary>
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
