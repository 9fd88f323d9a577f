/*
 * Decides at startup which window opens next: the sign-up window while the first-login flag is
 * set, and otherwise the login window, after which this start window closes.
 */
using System.Windows.Controls;
using System.Windows.Media.Animation;
using com.calmenex.syririo.client.Common;
using System.Windows;
namespace com.calmenex.syririo.client.UI.Login {
	public partial class StartWindow : System.Windows.Window {
		private static readonly log4net.ILog log = log4net.LogManager.GetLogger("syririoLogger");
		public StartWindow () {
			InitializeComponent();
	        CheckStartStatus();
		}


        private void CheckStartStatus()
        {
            // Only the login branch closes this window; in the sign-up branch it stays open.
            if (GlobalsVars.FirstLogin)
            {
                GlobalsVars.SetFirstLogin(true);
                SignUpWindow  getReady = new SignUpWindow();
                getReady.Show();
            }else{
                GlobalsVars.SetFirstLogin(false);
                LoginWindow  login=new LoginWindow();
                login.Show();
                login.ShowActivated=true;
                this.Close();
            }

        }

        
	}

}
