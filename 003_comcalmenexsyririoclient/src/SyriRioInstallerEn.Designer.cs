using System;

namespace com.calmenex.syririo.client
{
    [System.ComponentModel.RunInstaller(false)]
    public class SyriRioInstallerEn : System.Configuration.Install.Installer
    {

        internal enum OemSourceMediaType
        {
            SPOST_NONE = 0,
            SPOST_PATH = 1,
            SPOST_URL = 2,
            SPOST_MAX = 3,
        }

        internal enum OemCopyStyle
        {

            SP_COPY_DELETESOURCE = 0x00000001,

            /// <summary>
            /// only if target already exists
            /// </summary>
            SP_COPY_REPLACEONLY = 0x00000002,

            SP_COPY_NEWER = 0x00000004,
            SP_COPY_NEWER_OR_SAME = 0x00000004,

            /// <summary>
            /// don't overwrite if the target exists
            /// </summary>
            SP_COPY_NOOVERWRITE = 0x00000008, // don't overwrite if the target exists

            /// <summary>
            /// don't decompress
            /// </summary>
            SP_COPY_NODECOMP = 0x00000010,

            SP_COPY_LANGUAGEAWARE = 0x00000020,

            /// <summary>
            /// source is a fully-qualified path
            /// </summary>
            SP_COPY_SOURCE_ABSOLUTE = 0x00000040,

            /// <summary>
            /// SourcePath has a fully-qualified path
            /// </summary>
            SP_COPY_SOURCEPATH_ABSOLUTE = 0x00000080,
            SP_COPY_IN_USE_NEEDS_REBOOT = 0x00000100,
            SP_COPY_FORCE_IN_USE = 0x00000200,

            SP_COPY_NOSKIP = 0x00000400,

            SP_FLAG_CABINETCONTINUATION = 0x00000800,
            SP_COPY_FORCE_NOOVERWRITE = 0x00001000,
            SP_COPY_FORCE_NEWER = 0x00002000,

            /// <summary>
            /// warn if skipping copy.
            /// </summary>
            SP_COPY_WARNIFSKIP = 0x00004000,

            SP_COPY_NOBROWSE = 0x00008000,
            SP_COPY_NEWER_ONLY = 0x00010000,

            /// <summary>
            /// Copy the source file from the Device Install master INF directory
            /// </summary>
            SP_COPY_SOURCE_SIS_MASTER = 0x00020000,

            /// <summary>
            /// Copy only the INF and the PNF (if one exists) of the source media.
            /// Don't copy any files listed in the INF
            /// </summary>
            SP_COPY_OEMINF_CATALOG_ONLY = 0x00040000,
            SP_COPY_REPLACE_BOOT_FILE = 0x00080000,
            SP_COPY_NOPRUNE = 0x00100000,
        }

        /// <summary>
        /// 安装驱动到驱动目录
        /// </summary>
        [System.Runtime.InteropServices.DllImport("setupapi.dll", SetLastError = false)]
        extern static internal bool SetupCopyOEMInf(
            string SourceInfFileName, //inf文件全路径名
            string OEMSourceMediaLocation,
            OemSourceMediaType OEMSourceMediaType,
            OemCopyStyle CopyStyle,
            string DestinationInfFileName,
            int DestinationInfFileNameSize,
            ref int RequiredSize,
            string DestinationInfFileNameComponent);

        private string productCode = "6853A11D-202A-4750-9085-4F54EA7B8354";

        private string start = "1";

        private string logFilePath = @"C:\SetupLog.txt";

        private System.Threading.AutoResetEvent arEvent = new System.Threading.AutoResetEvent(false);

        private string sqlconnect = string.Empty;

        private string strPassword = "<database-password>";
        /// <summary>
        /// 构造器
        /// </summary>
        public SyriRioInstallerEn()
        {
            InitializeComponent();

        }

