/*
 * Recovers a forgotten password either by checking a secret-question answer or by checking a
 * six-digit code sent by mail. On load, it reads the secret-question list and the first shop
 * record from the local SQLite database, keeping that record's operator id, nickname, question,
 * answer and mail in private fields. Confirm compares the user's input with those fields, or with
 * the last generated code, and on a match opens ResetPasswordWindow with the operator id and hides
 * this window. Requesting a code sends it through the web service and starts a one-second timer
 * that keeps the request button disabled for 60 ticks.
 */
using com.calmenex.syririo.client.Common;
using static com.calmenex.syririo.client.Common.CheckUtils;
using com.calmenex.syririo.client.Common.Enums;
using com.calmenex.syririo.client.Common.DataBean;
using com.calmenex.syririo.client.Net;
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
namespace com.calmenex.syririo.client.UI.Login
{
    /// <summary>
    /// FindPasswordWindow.xaml 的交互逻辑
    /// </summary>
    public partial class FindPasswordWindow : Window
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger("syririoLogger");

        /* 计数器 */
        private int verifyCDTimeCount;

        /* 计时器 */
        private System.Timers.Timer verifyCDTimer;

        /* 保存的信息 */
        private string strVerifyCD = "";
        /// <summary>
        /// Filled by getSysShopsInfo from the first returned row; all stay empty when the query
        /// yields no rows.
        /// </summary>
        private string strOperatorid = "";
        private string strNickname = "";
        private string strSecretquestion = "";
        private string strSecretanswer = "";
        private string strOftenusedmail = "";

