/*
 * Handles a pushed software upgrade command and two polled update checks, and announces each
 * pending upgrade through one static event. execute parses the heartbeat content, records it
 * through VersionControl and, if that result is "OK", picks a tip by command code; with upgrade
 * permission it posts a status-bar message, marks the upgrade menu and raises
 * OnUpdateEventHandler. queryUpdateInfo and queryZRBUpdateInfo run query and queryZRB on
 * background threads. Each clears its GlobalsVars update fields, asks the web service for the
 * latest version and, only when that differs from the installed one, stores the reply and sends
 * the same notifications, so subscribers may be called off the UI thread.
 */
using com.calmenex.syririo.client.Common;
using com.calmenex.syririo.client.Common.DataBean;
using log4net;
using System;
using EvroRel.Common;
using com.calmenex.syririo.client.Common.Enums;
using System.Threading;
using com.calmenex.syririo.client.ws;

namespace com.calmenex.syririo.client.Net
{
    /// <summary>
    /// Carries a command or check code, a version and a remark to OnUpdateEventHandler subscribers;
    /// the values are set once in the constructor and exposed read-only.
    /// </summary>
    public class UpdateEventArgs : EventArgs
    {

        // 版本类型
        private string versiontype;
        // 版本号
        private string version;
        // 更新内容

        private string remark;
        #region Public property
        public string Versiontype
        {
            get { return versiontype; }
        }
        public string Verison
        {
            get { return version; }
        }

        public string Remark
        {
            get { return remark; }
        }
        #endregion
        /// <summary> 构造函数
        /// versiontype:版本类型
        /// version：版本号
        /// remark：更新内容
        /// </summary>
        public UpdateEventArgs(string versiontype, string version, string remark)
        {
            this.versiontype = versiontype;
            this.version = version;
            this.remark = remark;
        }
    }

    public delegate void UpdateEventHandler(object sender, UpdateEventArgs e);

    /// <summary>
    /// 下发软件升级命令
    /// </summary>
    class CommandSoftwareDownload : CommandBase
    {
        private static ILog log = LogManager.GetLogger("syririoLogger");

        /// <summary>
        /// Static, so one subscription receives notifications from every command instance and from
        /// both static checks; sender is the command instance in execute and null in the checks.
        /// </summary>
        public static event UpdateEventHandler OnUpdateEventHandler;//更新事件  

        /// <summary>
        /// Returns the VersionControl result when it is not "OK", and "completed" in every other
        /// case, including when parsing yields null and nothing else is done.
        /// </summary>
        public override string execute(HeartBeatBean data)
        {
            log.Info("执行软件升级下发命令开始！");
            string updateResult = null;

            DownloadSoftwareInfo downloadInfo = JSONSerializer.parse<DownloadSoftwareInfo>(data.content);
            if (downloadInfo != null)
            {
                // The status text gets the remark, a blank line and the date, e.g. remark "A" and
                // date "D" give "A\r\n\r\n更新时间：D"; the event below is sent the plain remark
                // instead.
                string remark = downloadInfo.remark + "\r\n\r\n更新时间：" + downloadInfo.date;
                // 登录用户IP
                String clientIp = string.Empty;
                // 版本控制
                updateResult = VersionControl.updateVersionControl(downloadInfo.version, remark, 
                    data.commandid, data.commandcd, out clientIp);
                // Comparison is exact and case-sensitive, and a null result also fails it, so any
                // such value ends the command here and is returned unchanged.
                if (!"OK".Equals(updateResult))
                {
                    return updateResult;
                }
                string tip = "";
                string idCD = "";
                // A code outside these four leaves tip and idCD empty, so the message is still
                // posted with an empty tip and an empty SubType.
                switch (data.commandcd)
                {
                    case "C0002":
                        // Only C0002 picks between two resource texts, depending on
                        // isCalmeNexVender.
                        if (!CheckUtils.isCalmeNexVender())
                        {
                            tip = ConvertUtils.GetResource("SOFTUPDATE_CLIENT_TY");
                        }
                        else
                        {
                            tip = ConvertUtils.GetResource("SOFTUPDATE_CLIENT");
                        }
                        idCD = "C0002";
                        break;
                    case "C0003":
                        tip = ConvertUtils.GetResource("SOFTUPDATE_VISION");
                        idCD = "C0003";
                        break;
                    case "C0004":
                        tip = ConvertUtils.GetResource("SOFTUPDATE_MASTERCONTROL");
                        idCD = "C0004";
                        break;
                    case "C0005":
                        tip = ConvertUtils.GetResource("SOFTUPDATE_IMAGE");
                        idCD = "C0005";
                        break;
                }

                // Without the upgrade permission no message, mark or event is produced, but the
                // global flag step below still runs.
                if (CheckUtils.HavePermission(CheckUtils.PermissionType.SOFTWAREUPGRADE_HEADER))
                {
                    StatusMessage updateMessage = new StatusMessage
                    {
                        MsgInfo = string.Format(ConvertUtils.GetResource("STATUSBAR_SOFTUPDATEMSG"), tip),
                        MsgType = MenuID.SoftwareUpgrade,
                        DelFlg = false,
                        SubType = idCD
                    };

                    // SubType carries the command code so that other code can remove this message
                    // by menu and code.
                    GlobalsVars.AddStatusMessage(updateMessage);
                    GlobalValuesManager.addUpdateMark(MenuID.SoftwareUpgrade);
                    //安装新版本的方面，由计件器管理员决定
                    UpdateEventArgs e = new UpdateEventArgs(data.commandcd, downloadInfo.version, downloadInfo.remark);
                    // The null check skips raising when nobody has subscribed.
                    if (OnUpdateEventHandler != null)
                    {
                        OnUpdateEventHandler(this, e);
                    }
                }
                // Every code except C0002, including unknown ones, sets the global
                // software-upgrade flag.
                if(data.commandcd != "C0002")
                {
                    GlobalValuesManager.setSoftwareUpgradeToGlobal();
                }
            }
            log.Info("执行软件升级下发命令结束！");
            return "completed";
        }

