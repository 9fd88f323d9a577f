/*
 * A debug window that shows raw traffic from a bill counter. On opening, it takes the counter
 * returned by UsbServer, wraps it in a transfer object and prints each received command with its
 * payload as hex, one message per line. Closing the window disposes the transfer.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using EvroRel.UsbTransfer;
using EvroRel.Common;

namespace com.calmenex.syririo.client.UI.WaveForms
{
    /// <summary>
    /// virtualBoardDebug.xaml 的交互逻辑
    /// </summary>
    public partial class virtualBoardDebug : Window
    {
        N21virtualBoardTransfer transfer;
        public virtualBoardDebug()
        {
            InitializeComponent();
            wrBillCounter b = UsbServer.getBillCounter();
            if (b != null)
            {
                transfer = new N21virtualBoardTransfer(b);
                transfer.msgHandle += new N21virtualBoardTransfer.msg(handle);
            }
            else
            {
                myTxtDebug.AppendText("没有找到可用的点钞机！请至少连接一台点钞机后再重新打开该窗口。");
            }
        }

        private void handle(int cmd, byte[] data)
        {
            // Text box changes must happen on the window's thread, so the updates are run through
            // its dispatcher.
            this.Dispatcher.Invoke(new Action(() =>
            {
                // For example, command 0x1A with payload 01 FF prints as "1A:01 FF " followed by a
                // line break.
                myTxtDebug.AppendText(cmd.ToString("X2") + ":");
                for (int i = 0; i < data.Length; i++)
                {
                    myTxtDebug.AppendText(data[i].ToString("X2") + " ");
                }
                myTxtDebug.AppendText("\r\n");
                myTxtDebug.ScrollToEnd();
            }));
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // transfer stays null when no counter was found, so there is then nothing to dispose.
            if (transfer != null)
            {
                transfer.Dispose();
            }
        }
    }
}
