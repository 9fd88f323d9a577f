/*
 * Drives the login window: it lists saved operator accounts, checks the entered account and
 * password, and on success opens MainWindow and closes itself. The constructor runs init, which
 * starts background threads that check the stored admin password with the server, load global data
 * and prepare the blacklist, then binds the valid local shop-info rows to the operator combo box.
 * loginButton_Click, and GlobalStatus_operatorChange when that event fires, validate input off the
 * UI thread and then take either existAccountLogin (server sign-in, used while FirstLogin is set)
 * or localAccountLogin (checked against stored data). Both paths end in loginSuccess, which waits
 * for the blacklist thread's signal before opening the main window, and worker threads reach the
 * controls through Dispatcher.Invoke or BeginInvoke.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using com.calmenex.syririo.client.Common;
using com.calmenex.syririo.client.Net;
using com.calmenex.syririo.client.Common.Enums;
using System.Threading;
using System.Data;
using System.Data.SQLite;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using System.Runtime.InteropServices;
using com.calmenex.syririo.client.Common.DataBean;
using EvroRel.Common;
using EvroRel;
using EvroRel.Common.DataBeans;

namespace com.calmenex.syririo.client.UI.Login
{
    /// <summary>
    /// LoginWindow.xaml 的交互逻辑
    /// </summary>
    public partial class LoginWindow : Window
    {
        /// <summary>
        /// Shown in the password box in place of a remembered admin password; localAccountLogin
        /// swaps it for GlobalsVars.AdminPassword when the remember box is checked and
        /// isInitAdminPwdRemember is still true, so in that case the literal characters are not
        /// what gets compared.
        /// </summary>
        private const string MASK_PWD = "@@@@@@@@";
        /// <summary>
        /// Set by isServerPwdSamed when its check finishes; localAccountLogin waits on it for at
        /// most 3000 ms before reading isNeedPwdVerifiedFlg and isServerPwdSamedFlg. Being
        /// auto-reset, one signal releases one wait, so a second attempt in the same window waits
        /// out the timeout and then reads the flags as they were left.
        /// </summary>
        private AutoResetEvent checkAdminPwdResetEvent = new AutoResetEvent(false);
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger("syririoLogger");
        /// <summary>
        /// True only while the password box still holds MASK_PWD put there by setRememberPassword
        /// for the admin; any key other than Enter in the password box clears it.
        /// </summary>
        private bool isInitAdminPwdRemember = false;
        /// <summary>
        /// Written by isServerPwdSamed on a background thread: true when no admin password is
        /// stored or the server rejected the stored one, meaning localAccountLogin must check the
        /// typed admin password online.
        /// </summary>
        private bool isNeedPwdVerifiedFlg = false;
        /// <summary>
        /// True after the server accepted the stored admin password; together with
        /// isNeedPwdVerifiedFlg it decides whether localAccountLogin asks the server or compares
        /// with the stored value.
        /// </summary>
        private bool isServerPwdSamedFlg = false;

        /// <summary>
        /// Rows from the local shop-info query with the valid flag 'Y', loaded once in init; they
        /// feed the combo box, setRememberPassword, the non-admin password check and the auto-run
        /// login below.
        /// </summary>
        private DataSet validDS = null;
        /// <summary>
        /// True only while the constructor runs init; btnForgetPassword_Click does nothing until it
        /// is cleared.
        /// </summary>
        private bool isInit = true;

        /// <summary>
        /// Created in init before the blacklist thread starts, set by that thread when it finishes,
        /// and waited on without a timeout in loginSuccess, so the main window opens only after the
        /// blacklist data is loaded.
        /// </summary>
        private AutoResetEvent waitForBlackList;

        public LoginWindow()
        {
            // init must run before the auto-run check below, since it fills validDS and the combo
            // box that the check and loginButton_Click read.
            InitializeComponent();
            init();
            isInit = false;
            this.txtPassword.KeyDown += new System.Windows.Input.KeyEventHandler(txtPassword_KeyDown);
            // With auto-run, a login starts without user input once valid rows exist: an admin
            // first row gets MASK_PWD, which localAccountLogin replaces by the stored admin
            // password because isAutoRun is set, while any other account gets the row's stored
            // password, which the non-admin check compares as typed.
            if (GlobalsVars.isAutoRun && validDS != null && validDS.Tables[0] != null && validDS.Tables[0].Rows.Count > 0)
            {
                if (validDS.Tables[0].Rows[0]["operatorid"].ToString() == GlobalsVars.AdminOperatorid)
                {
                    txtPassword.Password = MASK_PWD;
                }
                else
                {
                    txtPassword.Password = validDS.Tables[0].Rows[0]["password"].ToString();
                }
                // Called with null arguments; the handler reads neither of them.
                loginButton_Click(null, null);
            }

            // Registers the executable path with the autorun argument through
            // GlobalsVars.SetAutoRun on each construction, after any auto-run login has already
            // been started on its thread.
            GlobalsVars.SetAutoRun(Consts.currentDir + "syririo.exe autorun");
            if (!CheckUtils.isCalmeNexVender())
            {
                imgLoginTitle.Source = new BitmapImage(new Uri("/syririo;component/Resources/Images/Login/ico_login_title_TY.png", UriKind.RelativeOrAbsolute));
            }
        }

        private void txtPassword_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter only moves focus to the login button and does not start a login; any other key
            // means the user is editing the password, so the remembered-admin mask no longer
            // stands for the stored password.
            if (e.Key == Key.Enter)
            {
                btnLogin.Focus();
            }
            else
            {
                isInitAdminPwdRemember = false;
            }
        }

        /// <summary>
        /// 登录按钮处理
        /// </summary>
        private void loginButton_Click(object sender, RoutedEventArgs e)
        {
            log.Info("登录处理开始。");
            // The busy indicator is shown and the button disabled before the worker starts; each
            // early-exit branch of the worker and of the login methods turns them back on.
            BusyIndicator.IsBusy = true;
            BusyIndicator.BusyContent = ConvertUtils.GetResource("LOGIN_LOADING");
            btnLogin.IsEnabled = false;
            bool retVal = false;
            // Control values are read here on the UI thread and captured by the worker lambda,
            // since WPF controls cannot be read from another thread. While FirstLogin is set the
            // operator is typed into tbOperatorID; otherwise it is the combo box's selected
            // operatorid.
            string strOperatorid = GlobalsVars.FirstLogin ? tbOperatorID.Text.Trim() : (string)cbbOperatorID.SelectedValue;
            string strPassword = txtPassword.Password;
            // The checks and the login run on a background thread so the window stays responsive;
            // IsBackground lets the process exit without waiting for this thread.
            new Thread(() =>
            {
                log.Info("线程登录开始");
                try
                {
                    // The lowercased account is passed to CheckUtils.checkData with the limits 6
                    // and 20 and three check types; a false result ends the attempt with focus on
                    // whichever account control is visible.
                    retVal = CheckUtils.checkData(strOperatorid.ToLower(), ConvertUtils.GetResource("SHOPSINFO_OPERATORID"), 6, 20, CheckUtils.CheckType.IsNotEmpty, CheckUtils.CheckType.IsNormalCharOrValidEmail, CheckUtils.CheckType.IsLengthStr);
                    if (!retVal)
                    {
                        this.Dispatcher.BeginInvoke((Action)(() =>
                        {
                            if (GlobalsVars.FirstLogin)
                            {
                                tbOperatorID.Focus();
                            }
                            else
                            {
                                cbbOperatorID.Focus();
                            }
                            BusyIndicator.IsBusy = false;
                            btnLogin.IsEnabled = true;
                        }));
                        log.Info("线程登录因账号不正确而结束");
                        return;
                    }

                    // The password is checked here only with IsNotEmpty and zero limits.
                    retVal = CheckUtils.checkData(strPassword, ConvertUtils.GetResource("LOGIN_PASSWORD"), 0, 0, CheckUtils.CheckType.IsNotEmpty);
                    if (!retVal)
                    {
                        this.Dispatcher.BeginInvoke((Action)(() =>
                        {
                            txtPassword.SelectAll();
                            txtPassword.Focus();
                            BusyIndicator.IsBusy = false;
                            btnLogin.IsEnabled = true;
                        }));
                        log.Info("线程登录因密码不正确而结束");
                        return;
                    }

                    // FirstLogin selects the server path with the captured account and password;
                    // otherwise localAccountLogin reads the controls again itself.
                    if (GlobalsVars.FirstLogin)
                    {
                        //已有账号登录
                        existAccountLogin(strOperatorid.ToLower(), strPassword);
                    }
                    else
                    {
                        //本地账号登录
                        localAccountLogin();
                    }
                }
                catch
                {
                    // Any exception from the checks or from either login path only restores the
                    // button and the busy indicator; no message box is shown.
                    this.Dispatcher.BeginInvoke((Action)(() =>
                    {
                        btnLogin.IsEnabled = true;
                        BusyIndicator.IsBusy = false;
                    }));
                }
                log.Info("线程登录结束");
            }) { IsBackground = true }.Start();
            log.Info("登录处理结束。");
        }

        /// <summary>
        /// 本地账号登录处理（包括管理员账号和员工账号）
        /// </summary>
        private void localAccountLogin()
        {
            bool retVal = false;
            string strOperatorID = string.Empty;
            // Dispatcher.Invoke blocks this worker until the UI thread has run the lambda, so
            // strOperatorID is filled before it is compared.
            this.Dispatcher.Invoke((Action)(() =>
            {
                // Lowercased only in the FirstLogin branch; the combo value is used as stored and
                // lowercased at the comparison below.
                strOperatorID = GlobalsVars.FirstLogin ? tbOperatorID.Text.Trim().ToLower() : (string)cbbOperatorID.SelectedValue;
            }));

            if (GlobalsVars.AdminOperatorid.Equals(strOperatorID.ToLower()))
            {
                string rawPassword = string.Empty;
                bool isAdminPwdRemember = false;
                this.Dispatcher.Invoke((Action)(() =>
                {
                    rawPassword = txtPassword.Password;
                    isAdminPwdRemember = cbRememberPassword.IsChecked.Value;
                }));
                // The typed password goes through ConvertUtils.MD5ToString before any comparison,
                // so GlobalsVars.AdminPassword is compared in that converted form.
                string password = ConvertUtils.MD5ToString(rawPassword);

                // The stored admin password is used instead in auto-run, or when the box still
                // shows the untouched mask of a remembered password. For example, typing one key
                // clears isInitAdminPwdRemember, so a box that still shows the same characters
                // afterwards is converted like any other input.
                if (GlobalsVars.isAutoRun || (isAdminPwdRemember && isInitAdminPwdRemember && rawPassword == MASK_PWD))
                {
                    password = GlobalsVars.AdminPassword;
                }

                // Gives isServerPwdSamed up to 3 seconds to set the flags; if it has not finished,
                // both flags keep their initial false values and the local comparison in the else
                // branch is used.
                checkAdminPwdResetEvent.WaitOne(3000);

                // Online check only when the server rejected the stored password or none was
                // stored. success trusts the server and, if the value differs, stores it locally
                // through SQL_UPDATE_RESET_PASSWORD and SetAdminPassword; failure rejects; any
                // other result falls back to the stored value.
                if (isNeedPwdVerifiedFlg && !isServerPwdSamedFlg)
                {
                    WebServiceUtils ws = new WebServiceUtils();
                    ResultType retType = ResultType.failure;
                    ws.sendData(FeedBackCommandType.isAccountCheck, password, out retType);
                    switch (retType)
                    {
                        case ResultType.success:
                            GlobalsVars.SetConnectStatus(true);
                            if (!password.Equals(GlobalsVars.AdminPassword))
                            {
                                SQLiteDBManager.ExecuteSql(string.Format(ConstsSQL.SQL_UPDATE_RESET_PASSWORD, password, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), GlobalsVars.AdminOperatorid, "Y"));
                                GlobalsVars.SetAdminPassword(password);
                            }
                            retVal = true;
                            break;
                        case ResultType.failure:
                            retVal = false;
                            break;
                        default:
                            if (password.Equals(GlobalsVars.AdminPassword))
                            {
                                retVal = true;
                            }
                            else
                            {
                                retVal = false;
                            }
                            break;
                    }
                }
                else
                {
                    if (password.Equals(GlobalsVars.AdminPassword))
                    {
                        retVal = true;
                    }
                    else
                    {
                        retVal = false;
                    }
                }
            }
            else
            {
                // Non-admin path: the account must be one of the valid rows loaded in init, and
                // the typed password is compared with that row's password column exactly as typed,
                // with no MD5ToString step.
                DataRow[] shopsInfoRows = validDS.Tables[0].Select(string.Format(" operatorid='{0}'", strOperatorID.ToLower()));
                if (shopsInfoRows != null && shopsInfoRows.Length > 0)
                {
                    string password = string.Empty;
                    this.Dispatcher.Invoke((Action)(() =>
                    {
                        password = txtPassword.Password;
                    }));

                    // String.Equals here is ordinal and case-sensitive, so "Abc" and "abc" do not
                    // match.
                    if (password.Equals(shopsInfoRows[0]["password"].ToString()))
                    {
                        retVal = true;
                    }
                    else
                    {
                        retVal = false;
                    }
                }
                else
                {
                    retVal = false;
                }
            }

            // A failed check shows the error message and leaves the window open for another try.
            if (!retVal)
            {
                this.Dispatcher.Invoke((Action)(() =>
                {
                    BusyIndicator.IsBusy = false;
                    MessageBox.Show(ConvertUtils.GetResource("ERR_MSG_LOGIN_FAILUE"), ConvertUtils.GetResource("TITLE_WARING"), MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    txtPassword.SelectAll();
                    txtPassword.Focus();
                    btnLogin.IsEnabled = true;
                }));
            }
            else
            {
                // When a server call has marked the connection as up, a background refresh of the
                // admin shop info starts and loginSuccess continues without waiting for it.
                if (GlobalsVars.ConnectStatus)
                {
                    syncShopinfoFromServer2Local();
                }
                loginSuccess();
            }
        }

        private void loginSuccess()
        {
            // Runs on the login worker thread after a check has passed; each control read goes
            // through the dispatcher.
            string isRemember = "N";
            //取得记住密码的状态
            this.Dispatcher.Invoke((Action)(() =>
            {
                if (cbRememberPassword.IsChecked.Value)
                {
                    isRemember = "Y";
                }
            }));
            string strOperatorID = string.Empty;

            this.Dispatcher.Invoke((Action)(() =>
            {
                strOperatorID = GlobalsVars.FirstLogin ? tbOperatorID.Text.Trim() : (string)cbbOperatorID.SelectedValue;
            }));

            // Stores the remember choice 'Y' or 'N' with the current time for the lowercased
            // account, which setRememberPassword reads back through validDS on the next start.
            SQLiteDBManager.ExecuteSql(string.Format(ConstsSQL.SQL_UPDATE_REMEMBER_PASSWORD,isRemember,DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                    strOperatorID.ToLower()));
            //DB读取到全局变量
            GlobalValuesManager.setLoginInfoToGlobal(strOperatorID.ToLower());

            // Blocks until the blacklist thread from init has called Set; there is no timeout, so
            // a slow blacklist load delays the main window.
            waitForBlackList.WaitOne();

            // FirstLogin is cleared here, so a later LoginWindow shows the combo box and the
            // password recovery button instead of sign-up.
            GlobalsVars.SetFirstLogin(false);
            // The client update check runs before the main window opens; any exception is logged
            // and the login continues.
            try
            {
                ClientAutoUpdate clientUpd = new ClientAutoUpdate();
                VersionInfo versionInfo = clientUpd.isNewClientUpdate();
                if (versionInfo != null)
                {
                    this.Dispatcher.BeginInvoke((Action)(() =>
                    {
                        BusyIndicator.BusyContent = string.Format(ConvertUtils.GetResource("SOFTWAREUPDATE_PROGRESSINFO"), ConvertUtils.GetResource("SOFTWAREUPDATE_CLIENTNAME"));
                        // In auto-run the busy indicator is hidden and ClientUpdate receives the
                        // flag; its returned message is shown only outside auto-run.
                        if (GlobalsVars.isAutoRun)
                        {
                            BusyIndicator.Visibility = System.Windows.Visibility.Hidden;
                        }
                    }));
                    string retMsg = clientUpd.ClientUpdate(versionInfo, GlobalsVars.isAutoRun);
                    if (!CheckUtils.IsStrNullOrEmpty(retMsg) && !GlobalsVars.isAutoRun)
                    {
                        this.Dispatcher.Invoke((Action)(() =>
                        {
                            BusyIndicator.IsBusy = false;
                            MessageBox.Show(retMsg, ConvertUtils.GetResource("TITLE_WARING"), MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        }));
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("主画面构造函数执行自动升级代码出错", ex);
            }
            // The main window is created and shown on the UI thread before this window closes;
            // operatorChange is detached so a later event does not try to log in through a closed
            // window.
            this.Dispatcher.Invoke((Action)(() =>
            {
                MainWindow mw = new MainWindow();
                mw.Show();
                mw.ShowActivated = true;
                this.BusyIndicator.IsBusy = false;
                this.Close();
                GlobalStatus.operatorChange -= GlobalStatus_operatorChange;
            }));
        }

        private void cbbOperatorID_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Reloading the remembered password whenever another operator is chosen keeps the box
            // in step with that row's keeppasswordflag.
            setRememberPassword();
        }

        private void btnCloseUp_Click(object sender, RoutedEventArgs e)
        {
            // Closes this window and then shuts down the whole application.
            this.Close();
            Application.Current.Shutdown();
        }

        private void btnMinimum_Click(object sender, RoutedEventArgs e)
        {
            this.WindowState = WindowState.Minimized;
        }

        /// <summary>
        /// Created on first use and reused afterwards; the two fields are cleared each time it is
        /// shown again.
        /// </summary>
        private FindPasswordWindow fpw;
        private void btnForgetPassword_Click(object sender, RoutedEventArgs e)
        {
            if (!isInit)
            {
                // Only the admin account may recover a password; other accounts get a notice
                // naming the admin's nickname.
                if (GlobalsVars.AdminOperatorid.Equals(GlobalsVars.FirstLogin ? tbOperatorID.Text.Trim().ToLower() : (string)cbbOperatorID.SelectedValue))
                {
                    if (fpw == null)
                    {
                        fpw = new FindPasswordWindow();
                    }
                    fpw.txtSecretAnswer.Text = "";
                    fpw.txtblockVerifyCD.Text = "";
                    fpw.Show();
                    // Hidden rather than closed, so this instance and its state remain.
                    this.Hide();
                }
                else
                {
                    MessageBox.Show(string.Format(ConvertUtils.GetResource("FINDPASSWORD_NOTICE"), GlobalsVars.AdminNickName), ConvertUtils.GetResource("TITLE_WARING"), MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
            }
        }

        private void btnSignUP_Click(object sender, RoutedEventArgs e)
        {
            // Opens the sign-up window and closes this one.
            SignUpWindow suw = new SignUpWindow();
            suw.Show();
            this.Close();
        }

        private void cbRememberPassword_Checked(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// 鼠标左键点击时窗口可以移动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        //登录画面的初始化处理
        private void init()
        {
            // Starts the stored admin password check; localAccountLogin later waits for its
            // signal.
            new Thread(isServerPwdSamed) { IsBackground = true }.Start();
            // Assigned before the blacklist thread below is started, because that thread calls Set
            // on it.
            waitForBlackList = new AutoResetEvent(false);
            // Loads several global data sets from the database in the background; nothing in this
            // window waits for this thread.
            new Thread(() =>
            {
                log.Info("DB读取到全局变量-线程开始");
                GlobalValuesManager.setSoftwareUpgradeToGlobal();
                GlobalValuesManager.setCurrencyInfoToGlobal();
                GlobalValuesManager.setExchangeRateInfoToGlobal();
                GlobalValuesManager.setAdvertInfoToGlobal();
                GlobalValuesManager.setSpecificFunctionToGlobal();
                GlobalValuesManager.setCurrencyCountBatchNoToGlobal();
                GlobalValuesManager.getTodayTotal();
                GlobalValuesManager.deleteNoUsedImages();
                log.Info("DB读取到全局变量-线程结束");
            }) { IsBackground = true }.Start();
            new Thread(() =>
            {
                // Initializes blacklist checking and its warning data, then signals the wait in
                // loginSuccess.
                BlackListCheck.InitBlackListCheck();
                GlobalValuesManager.setBlackWaringInfoToGlobal();
                waitForBlackList.Set();
            }) { IsBackground = true }.Start();

            //画面加载事件
            string sql = string.Format(ConstsSQL.SQL_SELECT_VALID_SHOPSINFOLIST, "Y");
            // The valid rows are queried on the UI thread while the threads above run.
            validDS = SQLiteDBManager.Query(sql);
            if (validDS != null && validDS.Tables.Count > 0 && validDS.Tables[0].Rows.Count > 0)
            {
                // Sorting the default view by updatedate descending puts the most recently updated
                // account first, and SelectedIndex 0 then selects it.
                validDS.Tables[0].DefaultView.Sort = "updatedate desc";
                cbbOperatorID.ItemsSource = validDS.Tables[0].DefaultView;
                cbbOperatorID.SelectedValuePath = "operatorid";
                cbbOperatorID.DisplayMemberPath = "operatorid";
                cbbOperatorID.SelectedIndex = 0;

                // Called after selecting index 0 so the box reflects the selected row, then focus
                // goes to the password box.
                setRememberPassword();
                txtPassword.Focus();
            }

            // While FirstLogin is set the account is typed and sign-up offered; otherwise an
            // existing account is chosen and password recovery offered. After this block the
            // teller sync runs and the USB and operatorChange handlers are attached before
            // startUsbServer is called.
            if (GlobalsVars.FirstLogin)
            {
                //处理[注册][忘记密码]的显示和隐藏问题
                btnSignUP.Visibility = Visibility.Visible;
                btnForgetPassword.Visibility = Visibility.Hidden;

                cbbOperatorID.Visibility = Visibility.Hidden;
                tbOperatorID.Visibility = Visibility.Visible;
                tbOperatorID.Focus();
            }
            else
            {
                //处理[用户名Combobox][用户名TextBox].显示和隐藏的问题
                cbbOperatorID.Visibility = Visibility.Visible;
                tbOperatorID.Visibility = Visibility.Hidden;

                btnSignUP.Visibility = Visibility.Hidden;
                btnForgetPassword.Visibility = Visibility.Visible;
            }

            //同步点钞机点钞员信息
            GlobalValuesManager.syncTeller();
            //注册USB连接及拔除操作
            UsbServer.UsbDeviceChanged += (UsbServer_UsbDeviceChanged);
            //点钞机登陆处理
            GlobalStatus.operatorChange += (GlobalStatus_operatorChange);
            //启动USB监听
            UsbServer.startUsbServer();
        }

        /// <summary>
        /// Logs in the operator reported by the operatorChange event without the login button: the
        /// stored row for the id is looked up, its password put into the box, and the same checks
        /// and login paths as loginButton_Click run on the thread that raised the event.
        /// </summary>
        private void GlobalStatus_operatorChange(string operatorId)
        {
            DataSet ds = SQLiteDBManager.Query(string.Format(ConstsSQL.SQL_SELECT_SHOPINFO, operatorId));
            // Checked before any dispatcher call, so an unknown id changes nothing in the window.
            if (ds == null || ds.Tables.Count <= 0 || ds.Tables[0].Rows.Count <= 0)
            {
                return;
            }
            if (operatorId == "")
            {
                return;
            }
            this.Dispatcher.Invoke((Action)(() =>
            {
                BusyIndicator.IsBusy = true;
                BusyIndicator.BusyContent = ConvertUtils.GetResource("LOGIN_LOADING");
            }));
            bool retVal = false;
            string strOperatorid = operatorId;
            // The stored password is put into the box because localAccountLogin reads the password
            // from txtPassword rather than from a parameter.
            string strPassword = ds.Tables[0].Rows[0]["password"].ToString();
            this.Dispatcher.Invoke((Action)(() =>
            {
                // Setting SelectedValue can raise SelectionChanged, which runs
                // setRememberPassword; the password assignment comes after it, so the stored value
                // is what stays in the box.
                cbbOperatorID.SelectedValue = strOperatorid;
                txtPassword.Password = strPassword;
            }));
            try
            {
                retVal = CheckUtils.checkData(strOperatorid.ToLower(), ConvertUtils.GetResource("SHOPSINFO_OPERATORID"), 6, 20, CheckUtils.CheckType.IsNotEmpty, CheckUtils.CheckType.IsNormalCharOrValidEmail, CheckUtils.CheckType.IsLengthStr);
                if (!retVal)
                {
                    this.Dispatcher.BeginInvoke((Action)(() =>
                    {
                        if (GlobalsVars.FirstLogin)
                        {
                            tbOperatorID.Focus();
                        }
                        else
                        {
                            cbbOperatorID.Focus();
                        }
                        BusyIndicator.IsBusy = false;
                        btnLogin.IsEnabled = true;
                    }));
                    log.Info("点钞机线程登录开始线程登录因账号不正确而结束");
                }
                else
                {
                    retVal = CheckUtils.checkData(strPassword, ConvertUtils.GetResource("LOGIN_PASSWORD"), 0, 0, CheckUtils.CheckType.IsNotEmpty);
                    // A failed password check here only clears the busy indicator and leaves
                    // btnLogin as it was.
                    if (!retVal)
                    {
                        this.Dispatcher.BeginInvoke((Action)(() =>
                        {
                            BusyIndicator.IsBusy = false;
                        }));
                        log.Info("点钞机线程登录开始线程登录因密码不正确而结束");
                    }
                    else
                    {
                        if (GlobalsVars.FirstLogin)
                        {
                            //已有账号登录
                            existAccountLogin(strOperatorid.ToLower(), strPassword);
                        }
                        else
                        {
                            //本地账号登录
                            localAccountLogin();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions here are logged, and the button and busy indicator are restored.
                log.Error("点钞机线程登录失败", ex);
                this.Dispatcher.BeginInvoke((Action)(() =>
                {
                    btnLogin.IsEnabled = true;
                    BusyIndicator.IsBusy = false;
                }));
            }
            log.Info("点钞机线程登录开始登录处理结束。");
        }

        private void UsbServer_UsbDeviceChanged(object sender, UsbConnectionEventArgs e)
        {
            // Only on connect and when teller login is allowed: the teller list is synchronized
            // with the device when USBInterface.checkTeller returns false for the last change
            // time.
            if (e.isConnected && GlobalValuesManager.isAllowTellerLogin())
            {
                string lastdate = GlobalsVars.getSysParameter(SysParametersType.TELLER_LASTCHANGE_TIME);
                if (!USBInterface.checkTeller(lastdate))
                {
                    USBInterface.syncTeller(GlobalsVars.tellerList, lastdate);
                }
            }
        }

        private void setRememberPassword() 
        {
            // Fills the password box from validDS for the current operator: checked and filled
            // when the row's keeppasswordflag is 'Y', otherwise cleared and unchecked; an empty or
            // missing validDS also clears both.
            if (validDS != null && validDS.Tables.Count > 0 && validDS.Tables[0].Rows.Count > 0)
            {
                //以非注册登录的情况下默认密码框的值为记住密码的密码值
                DataRow[] editShopInfo = validDS.Tables[0].Select(string.Format(" operatorid='{0}'", GlobalsVars.FirstLogin ? tbOperatorID.Text.Trim().ToLower() : (string)cbbOperatorID.SelectedValue));
                if (editShopInfo != null && editShopInfo.Length > 0 && "Y".Equals(editShopInfo[0]["keeppasswordflag"].ToString()))
                {
                    cbRememberPassword.IsChecked = true;
                    txtPassword.Password = editShopInfo[0]["password"].ToString();

                    // For the admin in combo mode the stored value is not shown; MASK_PWD goes in
                    // and isInitAdminPwdRemember records that the box holds the untouched mask.
                    if (!GlobalsVars.FirstLogin && GlobalsVars.AdminOperatorid == (string)cbbOperatorID.SelectedValue)
                    {
                        txtPassword.Password = MASK_PWD;
                        isInitAdminPwdRemember = true;
                    }
                }
                else
                {
                    txtPassword.Password = "";
                    cbRememberPassword.IsChecked = false;
                }
            }
            else
            {
                txtPassword.Password = "";
                cbRememberPassword.IsChecked = false;
            }
        }

        /// <summary>
        /// 已有账号登录
        /// </summary>
        private void existAccountLogin(string strOperatorID,string strPassword)
        {
            bool retVal = false;

            // Signs in with the server and, on success, stores the returned account locally as the
            // admin before calling loginSuccess.
            this.Dispatcher.Invoke((Action)(() =>
            {
                BusyIndicator.BusyContent = ConvertUtils.GetResource("SERVER_CONNECTING");
            }));
            retVal = false;
            try
            {
                WebServiceUtils ws = new WebServiceUtils();
                ResultType retType = ResultType.failure;
                retVal = false;
                // The request carries the account, the password after MD5ToString, the client
                // version, the vendor code and the counter type, in that order.
                object retObject = ws.sendData(FeedBackCommandType.checkExistAccount,new string[]{strOperatorID,ConvertUtils.MD5ToString(strPassword),VersionControl.getClientVersionNo(),GlobalsVars.getSysParameter(SysParametersType.VENDER_CODE),GlobalStatus.CounterType} , out retType);
                // exception means the server could not be reached and failure a rejected login;
                // any other result is treated as an answer whose errorCode decides.
                switch (retType)
                {
                    case ResultType.exception:
                        this.Dispatcher.Invoke((Action)(() =>
                        {
                            BusyIndicator.IsBusy = false;
                            MessageBox.Show(ConvertUtils.GetResource("ERR_MSG_INTERNET_FAILURE"), ConvertUtils.GetResource("TITLE_WARING"), MessageBoxButton.OK, MessageBoxImage.Exclamation);
                            tbOperatorID.Focus();
                            btnLogin.IsEnabled = true;
                        }));
                        break;
                    case ResultType.failure:
                        this.Dispatcher.Invoke((Action)(() =>
                        {
                            BusyIndicator.IsBusy = false;
                            MessageBox.Show(ConvertUtils.GetResource("ERR_MSG_EXISTACCOUNT_LOGIN_FAILUE"), ConvertUtils.GetResource("TITLE_WARING"), MessageBoxButton.OK, MessageBoxImage.Exclamation);
                            txtPassword.SelectAll();
                            txtPassword.Focus();
                            btnLogin.IsEnabled = true;
                        }));
                        break;
                    default:
                        com.calmenex.syririo.client.ws.loginResultV2 loginInfo = (com.calmenex.syririo.client.ws.loginResultV2)retObject;
                        // Connection status is set before errorCode is examined, so it stays true
                        // even when the login is rejected below.
                        GlobalsVars.SetConnectStatus(true);
                        // errorCode "0" means success: the user is converted, inserted into local
                        // data, and only after a successful insert copied into the admin globals
                        // before loginSuccess.
                        if (loginInfo != null && "0".Equals(loginInfo.errorCode))
                        {
                            ShopsInfo loginShopsInfo = new ShopsInfo();
                            loginShopsInfo = uservo2shopsInfo(loginInfo.user);
                            retVal = GlobalValuesManager.insertShopsInfo(loginShopsInfo);
                            if (retVal)
                            {
                                GlobalsVars.SetAdminOperatorid(loginShopsInfo.Operatorid);
                                GlobalsVars.SetAdminPassword(loginShopsInfo.Password);
                                GlobalsVars.SetAdminNickName(loginShopsInfo.Nickname);
                                GlobalsVars.SetClientID(loginShopsInfo.Clientid);
                                GlobalsVars.SetProvinceName(loginShopsInfo.ProvinceName);
                                GlobalsVars.SetCityName(loginShopsInfo.CityName);
                                GlobalsVars.SetDistrictName(loginShopsInfo.DistrictName);
                                loginSuccess();
                            }
                            else
                            {
                                // If the insert fails, the fatal message is shown and focus
                                // returns to the account box.
                                this.Dispatcher.Invoke((Action)(() =>
                                {
                                    BusyIndicator.IsBusy = false;
                                    MessageBox.Show(ConvertUtils.GetResource("ERR_MSG_EXISTACCOUNT_LOGIN_FATAL"), ConvertUtils.GetResource("TITLE_WARING"), MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                    tbOperatorID.SelectAll();
                                    tbOperatorID.Focus();
                                    btnLogin.IsEnabled = true;
                                }));
                            }
                        }
                        else
                        {
                            this.Dispatcher.Invoke((Action)(() =>
                            {
                                BusyIndicator.IsBusy = false;
                                MessageBox.Show(ConvertUtils.GetResource("ERR_MSG_EXISTACCOUNT_LOGIN_FAILUE"), ConvertUtils.GetResource("TITLE_WARING"), MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                txtPassword.SelectAll();
                                txtPassword.Focus();
                                btnLogin.IsEnabled = true;
                            }));
                        }
                        break;
                }
            }
            catch (Exception ee)
            {
                log.Error("已有账号登录失败！", ee);
                this.Dispatcher.Invoke((Action)(() =>
                {
                    BusyIndicator.IsBusy = false;
                    MessageBox.Show(ConvertUtils.GetResource("ERR_MSG_EXISTACCOUNT_LOGIN_FATAL"), ConvertUtils.GetResource("TITLE_WARING"), MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    tbOperatorID.Focus();
                    btnLogin.IsEnabled = true;
                }));
            }
        }

        public static bool CapsLockStatus
        {
            get
            {
                // Reads the 256-byte key state with GetKeyboardState; index 0x14 is the Windows
                // virtual-key code for Caps Lock, whose low bit means toggled on, so 0x01 (on) or
                // 0x81 (on and held down) gives true.
                Byte[] keystate = new Byte[256];
                GetKeyboardState(keystate);
                return ((keystate[0x14] == 0x81) || (keystate[0x14] == 0x01));
            }
        }

        /// <summary>
        /// Win32 import used by CapsLockStatus.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern int GetKeyboardState(byte[] pbKeyState);  


        private void cbbOperatorID_GotFocus(object sender, RoutedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            // Vertical gradient from white at the top to RGB 132,164,220 at the bottom while the
            // combo box has focus; cbbOperatorID_LostFocus puts back plain white.
            LinearGradientBrush brush = new LinearGradientBrush();
            brush.EndPoint = new Point(0.5, 1);
            brush.StartPoint = new Point(0.5, 0);
            brush.GradientStops.Add(new GradientStop(Colors.White, 0));
            brush.GradientStops.Add(new GradientStop(Color.FromRgb(132, 164, 220), 1));
            cb.Background = brush;
        }

        private void cbbOperatorID_LostFocus(object sender, RoutedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            cb.Background = Brushes.White;
        }

        private void cbRememberPassword_GotFocus(object sender, RoutedEventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            // Blue text RGB 21,140,183 marks the focused checkbox; cbRememberPassword_LostFocus
            // restores black.
            cb.Foreground = new SolidColorBrush(Color.FromRgb(21, 140, 183));
        }

        private void cbRememberPassword_LostFocus(object sender, RoutedEventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            cb.Foreground = Brushes.Black;
        }

        private ShopsInfo uservo2shopsInfo(com.calmenex.syririo.client.ws.userToClientV2 userInfo)
        {
            // Maps the server's user record to a local ShopsInfo for insertion: Adminflag and
            // Validflag are 'Y', Keeppasswordflag 'N', Localcurrency empty, and the two dates come
            // from ToString of the server values.
            ShopsInfo shopsinfo = new ShopsInfo();
            shopsinfo.Operatorid = userInfo.account;
            shopsinfo.Nickname = userInfo.nickName;
            // pwd is kept as the server returned it and later becomes GlobalsVars.AdminPassword,
            // which localAccountLogin compares with MD5ToString of the typed password.
            shopsinfo.Password = userInfo.pwd;
            shopsinfo.Secretquestion = userInfo.pwdquestion;
            shopsinfo.Secretanswer = userInfo.pwdanswer;
            shopsinfo.Oftenusedtel = userInfo.telephone;
            shopsinfo.Mobileno = userInfo.mobilephone;
            shopsinfo.Oftenusedmail = userInfo.email;
            shopsinfo.Shopsname = userInfo.companyname;
            shopsinfo.Localcurrency = "";
            shopsinfo.Province = userInfo.province;
            shopsinfo.ProvinceName = userInfo.provinceName;
            shopsinfo.City = userInfo.city;
            shopsinfo.CityName = userInfo.cityName;
            shopsinfo.District = userInfo.district;
            shopsinfo.DistrictName = userInfo.districtName;
            shopsinfo.Street = userInfo.address;
            shopsinfo.Adminflag = "Y";
            shopsinfo.Validflag = "Y";
            shopsinfo.Keeppasswordflag = "N";
            shopsinfo.Clientid = userInfo.clientID;
            shopsinfo.Insertdate = userInfo.createdDate.ToString();
            shopsinfo.Updatedate = userInfo.updatedDate.ToString();
            // An empty country falls back to GlobalsVars.Countrycd, while Langcd is always the
            // local language.
            if (string.IsNullOrEmpty(userInfo.country))
            {
                shopsinfo.Countrycd = GlobalsVars.Countrycd;
            }
            else
            {
                shopsinfo.Countrycd = userInfo.country;
            }
            shopsinfo.Langcd = GlobalsVars.Langcd;

            // 如果账号的语言不是本地语言，则通过账号返回的语言进行切换，如果账号语言和本地语言匹配则不需要切换
            if (userInfo.language != GlobalsVars.Langcd)
            {
                // When the account's language differs from the local one, the admin globals are
                // set here and the record, which carries the local Langcd, is sent to the server
                // in the background; existAccountLogin sets the same globals again after the
                // insert.
                GlobalsVars.SetAdminOperatorid(shopsinfo.Operatorid);
                GlobalsVars.SetAdminPassword(shopsinfo.Password);
                switchLangToServer(shopsinfo);
            }
            return shopsinfo;
        }

        private void switchLangToServer(ShopsInfo shopsinfo)
        {
            // A null record sends nothing.
            if(shopsinfo == null){
                return;
            }
            // Fire-and-forget: the updateAccount request runs on a background thread, its result
            // is not read and any exception is dropped.
            new Thread(() => {
                try
                {
                    WebServiceUtils ws = new WebServiceUtils();
                    ResultType retType = ResultType.failure;
                    // 发送语言切换请求
                    ws.sendData(FeedBackCommandType.updateAccount, shopsinfo, out retType);
                }
                catch
                {
                }
            }){IsBackground=true}.Start();
        }

        private void isServerPwdSamed()
        {
            try
            {
                // Sets the two flags for localAccountLogin and signals checkAdminPwdResetEvent on
                // both exits. With no stored admin password an online check is required; success
                // marks the stored password as matching the server; failure requires an online
                // check; any other result or an exception leaves the local comparison in use.
                if (string.IsNullOrEmpty(GlobalsVars.AdminPassword))
                {
                    isNeedPwdVerifiedFlg = true;
                    checkAdminPwdResetEvent.Set();
                    return;
                }
                WebServiceUtils ws = new WebServiceUtils();
                ResultType retType = ResultType.failure;
                // The stored value is sent as it is, without MD5ToString, in the same form that
                // localAccountLogin compares.
                ws.sendData(FeedBackCommandType.isAccountCheck, GlobalsVars.AdminPassword, out retType);

                switch (retType)
                {
                    case ResultType.success:
                        GlobalsVars.SetConnectStatus(true);
                        isNeedPwdVerifiedFlg = false;
                        isServerPwdSamedFlg = true;
                        break;
                    case ResultType.failure:
                        isNeedPwdVerifiedFlg = true;
                        isServerPwdSamedFlg = false;
                        break;
                    default:
                        isNeedPwdVerifiedFlg = false;
                        break;
                }
            }
            catch
            {
                isNeedPwdVerifiedFlg = false;
            }
            checkAdminPwdResetEvent.Set();
        }

        private void syncShopinfoFromServer2Local()
        {
            // Refreshes the admin's local shop info from the server in the background after a
            // local login; only a success with errorCode "0" and a user leads to a write, and
            // errors are logged.
            new Thread(() =>
            {
                try
                {
                    WebServiceUtils ws = new WebServiceUtils();
                    ResultType retType = ResultType.failure;
                    // The stored admin id and password are sent as they are, without the
                    // MD5ToString step that existAccountLogin applies to a typed password.
                    object retObject = ws.sendData(FeedBackCommandType.checkExistAccount, new string[] { GlobalsVars.AdminOperatorid, GlobalsVars.AdminPassword, VersionControl.getClientVersionNo(), GlobalsVars.getSysParameter(SysParametersType.VENDER_CODE), GlobalStatus.CounterType }, out retType);
                    switch (retType)
                    {
                        case ResultType.success:
                            com.calmenex.syririo.client.ws.loginResultV2 loginInfo = (com.calmenex.syririo.client.ws.loginResultV2)retObject;
                            if (loginInfo != null && "0".Equals(loginInfo.errorCode) &&
                                loginInfo.user != null)
                            {
                                // Only profile and address fields are copied; password, language
                                // and flags are not part of this update.
                                ShopsInfo loginShopsInfo = new ShopsInfo();
                                loginShopsInfo.Nickname = loginInfo.user.nickName;
                                loginShopsInfo.Secretquestion = loginInfo.user.pwdquestion;
                                loginShopsInfo.Secretanswer = loginInfo.user.pwdanswer;
                                loginShopsInfo.Oftenusedtel = loginInfo.user.telephone;
                                loginShopsInfo.Oftenusedmail = loginInfo.user.email;
                                loginShopsInfo.Mobileno = loginInfo.user.mobilephone;
                                loginShopsInfo.Shopsname = loginInfo.user.companyname;
                                loginShopsInfo.Province = loginInfo.user.province;
                                loginShopsInfo.ProvinceName = loginInfo.user.provinceName;
                                loginShopsInfo.City = loginInfo.user.city;
                                loginShopsInfo.CityName = loginInfo.user.cityName;
                                loginShopsInfo.District = loginInfo.user.district;
                                loginShopsInfo.DistrictName = loginInfo.user.districtName;
                                loginShopsInfo.Street = loginInfo.user.address;
                                loginShopsInfo.Operatorid = loginInfo.user.account;
                                loginShopsInfo.Countrycd = loginInfo.user.country;
                                // The parameterized update runs only when the company name is not
                                // empty.
                                if (!CheckUtils.IsStrNullOrEmpty(loginShopsInfo.Shopsname))
                                {
                                    SQLiteParameter[] parameters = {
                                                                   SQLiteDBManager.MakeSQLiteParameter("@operatorid", DbType.String,loginShopsInfo.Operatorid),

                                                                   SQLiteDBManager.MakeSQLiteParameter("@nickname", DbType.String,loginShopsInfo.Nickname),
                                                                   SQLiteDBManager.MakeSQLiteParameter("@secretquestion", DbType.String,loginShopsInfo.Secretquestion),
                                                                   SQLiteDBManager.MakeSQLiteParameter("@secretanswer", DbType.String,loginShopsInfo.Secretanswer),
                                                                   SQLiteDBManager.MakeSQLiteParameter("@oftenusedtel", DbType.String,loginShopsInfo.Oftenusedtel),
                                                                   SQLiteDBManager.MakeSQLiteParameter("@mobileno", DbType.String,loginShopsInfo.Mobileno),
                                                                   SQLiteDBManager.MakeSQLiteParameter("@oftenusedmail", DbType.String,loginShopsInfo.Oftenusedmail),
                                                                   SQLiteDBManager.MakeSQLiteParameter("@shopsname", DbType.String,loginShopsInfo.Shopsname),
                                                                   SQLiteDBManager.MakeSQLiteParameter("@countrycd", DbType.String,loginShopsInfo.Countrycd),
                                                                   SQLiteDBManager.MakeSQLiteParameter("@province", DbType.String,loginShopsInfo.Province),
                                                                   SQLiteDBManager.MakeSQLiteParameter("@city", DbType.String,loginShopsInfo.City),
                                                                   SQLiteDBManager.MakeSQLiteParameter("@district", DbType.String,loginShopsInfo.District),
                                                                SQLiteDBManager.MakeSQLiteParameter("@provincename", DbType.String,loginShopsInfo.ProvinceName),
                                                                SQLiteDBManager.MakeSQLiteParameter("@cityname", DbType.String,loginShopsInfo.CityName),
                                                                SQLiteDBManager.MakeSQLiteParameter("@districtname", DbType.String,loginShopsInfo.DistrictName),
                                                                   SQLiteDBManager.MakeSQLiteParameter("@street", DbType.String,loginShopsInfo.Street)
        							};
                                    SQLiteDBManager.ExecuteSql(ConstsSQL.SQL_UPDATE_SHOPSINFO_SYNC, parameters);
                                }
                            }
                            break;
                    }
                }
                catch (Exception ee)
                {
                    log.Error("异步线程同步服务器的商家信息到本地（语言除外）失败！", ee);
                }
            }) { IsBackground = true }.Start();
        }
    }
}
