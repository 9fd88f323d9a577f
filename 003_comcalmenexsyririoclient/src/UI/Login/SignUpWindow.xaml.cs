/*
 * Runs a window that either registers a new administrator account or edits the existing one,
 * choosing the mode from GlobalsVars.FirstLogin each time it decides what to show, check or save.
 * When the window opens, init starts a background thread that fetches the country, province, city
 * and district lists from the web service and raises the static update event. Its handler moves
 * each list onto the UI thread and picks a default, either from the IP-based lookup or from the
 * keys read out of the local SQLite row, and the keys it records feed the thread's next request.
 * In registration mode the user first requests a verification code by SMS; the code is kept in
 * memory and compared with the typed one, while a one-second timer holds the send button off for
 * sixty ticks. On submit, checkInput validates the fields in screen order, getInputData builds a
 * ShopsInfo, and the server call always comes first, so the local row is inserted or updated only
 * after the server reports success.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Data.SQLite;
using System.Data;
using System.Threading;
using System.Windows.Threading;
using System.Timers;
using com.calmenex.syririo.client.Common;
using com.calmenex.syririo.client.Common.DataBean;
using com.calmenex.syririo.client.Common.Enums;
using com.calmenex.syririo.client.Net;
using com.calmenex.syririo.client.ws;
using com.calmenex.syririo.client.UI.Weather;
using log4net;

namespace com.calmenex.syririo.client.UI.Login
{
    /// <summary>
    /// SignUpWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class SignUpWindow : Window
    {
        #region private fields

        /// <summary>
        /// Shared logger for failures in the address load, the local update, the verification timer
        /// and a missing server code.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger("syririoLogger");

        //加密密码的掩码
        private const String MASK_PWD = "@@@@@@@@";
        // 从网络下载一个委托变量，装载与某事件对应的所有委托
        private static UpdateEventHandler ge = null;
        /// <summary>
        /// Client id from the server: set from the registration reply in registration mode, or read
        /// from the local row by getShopsInfo in edit mode. getInputData copies it into every
        /// ShopsInfo it builds.
        /// </summary>
        private string strClientID = "";

        //用来判断能否与总部连接
        private bool isConnectedServer = true;

        //定义一个后台线程，用来去除UI线程阻塞
        private Thread initThread = null;

        // IP地址信息Bean
        private AddressViaIP ipBean = null;

        //修改状态下原先的密码
        private String strOldModifyPWD = "";

        // 国家编号
        private string strCountryKey = "";

        // 省份编号
        private string strProvinceKey = "";

        // 城市编号
        private string strCityKey = "";

        // 区县编号
        private string strDistrictKey = "";

        // 初始化timer的时间
        private int verifyCDTimeCount = 0;

        // 验证码计时器
        private System.Timers.Timer verifyCDTimer = null;

        // 获取到的验证码
        private string strVerifyCD = "";

        // 用来保存发送过短信的operatorid
        private string sendedMsgOperatorid = "";

        #endregion

        // 地名下拉菜单更新事件
        private static event UpdateEventHandler OnUpdateEventHandler
        {
            // The event and its backing delegate ge are both static, so handlers added by every
            // SignUpWindow instance share one invocation list, and the init thread calls ge
            // directly rather than raising the event through this accessor.
            add
            {
                ge += value;
            }
            remove
            {
                // Delegate removal matches on target and method, so the new delegate built in
                // btnClose_Click removes the one the constructor added for this same window.
                ge -= value;
            }
        }

        #region Constructor

        /// <summary>
        /// InitializeComponent must run first because the handler and init both use named controls.
        /// The handler is subscribed before init so that the lists the background thread raises
        /// find this window's handler already in place.
        /// </summary>
        public SignUpWindow()
        {
            InitializeComponent();

            OnUpdateEventHandler += new UpdateEventHandler(this.ws_OnUpdateEventHandler);
            
            // When the vendor check in CheckUtils returns false, the title image is replaced with
            // another resource from the same assembly; otherwise the image set in the markup is
            // kept.
            if (!CheckUtils.isCalmeNexVender())
            {
                imgLoginTitle.Source = new BitmapImage(new Uri(@"/syririo;component/Resources/Images/Login/ico_login_title_TY.png", UriKind.RelativeOrAbsolute));
            }
            // Fills the secret question list, sets up the controls for the current mode and starts
            // the address-loading thread; the sign-up button stays disabled until that thread
            // finishes.
            init();
        }
        #endregion

        #region private methods
        ///// <summary>
        ///// what to do when close button is clicked
        ///// </summary>
        ///// <param name="sender"></param>
        ///// <param name="e"></param>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // Detaches this window from the shared update event and stops the address thread. Any
            // exception thrown by these steps is swallowed, so closing goes ahead either way.
            try
            {
                OnUpdateEventHandler -= new UpdateEventHandler(this.ws_OnUpdateEventHandler);
                // Abort raises ThreadAbortException inside the address thread, and that thread's
                // dedicated catch block ends it without showing any message.
                this.initThread.Abort();
            }
            catch
            {
            }

            // 如果是初次登录，则点击关闭按钮视为退出系统
            if (GlobalsVars.FirstLogin)
            {
                // In registration mode a new LoginWindow is shown and activated before this window
                // closes; in edit mode the window only closes.
                LoginWindow login = new LoginWindow();
                login.Show();
                login.ShowActivated = true;
                this.Close();
            }
            else
            {
                this.Close();
            }
        }

        /// <summary>
        /// 最小化按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnMinimum_Click(object sender, RoutedEventArgs e)
        {
            this.WindowState = System.Windows.WindowState.Minimized;
        }

        /// <summary>
        /// when window is clicked,window devlop movement
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // DragMove lets the user move the window by dragging anywhere on it. It has to run
            // while the left button is down, which this handler's event guarantees.
            this.DragMove();
        }

        /// <summary>
        /// サインアップボタンをクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSignUp_Click(object sender, RoutedEventArgs e)
        {
            // 禁止按钮点击
            btnSignUp.IsEnabled = false;
            // The finally block re-enables the button on every path, including a failed
            // validation, a server error or an exception. On the success paths the window is
            // already closing when this runs.
            try
            {
                // 数据库操作的结果
                bool blnResult = false;
                // 向服务器注册登录时的WebService对象
                WebServiceUtils webservice = null;
                // 向服务器注册登录时的WebService的返回
                ResultType resultType = ResultType.failure;

                // 录入数据格式检查
                if (checkInput())
                {
                    // Built once and reused for the uniqueness check, the server call and the
                    // local write. A newly typed password is already hashed here.
                    ShopsInfo shopsinfo = getInputData();

                    // The same WebServiceUtils instance serves both the uniqueness check and the
                    // registration call in this branch.
                    webservice = new WebServiceUtils();

                    // 初次登录
                    if (GlobalsVars.FirstLogin)
                    {
                        //核查登录用户是否唯一
                        webservice.sendData(FeedBackCommandType.isAccountUnique, shopsinfo.Operatorid, out resultType);
                        // exception means the server could not be reached, and the
                        // connection-failure message is shown. failure shows the unique-account
                        // message. Any other result goes on to register the account.
                        switch (resultType)
                        {
                            case ResultType.exception:
                                MessageBox.Show(ConvertUtils.GetResource("ERR_MSG_INTERNET_FAILURE"),
                                            ConvertUtils.GetResource("TITLE_WARING"),
                                            MessageBoxButton.OK,
                                            MessageBoxImage.Warning);
                                break;
                            case ResultType.failure:
                                MessageBox.Show(ConvertUtils.GetResource("ERR_MSG_SIGNUP_UNIQUE_ACCOUNT"),
                                            ConvertUtils.GetResource("TITLE_WARING"),
                                            MessageBoxButton.OK,
                                            MessageBoxImage.Warning);
                                break;
                            // The registration call overwrites resultType. Only success reads the
                            // returned object as the new client id.
                            default:
                                // 向服务器注册
                                object obj = webservice.sendData(FeedBackCommandType.registerAccount, shopsinfo, out resultType);

                                // 如果向服务器注册成功
                                if (resultType == ResultType.success)
                                {
                                    // 返回的ClientId：
                                    strClientID = ((String)obj);
                                    // The client id is set before the insert, so the local row
                                    // carries the id the server assigned.
                                    shopsinfo.Clientid = strClientID;

                                    // 插入到本地数据库
                                    blnResult = GlobalValuesManager.insertShopsInfo(shopsinfo);
                                }

                                // 插入到本地成功
                                if (blnResult)
                                {
                                    // Reached only when both the server registration and the local
                                    // insert succeeded.
                                    MessageBox.Show(ConvertUtils.GetResource("INFO_MSG_SIGNUP_INSERT"),
                                                    ConvertUtils.GetResource("TITLE_INFORMATION"),
                                                    MessageBoxButton.OK,
                                                    MessageBoxImage.Information);

                                    // The session globals change only after both writes succeed.
                                    // Clearing the first-login flag means this window opens in
                                    // edit mode from then on, and the password stored is the
                                    // hashed value from getInputData.
                                    GlobalsVars.SetFirstLogin(false);
                                    GlobalsVars.SetAdminOperatorid(shopsinfo.Operatorid);
                                    GlobalsVars.SetAdminPassword(shopsinfo.Password);
                                    GlobalsVars.SetAdminNickName(shopsinfo.Nickname);
                                    GlobalsVars.SetClientID(shopsinfo.Clientid);
                                    GlobalsVars.SetProvinceName(shopsinfo.ProvinceName);
                                    GlobalsVars.SetCityName(shopsinfo.CityName);
                                    GlobalsVars.SetDistrictName(shopsinfo.DistrictName);

                                    // Returns to the login window so the user signs in with the
                                    // account just created.
                                    LoginWindow win = new LoginWindow();
                                    win.Show();
                                    win.ShowActivated = true;
                                    this.Close();
                                }
                                else
                                {
                                    // Shown both when the server registration did not succeed and
                                    // when the local insert failed, because blnResult stays false
                                    // in either case.
                                    MessageBox.Show(ConvertUtils.GetResource("ERR_MSG_SIGNUP_INSERT"),
                                                    ConvertUtils.GetResource("TITLE_WARING"),
                                                    MessageBoxButton.OK,
                                                    MessageBoxImage.Warning);
                                }
                                break;
                        }
                    }
                    // 修改
                    else
                    {
                        // 向服务器修改
                        webservice.sendData(FeedBackCommandType.updateAccount, shopsinfo, out resultType);
                        // Any result other than success, including failure, shows the
                        // connection-failure message. Unlike the registration branch, exception
                        // and failure are not told apart here.
                        if (resultType == ResultType.success)
                        {
                            // 根据输入数据，修改本地数据库
                            blnResult = updateShopsInfo(shopsinfo);

                            if (blnResult)
                            {
                                MessageBox.Show(ConvertUtils.GetResource("INFO_MSG_SIGNUP_UPDATE"),
                                                ConvertUtils.GetResource("TITLE_INFORMATION"),
                                                MessageBoxButton.OK,
                                                MessageBoxImage.Information);

                                // The operator id and client id are not reset because the id field
                                // is disabled in edit mode, so those values cannot change.
                                GlobalsVars.SetAdminPassword(shopsinfo.Password);
                                GlobalsVars.SetAdminNickName(shopsinfo.Nickname);
                                GlobalsVars.SetProvinceName(shopsinfo.ProvinceName);
                                GlobalsVars.SetCityName(shopsinfo.CityName);
                                GlobalsVars.SetDistrictName(shopsinfo.DistrictName);

                                // 遍历所有与本窗口此时关联的windows
                                foreach (Window win in Application.Current.Windows)
                                {
                                    // Only the first MainWindow found gets the new nickname.
                                    // LoginInfo.Nickname is changed only when such a window
                                    // exists.
                                    if (win.GetType() == typeof(MainWindow))
                                    {
                                        GlobalsVars.LoginInfo.Nickname = shopsinfo.Nickname;
                                        ((MainWindow)win).lblNickname.Content = GlobalsVars.LoginInfo.Nickname;
                                        break;
                                    }
                                }

                                // 天气情报刷新
                                ThreadStart thread_weather = new ThreadStart(WeatherQuery.Query);
                                // Weather is queried again on a background thread after the
                                // province, city and district globals above change. IsBackground
                                // keeps this thread from holding the process open.
                                Thread trd_weather = new Thread(thread_weather);
                                trd_weather.IsBackground = true;
                                trd_weather.Start();

                                this.Close();
                            }
                            else
                            {
                                MessageBox.Show(ConvertUtils.GetResource("ERR_MSG_SIGNUP_UPDATE"),
                                                ConvertUtils.GetResource("TITLE_WARING"),
                                                MessageBoxButton.OK,
                                                MessageBoxImage.Warning);
                            }
                        }
                        else
                        {
                            MessageBox.Show(ConvertUtils.GetResource("ERR_MSG_INTERNET_FAILURE"),
                                                ConvertUtils.GetResource("TITLE_WARING"),
                                                MessageBoxButton.OK,
                                                MessageBoxImage.Warning);
                        }
                    }
                }
            }
            finally
            {
                // 恢复按钮点击
                btnSignUp.IsEnabled = true;
            }
        }

        /// <summary>
        /// Reloads the province list for the chosen country. The check is skipped while
        /// strCountryKey is empty; in registration mode ws_OnUpdateEventHandler selects the first
        /// country before it records the key, so that first selection does not trigger a fetch
        /// here. The web call runs on the UI thread and blocks it until the reply arrives.
        /// </summary>
        private void cbbCountry_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!String.IsNullOrEmpty((string)cbbCountry.SelectedValue) && !String.IsNullOrEmpty(strCountryKey))
            {
                // The lower levels are cleared first, so a failed lookup leaves them empty rather
                // than showing entries from the previous country.
                cbbProvince.ItemsSource = null;
                cbbCity.ItemsSource = null;
                cbbDistrict.ItemsSource = null;

                object objResult = getProvinceList((string)cbbCountry.SelectedValue);
                if (objResult != null)
                {
                    // The result is an array of wsItem whose key member is the stored value and
                    // whose value member is the displayed name.
                    cbbProvince.ItemsSource = (wsItem[])objResult;
                    cbbProvince.SelectedValuePath = "key";
                    cbbProvince.DisplayMemberPath = "value";
                    // Selecting the first entry raises cbbProvince_SelectionChanged, which goes on
                    // to load cities once strProvinceKey is non-empty.
                    cbbProvince.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Works like the country handler, one level down: it clears the city and district lists,
        /// then loads cities for the chosen province once strProvinceKey has been recorded.
        /// </summary>
        private void cbbProvince_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!String.IsNullOrEmpty((string)cbbProvince.SelectedValue) && !String.IsNullOrEmpty(strProvinceKey))
            {
                cbbCity.ItemsSource = null;
                cbbDistrict.ItemsSource = null;

                object objResult = getCityList((string)cbbProvince.SelectedValue);
                if (objResult != null)
                {
                    cbbCity.ItemsSource = (wsItem[])objResult;
                    cbbCity.SelectedValuePath = "key";
                    cbbCity.DisplayMemberPath = "value";
                    cbbCity.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Needs a selected province, a selected city and a recorded strCityKey before it fetches
        /// the districts.
        /// </summary>
        private void cbbCity_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!String.IsNullOrEmpty((string)cbbProvince.SelectedValue)
                && !String.IsNullOrEmpty((string)cbbCity.SelectedValue)
                && !String.IsNullOrEmpty(strCityKey))
            {
                cbbDistrict.ItemsSource = null;

                // Passes both the province and city keys and fills the district list with the
                // result; selecting index 0 picks its first entry.
                object objResult = getDistrictList((string)cbbProvince.SelectedValue,
                                                   (string)cbbCity.SelectedValue);
                if (objResult != null)
                {
                    cbbDistrict.ItemsSource = (wsItem[])objResult;
                    cbbDistrict.SelectedValuePath = "key";
                    cbbDistrict.DisplayMemberPath = "value";
                    cbbDistrict.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Clears the answer whenever the question changes. getShopsInfo sets the question before
        /// the answer, so the answer it loads is not cleared by this handler.
        /// </summary>
        private void cbbSecretQuestion_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            txtSecretAnswer.Text = "";
        }

        // 登录画面画面初始化
        private void init()
        {
            // Disabled until the address thread ends. Its final Dispatcher callback, or its error
            // path, turns the button back on.
            btnSignUp.IsEnabled = false;
            // 获取密保问题下拉列表
            getSecretQuestion();

            // 初次启动系统
            if (GlobalsVars.FirstLogin)
            {
                // Registration mode: no answer is stored yet, so the mask box that covers the
                // answer is hidden.
                this.Title = ConvertUtils.GetResource("BUTTON_SIGNUP");
                btnSignUp.Content = ConvertUtils.GetResource("BUTTON_SIGNUP");

                this.pbSecretAnswer.Visibility = Visibility.Hidden;
                txtOperatorID.Focus();
            }
            else
            {
                this.Title = ConvertUtils.GetResource("BUTTON_MODIFY");
                btnSignUp.Content = ConvertUtils.GetResource("BUTTON_MODIFY");

                // Edit mode: the account id cannot be changed, the verification code controls are
                // hidden because no code is checked on update, and the mask box covers the loaded
                // secret answer.
                txtOperatorID.IsEnabled = false;
                pbSecretAnswer.Visibility = Visibility.Visible;
                btnVerifyCD.Visibility = System.Windows.Visibility.Hidden;
                txtVerifyCD.Visibility = System.Windows.Visibility.Hidden;
                lblOperatorIDMask.Visibility = System.Windows.Visibility.Hidden;

                // Runs before the thread starts, so the country, province, city and district keys
                // it reads from the local row are already set when the thread checks them.
                getShopsInfo();
                txtNickName.Focus();
            }

            // 取得IP地址对应的地区和设定初始值
            initThread = new Thread(new ThreadStart(delegate
            {
                // Each stage below runs only if the stage before it left a key behind. The
                // handler, called synchronously through ge, is what sets those keys in
                // registration mode.
                try
                {
                    // 定义一个interface对象，用来存储获取到的wsItem数组
                    wsItem[] wsInterface = null;

                    // 用来存储查询IP得到的对象	
                    if (GlobalsVars.FirstLogin)
                    {
                        // The IP lookup runs only in registration mode. When ipBean ends up null,
                        // the handler has no names to match and falls back to the first entry of
                        // each list.
                        AddressQueryViaIP addressManager = new AddressQueryViaIP();
                        addressManager.Query(out ipBean);
                        if (Object.ReferenceEquals(ipBean, null))
                        {
                            // 如果上面获取不到地名，那么直接重新赋给ipBean一个null值，重取ipBean的区域默认值。
                            ipBean = null;
                        }
                    }
                    ///////////////////////////////////////////////////// 取得国家列表、默认值
                    // 用对象得到的国家列表数据，存储到wsInterface对象中
                    wsInterface = (wsItem[])this.getCountryList();

                    // 创建一个事件
                    UpdateEventArgs updateEventArgs = new UpdateEventArgs(wsInterface, null, null, null);

                    // 如果不是  空事件
                    if (ge != null)
                    {
                        // ge runs the subscribed handlers on this thread. ws_OnUpdateEventHandler
                        // uses Dispatcher.Invoke, which waits for the UI thread, so any key it
                        // records is already visible to the check that follows.
                        ge(this, updateEventArgs);
                    }

                    ////////////////////////////////////////////////////// 取得省列表
                    if (this.strCountryKey.Trim().Length > 0)
                    {
                        // If the country list failed, the handler received null and, in
                        // registration mode, strCountryKey stays empty. This fetch and the ones
                        // after it are then skipped, and the final callback shows the connection
                        // message because isConnectedServer is false.
                        wsInterface = (wsItem[])this.getProvinceList(this.strCountryKey);
                        updateEventArgs = new UpdateEventArgs(null, wsInterface, null, null);
                        if (ge != null)
                        {
                            ge(this, updateEventArgs);
                        }
                    }

                    ////////////////////////////////////////////////////// 取得市列表
                    if (this.strProvinceKey.Trim().Length > 0)
                    {
                        // In registration mode strProvinceKey comes from the province the handler
                        // just selected, either the IP match or the first entry; in edit mode it
                        // comes from the local row.
                        wsInterface = (wsItem[])this.getCityList(this.strProvinceKey);
                        updateEventArgs = new UpdateEventArgs(null, null, wsInterface, null);
                        if (ge != null)
                        {
                            ge(this, updateEventArgs);
                        }
                    }

                    ////////////////////////////////////////////////////// 取得州区列表
                    if (this.strProvinceKey.Trim().Length > 0 && this.strCityKey.Trim().Length > 0)
                    {
                        // The district request needs both the province key and the city key to be
                        // non-empty.
                        wsInterface = (wsItem[])this.getDistrictList(this.strProvinceKey, this.strCityKey);
                        updateEventArgs = new UpdateEventArgs(null, null, null, wsInterface);
                        if (ge != null)
                        {
                            ge(this, updateEventArgs);
                        }
                    }

                    // 恢复按钮
                    this.Dispatcher.Invoke(new Action(
                             delegate
                             {
                                 // isConnectedServer is written only by getCountryList and
                                 // getProvinceList, so it reflects the later of those two calls
                                 // that actually ran.
                                 btnSignUp.IsEnabled = true;
                                 if (!isConnectedServer)
                                 {
                                     // The message differs by mode: registration shows the
                                     // connection-failure text, edit mode shows the
                                     // address-failure text.
                                     if (GlobalsVars.FirstLogin)
                                     {
                                         MessageBox.Show(ConvertUtils.GetResource("ERR_MSG_INTERNET_FAILURE"),
                                                     ConvertUtils.GetResource("TITLE_WARING"),
                                                     MessageBoxButton.OK,
                                                     MessageBoxImage.Warning);
                                     }
                                     else
                                     {
                                         MessageBox.Show(ConvertUtils.GetResource("ERR_MSG_GETADDRESS_FAILURE"),
                                                         ConvertUtils.GetResource("TITLE_WARING"),
                                                         MessageBoxButton.OK,
                                                         MessageBoxImage.Warning);
                                     }
                                 }

                             }
                         ));
                }
                catch (ThreadAbortException)
                {
                    // 当用户将线程干掉时候，线程后续部分均忽略。
                }
                catch (Exception ex)
                {
                    // Any other exception is logged, and the button is re-enabled with
                    // BeginInvoke, which queues the work without waiting because the thread ends
                    // right after.
                    log.Error("地名列表取得失败！", ex);
                    this.Dispatcher.BeginInvoke(new Action(
                             delegate
                             {
                                 btnSignUp.IsEnabled = true;
                                 MessageBox.Show(ConvertUtils.GetResource("ERR_MSG_GETADDRESS_FAILURE"),
                                                 ConvertUtils.GetResource("TITLE_WARING"),
                                                 MessageBoxButton.OK,
                                                 MessageBoxImage.Warning);
                             }
                         ));
                }
            }));
            // As a background thread it does not keep the process alive once the windows have
            // closed.
            initThread.IsBackground = true;
            initThread.Start();
        }

        /// <summary>
        /// 录入数据格式检查
        /// </summary>
        /// <returns></returns>
        private bool checkInput()
        {
            // Checks run in screen order and stop at the first failure, focusing the failing
            // field. result carries over between steps, so a step skipped in the current mode
            // leaves the earlier value in place.
            bool result = true;

            // 初次登录时检查
            if (GlobalsVars.FirstLogin)
            {
                // 登录帐号格式检查（格式：11位数字）
                result = CheckUtils.checkData(txtOperatorID.Text.Trim(),
                                              ConvertUtils.GetResource("SHOPSINFO_MOBILENO"),
                                              11,
                                              11,
                                              CheckUtils.CheckType.IsNotNull,
                                              CheckUtils.CheckType.IsMobile,
                                              CheckUtils.CheckType.IsLengthStr);
            }
            // In edit mode the id check is skipped and result is still true here, because the id
            // field is disabled and was filled from the local row.
            if (result == false)
            {
                this.txtOperatorID.SelectAll();
                this.txtOperatorID.Focus();
                return false;
            }

            // 初次登录时检查
            if (GlobalsVars.FirstLogin)
            {
                // 验证码格式检查（格式：4位数字）
                result = CheckUtils.checkData(txtVerifyCD.Text.Trim(),
                                              ConvertUtils.GetResource("FINDPASSWORD_VERIFYCD"),
                                              4,
                                              6,
                                              CheckUtils.CheckType.IsNotNull,
                                              CheckUtils.CheckType.IsLengthStr);

                // Both sides are lowercase, so the comparison ignores case: a stored code of
                // "a1b2" matches typed "A1B2". If no code was requested, strVerifyCD is empty, and
                // any typed code of four to six characters fails here.
                if (result && !strVerifyCD.Equals(txtVerifyCD.Text.Trim().ToLower()))
                {
                    MessageBox.Show(ConvertUtils.GetResource("ERR_MSG_VERIFYCD"),
                               ConvertUtils.GetResource("TITLE_WARING"),
                               MessageBoxButton.OK,
                               MessageBoxImage.Warning);
                    result = false;
                }
            }
            if (result == false)
            {
                this.txtVerifyCD.SelectAll();
                this.txtVerifyCD.Focus();
                return false;
            }

            // 昵称格式检查
            result = CheckUtils.checkData(txtNickName.Text.Trim(),
                                          ConvertUtils.GetResource("SHOPSINFO_NICKNAME"),
                                          1,
                                          16,
                                          CheckUtils.CheckType.IsNotNull,
                                          CheckUtils.CheckType.IsNormalChineseChar,
                                          CheckUtils.CheckType.IsLengthStr);
            if (result == false)
            {
                this.txtNickName.SelectAll();
                this.txtNickName.Focus();
                return false;
            }

            // 密码格式检查
            // 编辑模式下，密码实际为假密文掩码，此情况下不检查
            if (!(strOldModifyPWD != "" && MASK_PWD.Equals(txtPassword.Password)))
            {
                result = CheckUtils.checkData(txtPassword.Password,
                                              ConvertUtils.GetResource("SHOPSINFO_PASSWORD"),
                                              6,
                                              15,
                                              CheckUtils.CheckType.IsNotNull,
                                              CheckUtils.CheckType.IsPasswordChar,
                                              CheckUtils.CheckType.IsLengthStr);
            }

            // When the password check was skipped, result still holds the true value from the
            // nickname check.
            if (result == false)
            {
                this.txtPassword.SelectAll();
                this.txtPassword.Focus();
                return false;
            }

            // 确认密码格式检查
            if (!txtPassword.Password.Equals(this.txtConfirmPassword.Password))
            {
                // In edit mode both boxes start as the mask, so leaving them untouched passes this
                // check, while changing only one of them fails it.
                MessageBox.Show(String.Format(ConvertUtils.GetResource("ERR_MSG_PASSWORD")),
                                ConvertUtils.GetResource("TITLE_WARING"),
                                MessageBoxButton.OK,
                                MessageBoxImage.Warning);

                this.txtConfirmPassword.SelectAll();
                this.txtConfirmPassword.Focus();
                return false;
            }

            // 密保问题检查
            result = CheckUtils.checkData((string)this.cbbSecretQuestion.SelectedValue,
                                          ConvertUtils.GetResource("SHOPSINFO_SECRETQUESTION"),
                                          CheckUtils.CheckType.IsNotNull);
            if (result == false)
            {
                this.cbbSecretQuestion.Focus();
                return false;
            }

            // 密保答案格式检查
            result = CheckUtils.checkData(this.txtSecretAnswer.Text.Trim(),
                                          ConvertUtils.GetResource("SHOPSINFO_SECRETANSWER"),
                                          1,
                                          40,
                                          CheckUtils.CheckType.IsNotNull,
                                          CheckUtils.CheckType.IsNormalChineseChar,
                                          CheckUtils.CheckType.IsLengthStr);
            if (result == false)
            {
                // Hides the mask box so the answer text is visible while the user corrects it.
                this.pbSecretAnswer.Visibility = Visibility.Hidden;
                this.txtSecretAnswer.SelectAll();
                this.txtSecretAnswer.Focus();
                return false;
            }

            // 座机检查
            if (!CheckUtils.IsStrNullOrEmpty(this.txtOftenUsedTel.Text.Trim()))
            {
                // The landline is optional and is checked only when it is filled in; otherwise
                // result keeps the true value from the answer check.
                result = CheckUtils.checkData(this.txtOftenUsedTel.Text.Trim(),
                                              ConvertUtils.GetResource("SHOPSINFO_OFTENUSEDTEL"),
                                              CheckUtils.CheckType.IsTel);
            }
            if (result == false)
            {
                this.txtOftenUsedTel.SelectAll();
                this.txtOftenUsedTel.Focus();
                return false;
            }

            // 常用邮箱格式检查
            result = CheckUtils.checkData(this.txtOftenUsedMail.Text.Trim(),
                                          ConvertUtils.GetResource("SHOPSINFO_OFTENUSEDMAIL"),
                                          CheckUtils.CheckType.IsNotNull,
                                          CheckUtils.CheckType.IsValidEmail);
            // Unlike the landline, the email address is required and must also pass the email
            // format check.
            if (result == false)
            {
                this.txtOftenUsedMail.SelectAll();
                this.txtOftenUsedMail.Focus();
                return false;
            }

            // 商家名称
            result = CheckUtils.checkData(this.txtShopsName.Text.Trim(),
                                          ConvertUtils.GetResource("SHOPSINFO_SHOPSNAME"),
                                          1,
                                          100,
                                          CheckUtils.CheckType.IsNotNull,
                                          CheckUtils.CheckType.IsNormalChineseChar,
                                          CheckUtils.CheckType.IsLengthStr);
            if (result == false)
            {
                this.txtShopsName.SelectAll();
                this.txtShopsName.Focus();
                return false;
            }

            // 地址-国家
            result = CheckUtils.checkData((string)this.cbbCountry.SelectedValue,
                                          ConvertUtils.GetResource("SHOPSINFO_ADDRESS"),
                                          CheckUtils.CheckType.IsNotNull);
            if (result == false)
            {
                this.cbbCountry.Focus();
                return false;
            }

            // 地址-省
            result = CheckUtils.checkData((string)this.cbbProvince.SelectedValue,
                                          ConvertUtils.GetResource("SHOPSINFO_ADDRESS"),
                                          CheckUtils.CheckType.IsNotNull);
            // Province, city and district each need both a selected key and a non-empty displayed
            // text, because getInputData stores the text as ProvinceName, CityName and
            // DistrictName. Country needs only the key.
            if (result == false)
            {
                this.cbbProvince.Focus();
                return false;
            }

            // 地址-省
            result = CheckUtils.checkData(this.cbbProvince.Text,
                                          ConvertUtils.GetResource("SHOPSINFO_ADDRESS"),
                                          CheckUtils.CheckType.IsNotNull);
            if (result == false)
            {
                this.cbbProvince.Focus();
                return false;
            }

            // 地址-市
            result = CheckUtils.checkData((string)this.cbbCity.SelectedValue,
                                          ConvertUtils.GetResource("SHOPSINFO_ADDRESS"),
                                          CheckUtils.CheckType.IsNotNull);
            if (result == false)
            {
                this.cbbCity.Focus();
                return false;
            }

            // 地址-市
            result = CheckUtils.checkData(this.cbbCity.Text,
                                          ConvertUtils.GetResource("SHOPSINFO_ADDRESS"),
                                          CheckUtils.CheckType.IsNotNull);
            if (result == false)
            {
                this.cbbCity.Focus();
                return false;
            }

            // 地址-区
            result = CheckUtils.checkData((string)this.cbbDistrict.SelectedValue,
                                          ConvertUtils.GetResource("SHOPSINFO_ADDRESS"),
                                          CheckUtils.CheckType.IsNotNull);
            if (result == false)
            {
                this.cbbDistrict.Focus();
                return false;
            }

            // 地址-区
            result = CheckUtils.checkData(this.cbbDistrict.Text,
                                          ConvertUtils.GetResource("SHOPSINFO_ADDRESS"),
                                          CheckUtils.CheckType.IsNotNull);
            if (result == false)
            {
                this.cbbDistrict.Focus();
                return false;
            }

            // Only reached when every check passed, so this is always true.
            return result;
        }

        /// <summary>
        /// 根据用户输入，整理出新的shopInfo  bean
        /// </summary>
        /// <returns></returns>
        private ShopsInfo getInputData()
        {
            // 获取系统当前时间
            String strNowTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

            // 新建一个shopsInfo对象
            ShopsInfo shopsinfo = new ShopsInfo();

            // Lowercased, so ids that differ only in letter case map to the same account for the
            // uniqueness check. In edit mode this is the id loaded from the local row.
            shopsinfo.Operatorid = (this.txtOperatorID.Text.Trim()).ToLower();
            shopsinfo.Nickname = this.txtNickName.Text.Trim();

            // 密码掩码的话，取出之前的旧密码
            if (!MASK_PWD.Equals(txtPassword.Password))
            {
                // A typed password is hashed with MD5ToString. If the mask is still in the box,
                // the value saved in strOldModifyPWD by getShopsInfo is reused as is.
                shopsinfo.Password = ConvertUtils.MD5ToString(txtPassword.Password);
            }
            else
            {
                shopsinfo.Password = this.strOldModifyPWD;
            }
            shopsinfo.Secretquestion = (string)this.cbbSecretQuestion.SelectedValue;
            shopsinfo.Secretanswer = this.txtSecretAnswer.Text.Trim();
            shopsinfo.Langcd = GlobalsVars.Langcd;
            shopsinfo.Oftenusedtel = this.txtOftenUsedTel.Text.Trim();
            // The mobile number comes from its own text box, separate from the operator id.
            shopsinfo.Mobileno = this.txtMobileno.Text.Trim();
            shopsinfo.Oftenusedmail = this.txtOftenUsedMail.Text.Trim();
            shopsinfo.Shopsname = this.txtShopsName.Text.Trim();
            shopsinfo.Countrycd = (string)this.cbbCountry.SelectedValue;
            // The machine id comes from the session globals, not from anything the user enters.
            shopsinfo.machineCode = GlobalsVars.Machineid;
            shopsinfo.Province = (string)this.cbbProvince.SelectedValue;
            shopsinfo.City = (string)this.cbbCity.SelectedValue;
            shopsinfo.District = (string)this.cbbDistrict.SelectedValue;
            // The displayed names are stored next to the keys, and after a successful save they
            // become the province, city and district globals.
            shopsinfo.ProvinceName = this.cbbProvince.Text;
            shopsinfo.CityName = this.cbbCity.Text;
            shopsinfo.DistrictName = this.cbbDistrict.Text;
            shopsinfo.Street = this.txtStreet.Text.Trim();
            // Empty in registration mode until the server returns an id; btnSignUp_Click then
            // overwrites it before the local insert.
            shopsinfo.Clientid = this.strClientID;
            // The update and insert dates share one local timestamp in the format year-month-day
            // and 24-hour time.
            shopsinfo.Updatedate = strNowTime;
            // Both flags are set to "Y" for every account built here.
            shopsinfo.Adminflag = "Y";
            shopsinfo.Validflag = "Y";
            shopsinfo.Insertdate = strNowTime;

            return shopsinfo;
        }

        /// <summary>
        /// 更新本地shopsinfo表
        /// </summary>
        /// <param name="shopsinfo"></param>
        /// <returns></returns>
        private bool updateShopsInfo(ShopsInfo shopsinfo)
        {
            // Returns true only when the update changed at least one row. A row count of zero, or
            // any exception, gives false.
            bool blnResult = false;
            int intUpdateResult = 0;

            // 声明sql语句参数
            SQLiteParameter[] parameters = null;

            try
            {
                // sql语句参数设定
                // operatorid				
                // nickname				
                // password				
                // secretquestion	
                // secretanswer	
                // oftenusedtel	
                // mobileno	
                // oftenusedmail	
                // shopsname	
                // countrycd		
                // langcd	
                // localcurrency	
                // province		
                // city	
                // district		
                // provincename	
                // cityname	
                // districtname
                // street	
                // validflag				
                // updatedate				
                parameters = new SQLiteParameter[]{
				    SQLiteDBManager.MakeSQLiteParameter("@operatorid", DbType.String, shopsinfo.Operatorid),
                    SQLiteDBManager.MakeSQLiteParameter("@nickname", DbType.String, shopsinfo.Nickname),
				    SQLiteDBManager.MakeSQLiteParameter("@password", DbType.String, shopsinfo.Password),
				    SQLiteDBManager.MakeSQLiteParameter("@secretquestion", DbType.String, shopsinfo.Secretquestion),
				    SQLiteDBManager.MakeSQLiteParameter("@secretanswer", DbType.String, shopsinfo.Secretanswer),
				    SQLiteDBManager.MakeSQLiteParameter("@oftenusedtel", DbType.String, shopsinfo.Oftenusedtel),
				    SQLiteDBManager.MakeSQLiteParameter("@mobileno", DbType.String, shopsinfo.Mobileno),
				    SQLiteDBManager.MakeSQLiteParameter("@oftenusedmail", DbType.String, shopsinfo.Oftenusedmail),
				    SQLiteDBManager.MakeSQLiteParameter("@shopsname", DbType.String, shopsinfo.Shopsname),
				    SQLiteDBManager.MakeSQLiteParameter("@countrycd", DbType.String, shopsinfo.Countrycd),
				    SQLiteDBManager.MakeSQLiteParameter("@langcd", DbType.String, shopsinfo.Langcd),
				    SQLiteDBManager.MakeSQLiteParameter("@localcurrency", DbType.String, shopsinfo.Localcurrency),
				    SQLiteDBManager.MakeSQLiteParameter("@province", DbType.String, shopsinfo.Province),
				    SQLiteDBManager.MakeSQLiteParameter("@city", DbType.String, shopsinfo.City),
				    SQLiteDBManager.MakeSQLiteParameter("@district", DbType.String, shopsinfo.District),
				    SQLiteDBManager.MakeSQLiteParameter("@provincename", DbType.String, shopsinfo.ProvinceName),
				    SQLiteDBManager.MakeSQLiteParameter("@cityname", DbType.String, shopsinfo.CityName),
				    SQLiteDBManager.MakeSQLiteParameter("@districtname", DbType.String, shopsinfo.DistrictName),
				    SQLiteDBManager.MakeSQLiteParameter("@street", DbType.String, shopsinfo.Street),
				    SQLiteDBManager.MakeSQLiteParameter("@validflag", DbType.String, "Y"),
				    SQLiteDBManager.MakeSQLiteParameter("@updatedate", DbType.String, shopsinfo.Updatedate)};
                // The SQL text lives in ConstsSQL.SQL_UPDATE_SHOPSINFO; every placeholder it uses
                // must match one of the parameter names above. validflag is forced to "Y" whatever
                // the bean holds.
                intUpdateResult = SQLiteDBManager.ExecuteSql(ConstsSQL.SQL_UPDATE_SHOPSINFO, parameters);

                if (intUpdateResult > 0)
                {
                    blnResult = true;
                }
            }
            catch (Exception ex)
            {
                blnResult = false;
                log.Error("商家信息更新失败！", ex);
            }
            return blnResult;
        }

        /// <summary>
        /// 根据有效区分获取商家ID和商家信息
        /// </summary>
        private void getShopsInfo()
        {
            // Fills the valid-flag placeholder in the query with "Y". Only the first returned row
            // is used; with no rows, the fields and keys keep their empty defaults.
            string strSql = String.Format(ConstsSQL.SQL_SELECT_SHOPSINFOLIST, "Y");
            DataSet dsResult = null;
            dsResult = SQLiteDBManager.Query(strSql);

            // 数据集合检查（非空）
            if (dsResult != null && dsResult.Tables.Count > 0 && dsResult.Tables[0].Rows.Count > 0)
            {
                // Called from init on the UI thread, so Invoke runs the delegate right away and
                // the keys are set before init starts the address thread.
                this.Dispatcher.Invoke(new Action(
                        delegate
                        {
                            // 商户ID
                            this.txtOperatorID.Text = (String)dsResult.Tables[0].Rows[0]["operatorid"];
                            // 商户昵称
                            this.txtNickName.Text = (String)dsResult.Tables[0].Rows[0]["nickname"];
                            // 密码
                            this.txtPassword.Password = (String)dsResult.Tables[0].Rows[0]["password"];
                            // The stored password is kept in strOldModifyPWD, and both boxes then
                            // show the mask, so the stored value never shows on screen and
                            // checkInput and getInputData can tell when it was left unchanged.
                            this.strOldModifyPWD = this.txtPassword.Password;
                            this.txtPassword.Password = MASK_PWD;
                            this.txtConfirmPassword.Password = MASK_PWD;

                            // 密保问题ID
                            this.cbbSecretQuestion.SelectedValue = (String)dsResult.Tables[0].Rows[0]["secretquestion"];
                            // 密保问题答案
                            this.txtSecretAnswer.Text = (String)dsResult.Tables[0].Rows[0]["secretanswer"];
                            // The mask box covers the loaded answer; the answer box's focus
                            // handlers hide and show this cover in edit mode.
                            this.pbSecretAnswer.Password = MASK_PWD;
                            // 常用电话
                            this.txtOftenUsedTel.Text = (String)dsResult.Tables[0].Rows[0]["oftenusedtel"];
                            // 常用手机
                            this.txtMobileno.Text = (String)dsResult.Tables[0].Rows[0]["mobileno"];
                            // 常用邮件
                            this.txtOftenUsedMail.Text = (String)dsResult.Tables[0].Rows[0]["oftenusedmail"];
                            // 商家名称
                            this.txtShopsName.Text = (String)dsResult.Tables[0].Rows[0]["shopsname"];
                            // 国家
                            this.strCountryKey = (String)dsResult.Tables[0].Rows[0]["countrycd"];
                            // 省
                            this.strProvinceKey = (String)dsResult.Tables[0].Rows[0]["province"];
                            // 市
                            this.strCityKey = (String)dsResult.Tables[0].Rows[0]["city"];
                            // 区
                            this.strDistrictKey = (String)dsResult.Tables[0].Rows[0]["district"];
                            // 具体街道
                            this.txtStreet.Text = (String)dsResult.Tables[0].Rows[0]["street"];
                            // ClientID
                            this.strClientID = (String)dsResult.Tables[0].Rows[0]["clientid"];
                        }));
            }
        }

        /// <summary>
        /// 获取密保问题列表
        /// </summary>
        private void getSecretQuestion()
        {
            // The language code and a local column name are passed into the query's placeholders.
            string strSql = String.Format(
                ConstsSQL.SQL_SELECT_SECRETQUESTION
                , GlobalsVars.Langcd
                , @"SecretAnswer"); //本地数据库字段名

            // 执行密保问题查询
            DataSet dsResult = null;
            dsResult = SQLiteDBManager.Query(strSql);

            // 数据集合检查（非空）
            if (dsResult != null && dsResult.Tables.Count > 0)
            {
                // Binds the rows directly: messagecontent is shown and messageid is the value.
                // Selecting index 0 also raises cbbSecretQuestion_SelectionChanged, which clears
                // the answer box.
                this.Dispatcher.Invoke(new Action(
                        delegate
                        {
                            this.cbbSecretQuestion.ItemsSource = dsResult.Tables[0].DefaultView;
                            this.cbbSecretQuestion.DisplayMemberPath = "messagecontent";
                            this.cbbSecretQuestion.SelectedValuePath = "messageid";
                            this.cbbSecretQuestion.SelectedIndex = 0;
                        }));
            }
        }

        /// <summary>
        /// 调用 WS 获取全部国家列表
        /// </summary>
        /// <returns></returns>
        private Object getCountryList()
        {
            // 获取全部国家列表
            WebServiceUtils obj = new WebServiceUtils();
            // Sets isConnectedServer from this call's result, which the address thread later reads
            // to decide whether to warn.
            ResultType resultType = ResultType.failure;

            // The country request sends no payload; on failure the method returns null and the
            // handler leaves the country box unchanged.
            Object objResult = obj.requestServiceData(RequestType.getCountrys
                                                      , null
                                                      , out resultType);
            if (resultType == ResultType.success)
            {
                isConnectedServer = true;
                return objResult;
            }
            else
            {
                isConnectedServer = false;
                return null;
            }
        }

        /// <summary>
        /// 根据国家获取省份列表
        /// </summary>
        /// <param name="strCountry"></param>
        /// <returns></returns>
        private Object getProvinceList(String strCountry)
        {
            // 获取省份列表
            WebServiceUtils obj = new WebServiceUtils();
            ResultType resultType = ResultType.failure;

            // 定义一个国家划分对象
            AdministrationPartition divisionInfo = new AdministrationPartition();
            // Only the country is set on the partition sent with the request.
            divisionInfo.Country = strCountry;


            Object objResult = obj.requestServiceData(RequestType.getProvinces
                                                      , divisionInfo
                                                      , out resultType);
            if (resultType == ResultType.success)
            {
                isConnectedServer = true;
                return objResult;
            }
            else
            {
                isConnectedServer = false;
                return null;
            }
        }

        /// <summary>
        /// 根据省获取城市列表
        /// </summary>
        /// <param name="strProvince"></param>
        /// <returns></returns>
        private Object getCityList(String strProvince)
        {
            // 获取城市列表
            WebServiceUtils obj = new WebServiceUtils();
            ResultType resultType = ResultType.failure;

            // 定义一个国家划分对象
            AdministrationPartition divisionInfo = new AdministrationPartition();
            // Only the province is set on the partition. This method does not change
            // isConnectedServer.
            divisionInfo.Province = strProvince;

            Object objResult = obj.requestServiceData(RequestType.getCities
                                                      , divisionInfo
                                                      , out resultType);
            if (resultType == ResultType.success)
            {
                return objResult;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 根据市获取区县列表
        /// </summary>
        /// <param name="strProvince"></param>
        /// <param name="strCity"></param>
        /// <returns></returns>
        private Object getDistrictList(String strProvince, String strCity)
        {
            // 获取区县列表
            WebServiceUtils obj = new WebServiceUtils();
            ResultType resultType = ResultType.failure;

            // 定义一个国家划分对象
            AdministrationPartition divisionInfo = new AdministrationPartition();
            // The request carries only the city key in its partition. Like getCityList, this
            // method does not change isConnectedServer.
            divisionInfo.City = strCity;
            Object objResult = obj.requestServiceData(RequestType.getDistricts
                                                      , divisionInfo
                                                      , out resultType);
            if (resultType == ResultType.success)
            {
                return objResult;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// コンボボックスをフォーカスして
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ComboBox_GotFocus(object sender, RoutedEventArgs e)
        {
            // The sender is cast directly, so this handler must only be attached to ComboBox
            // controls.
            ComboBox cbxCombBox = (ComboBox)sender;

            // A vertical gradient in relative coordinates, from (0.5, 0) at the top to (0.5, 1) at
            // the bottom, fading from white to the given RGB color.
            LinearGradientBrush LGB = new LinearGradientBrush();
            LGB.EndPoint = new Point(0.5, 1);
            LGB.StartPoint = new Point(0.5, 0);
            LGB.GradientStops.Add(
                new GradientStop(Colors.White, 0.0)
                );
            LGB.GradientStops.Add(
                new GradientStop(Color.FromRgb(132, 164, 220), 1.0)
                );
            cbxCombBox.Background = LGB;
        }

        /// <summary>
        /// コンボボックスをフォーカスしない時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ComboBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // Restores a plain white background when focus leaves the box.
            ComboBox cbxCombBox = (ComboBox)sender;
            cbxCombBox.Background = new SolidColorBrush(Colors.White);
        }

        // 获取验证码事件
        private void btnVerifyCD_Click(object sender, RoutedEventArgs e)
        {
            // 登录帐号格式检查（格式：11位数字）
            bool result = CheckUtils.checkData(this.txtOperatorID.Text.Trim(),
                                                  ConvertUtils.GetResource("SHOPSINFO_MOBILENO"),
                                                  11,
                                                  11,
                                                  CheckUtils.CheckType.IsNotNull,
                                                  CheckUtils.CheckType.IsMobile,
                                                  CheckUtils.CheckType.IsLengthStr);

            // Uses the same id rule as checkInput, so a code is never sent to a number that would
            // fail validation on submit.
            if (result == false)
            {
                this.txtOperatorID.SelectAll();
                this.txtOperatorID.Focus();
                return;
            }
            // 将获取到的验证码和经过验证的验证码置空。
            this.txtVerifyCD.Text = "";
            // The previous code is dropped before the request, so a code sent earlier can no
            // longer pass once a new one is asked for.
            this.strVerifyCD = "";

            // 实例化weservice
            WebServiceUtils weservice = new WebServiceUtils();
            // 信息下发返回值
            ResultType resultTypeMessage = ResultType.failure;
            // 操作数组
            string[] strOperations = new string[]{"zhuce"
                                                  ,GlobalsVars.Langcd
                                                  ,txtOperatorID.Text.Trim()
                                                  ,string.Empty
                                                  ,string.Empty};
            // 服务器反馈结果
            Object objHandleResult = weservice.sendData(FeedBackCommandType.sendMessage
                                                        , strOperations
                                                        , out resultTypeMessage);
            // On success the returned object is read as getMessageResult, and its securityCode
            // becomes the code that checkInput expects.
            if (resultTypeMessage == ResultType.success)
            {
                MessageBox.Show(String.Format(ConvertUtils.GetResource("INFO_MSG_MOBILE_MSG_SUCCESS"))
                                , ConvertUtils.GetResource("TITLE_INFORMATION")
                                , MessageBoxButton.OK
                                , MessageBoxImage.Information);

                // 取到确认验证码，转换成小写
                if (((getMessageResult)objHandleResult).wsMessage.securityCode != null)
                {
                    // Stored in lowercase to match the lowercased input compared in checkInput.
                    this.strVerifyCD = ((getMessageResult)objHandleResult).wsMessage.securityCode.ToLower();
                }
                else
                {
                    // With no code from the server, strVerifyCD stays empty, so every typed code
                    // fails in checkInput.
                    log.Info("服务器没有正确下发验证码。" + ((getMessageResult)objHandleResult).wsMessage.securityCode);
                }

                // 记录发送验证码的operatorid
                this.sendedMsgOperatorid = this.txtOperatorID.Text.Trim();

                // 设定新验证码画面反映
                this.btnVerifyCD.IsEnabled = false;
                // The count starts at 0, so the button first shows 60 and counts down one per
                // tick.
                verifyCDTimeCount = 0;
                this.btnVerifyCD.Content = String.Format(ConvertUtils.GetResource("INFO_MSG_RELOADVERIFYCD"), (60 - verifyCDTimeCount));
                this.btnVerifyCD.IsEnabled = false;
                // 初始化倒计此timer
                verifyCDTimer = new System.Timers.Timer(1000);
                // Elapsed fires on a thread-pool thread, which is why getVerifyCD_Elapsed goes
                // through the Dispatcher to touch the button.
                verifyCDTimer.Elapsed += new System.Timers.ElapsedEventHandler(getVerifyCD_Elapsed);
                verifyCDTimer.AutoReset = true;
                // A new timer is created for each successful send. The button stays disabled until
                // the previous timer stops itself at zero, so only one countdown runs at a time.
                verifyCDTimer.Start();
            }
            else
            {
                MessageBox.Show(ConvertUtils.GetResource("ERR_MSG_MOBILE_MSG_FAILURE")
                                , ConvertUtils.GetResource("TITLE_WARING")
                                , MessageBoxButton.OK
                                , MessageBoxImage.Warning);
                return;
            }

        }

        // 设定获取验证码的核住
        private void getVerifyCD_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                // Tick 1 shows 59; on tick 60, 60 minus 60 gives 0, and the button is restored
                // after about a minute.
                verifyCDTimeCount++;
                // 如果到点了，恢复原始状态
                if ((60 - verifyCDTimeCount) <= 0)
                {
                    this.Dispatcher.Invoke(new Action(
                         delegate
                         {
                             this.btnVerifyCD.IsEnabled = true;
                             this.btnVerifyCD.Content = ConvertUtils.GetResource("BUTTON_SEND_VERIFY_MSG");
                             this.btnVerifyCD.IsEnabled = true;
                             // The timer is stopped from inside the UI delegate; the field still
                             // refers to the timer that raised this tick.
                             verifyCDTimer.Stop();
                         }
                     ));

                }
                // 如果没有到点，则修改timer时间
                else
                {
                    this.Dispatcher.Invoke(new Action(
                         delegate
                         {
                             this.btnVerifyCD.Content = String.Format(ConvertUtils.GetResource("INFO_MSG_RELOADVERIFYCD"), (60 - verifyCDTimeCount));
                             this.btnVerifyCD.IsEnabled = false;
                         }
                     ));
                }
            }
            catch (Exception ex)
            {
                // Any exception from a tick, such as one from Dispatcher.Invoke, is logged so it
                // does not leave the handler.
                log.Error("验证码计时器异常", ex);
            }
        }

        // 如果登录用户名发生变化，清空验证码
        private void txtOperatorID_LostFocus(object sender, RoutedEventArgs e)
        {
            // If the id no longer matches the number the code was sent to, the code is dropped, so
            // a code for one number cannot register another. Editing the id and then restoring it
            // also keeps the code, because only the value at the moment focus leaves is compared.
            if (!this.txtOperatorID.Text.Trim().Equals(this.sendedMsgOperatorid))
            {
                this.txtVerifyCD.Text = String.Empty;
                this.strVerifyCD = String.Empty;
            }
        }

        /// <summary>
        /// Focuses the control and marks the click handled, so the mouse press does not move the
        /// caret and undo the SelectAll done by the focus handler.
        /// </summary>
        private void OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            Control control = e.Source as Control;
            control.Focus();
            e.Handled = true;
        }

        /// <summary>
        /// Clears the password notice and selects the whole content. The preview handler is removed
        /// while the box has focus, so later clicks place the caret normally.
        /// </summary>
        private void txtPassword_GotFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            // 密码界面状态
            this.passwdNotice.Content = "";

            // passwordbox选中输入文字
            PasswordBox pbxTarget = e.Source as PasswordBox;
            pbxTarget.SelectAll();

            pbxTarget.PreviewMouseDown -= new MouseButtonEventHandler(OnPreviewMouseDown);
        }

        /// <summary>
        /// Re-checks both password boxes and re-attaches the preview handler, so the next click
        /// into the box selects everything again.
        /// </summary>
        private void txtPassword_LostFocus(object sender, RoutedEventArgs e)
        {
            this.checkPassword();
            PasswordBox pbxTarget = e.Source as PasswordBox;
            pbxTarget.PreviewMouseDown += new MouseButtonEventHandler(OnPreviewMouseDown);
        }

        /// <summary>
        /// Same focus handling as the password box, applied to the confirmation box and its own
        /// notice.
        /// </summary>
        private void txtConfirmPassword_GotFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            // 确认密码界面状态
            this.confPasswdNotice.Content = "";

            // passwordbox选中输入文字
            PasswordBox pbxTarget = e.Source as PasswordBox;
            pbxTarget.SelectAll();

            pbxTarget.PreviewMouseDown -= new MouseButtonEventHandler(OnPreviewMouseDown);
        }

        /// <summary>
        /// Runs the shared comparison and re-attaches the preview handler for the next click.
        /// </summary>
        private void txtConfirmPassword_LostFocus(object sender, RoutedEventArgs e)
        {
            this.checkPassword();
            PasswordBox pbxTarget = e.Source as PasswordBox;
            pbxTarget.PreviewMouseDown += new MouseButtonEventHandler(OnPreviewMouseDown);
        }

        /// <summary>
        /// In edit mode the mask box is hidden, so the real answer is visible while the user edits
        /// it.
        /// </summary>
        private void txtSecretAnswer_GotFocus(object sender, RoutedEventArgs e)
        {
            // 修改的场合
            if (!GlobalsVars.FirstLogin)
            {
                this.pbSecretAnswer.Visibility = Visibility.Hidden;
            }
            txtSecretAnswer.Focus();

        }

        /// <summary>
        /// In edit mode the mask box covers the answer again once focus leaves.
        /// </summary>
        private void txtSecretAnswer_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!GlobalsVars.FirstLogin)
            {
                this.pbSecretAnswer.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// The three checks do not clear any notice; each notice is cleared only when its own box
        /// gains focus. For example, password "abc123" with an empty confirmation box shows the
        /// empty-password notice on the confirmation side.
        /// </summary>
        private void checkPassword()
        {
            String strPassword = this.txtPassword.Password;
            String strConfPassword = this.txtConfirmPassword.Password;

            // 密码为空 而 确认框不为空
            if ((String.Empty == strPassword) && (String.Empty != strConfPassword))
            {
                this.passwdNotice.Content = ConvertUtils.GetResource("SHOPSINFO_NONE_PASSWORD");
            }

            // 密码框为空 而 确认密码不为空
            if ((String.Empty != strPassword) && (String.Empty == strConfPassword))
            {
                this.confPasswdNotice.Content = ConvertUtils.GetResource("SHOPSINFO_NONE_PASSWORD");
            }

            // 密码框和确认框都不为空而且两个不相等
            if ((String.Empty != strPassword) && (String.Empty != strConfPassword) && (strConfPassword != strPassword))
            {
                this.confPasswdNotice.Content = ConvertUtils.GetResource("SHOPSINFO_ERR_PASSWORD");
            }
        }

        // 地名刷新
        #region 表示地名下拉菜单更新的委托函数
        public void ws_OnUpdateEventHandler(object sender, UpdateEventArgs e)
        {
            // Invoke, not BeginInvoke, so the thread raising ge waits until the lists are applied
            // and the keys recorded. A null list leaves its box untouched.
            this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(
                delegate
                {
                    if (e.CountryList != null)
                    {
                        this.cbbCountry.ItemsSource = e.CountryList;
                        this.cbbCountry.SelectedValuePath = "key";
                        this.cbbCountry.DisplayMemberPath = "value";
                        // Registration mode selects the first country and records its key. In edit
                        // mode the stored key is already non-empty, so selecting it also runs
                        // cbbCountry_SelectionChanged, which loads provinces on the UI thread
                        // before the thread's own list arrives and replaces them.
                        if (GlobalsVars.FirstLogin)
                        {
                            this.cbbCountry.SelectedIndex = 0;
                            this.strCountryKey = (string)this.cbbCountry.SelectedValue;
                        }
                        else
                        {
                            this.cbbCountry.SelectedValue = this.strCountryKey;
                        }
                    }

                    if (e.ProvinceList != null)
                    {
                        this.cbbProvince.ItemsSource = e.ProvinceList;
                        this.cbbProvince.SelectedValuePath = "key";
                        this.cbbProvince.DisplayMemberPath = "value";
                        if (GlobalsVars.FirstLogin)
                        {
                            if (this.ipBean != null)
                            {
                                // Setting Text selects the entry whose displayed name matches the
                                // IP province. If none matches, SelectedIndex stays -1 and the
                                // fallback below picks the first entry.
                                this.cbbProvince.Text = this.ipBean.province;
                            }
                            if (this.cbbProvince.SelectedIndex < 0)
                            {
                                this.cbbProvince.SelectedIndex = 0;
                            }
                            if (this.cbbProvince.SelectedIndex >= 0)
                            {
                                // The recorded key is what the init thread reads next to request
                                // the city list.
                                this.strProvinceKey = (string)this.cbbProvince.SelectedValue;
                            }
                        }
                        else
                        {
                            // In edit mode the key loaded from the local row selects the stored
                            // province.
                            this.cbbProvince.SelectedValue = this.strProvinceKey;
                        }
                    }

                    if (e.CityList != null)
                    {
                        this.cbbCity.ItemsSource = e.CityList;
                        this.cbbCity.SelectedValuePath = "key";
                        this.cbbCity.DisplayMemberPath = "value";
                        if (GlobalsVars.FirstLogin)
                        {
                            if (this.ipBean != null)
                            {
                                // Matches the IP city name in the same way as the province,
                                // falling back to the first entry.
                                this.cbbCity.Text = this.ipBean.city;
                            }
                            if (this.cbbCity.SelectedIndex < 0)
                            {
                                this.cbbCity.SelectedIndex = 0;
                            }
                            if (this.cbbCity.SelectedIndex >= 0)
                            {
                                // strCityKey, together with strProvinceKey, lets the init thread
                                // request the district list.
                                this.strCityKey = (string)this.cbbCity.SelectedValue;
                            }
                        }
                        else
                        {
                            // In edit mode the stored city key is selected.
                            this.cbbCity.SelectedValue = this.strCityKey;
                        }
                    }

                    if (e.DistrictList != null)
                    {
                        this.cbbDistrict.ItemsSource = e.DistrictList;
                        this.cbbDistrict.SelectedValuePath = "key";
                        this.cbbDistrict.DisplayMemberPath = "value";
                        if (GlobalsVars.FirstLogin)
                        {
                            if (this.ipBean != null)
                            {
                                // The IP district name is matched the same way; with no match, the
                                // first district is used.
                                this.cbbDistrict.Text = this.ipBean.district;
                            }
                            if (this.cbbDistrict.SelectedIndex < 0)
                            {
                                this.cbbDistrict.SelectedIndex = 0;
                            }
                            if (this.cbbDistrict.SelectedIndex >= 0)
                            {
                                // The district key is the last one recorded; no further list
                                // depends on it.
                                this.strDistrictKey = (string)this.cbbDistrict.SelectedValue;
                            }
                        }
                        else
                        {
                            // In edit mode the stored district key is selected.
                            this.cbbDistrict.SelectedValue = this.strDistrictKey;
                        }
                    }
                }
                ));
        }
        #endregion

        /// <summary>
        /// 密码强度检测
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtPassword_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Rates the password on every key release and shows the matching notice. An unlisted
            // strength value leaves the notice as it was.
            PwdStrength pwdStrength = GlobalValuesManager.PasswordStrength(txtPassword.Password);

            switch (pwdStrength)
            {
                case PwdStrength.None:
                    this.passwdNotice.Content = ConvertUtils.GetResource("SHOPSINFO_PSWSTRENGTH_INVALID");
                    break;
                case PwdStrength.Very_Weak:
                    this.passwdNotice.Content = ConvertUtils.GetResource("SHOPSINFO_PSWSTRENGTH_VERYWEAK");
                    break;
                case PwdStrength.Weak:
                    this.passwdNotice.Content = ConvertUtils.GetResource("SHOPSINFO_PSWSTRENGTH_WEAK"); 
                    break;
                case PwdStrength.Good:
                    this.passwdNotice.Content = ConvertUtils.GetResource("SHOPSINFO_PSWSTRENGTH_NORMAL"); 
                    break;
                case PwdStrength.Strong:
                    this.passwdNotice.Content = ConvertUtils.GetResource("SHOPSINFO_PSWSTRENGTH_STRONG"); 
                    break;
                case PwdStrength.Very_Strong:
                    this.passwdNotice.Content = ConvertUtils.GetResource("SHOPSINFO_PSWSTRENGTH_VERYSTRONG"); 
                    break;
                default:
                    break;
            }
        }


        #endregion

    }
}
