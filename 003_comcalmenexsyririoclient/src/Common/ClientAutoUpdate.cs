/*
 * Checks whether a newer client release exists and, if so, downloads, verifies, unpacks and
 * launches the client updater. isNewClientUpdate looks up the cached version entry in
 * GlobalsVars.VersionInfo through GetVersion and returns it only when the server's latest version
 * is judged newer than the current one. The caller then passes that entry to ClientUpdate, which
 * asks the web service for the package URL and MD5. It clears the update and backup folders,
 * downloads and checks the archive, and extracts it. It then replaces updatepatches.exe and starts
 * it. ClientUpdate returns null when it reaches the launch and a localized failure message on most
 * failure paths.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Diagnostics;
using System.Windows.Controls;
using System.IO;
using System.Windows.Threading;

using log4net;
using com.calmenex.syririo.client.Common;
using com.calmenex.syririo.client.Common.DataBean;
using com.calmenex.syririo.client.Net;
using com.calmenex.syririo.client.ws;


namespace com.calmenex.syririo.client.Common
{
    public class ClientAutoUpdate
    {
        private static readonly ILog log = LogManager.GetLogger("syririoLogger");


        /// <summary>
        /// 判断是否有最新版本
        /// </summary>
        /// <returns></returns>
        public VersionInfo isNewClientUpdate()
        {

            try
            {
                // "C0002" is the version type searched for; GetVersion returns null when the list
                // is empty or has no such entry, and the method then returns null.
                VersionInfo vi = this.GetVersion("C0002");
                if (vi != null)
                {
                    bool isException = true;
                    // IsNewer assigns isException through the out parameter, so a comparison is
                    // trusted only when it returns true and reports no exception.
                    bool isNewer = CheckUtils.IsNewer(vi.currenctversionno, vi.latestversionno, out isException);

                    // Identical version strings skip straight to null, e.g. "1.2.0" and "1.2.0".
                    // Differing strings that IsNewer cannot compare, or does not judge newer, also
                    // end in null, so no update is offered in those cases.
                    if (vi.currenctversionno != vi.latestversionno)
                    {
                        if (isNewer && !isException)
                        {
                            return vi;//有非强制性升级
                        }
                        else //无法识别最近版提示要求手动更新
                        {
                            return null;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any error is logged and falls through to null, so a caller sees the same result
                // for "no update" and "check failed".
                log.Error("显示主界面校验客户端有没有最新客户端版本时出现错误：", ex);
            }
            return null;
        }


        /// <summary>
        /// 升级客户端软件
        /// </summary>
        /// <param name="vi"></param>
        /// <param name="isAutoRun"></param>
        /// <returns></returns>
        public string ClientUpdate(VersionInfo vi, bool isAutoRun)
        {
            //返回值
            string msg = null;

            try
            {
                // msg stays null on the success path and for result or download states no case
                // handles; every handled failure sets the same localized
                // SOFTWARE_AUTO_UPGRADE_FAILED text.
                WebServiceUtils service = new WebServiceUtils();
                Enums.ResultType resultType;
                // The version entry is the request payload; if the returned object is not a
                // wsSoftwareUpgrade, the cast throws and the outer catch turns it into the failure
                // message.
                wsSoftwareUpgrade wsSoftwareUpgrade = (wsSoftwareUpgrade)service.requestServiceData(Enums.RequestType.updateSoftware, vi, out resultType);

                switch (resultType)
                {
                    case Enums.ResultType.success://服务获取成功
                        //1查询数据
                        if (wsSoftwareUpgrade != null && !CheckUtils.IsStrNullOrEmpty(wsSoftwareUpgrade.url))
                        {

                            // Both folders are cleared before downloading so files from an earlier
                            // run are not mixed into this extraction; a failed delete is only
                            // logged and the update carries on.
                            if (Directory.Exists(GlobalsVars.SWUpdateBackUpDir))
                            {
                                log.Info("清除之前备份文件夹开始");
                                try
                                {
                                    this.DeleteFolder(GlobalsVars.SWUpdateBackUpDir);
                                }
                                catch (Exception e)
                                {
                                    log.Error("清除之前备份文件夹失败：", e);
                                }
                                log.Info("清除之前备份文件夹结束");
                            }

                            if (Directory.Exists(GlobalsVars.SWUpdateDir))
                            {
                                log.Info("清除之前更新文件夹开始");
                                try
                                {
                                    this.DeleteFolder(GlobalsVars.SWUpdateDir);
                                }
                                catch (Exception e)
                                {
                                    log.Error("清除之前残留更新文件夹失败：", e);
                                }
                                log.Info("清除之前更新文件夹结束");
                            }
                            String url = wsSoftwareUpgrade.url;
                            String localName = GlobalsVars.SWUpdateDir + url.Remove(0, url.LastIndexOf("/") + 1);

                            //3下载文件
                            Enums.DownloadEnum downloadState = FileDownload.DownloadFile(url, localName, null);
                            // Only Success continues to verification; the two network states and
                            // the two local-file states are logged separately but return the same
                            // message.
                            switch (downloadState)
                            {
                                case Enums.DownloadEnum.Success://文件下载成功
                                    //4检查MD5值
                                    bool isIntegrity = CheckUtils.IsDownloadFileIntegrity(localName, wsSoftwareUpgrade.md5);
                                    // The file is checked against the MD5 supplied by the service;
                                    // on mismatch it is deleted so a corrupt archive is not left
                                    // in the update folder.
                                    if (isIntegrity)
                                    {
                                        //5解压下载文件
                                        List<String> unFiles;
                                        // Extraction goes into the same update folder, and the
                                        // names in unFiles are later joined to both SWUpdateDir
                                        // and Consts.currentDir, so they are treated as relative
                                        // paths.
                                        if (FileZip.DeCompressionZip(localName, GlobalsVars.SWUpdateDir, out unFiles))
                                        {
                                            //6更新版本信息
                                            if (unFiles.Count > 0)
                                            {
                                                // If the archive yields no files, the downloaded
                                                // file stays, nothing is launched and msg remains
                                                // null.
                                                File.Delete(localName);
                                                try
                                                {
                                                    foreach (string file in unFiles)
                                                    {
                                                        // ToLower makes the name match case-insensitive. The
                                                        // running updater is first copied to
                                                        // updatepatches_bak.exe, then overwritten by the
                                                        // downloaded one, so the process started below is
                                                        // the new version.
                                                        if (file.ToLower().EndsWith("updatepatches.exe"))
                                                        {
                                                            File.Copy(Consts.currentDir + file, Consts.currentDir + "updatepatches_bak.exe", true);
                                                            File.Copy(GlobalsVars.SWUpdateDir + file, Consts.currentDir + "updatepatches.exe", true);
                                                            File.Delete(GlobalsVars.SWUpdateDir + file);
                                                        }
                                                    }
                                                    // Arguments are comma-joined, e.g. "1.0.3,<lang
                                                    // code>," when isAutoRun is false or "...,autorun"
                                                    // when true. The process is started without waiting,
                                                    // so returning null here only means the launch was
                                                    // issued.
                                                    Process.Start(AppDomain.CurrentDomain.BaseDirectory + "updatePatches.exe", vi.currenctversionno + "," + GlobalsVars.getSysParameter(Enums.SysParametersType.CURRENT_LANGCD) + "," + (isAutoRun ? "autorun" : ""));
                                                }
                                                catch (Exception e)
                                                {
                                                    // A failure while copying the updater or starting
                                                    // the process ends here, after any copies that
                                                    // already succeeded.
                                                    log.Error("SoftwareUpgrade", e);
                                                    msg = ConvertUtils.GetResource("SOFTWARE_AUTO_UPGRADE_FAILED");
                                                }
                                            }
                                        }
                                        else//压缩包损坏
                                        {
                                            log.Error(ConvertUtils.GetResource("SOFTWAREUPDATE_DAMAGEFILE"));
                                            msg = ConvertUtils.GetResource("SOFTWARE_AUTO_UPGRADE_FAILED");
                                            File.Delete(localName);
                                        }

                                    }
                                    else//验证文件完整性失败。
                                    {
                                        log.Error(ConvertUtils.GetResource("SOFTWAREUPDATE_DAMAGEFILE"));
                                        msg = ConvertUtils.GetResource("SOFTWARE_AUTO_UPGRADE_FAILED");
                                        File.Delete(localName);
                                    }
                                    break;
                                case Enums.DownloadEnum.NetWorkException://文件下载失败，网络异常
                                case Enums.DownloadEnum.ProtocolViolationException:
                                    log.Error(ConvertUtils.GetResource("SOFTWAREUPDATE_CHECKNETWORK"));
                                    msg = ConvertUtils.GetResource("SOFTWARE_AUTO_UPGRADE_FAILED");
                                    break;
                                case Enums.DownloadEnum.IOException://本地创建文件异常
                                case Enums.DownloadEnum.OtherException:
                                    log.Error(ConvertUtils.GetResource("SOFTWAREUPDATE_UPDATEFAILD"));
                                    msg = ConvertUtils.GetResource("SOFTWARE_AUTO_UPGRADE_FAILED");
                                    break;
                                // Any other download state leaves msg null, which the caller
                                // cannot tell apart from success.
                                default:
                                    break;
                            }
                        }
                        else//服务端没有返回查询结果
                        {
                            log.Error(ConvertUtils.GetResource("SOFTWAREUPDATE_SERVICEDATANULL"));
                            msg = ConvertUtils.GetResource("SOFTWARE_AUTO_UPGRADE_FAILED");
                        }
                        break;
                    case Enums.ResultType.exception://服务连接失败
                        log.Error(ConvertUtils.GetResource("SOFTWAREUPDATE_SERVICECONNECTFAILD"));
                        msg = ConvertUtils.GetResource("SOFTWARE_AUTO_UPGRADE_FAILED");
                        break;
                    // Result types other than success and exception also leave msg null.
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                log.Error("升级失败！", ex);
                msg = ConvertUtils.GetResource("SOFTWARE_AUTO_UPGRADE_FAILED");
            }

            return msg;
        }


        //通过名称找到版本信息
        private VersionInfo GetVersion(String strVersionType)
        {
            // Linear scan that returns the first entry whose versiontype matches exactly; a null
            // or empty list, no match, or an error gives null.
            try
            {
                if (GlobalsVars.VersionInfo != null && GlobalsVars.VersionInfo.Count != 0)
                {
                    foreach (VersionInfo vi in GlobalsVars.VersionInfo)
                    {
                        if (vi.versiontype == strVersionType)
                        {
                            return vi;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("SoftwareUpgradeUserControl.GetVersion", ex);
            }
            return null;
        }


        /// <summary>
        /// 删除目录
        /// </summary>
        /// <param name="dir"></param>
        private void DeleteFolder(string dir)
        {
            // Files are deleted one by one and subfolders by recursion before the folder itself; a
            // missing folder is a no-op, and any IO error propagates to the caller's catch.
            if (Directory.Exists(dir)) //如果存在这个文件夹删除之 
            {
                string[] dirList = Directory.GetFileSystemEntries(dir);
                foreach (string file in dirList)
                {
                    if (File.Exists(file))
                    {
                        File.Delete(file);
                    }
                    else
                    {
                        DeleteFolder(file);
                    }
                }
                // The recursive flag also removes anything that appeared in the folder after the
                // listing above was taken.
                Directory.Delete(dir, true);
            }
        }

    }
}
