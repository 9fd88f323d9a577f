/*
 * Handles a heartbeat command that refreshes the client blacklist. execute parses the command
 * content as JSON and branches on its type. "first" goes through updateCountryBlackList, which
 * applies a delete directly or fetches packages from the web service and applies each one, then
 * refreshes the global warning info and syncs the list. "second" goes through VersionControl and,
 * with the fake-note update permission, posts a status bar message, marks the menu and raises
 * OnUpdateEventHandler. A failing step returns its message; a finished run returns "completed".
 */
using System;
using com.calmenex.syririo.client.Common.DataBean;
using com.calmenex.syririo.client.Common;
using com.calmenex.syririo.client.ws;
using com.calmenex.syririo.client.Common.Enums;

namespace com.calmenex.syririo.client.Net
{
    /// <summary>
    /// 客户端黑名单更新处理类
    /// </summary>
    class CommandClientBlackListDownload : CommandBase
    {

        private static readonly log4net.ILog log = log4net.LogManager.GetLogger("syririoLogger");

        /// <summary>
        /// Static, so one subscription receives events from every instance; it is raised only on
        /// the "second" path after the permission check passes.
        /// </summary>
        public static event UpdateEventHandler OnUpdateEventHandler;

        public override string execute(HeartBeatBean data)
        {
            log.Info("执行客户端黑名单更新下发命令开始！");

            string ret = "";

            DownloadClientBlackList dcbl = JSONSerializer.parse<DownloadClientBlackList>(data.content);
            if (dcbl != null)
            {
                // The type comparison is exact and case-sensitive, so a value such as "First"
                // falls to the invalid-type branch.
                if (dcbl.type == "first")
                {
                    ret = updateCountryBlackList(dcbl);

                    // Only the literal "OK" counts as success; any other text is passed back
                    // unchanged as the command result.
                    if (!"OK".Equals(ret))
                    {
                        return ret;
                    }
                }
                else if (dcbl.type == "second")
                {
                    string hint = string.Empty;
                    // The hint returned through the out parameter becomes the third argument of
                    // UpdateEventArgs below.
                    ret = VersionControl.updateVersionControl("", dcbl.prompt, data.commandid, data.commandcd, out hint);
                    if (!"OK".Equals(ret))
                    {
                        return ret;
                    }
                    else
                    {
                        // Without the permission the method still returns "completed", but no
                        // status message, update mark or event is produced.
                        if (CheckUtils.HavePermission(CheckUtils.PermissionType.FAKENOTEUPDATE_HEADER))
                        {
                            // 状态栏表示
                            GlobalsVars.AddStatusMessage(new StatusMessage()
                            {
                                MsgInfo = ConvertUtils.GetResource("STATUSBAR_BLACKUPDATEMSG"),
                                MsgType = MenuID.FakeNoteUpdate,
                                DelFlg = false,
                                SubType = ""
                            });
                            // 状态栏菜单更新标记添加
                            GlobalValuesManager.addUpdateMark(MenuID.FakeNoteUpdate);

                            UpdateEventArgs e = new UpdateEventArgs(data.commandcd, "", hint);
                            // Raising an event that has no subscribers would throw
                            // NullReferenceException, hence the check.
                            if (OnUpdateEventHandler != null)
                                OnUpdateEventHandler(this, e);
                        }
                    }
                }
                else
                {
                    log.Error("客户端黑名单的type类型（非二级，非一级）信息不正确！");
                    return "客户端黑名单的Type信息不正确！";
                }
            }
            else
            {
                log.Info("客户端黑名单信息为空！");
                return "客户端黑名单信息为空！";
            }

            log.Info("执行客户端黑名单更新下发命令结束！");

            return "completed";
        }

        /// <summary>
        /// 国家级黑名单字典缓存信息更新
        /// </summary>
        /// <param name="dcbl"></param>
        /// <returns></returns>
        private string updateCountryBlackList(DownloadClientBlackList dcbl)
        {
            // Any exception, including the NullReferenceException from ToLower when flag is null,
            // ends in the catch and returns the generic exception message.
            try
            {
                // 全部删除
                if (dcbl.flag.ToLower() == "delete")
                {
                    GlobalValuesManager.updateDownloadBlackList(dcbl);

                    GlobalValuesManager.setBlackWaringInfoToGlobal();

                    CommonFunction.SyncBlackListToTrend();
                    
                    return "OK";
                }
                else
                {
                    wsBlackPackageClient[] lstClients = new wsBlackPackageClient[1];

                    WebServiceUtils wsu = new WebServiceUtils();
                    RequestType requestType = RequestType.updateFakeInfo;
                    ResultType resultMessage;
                    // One request entry carries the command's type as category, with version "0".
                    lstClients[0] = new wsBlackPackageClient { category = dcbl.type, packageId = dcbl.packageId, version = "0" };
                    object result = wsu.requestServiceData(requestType, lstClients, out resultMessage);


                    // ResultType.failure returns the update-failed message; any other non-success
                    // result returns the exception message.
                    if (resultMessage == ResultType.successful)
                    {
                        // A null result on success is only logged and the method still returns
                        // "OK", leaving the global list untouched.
                        if (result != null)
                        {
                            wsBlackPackage[] bps = (wsBlackPackage[])result;

                            // 国家级疑币信息更新
                            if (bps != null && bps.Length > 0)
                            {
                                for (int i = 0; i < bps.Length; i++)
                                {
                                    // Each package becomes its own update, keeping the command's
                                    // flag but taking id, icon, hint, version, name, list and type
                                    // from the package.
                                    GlobalValuesManager.updateDownloadBlackList(new DownloadClientBlackList()
                                    {
                                        flag = dcbl.flag,
                                        packageId = bps[i].packageId.ToString(),
                                        picture = bps[i].icon,
                                        prompt = bps[i].hint,
                                        version = bps[i].version.ToString(),
                                        name = bps[i].packageName,
                                        blacklist = bps[i].blacklist,
                                        type = bps[i].type
                                    });
                                }
                                // Warning info and trend sync run once after the loop; an empty
                                // array skips both.
                                GlobalValuesManager.setBlackWaringInfoToGlobal();

                                CommonFunction.SyncBlackListToTrend();


                            }
                        }
                        else
                        {
                            log.Error("已经是最新黑名单数据！");
                        }
                    }
                    else
                    {
                        if (resultMessage == ResultType.failure)
                        {
                            return "国家级疑币信息更新失败！";
                        }
                        else
                        {
                            return "国家级疑币信息更新过程中出现异常！";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("国家级疑币信息更新过程中出现异常！", ex);
                return "国家级疑币信息更新过程中出现异常！";
            }
            return "OK";
        }
    }
}
