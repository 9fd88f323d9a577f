/*
 * Gates the waveform window behind a password prompt. The constructor loads the expected password
 * from the system parameters and positions the prompt relative to the given coordinates. Pressing
 * Return or clicking OK compares the typed text with that password. On a match it opens the
 * waveform window at the same coordinates and closes the prompt; otherwise it shows a warning and
 * reselects the input.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using com.calmenex.syririo.client.Common;
using com.calmenex.syririo.client.Common.Enums;
using com.calmenex.syririo.client.UI;
namespace com.calmenex.syririo.client.UI.WaveForms
{
    /// <summary>
    /// 密码输入窗口类
    /// </summary>
    /// <param name="top">父窗口的高度窗口</param>
    /// <param name="left">父窗口的左边窗口</param>
    public partial class passwordTowaveformWindow : Window
    {
        string sPassword = null;
        /// <summary>
        /// Kept so that the waveform window opened on success receives the same coordinates this
        /// prompt was given.
        /// </summary>
        double parentWndTop = 0, parentWndLeft = 0;
        public passwordTowaveformWindow(double top, double left)
        {
            InitializeComponent();
            parentWndTop = top;
            parentWndLeft = left;
            // Centres the prompt within a fixed span, for example top 100 and Height 200 give Top
            // = 100 + (672 - 200) / 2 = 336.
            Top = top + ((672 - this.Height) / 2);
            Left = left + (900 - this.Width) / 2;

            this.sPassword = GlobalsVars.getSysParameter(SysParametersType.WAVEFORM_PASSWORD);
            password.Focus();
            // Return reuses OK_Click with null arguments, which is fine because that handler reads
            // neither argument.
            password.KeyDown += new System.Windows.Input.KeyEventHandler(password_KeyDown);

        }

        private void password_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                OK_Click(null, null);
            }
        }
        /// <summary>
        /// 验证密码
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OK_Click(object sender, RoutedEventArgs e)
        {
            String passwordNew = password.Password;
            // When the system parameter is missing, the field falls back to a built-in default and
            // keeps it for later attempts.
            if (this.sPassword == null)
            {
                sPassword = "<WAVEFORM_DEFAULT_PASSWORD>";
            }

            if (sPassword != passwordNew)
            {
                //密码错误
                MessageBox.Show(ConvertUtils.GetResource("WFPASSWORD_PWDERROR"), ConvertUtils.GetResource("TITLE_WARING"), MessageBoxButton.OK, MessageBoxImage.Warning);
                // Selecting the wrong entry lets the next keystrokes replace it.
                password.SelectAll();
                password.Focus();
            }
            else
            {
                // Passes the stored coordinates rather than this prompt's own position.
                WaveFormWindow wnd2 = new WaveFormWindow(parentWndTop, parentWndLeft);
                wnd2.Show();
                Close();
            }
        }

        /// <summary>
        /// 取消
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            // Cancel only closes the prompt and opens no waveform window.
            this.Close();
        }
    }
}
