/*
 * A Windows Installer custom action for the syririo client that runs its own steps around the
 * standard install and uninstall. Install checks the uninstall registry for an existing copy, then
 * stages drivers, sets autorun, creates shortcuts and the database, optionally imports an older
 * database upgraded by versioned SQL scripts, and writes language defaults before optionally
 * launching the program. Uninstall kills running syririo processes, offers a database backup, then
 * deletes program files and shortcuts and clears autorun. Dialogs run on STA worker threads while
 * the installer thread blocks on arEvent, and sqlconnect carries the target database path between
 * copyDB, SQLScriptExcute and UpdateLanguage.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.ComponentModel;
using System.Configuration.Install;
using System.Windows;

using com.calmenex.syririo.client.Common;
using System.Data.SQLite;
using System.Data;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Diagnostics;
using System.Collections.Generic;
namespace com.calmenex.syririo.client
{
    /// <summary>
    /// RunInstaller(true) marks this class as an installer to run when the assembly is installed,
    /// so the overrides below are called by the install framework rather than by this code.
    /// </summary>
    [RunInstaller(true)]
    public class SyriRioInstallerTY : System.Configuration.Install.Installer
    {
        /// <summary>
        /// Created by InitializeComponent and released by Dispose; it holds no components added in
        /// the shown code.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose(true), not on the
            // finalizer path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        #endregion

        /// <summary>
        /// Wrapped in braces by OnBeforeInstall to form the product's key name under the Uninstall
        /// registry hive.
        /// </summary>
        string productCode = "6853A11D-202A-4750-9085-4F54EA7B8354";
        public SyriRioInstallerTY()
        {
            InitializeComponent();
        }
        // 控制是否启动程序
        string start = "1";
        /// <summary>
        /// Log appends here; File.AppendText creates the file on first use.
        /// </summary>
        string logFilePath = "C:\\SetupLog.txt";
        /// <summary>
        /// Created nonsignaled. Each Set releases one WaitOne and then resets itself, so each
        /// dialog thread started below must Set exactly once, in a finally, or the installer thread
        /// would block forever.
        /// </summary>
        AutoResetEvent arEvent = new AutoResetEvent(false);
        /// <summary>
        /// Shared between methods. copyDB points it at syririo.bak.db before SQLScriptExcute runs,
        /// because SQLScriptExcute reads it for its connection. UpdateLanguage then sets it back to
        /// syririo.db.
        /// </summary>
        string sqlconnect = string.Empty;
        // 数据库密码
        private string strPassword = "<DB_PASSWORD>";
        /// <summary>
        /// Running syririo processes are killed first, so the database and program files are not
        /// held open during backup and deletion. A Kill that fails, for example because the process
        /// has already exited, is ignored.
        /// </summary>
        protected override void OnBeforeUninstall(IDictionary savedState)
        {
            // Read before the base call; it is expected to end with a separator, since "images",
            // "mcupdate" and "msiexec.exe" are appended to it directly.
            string instDir = Context.Parameters["dir"];
            base.OnBeforeUninstall(savedState);
            // GetProcessesByName matches the process name without the ".exe" extension.
            Process[] train = Process.GetProcessesByName("syririo");
            int trainNum = train.Length;
            if (trainNum > 0)
            {
                foreach (Process p in train)
                {
                    try
                    {
                        p.Kill();
                    }
                    catch
                    { }
                }
            }
            // OK goes on to offer a backup; Cancel skips only the backup, and the file deletion
            // below runs either way.
            if (System.Windows.MessageBox.Show(SetupResource.UNINSTLL_CONFIRM_MSG[0], SetupResource.INFORMATION[0], MessageBoxButton.OKCancel, MessageBoxImage.Question,
                    MessageBoxResult.OK, System.Windows.MessageBoxOptions.ServiceNotification) == MessageBoxResult.OK)
            {
                // Clears any leftover signal so the WaitOne below waits for this thread and no
                // earlier Set.
                arEvent.Reset();
                Thread thread = new Thread(() =>
                {
                    try
                    {
                        // FolderBrowserDialog needs an STA thread, which is why this runs on its
                        // own thread instead of the installer thread.
                        FolderBrowserDialog fbd = new FolderBrowserDialog();
                        if (fbd.ShowDialog() == DialogResult.OK)
                        {
                            // Built from "dir" rather than instDir, but both come from the same
                            // parameter.
                            string source = Context.Parameters["dir"] + "//db//syririo.db";
                            string backUpPath = fbd.SelectedPath + "//syririo.db";
                            // Overwrites a syririo.db that already exists in the chosen folder.
                            File.Copy(source, backUpPath, true);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Failure to back up is reported but does not stop the uninstall.
                        System.Windows.MessageBox.Show(SetupResource.BACKUP_ERROR[0] + ex.Message, SetupResource.ERROR[0], MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    finally
                    {
                        // Runs whether the user picked a folder, cancelled, or the copy failed, so
                        // the installer thread is always released.
                        arEvent.Set();
                    }
                });
                // SetApartmentState must be called before Start; after Start it throws.
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
                // Blocks uninstall until the backup dialog and copy are finished.
                arEvent.WaitOne();
            }

            // Any exception here ends the whole cleanup silently, so later steps in this block
            // such as shortcut removal are skipped.
            try
            {
                if (Directory.Exists(instDir))
                {
                    // Only top-level files are matched, case-insensitively through ToLower; e.g.
                    // "README.TXT" and "license.rtf" are deleted, "app.exe" is left for
                    // DeleteFolder.
                    foreach (string f in Directory.GetFiles(instDir, "*.*"))
                    {
                        if (f.ToLower().EndsWith(".txt") || f.ToLower().EndsWith(".rtf"))
                        {
                            File.Delete(f);
                        }
                    }
                    //删除目录
                    DeleteFolder(instDir + "images");
                    DeleteFolder(instDir + "mcupdate");
                    DeleteFolder(instDir + "swupdate");
                    DeleteFolder(instDir);
                    File.Delete(instDir + "msiexec.exe");
                }
                // Every name in SOFTNAME is checked, while install creates shortcuts only for
                // SOFTNAME[2]; Exists checks keep a missing shortcut or folder from throwing.
                for (int i = 0; i < SetupResource.SOFTNAME.Length; i++)
                {
                    if (File.Exists(Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + "//" + SetupResource.SOFTNAME[i] + ".lnk"))
                    {
                        File.Delete(Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + "//" + SetupResource.SOFTNAME[i] + ".lnk");
                    }
                    if (Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.StartMenu) + "//" + SetupResource.SOFTNAME[i]))
                    {
                        // Recursive delete removes the Start menu folder together with the
                        // shortcuts inside it.
                        Directory.Delete(Environment.GetFolderPath(Environment.SpecialFolder.StartMenu) + "//" + SetupResource.SOFTNAME[i], true);
                    }
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Exceptions from the base call and from SetAutoRun are swallowed so uninstall finishes
        /// even if autorun cleanup fails.
        /// </summary>
        protected override void OnAfterUninstall(IDictionary savedState)
        {
            try
            {
                base.OnAfterUninstall(savedState);
                string instDir = Context.Parameters["dir"];
                // 删除自动启动项
                GlobalsVars.SetAutoRun("");
            }
            catch
            {
            }
        }

        /// <summary>
        /// An existing install is detected by its Uninstall key in either the 32-bit view under
        /// Wow6432Node or the native view.
        /// </summary>
        protected override void OnBeforeInstall(IDictionary savedState)
        {
            base.OnBeforeInstall(savedState);
            bool flag = false;
            // OpenSubKey returns null when the key is absent, so a non-null key in either view
            // sets flag to true.
            RegistryKey parent6432 = Registry.LocalMachine.OpenSubKey(@"Software\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall\{" + productCode + @"}");
            if (parent6432 == null)
            {
                RegistryKey parent32 = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Uninstall\{" + productCode + @"}");
                if (parent32 == null)
                    flag = false;
                else flag = true;
            }
            else flag = true;
            if (flag)
            {
                // The warning is shown first, then Rollback is called; any exception it raises is
                // swallowed and this method returns normally.
                System.Windows.MessageBox.Show(SetupResource.INSTLL_CONFIRM_MSG[0], SetupResource.WARING[0], MessageBoxButton.OK, MessageBoxImage.Warning,
                        MessageBoxResult.OK, System.Windows.MessageBoxOptions.ServiceNotification);
                try
                {
                    //进行回滚操作
                    this.Rollback(savedState);
                }
                catch { }
            }
        }

        /// <summary>
        /// base.Install raises the BeforeInstall and AfterInstall steps, so drivers, shortcuts,
        /// database import and language defaults are all done before the program may be started
        /// below.
        /// </summary>
        public override void Install(IDictionary stateSaver)
        {
            base.Install(stateSaver);
            // A missing parameter is null and logs as an empty message after the timestamp.
            Log(this.Context.Parameters["targetdir"]);
            Log(this.Context.Parameters["start"]);
            start = this.Context.Parameters["start"];
            // Only the exact string "1" launches the program; a missing parameter makes start null
            // and skips the launch.
            if (start == "1")
            {
                // dir must end with a separator for this path to resolve, e.g. "C:\App\" gives
                // "C:\App\syririo.exe".
                Process.Start(Context.Parameters["dir"] + "syririo.exe");
            }
        }

        public override void Rollback(IDictionary savedState)
        {
            base.Rollback(savedState);
        }

        /// <summary>
        /// Order matters. Drivers and autostart come first, then shortcuts, then the database
        /// import, and the language defaults come last so they also apply to an imported database
        /// that has replaced syririo.db.
        /// </summary>
        protected override void OnAfterInstall(IDictionary savedState)
        {

            // "dir" is expected to end with a path separator, because subpaths such as "driver\"
            // and "syririo.exe" are appended directly.
            string instDir = Context.Parameters["dir"];
            base.OnAfterInstall(savedState);


            // 安装驱动
            int bytes = 0;
            try
            {
                // Each INF is staged from the "driver" subfolder; SPOST_PATH says the source media
                // is a path, and SP_COPY_NEWER replaces a staged copy only with a newer one. The
                // bool each call returns is not read, so a driver that fails to stage does not
                // stop setup.
                SetupCopyOEMInf(instDir + @"driver\WR_Bill_Counter.inf", null,
                    OemSourceMediaType.SPOST_PATH, OemCopyStyle.SP_COPY_NEWER, null, 0, ref bytes, null);
                SetupCopyOEMInf(instDir + @"driver\oem44.inf", null,
                    OemSourceMediaType.SPOST_PATH, OemCopyStyle.SP_COPY_NEWER, null, 0, ref bytes, null);
                SetupCopyOEMInf(instDir + @"driver\CH341SER.INF", null,
                    OemSourceMediaType.SPOST_PATH, OemCopyStyle.SP_COPY_NEWER, null, 0, ref bytes, null);
                // Autorun gets the exe path followed by an "autorun" argument; any exception in
                // this block, including from SetAutoRun, is swallowed.
                GlobalsVars.SetAutoRun(instDir + @"syririo.exe autorun");
            }
            catch { }

            // 创建桌面快捷方式
            IWshRuntimeLibrary.WshShell shell = new IWshRuntimeLibrary.WshShell();
            // WshShell is the Windows Script Host COM object; CreateShortcut only builds the
            // shortcut in memory until Save writes the .lnk file.
            IWshRuntimeLibrary.IWshShortcut shortcut = (IWshRuntimeLibrary.IWshShortcut)shell.CreateShortcut((Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop))
                    + @"//" + SetupResource.SOFTNAME[2] + ".lnk");
            // Points the shortcut at the assembly this class is compiled into, as reported by
            // GetExecutingAssembly().Location.
            shortcut.TargetPath = Assembly.GetExecutingAssembly().Location;
            shortcut.Save();
            // 创建开始菜单文件夹及相应的快捷方式
            string dirName = Environment.GetFolderPath(System.Environment.SpecialFolder.StartMenu) + @"//" + SetupResource.SOFTNAME[2];
            if (!Directory.Exists(dirName))
            {
                Directory.CreateDirectory(dirName);
            }
            // The Start menu folder gets a program shortcut with the same target as the desktop
            // one and an Uninstall shortcut to Uninstall.exe in the install folder.
            shortcut = (IWshRuntimeLibrary.IWshShortcut)shell.CreateShortcut(dirName + "//" + SetupResource.SOFTNAME[2] + ".lnk");
            shortcut.TargetPath = Assembly.GetExecutingAssembly().Location;
            shortcut.Save();
            shortcut = (IWshRuntimeLibrary.IWshShortcut)shell.CreateShortcut(dirName + @"//Uninstall.lnk");
            shortcut.TargetPath = instDir + @"Uninstall.exe";
            shortcut.Save();

            // 建库（与客户端首次启动相同），导入和语言设置之前
            SQLiteDBManager.CreateDatabase(instDir);
            // 数据库的升级
            Thread thread = new Thread(() =>
            {
                // Must run after CreateDatabase, because copyDB reads the version row of the new
                // syririo.db before importing.
                copyDB();
            });
            // copyDB shows a WPF MessageBox and an OpenFileDialog, so it runs on an STA thread.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // Only copyDB's finally sets arEvent in this path, so this returns after the import
            // finishes or fails and before UpdateLanguage runs.
            arEvent.WaitOne();
            // 设置默认的语言
            UpdateLanguage();
        }

        //私有变量类型
        internal enum OemSourceMediaType
        {
            SPOST_NONE = 0x00000000,
            /// <summary>
            /// The only source media type passed in the shown calls; values mirror the setupapi
            /// constants.
            /// </summary>
            SPOST_PATH = 0x00000001,
            SPOST_URL = 0x00000002,
            SPOST_MAX = 0x00000003
        }

        //与 dll 对应的枚举
        internal enum OemCopyStyle
        {
            SP_COPY_DELETESOURCE = 0x00000001,
            SP_COPY_REPLACEONLY = 0x00000002,
            /// <summary>
            /// The copy style passed for every INF above.
            /// </summary>
            SP_COPY_NEWER = 0x00000004,
            /// <summary>
            /// Alias with the same value 0x4 as SP_COPY_NEWER.
            /// </summary>
            SP_COPY_NEWER_OR_SAME = SP_COPY_NEWER,
            SP_COPY_NOOVERWRITE = 0x00000008,
            SP_COPY_NODECOMP = 0x00000010,
            SP_COPY_LANGUAGEAWARE = 0x00000020,
            SP_COPY_SOURCE_ABSOLUTE = 0x00000040,
            SP_COPY_SOURCEPATH_ABSOLUTE = 0x00000080,
            SP_COPY_IN_USE_NEEDS_REBOOT = 0x00000100,
            SP_COPY_FORCE_IN_USE = 0x00000200,
            SP_COPY_NOSKIP = 0x00000400,
            SP_FLAG_CABINETCONTINUATION = 0x00000800,
            SP_COPY_FORCE_NOOVERWRITE = 0x00001000,
            SP_COPY_FORCE_NEWER = 0x00002000,
            SP_COPY_WARNIFSKIP = 0x00004000,
            SP_COPY_NOBROWSE = 0x00008000,
            SP_COPY_NEWER_ONLY = 0x00010000,
            SP_COPY_SOURCE_SIS_MASTER = 0x00020000,
            SP_COPY_OEMINF_CATALOG_ONLY = 0x00040000,
            SP_COPY_REPLACE_BOOT_FILE = 0x00080000,
            SP_COPY_NOPRUNE = 0x00100000,
        }

        //使用 dll 进行 inf 安装的函数
        [DllImport("setupapi.dll", EntryPoint = "SetupCopyOEMInf")]
        internal static extern bool SetupCopyOEMInf(
            string SourceInfFileName, //OEM INF file name 
            string OEMSourceMediaLocation,  //optional, not required if the INF is in 
                                            //%windir%\system32\ or is pointed to by the DevicePath setting in the 
                                            //[HKLM\SOFTWARE\Microsoft\Windows\CurrentVersion] registry key
            OemSourceMediaType OEMSourceMediaType, //The values for this parameter are defined 
                                                   //in the DDK documentation for SetupCopyOemInf
            OemCopyStyle CopyStyle,
            string DestinationInfFileName,  //optional
            int DestinationInfFileNameSize,     //optional
            ref int RequiredSize,       //optional
            string DestinationInfFileNameComponent  //optional
        );

        /// <summary>
        /// 拷贝文件夹
        /// </summary>
        /// <param name="srcPath">需要被拷贝的文件夹</param>
        /// <param name="aimPath">拷贝的目标文件夹</param>
        public void CopyDir(string srcPath, string aimPath, bool isbackup, out bool hasException)
        {
            // Cleared first; set by the outer catch, and each recursive call below writes the same
            // variable, so after the loop it holds the result of the last subdirectory copied
            // unless this call's own outer catch sets it.
            hasException = false;
            try
            {
                // Adds a trailing separator so file names can be appended directly; an empty
                // aimPath throws here and lands in the outer catch.
                if (aimPath[aimPath.Length - 1] != System.IO.Path.DirectorySeparatorChar)
                    aimPath += System.IO.Path.DirectorySeparatorChar;
                // 判断目标目录是否存在如果不存在则新建之
                if (!System.IO.Directory.Exists(aimPath))
                    System.IO.Directory.CreateDirectory(aimPath);
                // 得到源文件列表
                string[] fileList = System.IO.Directory.GetFileSystemEntries(srcPath);
                // Per-entry errors are swallowed by the inner catch, so one unreadable file or
                // folder does not stop the rest of the copy.
                foreach (string file in fileList)
                {
                    try
                    {
                        //先当作目录处理如果存在这个目录就递归Copy该目录下面的文件
                        if (System.IO.Directory.Exists(file))
                        {
                            // With isbackup set, a subdirectory is skipped when its full path
                            // contains "backup", case-sensitively; e.g. copying C:\app skips
                            // C:\app\backup2 but not C:\app\Backup. Since the full path is
                            // checked, a srcPath that itself contains "backup" skips all its
                            // subdirectories.
                            if (isbackup)
                            {
                                if (!file.Contains("backup"))
                                {
                                    CopyDir(file, aimPath + System.IO.Path.GetFileName(file), isbackup, out hasException);
                                }
                            }
                            else
                            {
                                CopyDir(file, aimPath + System.IO.Path.GetFileName(file), isbackup, out hasException);
                            }
                        }
                        else // 否则直接copy文件
                            System.IO.File.Copy(file, aimPath + System.IO.Path.GetFileName(file), true);
                    }
                    catch
                    {
                    }
                }
            }
            catch (Exception e)
            {
                hasException = true;
                // "8.txt" is relative to the current working directory, and CreateText replaces
                // any earlier content.
                StreamWriter sw = File.CreateText(@"8.txt");
                sw.Write(e.Message + "\r\n" + e.StackTrace);
                sw.Close();
            }
        }

        /// <summary>
        /// 日志记录
        /// </summary>
        public void Log(string str)
        {
            // Every failure is swallowed, so logging can never interrupt install or uninstall.
            try
            {
                // 创建记录异常的日志文件
                StreamWriter sw = File.AppendText(logFilePath);
                // Each line is DateTime.Now in the current culture format, a space, then the
                // message.
                sw.WriteLine(DateTime.Now.ToString() + " " + str);
                sw.Close();
            }
            catch
            {
            }
        }
        /// <summary>
        /// 删除指定的文件夹和内部文件内容
        /// </summary>
        /// <param name="dir">文件夹路径</param>
        public void DeleteFolder(string dir)
        {
            // Depth-first: files are deleted one by one, nested folders recurse, then the folder
            // is removed recursively. Any exception aborts silently and can leave the folder
            // partly deleted.
            try
            {
                if (Directory.Exists(dir)) //如果存在这个文件夹删除之 
                {
                    string[] fileList = System.IO.Directory.GetFileSystemEntries(dir);
                    foreach (string file in fileList)
                    {
                        // Entries that are not existing files, including files ending in
                        // "msiexec.exe", go to the recursive call; for a file path
                        // Directory.Exists is false there, so nothing is done with it.
                        if (File.Exists(file) && !file.ToLower().EndsWith("msiexec.exe"))
                        {
                            File.Delete(file);
                        }
                        else
                        {
                            DeleteFolder(file);
                        }
                    }
                    Directory.Delete(dir, true);
                }
            }
            catch
            { }
        }

        /// <summary>
        /// 设置中显示语言设置为中国简体
        /// </summary>
        private void UpdateLanguage()
        {
            // Runs after copyDB, so the defaults are written to whichever syririo.db is in place,
            // new or imported.
            string instDir = Context.Parameters["dir"];
            ArrayList sqlList = new ArrayList();
            // 国家
            sqlList.Add("UPDATE M_PARAMETER SET value='86' where code='CURRENT_COUNTRYCD'");
            // 显示语言
            sqlList.Add("UPDATE M_PARAMETER SET value='zh-CN' where code='CURRENT_LANGCD'");
            // Both UPDATEs run in one transaction via ExecuteSqlTran, so either both values change
            // or neither does.
            try
            {
                // Points the shared path back at the live database, since copyDB may have left it
                // on syririo.bak.db.
                sqlconnect = instDir + "db\\syririo.db";
                ExecuteSqlTran("Data Source=" + sqlconnect, strPassword, sqlList);
            }
            catch (Exception e)
            {
                Log(string.Format("设置显示语言出错：{0}", e.Message));
            }
        }

        /// <summary>
        /// 导入以往系统的数据库并升级到当前版本，然后删除升级脚本
        /// </summary>
        private void copyDB()
        {
            // The import works on a copy: the chosen file is copied to syririo.bak.db, upgraded
            // there, and only copied over syririo.db if no error was reported.
            string instDir = Context.Parameters["dir"];
            try
            {
                // 以往系统的数据导入
                if (System.Windows.MessageBox.Show(SetupResource.DATA_IMPORT[0],
                    SetupResource.INFORMATION[0], MessageBoxButton.YesNo, MessageBoxImage.Question,
                    MessageBoxResult.Yes, System.Windows.MessageBoxOptions.DefaultDesktopOnly) == MessageBoxResult.Yes)
                {
                    // 选择以往系统的数据库文件
                    Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog();
                    // Filter shows only *.db files, labelled with the localized database-file
                    // text.
                    openFileDialog.Filter = SetupResource.DATABASE_FILE[0] + "(*.db)|*.db";
                    // ShowDialog returns a nullable bool; null or false, e.g. on Cancel, skips the
                    // import.
                    bool? result = openFileDialog.ShowDialog();
                    if (result.HasValue && result.Value)
                    {
                        // Both queries target the single version row with versiontype 'C0002' in
                        // T_VERSIONCONTROL.
                        string currentversionSql = @"SELECT currentversionno FROM T_VERSIONCONTROL
                                                  WHERE versiontype='C0002'";
                        string updateVersionSql = @"UPDATE T_VERSIONCONTROL SET currentversionno='{0}', latestversionno='{0}' 
                                                  WHERE versiontype='C0002'";
                        string currentDB = instDir + "db\\syririo.db";
                        // 当前的版本
                        DataSet currentDS = Query("Data Source=" + currentDB, strPassword, currentversionSql);
                        // If the new database has no version row, nothing is imported and the
                        // error message is shown.
                        if (currentDS != null && currentDS.Tables.Count > 0 && currentDS.Tables[0].Rows.Count > 0)
                        {
                            // Only the first row is used; its version is later stamped onto the
                            // imported database.
                            string currentversion = currentDS.Tables[0].Rows[0]["currentversionno"].ToString();
                            // 准备系统数据库
                            string filename = openFileDialog.FileName;
                            // Overwrites a syririo.bak.db left from an earlier run.
                            sqlconnect = instDir + "db\\syririo.bak.db";
                            // Overwrites a syririo.bak.db left from an earlier run; a failure here
                            // is caught below.
                            File.Copy(filename, sqlconnect, true);
                            DataSet originDS = Query("Data Source=" + sqlconnect, strPassword, currentversionSql);
                            // An old database without the version row cannot be upgraded, so it is
                            // rejected with the error message.
                            if (originDS != null && originDS.Tables.Count > 0 && originDS.Tables[0].Rows.Count > 0)
                            {
                                // 系统数据库的版本
                                string originversion = originDS.Tables[0].Rows[0]["currentversionno"].ToString();
                                bool hasexception = false;
                                // Only the first file ending in "sqlscript.txt" is used. If none
                                // exists, hasexception stays false and the old database is stamped
                                // and copied in without running scripts.
                                foreach (string file in Directory.GetFiles(instDir))
                                {
                                    if (file.ToLower().EndsWith("sqlscript.txt"))
                                    {
                                        SQLScriptExcute(originversion, file, out hasexception);
                                        break;
                                    }
                                }
                                if (!hasexception)
                                {
                                    // 更改当前版本信息
                                    string newversionSQL = string.Format(updateVersionSql, currentversion.Replace("'", "''"));
                                    // Single quotes in the version are doubled for the SQL
                                    // literal; e.g. "1.0'2" becomes "1.0''2".
                                    ExecuteSql("Data Source=" + sqlconnect, strPassword, newversionSQL);
                                    // Replaces the freshly created syririo.db with the upgraded
                                    // copy.
                                    File.Copy(sqlconnect, instDir + "db\\syririo.db", true);
                                }
                                else
                                {
                                    System.Windows.MessageBox.Show(SetupResource.DATA_IMPORT_ERROR[0]);
                                }
                            }
                            else
                            {
                                System.Windows.MessageBox.Show(SetupResource.DATA_IMPORT_ERROR[0]);
                            }
                            // The temporary copy is deleted on both the success and error-message
                            // paths; an exception thrown earlier skips this line.
                            File.Delete(sqlconnect);
                        }
                        else
                        {
                            System.Windows.MessageBox.Show(SetupResource.DATA_IMPORT_ERROR[0]);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from queries, copies and scripts are logged and shown, but setup
                // continues to UpdateLanguage.
                Log(string.Format("copyDB出错：{0}", ex.Message));
                System.Windows.MessageBox.Show(string.Format(SetupResource.IMPORT_ERROR[0] + ":{0}", ex.Message),
                    SetupResource.INFORMATION[0], MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
            finally
            {
                // 删除对应的脚本文件
                foreach (string file in Directory.GetFiles(instDir))
                {
                    // Script files are removed from the install folder whether or not an import
                    // ran, so they are not left next to the program.
                    if (file.ToLower().EndsWith("sqlscript.txt") || file.ToLower().EndsWith(".sql"))
                    {
                        File.Delete(file);
                    }
                }
                // Releases OnAfterInstall's WaitOne; in finally so an exception cannot leave it
                // blocked.
                arEvent.Set();
            }
        }

        /// <summary>
        /// 根据脚本内容，更新软件到最新版本
        /// </summary>
        /// <param name="currentversion"></param>
        /// <param name="sqlscript"></param>
        /// <param name="hasexception"></param>
        /// <returns></returns>
        private int SQLScriptExcute(string currentversion, string sqlscript, out bool hasexception)
        {
            // Returns the total rows affected by the scripts, or -1 with hasexception set when
            // reading or executing fails.
            string instDir = Context.Parameters["dir"];
            hasexception = false;
            int rows = 0;
            ArrayList list = new ArrayList();
            try
            {
                using (StreamReader sr1 = File.OpenText(sqlscript))
                {
                    // The script list is comma-separated versions; line breaks are removed first,
                    // so "1.0.1,\r\n1.0.2," yields "1.0.1", "1.0.2" and a blank entry that is
                    // skipped.
                    string[] versions = sr1.ReadToEnd().Replace("\r\n", "").Split(new char[] { ',' });
                    for (int i = 0; i < versions.Length; i++)
                    {
                        if (versions[i].Trim() != "")
                        {
                            // Only versions newer than the old database's version are applied;
                            // e.g. with originversion "1.0.1", "1.0.1" is skipped and "1.0.2" is
                            // applied.
                            bool isNew = IsNewer(currentversion, versions[i].Trim(), out hasexception);
                            if (isNew)
                            {
                                if (!hasexception)
                                {
                                    // The file name uses the untrimmed entry, so " 1.0.2" looks
                                    // for " 1.0.2.sql" in the install folder; a missing file
                                    // throws and is caught below.
                                    string versionsqlscript = instDir + versions[i] + ".sql";
                                    FileInfo fi = new FileInfo(versionsqlscript);
                                    using (StreamReader tr = fi.OpenText())
                                    {
                                        // Each script is added whole as one command text, in the
                                        // order listed in the script file, and all are run later
                                        // in one transaction.
                                        list.Add(tr.ReadToEnd());
                                    }
                                }
                                else
                                {
                                    return -2;
                                }
                            }
                        }
                    }
                    // 执行数据库的脚本语句
                    rows = ExecuteSqlTran("Data Source=" + sqlconnect, strPassword, list);
                }
            }
            catch (Exception ex)
            {
                // A failure in any script rolls back the whole transaction in ExecuteSqlTran, so
                // the backup copy keeps its old schema.
                Log(string.Format("升级数据库时出错：{0}", ex.Message));
                rows = -1;
                hasexception = true;
            }
            return rows;
        }

        /// <summary>
        /// 比较自己最新的版本和文件上的版本
        /// </summary>
        /// <param name="currentversion"></param>
        /// <param name="latestversion"></param>
        /// <param name="hasexception"></param>
        /// <returns></returns>
        private bool IsNewer(string currentversion, string latestversion, out bool hasexception)
        {
            // Compares numeric dot-separated segments left to right, over the length of
            // currentversion, stopping at the first difference.
            bool isNew = false;
            hasexception = false;
            try
            {
                string[] a = currentversion.Split(new char[] { '.' });
                string[] b = latestversion.Split(new char[] { '.' });
                for (int i = 0; i < a.Length; i++)
                {
                    // Compared as integers, not strings; e.g. "1.2.9" against "1.2.10" is newer at
                    // the third segment since 9 < 10.
                    if (int.Parse(a[i]) < int.Parse(b[i]))
                    {
                        isNew = true;
                        break;
                    }
                    else if (int.Parse(a[i]) != int.Parse(b[i]))
                    {
                        isNew = false;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // A non-numeric segment, or a latest version with fewer segments such as "1.2"
                // against "1.2.3", throws here; the result stays false and hasexception is set.
                Log(string.Format("比较版本高低时出错：{0}", ex.Message));
                hasexception = true;
            }
            // Equal versions, and a latest version that only adds segments such as "1.2" against
            // "1.2.1", return false.
            return isNew;
        }

        /// <summary>
        /// Runs all statements on one connection in one transaction and returns the summed
        /// affected-row counts; any failure rolls back everything and rethrows to the caller.
        /// </summary>
        private int ExecuteSqlTran(string connectionString, string strPassword, ArrayList SQLStringList)
        {
            int result = 0;
            using (SQLiteConnection conn = new SQLiteConnection(connectionString))
            {
                using (SQLiteCommand cmd = new SQLiteCommand())
                {
                    // The password must be set before Open; it is passed through
                    // ConvertUtils.Base64Encode and then MD5ToString, the same derivation used by
                    // ExecuteSql and Query.
                    conn.SetPassword(ConvertUtils.MD5ToString(ConvertUtils.Base64Encode(strPassword)));
                    conn.Open();
                    cmd.Connection = conn;
                    using (SQLiteTransaction tx = conn.BeginTransaction())
                    {
                        cmd.Transaction = tx;
                        try
                        {
                            for (int n = 0; n < SQLStringList.Count; n++)
                            {
                                string strSQL = (string)SQLStringList[n];
                                int rows = 0;
                                // Entries whose trimmed length is 0 or 1, e.g. "" or ";", are
                                // skipped and add nothing to the total.
                                if (strSQL.Trim().Length > 1)
                                {
                                    cmd.CommandText = strSQL;
                                    rows = cmd.ExecuteNonQuery();
                                    result += rows;
                                }
                            }
                            tx.Commit();
                        }
                        catch
                        {
                            // Rollback undoes all earlier statements in this batch; throw
                            // preserves the original exception for the caller's catch.
                            tx.Rollback();
                            throw;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 执行SQL语句，返回影响的记录数
        /// </summary>
        /// <param name="sqlText">SQL语句</param>
        /// <returns>影响的记录数</returns>
        private int ExecuteSql(string connectingString, string strPassword, string sqlText)
        {
            using (SQLiteConnection connection = new SQLiteConnection(connectingString))
            {
                using (SQLiteCommand cmd = new SQLiteCommand(sqlText, connection))
                {
                    // Same password derivation as ExecuteSqlTran, again before Open.
                    connection.SetPassword(ConvertUtils.MD5ToString(ConvertUtils.Base64Encode(strPassword)));
                    connection.Open();
                    int rows = cmd.ExecuteNonQuery();
                    return rows;
                }
            }
        }

        /// <summary>
        /// 执行查询语句，返回DataSet
        /// </summary>
        /// <param name="connectionString"></param>
        /// <param name="SQLString">查询语句</param>
        /// <returns>DataSet</returns>
        private DataSet Query(string connectionString, string strPassword, string SQLString)
        {
            // Exceptions propagate; on success the result lands in a table named "ds" as
            // Tables[0], and the DataSet stays readable after the connection is closed.
            using (SQLiteConnection connection = new SQLiteConnection(connectionString))
            {
                connection.SetPassword(ConvertUtils.MD5ToString(ConvertUtils.Base64Encode(strPassword)));
                connection.Open();
                using (SQLiteDataAdapter command = new SQLiteDataAdapter(SQLString, connection))
                {
                    DataSet ds = new DataSet();
                    // Fill adds one table named "ds"; a query matching no rows still gives a table
                    // with zero rows, which callers check.
                    command.Fill(ds, "ds");
                    return ds;
                }
            }
        }
    }
}