        /// <summary>
        /// 构造函数
        /// </summary>
        public FindPasswordWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 【取消】按钮的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Looks for an open LoginWindow and shows it before hiding this window. Hide, not
            // Close, keeps this instance alive; if no LoginWindow is open, the window only hides.
            foreach (System.Windows.Window win in System.Windows.Application.Current.Windows)
            {
                if (win.GetType() == typeof(LoginWindow))
                {
                    win.Show();
                    base.Hide();
                    return;
                }
            }
            base.Hide();
        }

        /// <summary>
        /// 【找回方式】的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rbBySecretQuestion_Checked(object sender, RoutedEventArgs e)
        {
            // Reads both radio buttons and shows the grid for whichever is checked, unchecking the
            // other. IsChecked.Value throws InvalidOperationException if either nullable value is
            // null.
            if (rbBySecretQuestion.IsChecked.Value)
            {
                // 密保问题
                gridBySecretAnswer.Visibility = Visibility.Visible;
                gridByMail.Visibility = Visibility.Collapsed;

                rbByMail.IsChecked = false;
            }
            if (rbByMail.IsChecked.Value)
            {
                // 常用邮箱
                gridBySecretAnswer.Visibility = Visibility.Collapsed;
                gridByMail.Visibility = Visibility.Visible;

                rbBySecretQuestion.IsChecked = false;
            }
        }

        /// <summary>
        /// 拖动窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            //使用用户左键按下拖动窗体或控件（xaml中控件所在的后台cs页面中添加相应的事件，或者在xaml中添加事件） 
            this.DragMove();
        }

        /// <summary>
        /// 【确认】按钮的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnConfirm_Click(object sender, RoutedEventArgs e)
        {
            bool check = false;
            // 常用邮箱
            if (rbByMail.IsChecked.Value)
            {
                // The mail path first runs the BLANK check with both length limits 0, then
                // requires an exact match with the stored code.
                string textData = txtVerifyCD.Text.Trim();
                string fieldName = ConvertUtils.GetResource("FINDPASSWORD_VERIFYCD");
                Int32 minlen = 0;
                Int32 maxlen = 0;
                CheckType[] types = new CheckType[] { CheckType.BLANK };
                check = CheckUtils.checkData(textData, fieldName, minlen, maxlen, types);
                if (check == false)
                {
                    txtVerifyCD.SelectAll();
                    txtVerifyCD.Focus();
                    return;
                }
                // The comparison is ordinal and case-sensitive; only the input is trimmed.
                if (!strVerifyCD.Equals(txtVerifyCD.Text.Trim()))
                {
                    System.Windows.MessageBox.Show(ConvertUtils.GetResource("ERR_MSG_VERIFYCD"), ConvertUtils.GetResource("TITLE_WARING"),
                        MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    txtVerifyCD.SelectAll();
                    txtVerifyCD.Focus();
                    return;
                }
            }
            // 密保问题
            else
            {
                // Both the typed answer and the selected question must match. SelectedValue is the
                // messageid column, so strSecretquestion is compared as an id, not as question
                // text.
                if (!strSecretanswer.Equals(txtSecretAnswer.Text.Trim()) || !strSecretquestion.Equals((string)cbbSecretQuestion.SelectedValue))
                {
                    System.Windows.MessageBox.Show(ConvertUtils.GetResource("ERR_MSG_SECRET_ANSWER"), ConvertUtils.GetResource("TITLE_WARING"),
                        MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    txtSecretAnswer.SelectAll();
                    txtSecretAnswer.Focus();
                    return;
                }
            }
            // Reaching this line means the chosen check passed; the reset window opens only when
            // the dialog returns OK.
            MessageBoxResult result = System.Windows.MessageBox.Show(ConvertUtils.GetResource("INFO_MSG_VERIFY_SUCCESS"), ConvertUtils.GetResource("TITLE_INFORMATION"),
                        MessageBoxButton.OK, MessageBoxImage.Information);
            if (result == MessageBoxResult.OK)
            {
                // 重置密码页面显示并将焦点切换到重置密码页面
                ResetPasswordWindow frmResetPassword = new ResetPasswordWindow();
                // Hands the operator id read at load time to the reset window's text box.
                frmResetPassword.txtOperatorid.Text = this.strOperatorid;
                frmResetPassword.Show();

                base.Hide();
            }
        }

        #region 【获取验证码】按钮的事件
        /// <summary>
        /// 【获取验证码】按钮的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnVerifyCD_Click(object sender, RoutedEventArgs e)
        {
            // Each click clears the input and makes a new code, so any earlier code stops
            // matching.
            txtVerifyCD.Text = "";

            // 生成六位验证码
            strVerifyCD = ConvertUtils.CreateValidateCode(6);

            // The payload carries the operator id, nickname, mail and new code; sendData reports
            // the outcome through the out parameter resType.
            WebServiceUtils webServiceUtils = new WebServiceUtils();
            ResultType resType = ResultType.failure;
            VerificationCode verifyCode = new VerificationCode();
            verifyCode.Operatorid = this.strOperatorid;
            verifyCode.Nickname = this.strNickname;
            verifyCode.Mail = this.strOftenusedmail;
            verifyCode.VerifyCode = this.strVerifyCD;
            webServiceUtils.sendData(FeedBackCommandType.sendVerificationCode, verifyCode, out resType);

            // Any result other than success shows the failure message and leaves the button
            // enabled, so the user can retry at once.
            switch (resType)
            {
                case ResultType.success:
                    System.Windows.MessageBox.Show(string.Format(ConvertUtils.GetResource("INFO_MSG_MAIL_SUCCESS"), this.strOftenusedmail),
                        ConvertUtils.GetResource("TITLE_INFORMATION"), MessageBoxButton.OK, MessageBoxImage.Information);

                    // Countdown trace: the count starts at 0, so the text shows 60. Tick 1 shows
                    // 59 and tick 59 shows 1; tick 60 re-enables the button, clears the text and
                    // stops the timer.
                    btnVerifyCD.IsEnabled = false;
                    verifyCDTimeCount = 0;
                    txtblockVerifyCD.Text = string.Format(ConvertUtils.GetResource("INFO_MSG_RELOADVERIFYCD"), (60 - verifyCDTimeCount));
                    verifyCDTimer = new System.Timers.Timer(1000);
                    verifyCDTimer.Elapsed += new System.Timers.ElapsedEventHandler(getVerifyCD_Elapsed);
                    verifyCDTimer.AutoReset = true;
                    verifyCDTimer.Start();
                    break;
                default:
                    System.Windows.MessageBox.Show(ConvertUtils.GetResource("ERR_MSG_MAIL_FAILURE"), ConvertUtils.GetResource("TITLE_WARING"),
                        MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    break;
            }
        }

        private void getVerifyCD_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                // The count is raised on the timer thread before any UI work is queued.
                verifyCDTimeCount++;
                // 更新剩余时间
                if (verifyCDTimeCount >= 60)
                {
                    // Dispatcher.Invoke blocks this timer thread until the UI thread has run the
                    // delegate.
                    this.Dispatcher.Invoke(new Action(delegate
                    {
                        btnVerifyCD.IsEnabled = true;
                        txtblockVerifyCD.Text = string.Empty;
                        verifyCDTimer.Stop();
                    }));
                }
                else
                {
                    this.Dispatcher.Invoke(new Action(delegate
                    {
                        txtblockVerifyCD.Text = string.Format(ConvertUtils.GetResource("INFO_MSG_RELOADVERIFYCD"), (60 - verifyCDTimeCount));
                    }));
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and not rethrown, so a failed tick does not end the timer.
                log.Error("验证码计时器异常", ex);
            }
        }

        #endregion

        #region 初始化
        /// <summary>
        /// 初始化
        /// </summary>
        private void init()
        {
            // The question list is bound before the radio state is reset, so the combo box has a
            // selection when the secret-question grid appears.
            getSecretQuestion();

            getSysShopsInfo();

            // Setting IsChecked can raise the Checked handler, which also sets the grid
            // visibility; the explicit settings below give the same result either way.
            rbBySecretQuestion.IsChecked = true;
            rbByMail.IsChecked = false;

            // 显示画面对应【密保答案】
            gridBySecretAnswer.Visibility = Visibility.Visible;
            gridByMail.Visibility = Visibility.Collapsed;
            txtSecretAnswer.Text = "";
            txtblockVerifyCD.Text = "";
        }

        private void getSecretQuestion()
        {
            // 设置密保问题列表
            string sqlString = string.Format(ConstsSQL.SQL_SELECT_SECRETQUESTION, GlobalsVars.Langcd, "SecretAnswer");

            // If the query yields null or no tables, the combo box is left unbound and
            // SelectedValue stays null.
            DataSet dataSetQ = SQLiteDBManager.Query(sqlString);
            if ((dataSetQ != null) && (dataSetQ.Tables.Count > 0))
            {
                // Shows messagecontent, returns messageid as the selected value, and preselects
                // the first question.
                this.cbbSecretQuestion.ItemsSource = dataSetQ.Tables[0].DefaultView;
                this.cbbSecretQuestion.DisplayMemberPath = "messagecontent";
                this.cbbSecretQuestion.SelectedValuePath = "messageid";
                this.cbbSecretQuestion.SelectedIndex = 0;
            }
        }

        private void getSysShopsInfo()
        {
            // 取得柜台信息
            string sqlString = string.Format(ConstsSQL.SQL_SELECT_SHOPSINFOLIST, "Y");

            DataSet dataSetS = SQLiteDBManager.Query(sqlString);
            // Only the first row is used; any further rows are ignored.
            if ((dataSetS != null) && (dataSetS.Tables.Count > 0)
                && (dataSetS.Tables[0].Rows.Count > 0))
            {
                // An explicit string cast of a DBNull column value throws InvalidCastException.
                this.strOperatorid = (string)dataSetS.Tables[0].Rows[0]["operatorid"];
                this.strNickname = (string)dataSetS.Tables[0].Rows[0]["nickname"];
                this.strSecretquestion = (string)dataSetS.Tables[0].Rows[0]["secretquestion"];
                this.strSecretanswer = (string)dataSetS.Tables[0].Rows[0]["secretanswer"];
                this.strOftenusedmail = (string)dataSetS.Tables[0].Rows[0]["oftenusedmail"];
            }
        }
        #endregion

        #region ControlEffect

        private void cbbSecretQuestion_GotFocus(object sender, RoutedEventArgs e)
        {
            ComboBox cbbSecretQuestion = sender as ComboBox;
            // A vertical gradient, white at the top to light blue at the bottom, marks the focused
            // combo box; LostFocus restores plain white.
            var brush = new LinearGradientBrush();
            brush.EndPoint = new Point(0.5, 1);
            brush.StartPoint = new Point(0.5, 0);
            brush.GradientStops.Add(new GradientStop(Colors.White, 0.0));
            brush.GradientStops.Add(new GradientStop(Color.FromRgb(132, 164, 220), 1.0));
            cbbSecretQuestion.Background = brush;
        }

        private void cbbSecretQuestion_LostFocus(object sender, RoutedEventArgs e)
        {
            ComboBox cbbSecretQuestion = sender as ComboBox;
            cbbSecretQuestion.Background = Brushes.White;
        }

        private void rbBySecretQuestion_GotFocus(object sender, RoutedEventArgs e)
        {
            // Colors the focused radio button's text blue; LostFocus sets it back to black.
            RadioButton rb = sender as RadioButton;
            rb.Foreground = new SolidColorBrush(Color.FromRgb(21, 140, 183));
        }

        private void rbBySecretQuestion_LostFocus(object sender, RoutedEventArgs e)
        {
            RadioButton rb = sender as RadioButton;
            rb.Foreground = Brushes.Black;
        }

        #endregion

        /// <summary>
        /// 窗口加载时初始化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Initialization runs on Loaded rather than in the constructor, so the database reads
            // happen when the window is first shown.
            init();
        }
    }
}