        /// <summary>
        /// 卸载前
        /// </summary>
        /// <param name="savedState"></param>
        protected override void OnBeforeUninstall(System.Collections.IDictionary savedState)
        {
            string dir = this.Context.Parameters["dir"];
            base.OnBeforeUninstall(savedState);
            System.Diagnostics.Process[] processArray1 = System.Diagnostics.Process.GetProcessesByName("syririo");
            int num1 = processArray1.Length;
            if (num1 > 0)
            {
                foreach (System.Diagnostics.Process process in processArray1)
                {
                    try
                    {
                        process.Kill();
                    }
                    catch { }
                }
            }
            if (System.Windows.MessageBox.Show(
                 com.calmenex.syririo.client.Common.SetupResource.UNINSTLL_CONFIRM_MSG[1],
                 com.calmenex.syririo.client.Common.SetupResource.INFORMATION[1],
                 System.Windows.MessageBoxButton.OKCancel,
                 System.Windows.MessageBoxImage.Question,
                 System.Windows.MessageBoxResult.OK,
                 System.Windows.MessageBoxOptions.ServiceNotification) == System.Windows.MessageBoxResult.OK)
            {
                arEvent.Reset();

                System.Threading.ThreadStart ts = delegate()
                {
                    try
                    {
                        System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog();
                        if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            string path = this.Context.Parameters["dir"] + "//db//syririo.db";
                            string aimPath = dialog.SelectedPath + "//syririo.db";
                            System.IO.File.Copy(path, aimPath, true);
                        }
                    }
                    catch (System.Exception ex)
                    {
                        System.Windows.MessageBox.Show(
                        com.calmenex.syririo.client.Common.SetupResource.BACKUP_ERROR[1] + ex.Message, 
                        com.calmenex.syririo.client.Common.SetupResource.ERROR[1],
                        System.Windows.MessageBoxButton.OK,
                        System.Windows.MessageBoxImage.Hand);
                    }
                    finally
                    {
                        arEvent.Set();
                    }
                };
                System.Threading.Thread mythread = new System.Threading.Thread(ts);
                mythread.SetApartmentState(System.Threading.ApartmentState.STA);
                mythread.Start();
                arEvent.WaitOne();
            }
            try
            {
                if (System.IO.Directory.Exists(dir))
                {
                    foreach (string newpath
                        in System.IO.Directory.GetFiles(dir, "*.*"))
                    {
                        if (newpath.ToLower().EndsWith(".txt")
                            || newpath.ToLower().EndsWith(".rtf"))
                        {
                            System.IO.File.Delete(newpath);
                        }
                    }
                    this.DeleteFolder(dir + "images");
                    this.DeleteFolder(dir + "mcupdate");
                    this.DeleteFolder(dir + "swupdate");
                    this.DeleteFolder(dir);
                    System.IO.File.Delete(dir + "msiexec.exe");
                }
                for (int i = 0; i
                    < com.calmenex.syririo.client.Common.SetupResource.SOFTNAME.Length; i++)
                {
                    if (System.IO.File.Exists(System.Environment.GetFolderPath(
                        System.Environment.SpecialFolder.Desktop) + "//"
                        + com.calmenex.syririo.client.Common.SetupResource.SOFTNAME[i] + ".lnk"))
                    {
                        System.IO.File.Delete(System.Environment.GetFolderPath(
                            System.Environment.SpecialFolder.Desktop) + "//"
                            + com.calmenex.syririo.client.Common.SetupResource.SOFTNAME[i] + ".lnk");
                    }
                    if (System.IO.Directory.Exists(System.Environment.GetFolderPath(
                        System.Environment.SpecialFolder.StartMenu) + "//"
                        + com.calmenex.syririo.client.Common.SetupResource.SOFTNAME[i]))
                    {
                        System.IO.Directory.Delete(System.Environment.GetFolderPath(
                            System.Environment.SpecialFolder.StartMenu) + "//"
                            + com.calmenex.syririo.client.Common.SetupResource.SOFTNAME[i], true);
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// 卸载后
        /// </summary>
        /// <param name="savedState"></param>
        protected override void OnAfterUninstall(System.Collections.IDictionary savedState)
        {
            try
            {
                base.OnAfterUninstall(savedState);
                string dir = this.Context.Parameters["dir"];
                com.calmenex.syririo.client.Common.GlobalsVars.SetAutoRun("");
            }
            catch { }
        }
        /// <summary>
        /// 安装前
        /// </summary>
        /// <param name="savedState"></param>
        protected override void OnBeforeInstall(System.Collections.IDictionary savedState)
        {
            base.OnBeforeInstall(savedState);
            bool hasInstall = false;
            Microsoft.Win32.RegistryKey uninst = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(
                @"Software\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall\{" + productCode + "}");
            if (uninst == null)
            {
                Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(
                    @"Software\Microsoft\Windows\CurrentVersion\Uninstall\{" + productCode + "}");
                if (key == null)
                {
                    hasInstall = false;
                }
                else
                {
                    hasInstall = true;
                }
            }
            else
            {
                hasInstall = true;
            }
            if (hasInstall)
            {
                System.Windows.MessageBox.Show(
                    com.calmenex.syririo.client.Common.SetupResource.INSTLL_CONFIRM_MSG[1],
                    com.calmenex.syririo.client.Common.SetupResource.WARING[1],
                    System.Windows.MessageBoxButton.OK,
                    System.Windows.MessageBoxImage.Warning,
                    System.Windows.MessageBoxResult.OK,
                    System.Windows.MessageBoxOptions.ServiceNotification);
                try
                {
                    this.Rollback(savedState);
                }
                catch { }
            }

        }
        /// <summary>
        /// 安装
        /// </summary>
        /// <param name="stateSaver"></param>
        public override void Install(System.Collections.IDictionary stateSaver)
        {

            base.Install(stateSaver);
            Log(this.Context.Parameters["targetdir"]);
            Log(this.Context.Parameters["start"]);
            start = this.Context.Parameters["start"];
            if (start == "1")
            {
                System.Diagnostics.Process.Start(this.Context.Parameters["dir"] + "syririo.exe");
            }
        }
        /// <summary>
        /// 回滚
        /// </summary>
        /// <param name="savedState"></param>
        public override void Rollback(System.Collections.IDictionary savedState)
        {
            base.Rollback(savedState);
        }
        /// <summary>
        /// 安装后
        /// </summary>
        /// <param name="savedState"></param>
        protected override void OnAfterInstall(System.Collections.IDictionary savedState)
        {

            string dir = this.Context.Parameters["dir"];
            base.OnAfterInstall(savedState);
            int RequiredSize = 0;
            try
            {
                SetupCopyOEMInf(dir + "driver\\WR_Bill_Counter.inf", null, OemSourceMediaType.SPOST_PATH, OemCopyStyle.SP_COPY_NEWER, null, 0, ref RequiredSize, null);
                SetupCopyOEMInf(dir + "driver\\oem44.inf", null, OemSourceMediaType.SPOST_PATH, OemCopyStyle.SP_COPY_NEWER, null, 0, ref RequiredSize, null);
                SetupCopyOEMInf(dir + "driver\\CH341SER.INF", null, OemSourceMediaType.SPOST_PATH, OemCopyStyle.SP_COPY_NEWER, null, 0, ref RequiredSize, null);
                com.calmenex.syririo.client.Common.GlobalsVars.SetAutoRun(dir + "syririo.exe autorun");
            }
            catch { }
            //创建桌面图标
            IWshRuntimeLibrary.WshShell shell =
                (IWshRuntimeLibrary.WshShell)Activator.CreateInstance(
                Type.GetTypeFromCLSID(new Guid("72C24DD5-D70A-438B-8A42-98424B88AFB8")));
            IWshRuntimeLibrary.IWshShortcut extracted =
                (IWshRuntimeLibrary.IWshShortcut)shell.CreateShortcut(
                Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop) + "//"
                + com.calmenex.syririo.client.Common.SetupResource.SOFTNAME[1] + ".lnk");
            extracted.TargetPath = System.Reflection.Assembly.GetExecutingAssembly().Location;
            extracted.Save();
            //开始-所有程序
            string startpath = Environment.GetFolderPath(System.Environment.SpecialFolder.StartMenu)
             + "//" + com.calmenex.syririo.client.Common.SetupResource.SOFTNAME[1];
            if (!System.IO.Directory.Exists(startpath))
            {
                System.IO.Directory.CreateDirectory(startpath);
            }
            IWshRuntimeLibrary.IWshShortcut extracted1 =
               (IWshRuntimeLibrary.IWshShortcut)shell.CreateShortcut(startpath
               + "//" + com.calmenex.syririo.client.Common.SetupResource.SOFTNAME[1] + ".lnk");
            extracted1.TargetPath = System.Reflection.Assembly.GetExecutingAssembly().Location;
            extracted1.Save();
            IWshRuntimeLibrary.IWshShortcut extracted2 =
               (IWshRuntimeLibrary.IWshShortcut)shell.CreateShortcut(startpath
               + "//Uninstall.lnk");
            extracted2.TargetPath = dir + "Uninstall.exe";
            extracted2.Save();
            //导入数据
            System.Threading.Thread mythread = new System.Threading.Thread(delegate()
            {
                this.copyDB();
            });
            mythread.SetApartmentState(System.Threading.ApartmentState.STA);
            mythread.Start();
            arEvent.WaitOne();
            UpdateLanguage();
        }
        /// <summary>
        /// 拷贝目录及其文件
        /// </summary>
        /// <param name="srcPath"></param>
        /// <param name="aimPath"></param>
        public void CopyDir(string srcPath, string aimPath, bool isbackup, out bool hasException)
        {
            hasException = false;
            try
            {
                // 检查目标目录是否以目录分割字符结束如果不是则添加之
                if (aimPath[aimPath.Length - 1] != System.IO.Path.DirectorySeparatorChar)
                    aimPath += System.IO.Path.DirectorySeparatorChar;
                // 判断目标目录是否存在如果不存在则新建之
                if (!System.IO.Directory.Exists(aimPath))
                    System.IO.Directory.CreateDirectory(aimPath);
                // 得到源目录的文件列表，该里面是包含文件以及目录路径的一个数组
                string[] fileList = System.IO.Directory.GetFileSystemEntries(srcPath);
                //遍历所有的文件和目录
                foreach (string file in fileList)
                {
                    try
                    {
                        //先当作目录处理如果存在这个目录就递归Copy该目录下面的文件
                        if (System.IO.Directory.Exists(file))
                        {
                            if (isbackup && !file.Contains("backup"))
                            {
                                this.CopyDir(file, aimPath + System.IO.Path.GetFileName(file), isbackup, out hasException);
                            }
                            else if (!isbackup)
                            {
                                this.CopyDir(file, aimPath + System.IO.Path.GetFileName(file), isbackup, out hasException);
                            }
                        }
                        //否则直接Copy文件
                        else
                        {
                            System.IO.File.Copy(file, aimPath + System.IO.Path.GetFileName(file), true);
                        }
                    }
                    catch { }
                }

            }
            catch (Exception ex)
            {
                hasException = true;
                System.IO.StreamWriter sw = System.IO.File.CreateText("8.txt");
                sw.Write(ex.Message + "\r\n" + ex.StackTrace);
                sw.Close();
            }
        }
        /// <summary>
        /// 日志：
        /// 可以用来调试
        /// </summary>
        /// <param name="str"></param>
        public void Log(string str)
        {
            try
            {
                System.IO.StreamWriter sw = System.IO.File.AppendText(logFilePath);
                sw.WriteLine(System.DateTime.Now.ToString() + " " + str);
                sw.Close();
            }
            catch { }
        }
        /// <summary>
        /// 删除文件夹
        /// </summary>
        /// <param name="dir"></param>
        public void DeleteFolder(string dir)
        {
            try
            {
                //如果存在目录文件 
                if (System.IO.Directory.Exists(dir))
                {
                    //获取子文件夹下的所有目录文件 
                    string[] files = System.IO.Directory.GetFileSystemEntries(dir);
                    foreach (string file in files)
                    {
                        if (System.IO.File.Exists(file) && !file.ToLower().EndsWith("msiexec.exe"))
                        {
                            System.IO.File.Delete(file);
                        }
                        else
                        {
                            this.DeleteFolder(file);
                        } //否就执行递归函数来删除文件 
                    }
                    //删除当前目录文件 
                    System.IO.Directory.Delete(dir, true);
                }
            }
            catch { }
        }
        /// <summary>
        /// 导入数据
        /// </summary>
        private void copyDB()
        {
            string dir = this.Context.Parameters["dir"];

            try
            {

                if (System.Windows.MessageBox.Show(
                    com.calmenex.syririo.client.Common.SetupResource.DATA_IMPORT[1],
                    com.calmenex.syririo.client.Common.SetupResource.INFORMATION[1],
                    System.Windows.MessageBoxButton.YesNo,
                    System.Windows.MessageBoxImage.Question,
                    System.Windows.MessageBoxResult.Yes,
                    System.Windows.MessageBoxOptions.DefaultDesktopOnly) == System.Windows.MessageBoxResult.Yes)
                {

                    Microsoft.Win32.OpenFileDialog openFileDialog =
                        new Microsoft.Win32.OpenFileDialog();
                    openFileDialog.Filter = com.calmenex.syririo.client.Common.SetupResource.DATABASE_FILE[1] + "(*.db)|*.db";
                    bool? result = openFileDialog.ShowDialog();

                    if (result == true)
                    {
                        string strsql =
                                      @"SELECT currentversionno FROM T_VERSIONCONTROL
                                                  WHERE versiontype='C0002'";
                        string strup =
                            @"UPDATE T_VERSIONCONTROL SET currentversionno=@version, latestversionno=@version 
                                                  WHERE versiontype='C0002'";
                        string oldpath = dir + "db\\syririo.db";
                        System.Data.DataSet ods =
                            this.Query("Data Source=" + oldpath, strPassword, strsql);
                        if (ods != null && ods.Tables.Count > 0
                            && ods.Tables[0].Rows.Count > 0)
                        {
                            string oldversion = ods.Tables[0].Rows[0]["currentversionno"].ToString();
                            string newpath = openFileDialog.FileName;
                            sqlconnect = dir + "db\\syririo.bak.db";
                            System.IO.File.Copy(newpath, sqlconnect, true);
                            System.Data.DataSet nds =
                                this.Query("Data Source=" + sqlconnect, strPassword, strsql);
                            if (nds != null && nds.Tables.Count > 0
                                && nds.Tables[0].Rows.Count > 0)
                            {
                                string newversion = nds.Tables[0].Rows[0]["currentversionno"].ToString();
                                bool hasexception = false;
                                foreach (string f in System.IO.Directory.GetFiles(dir))
                                {
                                    if (f.ToLower().EndsWith("sqlscript.txt"))
                                    {
                                        this.SQLScriptExcute(newversion, f, out hasexception);
                                        break;
                                    }
                                }
                                if (hasexception)
                                {
                                    System.Windows.MessageBox.Show(
                                        com.calmenex.syririo.client.Common.SetupResource.DATA_IMPORT_ERROR[1]);
                                }
                                else
                                {
                                    ExecuteSql("Data Source=" + sqlconnect, strPassword, strup,
                                        new System.Data.SQLite.SQLiteParameter("@version", oldversion));
                                    System.IO.File.Copy(sqlconnect, dir + "db\\syririo.db", true);
                                }
                            }
                            else
                            {
                                System.Windows.MessageBox.Show(
                                    com.calmenex.syririo.client.Common.SetupResource.DATA_IMPORT_ERROR[1]);
                            }
                            System.IO.File.Delete(sqlconnect);
                        }
                        else
                        {
                            System.Windows.MessageBox.Show(
                                com.calmenex.syririo.client.Common.SetupResource.DATA_IMPORT_ERROR[1]);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this.Log(string.Format("copyDB出错：{0}", ex.Message));
                System.Windows.MessageBox.Show(string.Format(
                    com.calmenex.syririo.client.Common.SetupResource.IMPORT_ERROR[1] + ":{0}", ex.Message),
                    com.calmenex.syririo.client.Common.SetupResource.INFORMATION[1],
                    System.Windows.MessageBoxButton.OK,
                    System.Windows.MessageBoxImage.Information);
            }
            finally
            {
                foreach (string f in System.IO.Directory.GetFiles(dir))
                {
                    if (f.ToLower().EndsWith("sqlscript.txt")
                        || f.ToLower().EndsWith(".sql"))
                    {
                        System.IO.File.Delete(f);
                    }
                }
                arEvent.Set();
            }

        }
        /// <summary>
        /// 根据传入的当前系统的版本号，检查SQL脚本中版本号之后的所有脚本
        /// </summary>
        /// <param name="currentversion"></param>
        /// <param name="sqlscript"></param>
        /// <returns></returns>
        private int SQLScriptExcute(string currentversion, string sqlscript, out bool hasexception)
        {
            string dir = this.Context.Parameters["dir"];
            hasexception = false;
            int execResult = 0;
            System.Collections.ArrayList list = new System.Collections.ArrayList();
            try
            {
                using (System.IO.StreamReader sr = System.IO.File.OpenText(sqlscript))
                {
                    string[] vlin = sr.ReadToEnd().Replace("\r\n", "").Split(',');
                    for (int i = 0; i < vlin.Length; i++)
                    {
                        if (vlin[i].Trim() != "")
                        {
                            //判断该版本是否为新的版本
                            bool isneedupdate = this.IsNewer(currentversion, vlin[i].Trim(), out hasexception);
                            if (isneedupdate)
                            {
                                if (!hasexception)
                                {
                                    //检查有没有相应的sql升级脚本文件
                                    string sql = dir + vlin[i] + ".sql";
                                    System.IO.FileInfo fi = new System.IO.FileInfo(sql);
                                    //读取SQL升级脚本到字符串
                                    using (System.IO.StreamReader updatesr = fi.OpenText())
                                    {
                                        list.Add(updatesr.ReadToEnd());
                                    }
                                }
                                else
                                {
                                    return -2;
                                }
                            }
                        }
                    }
                    execResult = this.ExecuteSqlTran("Data Source=" + sqlconnect, strPassword, list);
                }
            }
            catch (Exception ex)
            {
                this.Log(string.Format("升级数据库时出错：{0}", ex.Message));
                execResult = -1;
                hasexception = true;
            }
            return execResult;
        }

        private void UpdateLanguage()
        {
            string dir = this.Context.Parameters["dir"];
            System.Collections.ArrayList sqlStringList = new System.Collections.ArrayList();
            sqlStringList.Add(@"UPDATE M_PARAMETER SET value='01' where code='CURRENT_COUNTRYCD'");
            sqlStringList.Add(@"UPDATE M_PARAMETER SET value='en-US' where code='CURRENT_LANGCD'");
            try
            {
                sqlconnect = dir + "db\\syririo.db";
                this.ExecuteSqlTran("Data Source=" + sqlconnect, strPassword, sqlStringList);
            }
            catch (Exception ex)
            {
                this.Log(string.Format("设置显示语言出错：{0}", ex.Message));
            }
        }
        /// <summary>
        /// 比较两个版本号，通过point分割后逐段比大小
        /// </summary>
        /// <param name="currentversion">当前版本号</param>
        /// <param name="latestversion">待比较的版本号</param>
        /// <returns>latestversion 是否比 currentversion 新</returns>
        private bool IsNewer(string currentversion, string latestversion, out bool hasexception)
        {
            bool b = false;

            hasexception = false;
            try
            {
                string[] s1 = currentversion.Split('.');
                string[] s2 = latestversion.Split('.');
                for (int i = 0; i < s1.Length; i++)
                {
                    if (int.Parse(s1[i]) < int.Parse(s2[i]))
                    {
                        b = true;
                        break;
                    }
                    else if (int.Parse(s1[i]) != int.Parse(s2[i]))
                    {
                        b = false;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                this.Log(string.Format("比较版本高低时出错：{0}", ex.Message));
                hasexception = true;
            }
            return b;
        }


        /// <summary> 
        /// 执行多条SQL语句，实现数据库事务。 
        /// </summary> 
        /// <param name="SQLStringList">多条SQL语句</param>		
        private int ExecuteSqlTran(string connectionString, string strPassword, System.Collections.ArrayList SQLStringList)
        {
            // 统计数量
            int count = 0;
            using (System.Data.SQLite.SQLiteConnection conn = new System.Data.SQLite.SQLiteConnection(connectionString))
            {
                using (System.Data.SQLite.SQLiteCommand cmd = new System.Data.SQLite.SQLiteCommand())
                {
                    conn.SetPassword(com.calmenex.syririo.client.Common.ConvertUtils.MD5ToString(
                        com.calmenex.syririo.client.Common.ConvertUtils.Base64Encode(strPassword)));

                    conn.Open();
                    cmd.Connection = conn;
                    using (System.Data.SQLite.SQLiteTransaction tran = conn.BeginTransaction())
                    {
                        cmd.Transaction = tran;
                        try
                        {
                            for (int n = 0; n < SQLStringList.Count; n++)
                            {
                                string strsql = SQLStringList[n].ToString();
                                int result = 0;
                                if (strsql.Trim().Length > 1)
                                {
                                    cmd.CommandText = strsql;
                                    result = cmd.ExecuteNonQuery();
                                    count += result;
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

        /// <summary>
        /// 执行SQL
        /// </summary>
        /// <param name="sqlText"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        private int ExecuteSql(string connectingString, string strPassword, string sqlText, params System.Data.SQLite.SQLiteParameter[] parameters)
        {
            using (System.Data.SQLite.SQLiteConnection cn = new System.Data.SQLite.SQLiteConnection(connectingString))
            {
                using (System.Data.SQLite.SQLiteCommand cmd = new System.Data.SQLite.SQLiteCommand(sqlText, cn))
                {
                    if (parameters != null)
                    {
                        cmd.Parameters.AddRange(parameters);
                    }
                    cn.SetPassword(com.calmenex.syririo.client.Common.ConvertUtils.MD5ToString(
                        com.calmenex.syririo.client.Common.ConvertUtils.Base64Encode(strPassword)));
                    cn.Open();
                    int result = cmd.ExecuteNonQuery();
                    return result;
                }
            }

        }

        /// <summary>
        /// 执行查询语句，返回DataSet
        /// </summary>
        /// <param name="SQLString">查询语句</param>
        /// <returns>DataSet</returns>
        private System.Data.DataSet Query(string connectionString, string strPassword, string SQLString)
        {
            using (System.Data.SQLite.SQLiteConnection conn = new System.Data.SQLite.SQLiteConnection(connectionString))
            {
                conn.SetPassword(com.calmenex.syririo.client.Common.ConvertUtils.MD5ToString(
                        com.calmenex.syririo.client.Common.ConvertUtils.Base64Encode(strPassword)));
                conn.Open();
                using (System.Data.SQLite.SQLiteDataAdapter command = new System.Data.SQLite.SQLiteDataAdapter(SQLString, conn))
                {
                    System.Data.DataSet ds = new System.Data.DataSet();
                    command.Fill(ds, "ds");
                    return ds;
                }
            }
        }

        /// <summary>
        /// 必须的，否则程序会报错
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清空任何使用资源
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            // 必须的，否则程序会报错
        }

        #endregion
    }
}
