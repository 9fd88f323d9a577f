/*
 * Custom installer for the syririo client. Before install it warns if the product is already
 * registered. After install it registers drivers, autorun and shortcuts, then offers to import a
 * chosen database and upgrade it with versioned SQL scripts. On uninstall it stops running
 * processes, offers a database backup, and removes installed files and shortcuts. Dialogs run on
 * separate STA threads while the installer thread blocks on arEvent until the worker sets it in a
 * finally block. The sqlconnect field carries the database path from copyDB into SQLScriptExcute
 * and is repointed by UpdateLanguage.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.Diagnostics;
using System.IO;
using System.Security.Principal;
using System.Runtime.InteropServices;
using com.calmenex.syririo.client.Common;
using System.Data.SQLite;
using System.Data;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Windows;
using IWshRuntimeLibrary;
using System.Threading;
using System.Reflection;
using System.Windows.Interop;
using System.Collections.Generic;
using File = System.IO.File;


namespace com.calmenex.syririo.client
{
    [RunInstaller(false)]
    public partial class SyriRioInstaller : Installer
    {
        /// <summary>
        /// Wrapped in braces to form the key name under the Uninstall registry keys that
        /// OnBeforeInstall checks.
        /// </summary>
        private string productCode = "6853A11D-202A-4750-9085-4F54EA7B8354";
        /// <summary>
        /// Overwritten in Install from the "start" parameter; only the exact value "1" launches the
        /// application.
        /// </summary>
        private string start = "1";
        /// <summary>
        /// Log appends timestamped lines to this file.
        /// </summary>
        private string logFilePath = @"C:\SetupLog.txt";
        /// <summary>
        /// Starts unsignalled. The installer thread waits on it while a worker thread shows
        /// dialogs, and the worker sets it in finally so the wait also ends after an error. Because
        /// it auto-resets, each Set releases one WaitOne and then clears itself.
        /// </summary>
        private AutoResetEvent arEvent = new AutoResetEvent(false);
        //数据库地址
        private string sqlconnect = string.Empty;
        //数据库密码
        private string strPassword = "YOUR_DB_PASSWORD";

        /// <summary>
        /// Only creates the designer container that Dispose releases.
        /// </summary>
        public SyriRioInstaller()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Uninstall cleanup runs in a fixed order: stop processes, offer a database backup, delete
        /// files and folders under dir, then remove shortcuts. dir is read before the base call and
        /// must end with a path separator for the joins below.
        /// </summary>
        protected override void OnBeforeUninstall(IDictionary savedState)
        {
            string targetdir = Context.Parameters["dir"];

            base.OnBeforeUninstall(savedState);

            // Ends running syririo processes so they do not hold files open while the database is
            // copied and the folder is deleted. A process that cannot be killed is ignored.
            Process[] p = Process.GetProcessesByName("syririo");
            int count = p.Length;
            if (count > 0)
            {
                foreach (Process process in p)
                {
                    try
                    {
                        process.Kill();
                    }
                    catch
                    {

                    }
                }
            }

            // Only OK offers the backup; Cancel goes straight to deletion.
            if (System.Windows.MessageBox.Show(
                SetupResource.UNINSTLL_CONFIRM_MSG[0],
                SetupResource.INFORMATION[0],
                System.Windows.MessageBoxButton.OKCancel,
                System.Windows.MessageBoxImage.Question,
                System.Windows.MessageBoxResult.OK,
                System.Windows.MessageBoxOptions.ServiceNotification) == System.Windows.MessageBoxResult.OK)
            {
                // Clears any leftover signal so that the WaitOne below waits for this backup
                // thread and not for an earlier Set.
                arEvent.Reset();

                // The folder dialog runs on its own STA thread because WinForms dialogs need a
                // single-threaded apartment. Cancelling the dialog copies nothing.
                ThreadStart ts = () =>
                {
                    try
                    {
                        FolderBrowserDialog fb = new FolderBrowserDialog();
                        if (fb.ShowDialog() == DialogResult.OK)
                        {
                            // targetDBPath is the installed database and sourceDBPath is the copy
                            // in the chosen folder. An existing syririo.db there is overwritten.
                            string targetDBPath = Context.Parameters["dir"] + "//db//syririo.db";
                            string sourceDBPath = fb.SelectedPath + @"//syririo.db";

                            File.Copy(targetDBPath, sourceDBPath, true);
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failed copy is reported, but uninstall still continues, because
                        // finally releases the waiting thread.
                        System.Windows.MessageBox.Show(SetupResource.BACKUP_ERROR[0] + ex.Message,
                        SetupResource.ERROR[0],
                        System.Windows.MessageBoxButton.OK,
                        System.Windows.MessageBoxImage.Error);
                    }
                    finally
                    {
                        //使业务流程继续往下进行
                        arEvent.Set();
                    }
                };
                Thread t = new Thread(ts);
                t.SetApartmentState(ApartmentState.STA);
                t.Start();
                // Blocks until the worker's finally calls Set, so deletion never starts while the
                // database copy is still running.
                arEvent.WaitOne();
            }

            // One catch covers every deletion below. The first exception silently ends the rest,
            // shortcut removal included.
            try
            {
                if (Directory.Exists(targetdir))
                {
                    // Only top-level files of dir are matched, and case is ignored through
                    // ToLower, so readme.TXT is removed as well. Files in subfolders are left to
                    // DeleteFolder.
                    string[] dirs = Directory.GetFiles(targetdir, "*.*");
                    for (int i = 0; i < dirs.Length; i++)
                    {
                        if (dirs[i].ToLower().EndsWith(".txt") || dirs[i].ToLower().EndsWith(".rtf"))
                        {
                            File.Delete(dirs[i]);
                        }
                    }

                    // targetdir is joined by plain concatenation, so it must end with a separator:
                    // "...\syririo\" + "images".
                    DeleteFolder(targetdir + "images");
                    DeleteFolder(targetdir + "mcupdate");
                    DeleteFolder(targetdir + "swupdate");

                    // Removes whatever remains of dir, subfolders included, after the three named
                    // subfolders.
                    DeleteFolder(targetdir);

                    File.Delete(targetdir + "msiexec.exe");
                }

                //删除快捷键
                for (int i = 0; i < SetupResource.SOFTNAME.Length; i++)
                {
                    // Each SOFTNAME entry names both a desktop shortcut file and a Start Menu
                    // folder; each is removed only if it exists.
                    if (File.Exists(Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + "//" + SetupResource.SOFTNAME[i] + ".lnk"))
                    {
                        File.Delete(Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + "//" + SetupResource.SOFTNAME[i] + ".lnk");
                    }

                    if (Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.StartMenu) + "//" + SetupResource.SOFTNAME[i]))
                    {
                        Directory.Delete(Environment.GetFolderPath(Environment.SpecialFolder.StartMenu) + "//" + SetupResource.SOFTNAME[i], true);
                    }
                }

            }
            catch
            {

            }
        }

        /// <summary>
        /// Exceptions from the base call are swallowed too, and in that case the autorun value is
        /// not cleared.
        /// </summary>
        protected override void OnAfterUninstall(IDictionary savedState)
        {
            try
            {
                base.OnAfterUninstall(savedState);
                string targetdir = Context.Parameters["dir"];
                // Passes an empty value in place of the "syririo.exe autorun" command set during
                // install. Errors are swallowed so uninstall carries on.
                Common.GlobalsVars.SetAutoRun("");
            }
            catch
            {

            }
        }

        //Step1:
        protected override void OnBeforeInstall(IDictionary savedState)
        {
            // The base handler runs before the registration check.
            base.OnBeforeInstall(savedState);

            bool hasInstalled = false;

            //判断是否安装了本软件
            RegistryKey regkey = Registry.LocalMachine.OpenSubKey(@"Software\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall\{" + productCode + "}");
            // The 32-bit registry view under Wow6432Node is checked first, then the native key.
            // Finding either one marks the product as installed.
            if (regkey == null)
            {
                RegistryKey regkey1 = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Uninstall\{" + productCode + "}");
                if (regkey1 == null)
                {
                    hasInstalled = false;
                }
                else
                {
                    hasInstalled = true;
                }
            }
            else
            {
                hasInstalled = true;
            }


            // On a match, the user gets an OK-only warning and base.Rollback is called with its
            // exceptions ignored; the method then returns normally.
            if (hasInstalled)
            {
                System.Windows.MessageBox.Show(
                    SetupResource.INSTLL_CONFIRM_MSG[0],
                    SetupResource.WARING[0],
                    System.Windows.MessageBoxButton.OK,
                    System.Windows.MessageBoxImage.Warning,
                    System.Windows.MessageBoxResult.OK,
                    System.Windows.MessageBoxOptions.ServiceNotification);
                try
                {
                    base.Rollback(savedState);
                }
                catch         
                {
                }
            }
        }

        //Step2:
        public override void Install(IDictionary stateSaver)
        {
            // The base install runs first, so the application files are in place before
            // syririo.exe may be started below.
            base.Install(stateSaver);

            // Both parameters are logged before use. A missing parameter logs as the timestamp
            // alone.
            Log(Context.Parameters["targetdir"]);
            Log(Context.Parameters["start"]);

            start = Context.Parameters["start"];
            // A missing "start" parameter reads as null, which is not "1", so nothing is launched.
            // dir must end with a separator, e.g. "...\syririo\" + "syririo.exe".
            if (start == "1")
            {
                //启动
                System.Diagnostics.Process.Start(Context.Parameters["dir"] + "syririo.exe");
            }
        }

        //Step3:
        public override void Rollback(IDictionary savedState)
        {
            base.Rollback(savedState);
        }

        //Step4:
        protected override void OnAfterInstall(IDictionary savedState)
        {
            string targetdir = Context.Parameters["dir"];

            base.OnAfterInstall(savedState);

            // No destination buffer is passed (null, size 0), so the staged INF name is not
            // returned; nRequiredSize receives the needed size and is not read afterwards.
            int nRequiredSize = 0;
            try
            {
                // Three driver INF files from the driver subfolder are staged with SP_COPY_NEWER.
                // Return values are not checked, and an exception anywhere in this block skips the
                // remaining steps in it, including autorun.
                SetupCopyOEMInf(targetdir + @"driver\WR_Bill_Counter.inf", null, OemSourceMediaType.SPOST_PATH, OemCopyStyle.SP_COPY_NEWER, null, 0, ref nRequiredSize, null);
                SetupCopyOEMInf(targetdir + @"driver\oem44.inf", null, OemSourceMediaType.SPOST_PATH, OemCopyStyle.SP_COPY_NEWER, null, 0, ref nRequiredSize, null);
                SetupCopyOEMInf(targetdir + @"driver\CH341SER.INF", null, OemSourceMediaType.SPOST_PATH, OemCopyStyle.SP_COPY_NEWER, null, 0, ref nRequiredSize, null);

                //设置开机启动
                Common.GlobalsVars.SetAutoRun(targetdir + "syririo.exe autorun");

            }
            catch
            {
            }

            // WshShell builds .lnk files through COM. CreateShortcut only creates the object in
            // memory, and nothing is written to disk until Save.
            WshShell wsShell = new IWshRuntimeLibrary.WshShell();

            //创建桌面快捷方式 
            IWshShortcut shortcut = (IWshShortcut)wsShell.CreateShortcut(
                Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + "//" + SetupResource.SOFTNAME[0] + ".lnk");
            // The target is the location of the assembly that contains this installer class, not a
            // path built from dir.
            shortcut.TargetPath = Assembly.GetExecutingAssembly().Location;
            shortcut.Save();

            //在系统开始菜单添加快捷方式
            string systemStartMenu = Environment.GetFolderPath(Environment.SpecialFolder.StartMenu) + "//" + SetupResource.SOFTNAME[0];
            // The Start Menu folder must exist before the shortcut inside it can be saved.
            if (!Directory.Exists(systemStartMenu))
            {
                Directory.CreateDirectory(systemStartMenu);
            }

            IWshShortcut shortcut1 = (IWshShortcut)wsShell.CreateShortcut(
                systemStartMenu + "//" + SetupResource.SOFTNAME[0] + ".lnk");
            shortcut1.TargetPath = Assembly.GetExecutingAssembly().Location;
            shortcut1.Save();


            // The uninstall shortcut points at Uninstall.exe inside dir.
            IWshShortcut shortcut2 = (IWshShortcut)wsShell.CreateShortcut(
                systemStartMenu + "//" + "Uninstall.lnk");
            shortcut2.TargetPath = targetdir + "Uninstall.exe";
            shortcut2.Save();

            // copyDB shows a message box and an OpenFileDialog, so it runs on an STA thread. The
            // WaitOne below returns when copyDB's finally sets arEvent, whichever path copyDB
            // took.
            Thread t = new Thread(() =>
            {
                copyDB();
            });
            t.SetApartmentState(ApartmentState.STA);
            t.Start();

            arEvent.WaitOne();

            // Runs after the import so that an imported database, now at db\syririo.db, also
            // receives the zh-CN settings.
            UpdateLanguage();
        }

        /// <summary>
        /// 复制文件夹及文件
        /// </summary>
        /// <param name="srcPath">待复制的文件夹路径</param>
        /// <param name="aimPath">目标路径</param>
        public void CopyDir(string srcPath, string aimPath, bool isbackup, out bool hasException)
        {
            // Only the outer catch sets hasException. A failure while copying a single entry is
            // swallowed by the inner catch, and the loop moves on to the next entry.
            hasException = false;

            try
            {
                // 检查目标目录是否以目录分割符结束，如果不是则添加之
                if (aimPath[aimPath.Length - 1] != Path.DirectorySeparatorChar)
                {
                    aimPath += Path.DirectorySeparatorChar;
                }

                // 判断目标目录是否存在，如果不存在则新建之
                if (!Directory.Exists(aimPath))
                {
                    Directory.CreateDirectory(aimPath);
                }

                // 得到源目录的文件列表，该里面是包含文件以及目录路径的一个数组
                string[] fileList = Directory.GetFileSystemEntries(srcPath);
                //遍历文件列表
                foreach (string file in fileList)
                {
                    try
                    {
                        //先当作目录处理如果存在这个目录就递归Copy该目录下面的文件
                        if (Directory.Exists(file))
                        {
                            // The test is on the full source path, so with isbackup true a
                            // subfolder such as ...\data\backup is not copied. If srcPath itself
                            // contains "backup", no subfolder is copied at all, though files still
                            // are.
                            if (isbackup && !file.Contains("backup"))
                            {
                                CopyDir(file, aimPath + Path.GetFileName(file), isbackup, out hasException);
                            }
                            else if (!isbackup)
                            {
                                CopyDir(file, aimPath + Path.GetFileName(file), isbackup, out hasException);
                            }
                        }
                        //否则直接Copy文件
                        else
                        {
                            // An existing file of the same name at the destination is overwritten.
                            File.Copy(file, aimPath + Path.GetFileName(file), true);
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures outside the per-entry loop, such as a missing srcPath or an empty
                // aimPath failing the separator check, land here. The message and stack trace go
                // to 8.txt in the current working directory.
                hasException = true;

                StreamWriter sw = File.CreateText("8.txt");
                sw.Write(ex.Message + "\r\n" + ex.StackTrace);
                sw.Close();
            }
        }


        /// <summary>
        /// Each call opens the log, appends one line of the form "&lt;DateTime.Now&gt; text" in
        /// current-culture format, and closes it; any failure is ignored.
        /// </summary>
        public void Log(string str)
        {
            try
            {
                StreamWriter sw = File.AppendText(logFilePath);
                sw.WriteLine(DateTime.Now.ToString() + " " + str);
                sw.Close();
            }
            catch
            {

            }
        }

        /// <summary>
        /// Recursively empties and removes dir. A missing folder does nothing, and errors never
        /// reach the caller.
        /// </summary>
        public void DeleteFolder(string dir)
        {
            try
            {
                if (Directory.Exists(dir))
                {
                    string[] dirs = Directory.GetFileSystemEntries(dir);
                    foreach (string item in dirs)
                    {
                        // Files whose path ends in msiexec.exe, compared case-insensitively, are
                        // skipped in this loop. Anything that is not an existing file is treated
                        // as a subfolder and recursed into.
                        if (File.Exists(item) && !item.ToLower().EndsWith("msiexec.exe"))
                        {
                            File.Delete(item);
                        }
                        else
                        {
                            DeleteFolder(item);
                        }
                    }
                    // The recursive delete then removes the folder and anything still in it. An
                    // exception here or above is swallowed and ends only this call, so a calling
                    // DeleteFolder continues with its next entry.
                    Directory.Delete(dir, true);
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// SetupAPI function that stages a driver INF file in the system driver store; it returns
        /// false on failure.
        /// </summary>
        [DllImport("setupapi.dll")]
        internal static extern System.Boolean SetupCopyOEMInf(
            System.String SourceInfFileName,
            System.String OEMSourceMediaLocation,
            OemSourceMediaType OEMSourceMediaType,
            OemCopyStyle CopyStyle,
            System.String DestinationInfFileName,
            System.Int32 DestinationInfFileNameSize,
            ref System.Int32 RequiredSize,
            System.String DestinationInfFileNameComponent
        );

        /// <summary>
        /// Source media kinds for SetupCopyOEMInf. SPOST_PATH tells SetupAPI that the source
        /// location is a file path.
        /// </summary>
        internal enum OemSourceMediaType
        {
            SPOST_NONE = 0,
            SPOST_PATH = 1,
            SPOST_URL = 2,
            SPOST_MAX = 3
        }
        /// <summary>
        /// Copy-style flags for SetupCopyOEMInf. SP_COPY_NEWER and SP_COPY_NEWER_OR_SAME share the
        /// value 0x04.
        /// </summary>
        internal enum OemCopyStyle
        {
            SP_COPY_DELETESOURCE = 0x01,   // delete source media file on successful copy
            SP_COPY_REPLACEONLY = 0x02,   // copy only if target file already present
            SP_COPY_NEWER = 0x04,   // copy only if source newer than or same as target
            SP_COPY_NEWER_OR_SAME = 0x04,   // copy only if source newer than or same as target
            SP_COPY_NOOVERWRITE = 0x08,   // copy only if target doesn't exist
            SP_COPY_NODECOMP = 0x10,   // don't decompress source file while copying
            SP_COPY_LANGUAGEAWARE = 0x20,   // don't overwrite file of different language
            SP_COPY_SOURCE_ABSOLUTE = 0x40,   // SourceFile is a full path
            SP_COPY_SOURCEPATH_ABSOLUTE = 0x80,   // SourcePathRoot is the full path
            SP_COPY_IN_USE_NEEDS_REBOOT = 0x100,   // System needs reboot if file in use
            SP_COPY_FORCE_IN_USE = 0x200,   // System would require reboot if file in use
            SP_COPY_NOSKIP = 0x400,   // Skip is disallowed for this file or section
            SP_FLAG_CABINETCONTINUATION = 0x800,   // Used with need media notification
            SP_COPY_FORCE_NOOVERWRITE = 0x1000,   // Do not overwrite even if file version newer
            SP_COPY_FORCE_NEWER = 0x2000,   // Overwrite only if file version is newer
            SP_COPY_WARNIFSKIP = 0x4000,   // System must warn if skip file
            SP_COPY_NOBROWSE = 0x8000,   // Browsing is disallowed for this file or section
            SP_COPY_NEWER_ONLY = 0x10000,  // copy only if source file newer than target
            SP_COPY_SOURCE_SIS_MASTER = 0x20000,  // Source is single-instance store master
            SP_COPY_OEMINF_CATALOG_ONLY = 0x40000,  // Copy only OEM INF and catalog if needed
            SP_COPY_REPLACE_BOOT_FILE = 0x80000, // SP_COPY_REPLACEONLY but only on reboot
            SP_COPY_NOPRUNE = 0x100000  // Never prune oemX.inf in PnP's DriverStore
        }

        //数据处理
        private void copyDB()
        {
            // Runs on the STA worker started by OnAfterInstall. If the user agrees and picks a .db
            // file, the file is copied to db\syririo.bak.db, upgraded by the SQL scripts, stamped
            // with the installed version, and copied over db\syririo.db.
            string targetdir = Context.Parameters["dir"];
            try
            {
                // Answering No skips straight to finally, which still deletes the script files and
                // releases the waiting installer thread.
                if (System.Windows.MessageBox.Show(SetupResource.DATA_IMPORT[0],
                    SetupResource.INFORMATION[0],
                    System.Windows.MessageBoxButton.YesNo,
                    System.Windows.MessageBoxImage.Question,
                    System.Windows.MessageBoxResult.Yes,
                    System.Windows.MessageBoxOptions.DefaultDesktopOnly) == System.Windows.MessageBoxResult.Yes)
                {
                    Microsoft.Win32.OpenFileDialog fileDialog = new Microsoft.Win32.OpenFileDialog();
                    fileDialog.Filter = SetupResource.DATABASE_FILE[0] + "(*.db)|*.db";
                    if (fileDialog.ShowDialog() == true)
                    {
                        // Both statements act on the row whose versiontype is 'C0002'. The same
                        // query reads the version from both the installed and the imported
                        // database.
                        string sql = "SELECT currentversionno FROM T_VERSIONCONTROL\r\n" +
                            "                                                  WHERE versiontype='C0002'";
                        string tempSql = "UPDATE T_VERSIONCONTROL SET currentversionno=@version, latestversionno=@version \r\n" +
                            "                                                  WHERE versiontype='C0002'";

                        string oldversionPath = targetdir + @"db\syririo.db";//旧版本数据库

                        //读取当前版本号
                        DataSet ds = Query("Data Source=" + oldversionPath, strPassword, sql);
                        // The installed database must return a version row; otherwise nothing is
                        // imported and an error box is shown.
                        if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                        {
                            //当前软件版本号
                            string currentversion = ds.Tables[0].Rows[0]["currentversionno"].ToString();

                            //用户自定义数据库路径
                            string newversionPath = fileDialog.FileName;
                            //数据库连接替换为用户自定义数据库路径
                            sqlconnect = targetdir + @"db\syririo.bak.db";

                            // The chosen file is never modified. All upgrade work happens on this
                            // copy, which overwrites any earlier syririo.bak.db.
                            File.Copy(newversionPath, sqlconnect, true);

                            DataSet ds1 = Query("Data Source=" + sqlconnect, strPassword, sql);
                            if (ds1 != null && ds1.Tables.Count > 0 && ds1.Tables[0].Rows.Count > 0)
                            {
                                //导入数据库版本号
                                string latestversion = ds1.Tables[0].Rows[0]["currentversionno"].ToString();
                                bool hasException = false;

                                // Only the first file whose name ends in sqlscript.txt is run. If
                                // there is none, hasException stays false and the copy is stamped
                                // and installed without running any scripts.
                                string[] files = Directory.GetFiles(targetdir);
                                for (int i = 0; i < files.Length; i++)
                                {
                                    if (files[i].ToLower().EndsWith(@"sqlscript.txt"))
                                    {
                                        SQLScriptExcute(latestversion, files[i], out hasException);
                                        break;
                                    }
                                }

                                if (!hasException)
                                {
                                    // Stamps the upgraded copy with the installed database's
                                    // version. For example, an import at 1.0.5 is stamped as the
                                    // installed 1.2.0 once the scripts have run, and the copy then
                                    // replaces db\syririo.db.
                                    ExecuteSql("Data Source=" + sqlconnect, strPassword, tempSql, currentversion);

                                    File.Copy(sqlconnect, targetdir + @"db\syririo.db", true);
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
                            // The scratch copy is removed on both the success path and the
                            // failed-upgrade path. An exception before this line leaves it in
                            // place.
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
                // Any exception from the dialogs, the queries or the file copies is logged and
                // shown, and the installed database is kept as it was.
                Log(string.Format("copyDB出错：{0}", ex.Message));
                System.Windows.MessageBox.Show(
                    string.Format(SetupResource.IMPORT_ERROR[0] + ":{0}", ex.Message),
                    SetupResource.INFORMATION[0],
                    System.Windows.MessageBoxButton.OK,
                    System.Windows.MessageBoxImage.Information);
            }
            finally
            {
                // Script files are deleted whether or not an import ran, so a later install finds
                // none unless they are shipped again. Set then releases OnAfterInstall.
                string[] files = Directory.GetFiles(targetdir);
                for (int i = 0; i < files.Length; i++)
                {
                    if (files[i].ToLower().EndsWith(@"sqlscript.txt") || files[i].ToLower().EndsWith(@".sql"))
                    {
                        File.Delete(files[i]);
                    }
                }
                arEvent.Set();
            }
        }

        //脚本执行
        private int SQLScriptExcute(string currentversion, string sqlscript, out bool hasexception)
        {
            // The currentversion argument receives the imported database's version. The .sql files
            // are resolved against dir, and their contents are collected in list for one
            // transaction.
            string targetdir = Context.Parameters["dir"];
            hasexception = false;
            int value = 0;
            ArrayList list = new ArrayList();
            try
            {
                using (StreamReader stream = File.OpenText(sqlscript))
                {
                    string str = stream.ReadToEnd();
                    // Line breaks are removed before splitting, so "1.0.1,\r\n1.0.2," becomes
                    // "1.0.1", "1.0.2" and a blank entry, which the check below skips.
                    string[] strs = str.Replace("\r\n", "").Split(',');
                    for (int i = 0; i < strs.Length; i++)
                    {
                        if (strs[i].Trim() != "")
                        {
                            // An entry is run only if it is newer than the imported version. With
                            // an import at 1.0.1, the entry 1.0.2 is run and 1.0.1 is not.
                            bool flag = IsNewer(currentversion, strs[i].Trim(), out hasexception);
                            if (flag)
                            {
                                if (!hasexception)
                                {
                                    // The untrimmed entry names the file, so 1.0.2 loads dir +
                                    // "1.0.2.sql". Scripts keep the order they have in the list.
                                    string sqlText = targetdir + strs[i] + ".sql";
                                    FileInfo info = new FileInfo(sqlText);
                                    using (StreamReader reader = info.OpenText())
                                    {
                                        list.Add(reader.ReadToEnd());
                                    }
                                }
                                else
                                {
                                    return -2;
                                }
                            }
                        }
                    }

                    // All collected script texts run in one transaction against sqlconnect, the
                    // scratch copy set by copyDB. An empty list returns 0.
                    value = ExecuteSqlTran("Data Source=" + sqlconnect, strPassword, list);
                }
            }
            catch (Exception ex)
            {
                // A missing .sql file, a read error or an SQL failure lands here. It is logged, -1
                // is returned, and hasexception is set to true so that copyDB keeps the installed
                // database.
                Log(string.Format("升级数据库时出错：{0}", ex.Message));
                value = -1;
                hasexception = true;
            }
            return value;
        }

        //修改界面显示语言类型
        private void UpdateLanguage()
        {
            // Runs on the installer thread after copyDB has returned. It sets the country code and
            // language rows of M_PARAMETER in db\syririo.db in one transaction, repoints
            // sqlconnect at that file, and only logs errors.
            string targetdir = Context.Parameters["dir"];

            ArrayList list = new ArrayList();
            list.Add("UPDATE M_PARAMETER SET value='86' where code='CURRENT_COUNTRYCD'");
            list.Add("UPDATE M_PARAMETER SET value='zh-CN' where code='CURRENT_LANGCD'");
            try
            {
                sqlconnect = targetdir + @"db\syririo.db";
                ExecuteSqlTran("Data Source=" + sqlconnect, strPassword, list);
            }
            catch (Exception ex)
            {
                Log(string.Format("设置显示语言出错：{0}", ex.Message));
            }
        }

        //比较版本高低
        private bool IsNewer(string currentversion, string latestversion, out bool hasexception)
        {
            // Compares the two versions part by part as integers over the parts of currentversion.
            // "1.2.3" against "1.3.0" gives true at the second part; "1.3" against "1.2.9" gives
            // false; equal versions give false. If latestversion has fewer parts, e.g. "1.2.3"
            // against "1.2", or any part is not a number, the exception is logged, hasexception is
            // set to true and false is returned.
            bool isNewer = false;
            hasexception = false;
            try
            {
                string[] currentParts = currentversion.Split('.');
                string[] latestParts = latestversion.Split('.');
                for (int i = 0; i < currentParts.Length; i++)
                {
                    if (int.Parse(currentParts[i]) < int.Parse(latestParts[i]))
                    {
                        isNewer = true;
                        break;
                    }
                    if (int.Parse(currentParts[i]) != int.Parse(latestParts[i]))
                    {
                        isNewer = false;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Log(string.Format("比较版本高低时出错：{0}", ex.Message));
                hasexception = true;
            }
            return isNewer;
        }

        #region SQLiteHelper

        #region 执行简单SQL语句

        private int ExecuteSqlTran(string connectionString, string strPassword, ArrayList SQLStringList)
        {
            // Runs each list entry in order inside one transaction and returns the summed
            // affected-row count. Entries whose trimmed length is 0 or 1 are skipped. Any failure
            // rolls back every earlier entry and rethrows to the caller.
            int count = 0;
            using (SQLiteConnection conn = new SQLiteConnection(connectionString))
            {
                using (SQLiteCommand cmd = new SQLiteCommand())
                {
                    // SetPassword is called before Open so that the password-protected file can be
                    // read. Query and ExecuteSql derive the password from strPassword in the same
                    // way.
                    conn.SetPassword(ConvertUtils.MD5ToString(ConvertUtils.Base64Encode(strPassword)));
                    conn.Open();

                    cmd.Connection = conn;
                    using (var tran = conn.BeginTransaction())
                    {
                        cmd.Transaction = tran;
                        try
                        {
                            for (int n = 0; n < SQLStringList.Count; n++)
                            {
                                string strsql = SQLStringList[n].ToString();
                                int rows = 0;
                                if (strsql.Trim().Length > 1)
                                {
                                    cmd.CommandText = strsql;
                                    rows = cmd.ExecuteNonQuery();
                                    count += rows;
                                }
                            }
                            tran.Commit();
                        }
                        catch
                        {
                            tran.Rollback();
                            throw;
                        }
                    }
                }
            }
            return count;
        }

        private int ExecuteSql(string connectingString, string strPassword, string sqlText, string version)
        {
            // @version is bound as a parameter, so the version text is not spliced into the SQL.
            // The statement runs outside any transaction and returns the affected-row count.
            using (SQLiteConnection connection = new SQLiteConnection(connectingString))
            {
                using (SQLiteCommand command = new SQLiteCommand(sqlText, connection))
                {
                    command.Parameters.AddWithValue("@version", version);
                    connection.SetPassword(ConvertUtils.MD5ToString(ConvertUtils.Base64Encode(strPassword)));
                    connection.Open();
                    int val = command.ExecuteNonQuery();
                    return val;
                }
            }
        }
        #endregion

        #region 运行查询语句
        private DataSet Query(string connectionString, string strPassword, string SQLString)
        {
            // Fills a new DataSet with one table named "ds", which callers read as Tables[0].
            // Exceptions are not caught here and reach copyDB's catch.
            using (SQLiteConnection connection = new SQLiteConnection(connectionString))
            {
                connection.SetPassword(ConvertUtils.MD5ToString(ConvertUtils.Base64Encode(strPassword)));
                connection.Open();
                using (SQLiteDataAdapter command = new SQLiteDataAdapter(SQLString, connection))
                {
                    DataSet ds = new DataSet();
                    command.Fill(ds, "ds");
                    return ds;
                }
            }
        }
        #endregion
        #endregion
    }
}
