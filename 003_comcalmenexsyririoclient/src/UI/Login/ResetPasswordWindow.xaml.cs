/*
 * Resets the operator's password after checking it. The typed password must pass the format checks
 * and match the confirmation box. It is then converted with ConvertUtils.MD5ToString and sent to
 * the web service. Only when the service reports success is the local SQLite row updated and the
 * global admin password replaced. Confirming successfully or cancelling both bring back an open
 * LoginWindow and close this one.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Xml.Serialization;
using com.calmenex.syririo.client.Common;
using com.calmenex.syririo.client.Common.Enums;
using com.calmenex.syririo.client.Net;
using com.calmenex.syririo.client.UI.RealTimeView;
using log4net;

namespace com.calmenex.syririo.client.UI.Login
{
    /// <summary>
    /// ResetPasswordWindow.xaml 的交互逻辑
    /// </summary>
    public partial class ResetPasswordWindow : Window
    {
        private static readonly ILog log = LogManager.GetLogger("syririoLogger");
       

        public ResetPasswordWindow()
        {
            InitializeComponent();
            txtPassword.Focus();
        }
      

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }

     
        private void btnConfirm_Click(object sender, RoutedEventArgs e)
        {
            bool isValidated = true;
            int resultLocal = 0;
            string password = "";
            WebServiceUtils wsUtils = null;
            ResultType result = ResultType.failure;
            //检索密码
            password = txtPassword.Password;
            // The typed text goes through the three listed check types, with 6 and 15 passed as
            // the bounds for the length check. On a false result the text is selected so the user
            // can retype it at once.
            isValidated = CheckUtils.checkData(password, ConvertUtils.GetResource("RESETPASSWORD_PASSWORD"), 6, 15, CheckUtils.CheckType.IsNotNull
                                  , CheckUtils.CheckType.IsPasswordChar
                                  , CheckUtils.CheckType.IsLengthStr);

            //未通过所有检查类型
            if (isValidated == false)
            {
                txtPassword.SelectAll();
                txtPassword.Focus();
                return;
            }
           
            //检查密码的一致性
            if (password.Equals(txtConfirmPassword.Password) == false)
            {
                MessageBox.Show(string.Format(ConvertUtils.GetResource("ERR_MSG_PASSWORD")), ConvertUtils.GetResource("TITLE_WARING"), MessageBoxButton.OK, MessageBoxImage.Exclamation);
                txtConfirmPassword.SelectAll();
                txtConfirmPassword.Focus();
                return;
            }

            // From here on only the converted value is used. The service request, the SQLite
            // update and GlobalsVars all receive it, never the typed text.
            password = ConvertUtils.MD5ToString(password);        
            
            //重置密码------------------------------------
            wsUtils = new WebServiceUtils();
            wsUtils.sendData(FeedBackCommandType.resetPassword, password, out result);

            // Only exception and failure are handled as errors. Any other ResultType falls to
            // default and is treated as a successful reset.
            switch (result)
            {
                case ResultType.exception://网络异常
                    MessageBox.Show(ConvertUtils.GetResource("ERR_MSG_INTERNET_FAILURE"), ConvertUtils.GetResource("TITLE_WARING"),
                                  MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    break;

                case ResultType.failure://重置失败
                    MessageBox.Show(ConvertUtils.GetResource("ERR_MSG_RESET_PASSWORD_FAILURE"), ConvertUtils.GetResource("TITLE_WARING"),
                                  MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    break;

                default://重置成功
                    // Single quotes are doubled, as SQL string literals require, because the
                    // operator id is formatted straight into the update statement; a null Text
                    // becomes an empty id.
                    string operatorId = (txtOperatorid.Text ?? "").Replace("'", "''");
                    resultLocal = SQLiteDBManager.ExecuteSql(string.Format(ConstsSQL.SQL_UPDATE_RESET_PASSWORD, password, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), operatorId, "Y"));
                    
                    // Zero affected rows means no local row matched, so the global password is
                    // left unchanged even though the server accepted the reset.
                    if (resultLocal > 0)
                    {
                        GlobalsVars.SetAdminPassword(password);
                        MessageBox.Show(ConvertUtils.GetResource("INFO_MSG_RESET_PASSWORD_SUCCESS"), ConvertUtils.GetResource("TITLE_INFORMATION"),
                            MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        showLoginWindow();
                        Close();
                    }
                    else
                    {
                        MessageBox.Show(ConvertUtils.GetResource("ERR_MSG_RESET_PASSWORD_FAILURE"), ConvertUtils.GetResource("TITLE_WARING"),
                                  MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    }

                    break;
            }
        }
  
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            showLoginWindow();
            Close();
        }

        /// <summary>
        /// Shows the first open LoginWindow found in the application's window list, with its
        /// password box cleared and "remember password" unticked, so the old password is not
        /// offered again. If no LoginWindow is open, nothing is shown, yet both callers still close
        /// this window.
        /// </summary>
        private void showLoginWindow()
        {
            foreach (Window win in Application.Current.Windows)
            {
                if (win.GetType() == typeof(LoginWindow))
                {
                    (win as LoginWindow).txtPassword.Password = "";
                    (win as LoginWindow).cbRememberPassword.IsChecked = false;
                    win.Show();
                    break;
                }
            }
        }
    }
}