        #region 软件升级检测

        /// <summary> 按开启升级设置检测计件器软件更新
        /// </summary>
        public static void queryUpdateInfo()
        { 
            // A background thread keeps the caller free while the web request runs and does not
            // keep the process alive on exit.
            new Thread(() =>
            {
                query();
            }) { IsBackground = true }.Start();
         }

        private static void query()
        {
            // Fields are cleared first, so a null reply or an unchanged version leaves them empty
            // and IsOldBtype "N".
            GlobalsVars.SetBtypeUpdateUrl(null);
            GlobalsVars.SetBtypeMD5(null);
            GlobalsVars.setBtypeNewVersion(null);
            GlobalsVars.SetBtypeRemark(null);
            GlobalsVars.SetIsOldBtype("N");

            WebServiceUtils iServiceUtils = new WebServiceUtils();
            ResultType result = ResultType.failure;
            wsSoftwareBCV2 bcVer = (wsSoftwareBCV2)iServiceUtils.requestServiceData(RequestType.btypeUpdateInfo, GlobalStatus.BtypeVersion, out result);
            // A null reply ends the check with only the cleared values in place.
            if (bcVer == null)
            {
                return;
            }

            // Plain string equality: any different version string, newer or older, is treated as
            // an update.
            if(GlobalStatus.BtypeVersion == bcVer.ver)
            {
                return;
            }

            GlobalsVars.SetBtypeUpdateUrl(bcVer.url);
            GlobalsVars.SetBtypeMD5(bcVer.md5);
            GlobalsVars.setBtypeNewVersion(bcVer.ver);
            GlobalsVars.SetBtypeRemark(bcVer.remark);
            GlobalsVars.SetIsOldBtype(bcVer.isOld);

            // This check reports with subtype C000B and the master-control tip text.
            if(CheckUtils.HavePermission(CheckUtils.PermissionType.SOFTWAREUPGRADE_HEADER))
            {
                StatusMessage updateMessage = new StatusMessage
                {
                    MsgInfo = string.Format(ConvertUtils.GetResource("STATUSBAR_SOFTUPDATEMSG"), ConvertUtils.GetResource("SOFTUPDATE_MASTERCONTROL")),
                    MsgType = MenuID.SoftwareUpgrade,
                    DelFlg = false,
                    SubType = "C000B"
                };

                GlobalsVars.AddStatusMessage(updateMessage);
                GlobalValuesManager.addUpdateMark(MenuID.SoftwareUpgrade);

                UpdateEventArgs e = new UpdateEventArgs("C000B", bcVer.ver, bcVer.remark);
                if (OnUpdateEventHandler != null)
                {
                    // Raised with a null sender because there is no instance in a static check.
                    OnUpdateEventHandler(null, e);
                }
            }
        }

        #endregion

        #region 指人本计件器升级检测

        /// <summary>
        /// 指人本计件器升级检测
        /// </summary>
        public static void queryZRBUpdateInfo()
        {
            new Thread(() =>
            {
                queryZRB();
            }){ IsBackground = true }.Start();
        }

        /// <summary>
        /// Same steps as query for the second version type, but with no old-version flag and with
        /// subtype C000D.
        /// </summary>
        private static void queryZRB()
        {
            GlobalsVars.SetZRBtypeUpdateUrl(null);
            GlobalsVars.SetZRBtypeMD5(null);
            GlobalsVars.setZRBtypeNewVersion(null);
            GlobalsVars.SetZRBtypeRemark(null);

            WebServiceUtils iServiceUtils = new WebServiceUtils();
            ResultType result = ResultType.failure;
            wsSoftwareBC bcVer = (wsSoftwareBC)iServiceUtils.requestServiceData(RequestType.zrbtypeUpdateInfo, GlobalStatus.ZRBtypeVersion, out result);

            if(bcVer == null)
            {
                return;
            }

            // Equal version strings mean nothing to announce; the cleared fields stay empty.
            if(GlobalStatus.ZRBtypeVersion == bcVer.ver)
            {
                return;
            }

            GlobalsVars.SetZRBtypeUpdateUrl(bcVer.url);
            GlobalsVars.SetZRBtypeMD5(bcVer.md5);
            GlobalsVars.setZRBtypeNewVersion(bcVer.ver);
            GlobalsVars.SetZRBtypeRemark(bcVer.remark);

            if (CheckUtils.HavePermission(CheckUtils.PermissionType.SOFTWAREUPGRADE_HEADER))
            {
                StatusMessage updateMessage = new StatusMessage
                {
                    MsgInfo = string.Format(ConvertUtils.GetResource("STATUSBAR_SOFTUPDATEMSG"), ConvertUtils.GetResource("SOFTUPDATE_MASTERCONTROL")),
                    MsgType = MenuID.SoftwareUpgrade,
                    DelFlg = false,
                    SubType = "C000D"
                };

                GlobalsVars.AddStatusMessage(updateMessage);
                GlobalValuesManager.addUpdateMark(MenuID.SoftwareUpgrade);

                UpdateEventArgs e = new UpdateEventArgs("C000D", bcVer.ver, bcVer.remark);
                if (OnUpdateEventHandler != null)
                {
                    OnUpdateEventHandler(null, e);
                }
            }
        }

        #endregion
    }
}
