/*
 * Starts the WPF client. The constructor checks the executable's file name. OnStartup then records
 * the first argument, enforces a single running instance and handles update arguments. After that
 * it installs two global exception handlers, loads the shop record and region settings from SQLite
 * into GlobalsVars, and merges the language resource dictionary. The OnStartup catch and both
 * handlers log the error and show a message box; a missing or unopenable database ends the process
 * with Environment.Exit(0). HandleException also starts a background thread that uploads the stack
 * trace, and tdUploadLog keeps that thread so the dispatcher handler can abort it before exiting.
 */
using System;
using System.Data;
using System.Threading;
using System.Windows;
using System.Windows.Threading;

using com.calmenex.syririo.client.Common;
using com.calmenex.syririo.client.Net;
using log4net;
using System.Runtime.InteropServices;
using com.calmenex.syririo.client.Common.Enums;
using System.IO;
using System.Text;
using System.Configuration;
using System.Reflection;
using System.Diagnostics;

[assembly: log4net.Config.XmlConfigurator(Watch = true)]

namespace com.calmenex.syririo.client
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : Application
    {

        /// <summary>
        /// One logger shared by every method here, configured from the XML config that the assembly
        /// attribute above watches for changes.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger("syririoLogger");
        public const string TITLE_ERROR = "未知错误";
        public const string TITLE_WARING = "警告";
        public const string ERR_MSG_FATAL = "发生未知错误，请重新启动软件！";
        public const string APP_CHANGENAME_WARNING = "当前程序可能已被篡改，请确保您是从示例官网下载的最新程序。";
        public const string APP_DATABASEMISS_WARNING = "数据库可能已被篡改，请重新安装示例金网卫士！";
        /// <summary>
        /// These two texts are matched as substrings of exception messages, in OnStartup and in the
        /// dispatcher handler, to tell a database failure from other errors; a match exits the
        /// process instead of only showing the fatal message.
        /// </summary>
        public const string DATABASE_MISSING_MESSAGE = "SQL logic error or missing database";
        public const string DATABASE_UNABLEOPEN_MESSAGE = "unable to open database file";
        /// <summary>
        /// Holds the first command-line argument, or an empty string when none was given; OnStartup
        /// sets it before the instance check runs.
        /// </summary>
        public static string args0 = "";

        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int cmdShow);

        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// Show command passed to ShowWindowAsync so the other instance's window is restored at its
        /// normal size and position.
        /// </summary>
        private const int WS_SHOWNORMAL = 1;

        public App()
        {
            try
            {
                // Runs before OnStartup. The entry assembly's path must end in "syririo.exe" (any
                // letter case), or the user is warned and the app shuts down. Any exception here
                // is swallowed, so the check can silently fail to run.
                if (!(System.Reflection.Assembly.GetEntryAssembly().Location.ToLower().EndsWith("syririo.exe")))
                {
                    if (MessageBox.Show(APP_CHANGENAME_WARNING, TITLE_WARING, MessageBoxButton.OK, MessageBoxImage.Warning) == MessageBoxResult.OK)
                    {
                        App.Current.Shutdown();
                    }

                }
            }
            catch { }

        }

        /// <summary>
        /// Folder of the entry assembly; for example, a location of C:\App\syririo.exe gives
        /// C:\App.
        /// </summary>
        public static string CurrentApplicationDirectory
        {
            get
            {
                return Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location);
            }
        }
        protected override void OnStartup(StartupEventArgs e)
        {
            try
            {
                //记录程序启动日志
                if (e.Args != null && e.Args.Length > 0)
                {
                    args0 = e.Args[0].ToString();
                }
                else
                {
                    args0 = "";
                }

                base.OnStartup(e);

                log.Info("程序启动开始。");

                // Runs before the handlers are registered and the database is read, so a second
                // copy kills itself before touching either.
                GetRunningInstance(e);

                //注册全局异常处理事件，捕获WPF应用程序的异常
                App.Current.DispatcherUnhandledException += new System.Windows.Threading.DispatcherUnhandledExceptionEventHandler(App_DispatcherUnhandledException);

                //注册全局异常处理事件，捕获非WPF应用程序的异常
                AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);

                //设置多语序
                string langPath = ConfigurationManager.AppSettings.Get("langPath");

                //读取国家/地区信息
                string countryCD = "";
                string langCD = "";

                // The shop-info query is formatted with "Y" as its only argument, and an empty
                // result means a first run.
                string sql = string.Format(ConstsSQL.SQL_SELECT_SYS_SHOPSINFO, "Y");
                DataSet ds = SQLiteDBManager.Query(sql);
                //如果管理员表中没有数据，则为首次使用
                if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                {
                    // On a first run, language and country start as zh-CN and 86, and a system
                    // parameter row replaces each one when it exists.
                    GlobalsVars.SetFirstLogin(true);
                    //首次登陆需要从系统配置表读取本机地域相关信息
                    langCD = "zh-CN";
                    countryCD = "86";

                    string sql1 = string.Empty;
                    DataSet ds1 = null;

                    //语言类型
                    sql1 = string.Format(ConstsSQL.SQL_SELECT_PARAM, SysParametersType.CURRENT_LANGCD);
                    ds1 = SQLiteDBManager.Query(sql1);
                    if (ds1 != null && ds1.Tables.Count > 0 && ds1.Tables[0].Rows.Count > 0)
                    {
                        // Only the value column of the first row is read; with no row, the default
                        // above is kept.
                        langCD = ds1.Tables[0].Rows[0]["value"].ToString();
                    }


                    //国家或地区代码
                    sql1 = string.Format(ConstsSQL.SQL_SELECT_PARAM, SysParametersType.CURRENT_COUNTRYCD);
                    ds1 = SQLiteDBManager.Query(sql1);
                    if (ds1 != null && ds1.Tables.Count > 0 && ds1.Tables[0].Rows.Count > 0)
                    {
                        countryCD = ds1.Tables[0].Rows[0]["value"].ToString();
                    }


                }
                else
                {
                    //如果管理员表中有数据，则为升级前用户
                    countryCD = (string)ds.Tables[0].Rows[0]["countrycd"];
                    // For an existing record, the first row supplies the region codes and the
                    // admin account; each column is cast to string, so a DBNull value throws into
                    // the catch below.
                    langCD = (string)ds.Tables[0].Rows[0]["langcd"];

                    GlobalsVars.SetFirstLogin(false);
                    GlobalsVars.SetAdminOperatorid((string)ds.Tables[0].Rows[0]["operatorid"]);
                    GlobalsVars.SetAdminPassword((string)ds.Tables[0].Rows[0]["password"]);
                    GlobalsVars.SetAdminNickName((string)ds.Tables[0].Rows[0]["nickname"]);
                    GlobalsVars.SetClientID((string)ds.Tables[0].Rows[0]["clientid"]);
                    GlobalsVars.SetProvinceName((string)ds.Tables[0].Rows[0]["provincename"]);
                    GlobalsVars.SetCityName((string)ds.Tables[0].Rows[0]["cityname"]);
                    GlobalsVars.SetDistrictName((string)ds.Tables[0].Rows[0]["districtname"]);
                }

                // Both codes are stored whichever branch ran, before the system parameters are
                // loaded.
                GlobalsVars.SetLangcd(langCD);
                GlobalsVars.SetCountrycd(countryCD);

                //设置系统参数
                GlobalValuesManager.setSysParametersToGlobal();
                // The local-currency parameter is passed through ConvertUtils.StrToInt with 1 as
                // its second argument and stored back as text.
                String localCurrency = ConvertUtils.StrToInt(GlobalsVars.getSysParameter(SysParametersType.LOCAL_CURRENCY),1).ToString();
                GlobalsVars.SetLocalCurrency(localCurrency);

                // The URI is langPath + langCD + ".xaml"; for example, "Lang/" and "zh-CN" give
                // "Lang/zh-CN.xaml". A missing file throws here, after the globals have already
                // been set.
                Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri(langPath + langCD + ".xaml", UriKind.RelativeOrAbsolute) });

                log.Info("程序开始结束。");
            }
            catch (Exception ex)
            {
                // The error is logged with type, message and stack trace. A database error then
                // exits the process, while any other error only shows the fatal message before
                // OnStartup returns.
                string msg = "";
                string exceptionStr = "出现应用程序未处理的异常：" + DateTime.Now.ToString() + "\r\n";
                if (ex != null)
                {
                    msg = string.Format(exceptionStr + "异常类型：{0}\r\n异常消息：{1}\r\n异常信息：{2}\r\n", ex.GetType().Name, ex.Message, ex.StackTrace);
                }
                else
                {
                    msg = string.Format("应用程序线程错误:{0}", ex);
                }
                log.Error(msg, ex);

                if (ex.Message.Contains(DATABASE_MISSING_MESSAGE) || ex.Message.Contains(DATABASE_UNABLEOPEN_MESSAGE))
                {
                    System.Windows.MessageBox.Show(APP_DATABASEMISS_WARNING, TITLE_WARING, MessageBoxButton.OK, MessageBoxImage.Warning);
                    Environment.Exit(0);

                }
                else
                {
                    System.Windows.MessageBox.Show(ERR_MSG_FATAL, TITLE_ERROR, MessageBoxButton.OK, MessageBoxImage.Error);
                }

            }
        }

        protected override void OnExit(ExitEventArgs e)
        {
            // Stops the USB server, then calls CloseNotifyIcon on the first MainWindow among the
            // open windows. An exception at either step is logged and base.OnExit is skipped.
            try
            {
                //停止engerine线程
                EvroRel.Common.UsbServer.stopUsbServer();

                foreach (Window w in Current.Windows)
                {
                    if (w.GetType() == typeof(MainWindow))
                    {
                        ((MainWindow)w).CloseNotifyIcon();
                        break;
                    }
                }


                base.OnExit(e);
            }
            catch (Exception ex)
            {
                log.Error("关闭程序时出现异常", ex);
            }
        }
        /// <summary>
        /// Does two jobs based on the first argument. Unless it is "restart", it finds another
        /// running instance, brings it forward and kills this process. Then "updatesuccess" deletes
        /// the backup patcher and "updatefailed" restores the patcher from that backup, using paths
        /// relative to the working directory.
        /// </summary>
        public static void GetRunningInstance(StartupEventArgs e)
        {
            // Starting with "restart" skips the single-instance check, so a syririo process that is
            // still running does not make this one exit.
            if (e == null || e.Args == null || e.Args.Length <= 0 || e.Args[0] != "restart")
            {
                //得到运行程序的Process
                Process currentProcess = Process.GetCurrentProcess();
                var currentFilename = currentProcess.MainModule.FileName;

                //得到同名进程的Process数组
                Process[] proccesses;
                // Processes are matched by the current process name, but the loop also requires
                // the literal name "syririo", so an executable with another name never matches.
                proccesses = Process.GetProcessesByName(currentProcess.ProcessName);

                foreach (Process p in proccesses)
                {
                    //找出程序名称和当前程序一样，但是Id不同（不然就把自己杀死了）的Process
                    if (p.ProcessName == "syririo" && p.Id != currentProcess.Id)
                    {
                        // A zero handle means the other process has no main window handle, so it
                        // is reached through WM_COPYDATA by window title instead.
                        if (p.MainWindowHandle.ToInt32() != 0)
                        {
                            //激活该进程的窗口
                            ShowWindowAsync(p.MainWindowHandle, WS_SHOWNORMAL);
                            //该进程显示到最前
                            SetForegroundWindow(p.MainWindowHandle);
                        }
                        else
                        {
                            // Tries each title in SetupResource.SOFTNAME and stops at the first
                            // send that returns 0 or more; a title with no matching window gives
                            // -1.
                            foreach (var item in SetupResource.SOFTNAME)
                            {
                                if (SendMessage(item, "test") >= 0)
                                {
                                    break;
                                }
                            }
                        }
                        //重复打开就退出当前程序.
                        currentProcess.Kill();
                    }
                }
            }
            // Runs whenever arguments exist, "restart" included, but only the two update values
            // act; any other value is only logged.
            if (e != null && e.Args != null && e.Args.Length > 0)
            {
                log.Info("开始处理更新程序" + e.Args[0]);
                try
                {
                    if (e.Args[0] == "updatesuccess")
                    {
                        System.IO.File.Delete("updatepatches_bak.exe");
                    }
                    else if (e.Args[0] == "updatefailed")
                    {
                        // Overwrites the patcher with the backup and then removes the backup; a
                        // missing backup makes Copy throw, and the catch logs it.
                        System.IO.File.Copy("updatepatches_bak.exe", "updatepatches.exe", true);
                        System.IO.File.Delete("updatepatches_bak.exe");
                    }
                }
                catch (Exception ex)
                {
                    log.Error("处理更新程序发生异常" + ex);
                }
                log.Info("开始处理更新程序结束");
            }
        }

        [DllImport("User32.dll")]
        private static extern int SendMessage(
            IntPtr hWnd,      // handle to destination window
            int Msg,       // message
            int wParam,        // first message parameter
            ref CopyDataStruct lParam // second message parameter
            );

        [DllImport("User32.dll", EntryPoint = "FindWindow")]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        /// <summary>
        /// Finds a top-level window by exact title and sends strMsg to it as WM_COPYDATA, returning
        /// the native result. It returns -1 for a null message or when no window has that title.
        /// </summary>
        private static int SendMessage(String windowName, String strMsg)
        {
            if (strMsg == null)
            {
                return -1;
            }

            CopyDataStruct cds; //注意这里需要用结构体
            IntPtr destHandle = FindWindow(null, windowName); //获取对方窗口句柄
            if (destHandle != IntPtr.Zero)
            {
                cds.dwData = IntPtr.Zero;
                cds.lpData = strMsg;
                // Counts the message bytes in the default ANSI code page plus one for the
                // terminating null that LPStr marshaling adds; for example, "test" gives 5.
                cds.cbData = Encoding.Default.GetBytes(strMsg).Length + 1;
                int flag = 0; //向该进程发送"消息就绪"信号
                return SendMessage(destHandle, WM_COPYDATA, flag, ref cds);
            }
            return -1;
        }

        public const int WM_COPYDATA = 0x004A;  //注意这里是使用十六进制值
        /// <summary>
        /// Fields follow the native COPYDATASTRUCT layout, and lpData is marshaled as a
        /// null-terminated ANSI string.
        /// </summary>
        public struct CopyDataStruct
        {
            public IntPtr dwData;
            public int cbData;
            [MarshalAs(UnmanagedType.LPStr)]
            public string lpData;
        }


        /// <summary>
        /// Holds the newest log-upload thread; each HandleException call replaces it, so only the
        /// latest one can be aborted.
        /// </summary>
        private static System.Threading.Thread tdUploadLog = null;
        /// <summary>
        /// Handles exceptions from any thread. Logging and upload run inside try, and the fatal
        /// message in finally is shown even if that handling throws.
        /// </summary>
        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {

            try
            {
                HandleException(e.ExceptionObject);
            }
            catch { }
            finally
            {
                System.Windows.MessageBox.Show(ERR_MSG_FATAL, TITLE_ERROR, MessageBoxButton.OK, MessageBoxImage.Error);
            }

        }

        private void App_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            // Skips exceptions that are already handled. Afterwards Handled is set so the
            // dispatcher keeps running, except on the database path, which aborts the upload
            // thread and exits.
            if (!e.Handled)
            {
                HandleException(e.Exception);
                if (e.Exception.Message.Contains(DATABASE_MISSING_MESSAGE) || e.Exception.Message.Contains(DATABASE_UNABLEOPEN_MESSAGE))
                {
                    System.Windows.MessageBox.Show(APP_DATABASEMISS_WARNING, TITLE_WARING, MessageBoxButton.OK, MessageBoxImage.Warning);
                    if (tdUploadLog != null && tdUploadLog.IsAlive)
                    {
                        tdUploadLog.Abort();
                    }
                    Environment.Exit(0);
                }
                else
                {
                    System.Windows.MessageBox.Show(ERR_MSG_FATAL, TITLE_ERROR, MessageBoxButton.OK, MessageBoxImage.Error);
                }
                e.Handled = true;
            }
        }

        /// <summary>
        /// 处理异常，上传错误日志
        /// </summary>
        /// <param name="e"></param>
        private static void HandleException(object e)
        {
            try
            {
                // The object is cast to Exception; a non-Exception object makes the cast throw,
                // and the empty catch drops the log and the upload.
                log.Fatal("发生系统错误：", (Exception)e);
                // The upload runs on a background thread so the handler does not wait for the web
                // call, and the thread does not keep the process alive.
                tdUploadLog = new System.Threading.Thread(() =>
                {
                    //上传错误日志
                    WebServiceUtils ws = new WebServiceUtils();
                    ResultType rt = ResultType.failure;

                    ws.sendData(FeedBackCommandType.uploadClientLog, ((Exception)e).StackTrace, out rt);
                });

                tdUploadLog.IsBackground = true;
                tdUploadLog.Start();
            }
            catch { }
        }
    }
}
