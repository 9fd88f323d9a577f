/*
 * Shows a modal-style information window for an order: it centers itself within a 900 by 672 area
 * whose top-left corner the caller passes in, then fills its title and labels from resource
 * strings according to the flag. The order number is shown as given, and the three
 * purchase-channel labels come from system parameters. The button closes the window, and a left
 * mouse press drags it.
 */
namespace com.calmenex.syririo.client.UI.SpecificFunction
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using com.calmenex.syririo.client.Common.Enums;
    using com.calmenex.syririo.client.Common;
    using log4net;

    /// <summary>
    /// BuyInfoWindow.xaml 的交互逻辑
    /// </summary>
    public partial class BuyInfoWindow : Window
    {
        private static readonly ILog log = LogManager.GetLogger("syririoLogger");
        public BuyInfoWindow(string strFlg, string strOrderNumber, double top, double left) {
            InitializeComponent();

            // Height and Width are read after InitializeComponent, so they hold the sizes loaded
            // from XAML; for example top 100 and Height 300 give 100 + (672 - 300) / 2 = 286.
            this.Top = top + (672 - this.Height) / 2;
            this.Left = left + (900 - this.Width) / 2;

            // Only the exact string "create" picks the create-order texts; any other value, null
            // included, shows the purchase-hint texts.
            if (strFlg == "create") {
                winBuy.Title = ConvertUtils.GetResource("SPECIFICFUNCTION_CREATEORDER");
                lblTitle.Content = ConvertUtils.GetResource("SPECIFICFUNCTION_CREATEORDER");
                lblOrder.Content = ConvertUtils.GetResource("SPECIFICFUNCTION_CREATEORDEROK");
            } 
            else {
                winBuy.Title = ConvertUtils.GetResource("SPECIFICFUNCTION_BUYHINT");
                lblTitle.Content = ConvertUtils.GetResource("SPECIFICFUNCTION_BUYHINT");
                lblOrder.Content = ConvertUtils.GetResource("SPECIFICFUNCTION_ORDERNUMBER");
            }
            lblOrderNumber.Content = strOrderNumber;
            // These labels are filled the same way whichever branch ran above.
            lblBuyTaobao.Content = GlobalsVars.getSysParameter(SysParametersType.SPECIFICFUNCTION_BUYTYPE_TAOBAO);
            lblBuyBank.Content = GlobalsVars.getSysParameter(SysParametersType.SPECIFICFUNCTION_BUYTYPE_BANK);
            lblBuyOther.Content = GlobalsVars.getSysParameter(SysParametersType.SPECIFICFUNCTION_BUYTYPE_OTHER);
        }
        
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        #region 窗口Window
        /// <summary>
        /// 窗口移动
        /// </summary>
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }
        #endregion
    }
}
