/*
 * Handles the server command that pushes a bill-counter blacklist. The JSON body is parsed, saved
 * as a machine-level package, pushed to the counter, recorded in version control and then answered
 * to the server. The method returns "completed" on success and an error text otherwise.
 */
using System;
using System.Data;
using com.calmenex.syririo.client.Common;
using com.calmenex.syririo.client.Common.DataBean;
using log4net;

namespace com.calmenex.syririo.client.Net
{
    /// <summary>
    /// 点钞机黑名单下发命令：存为机器级黑名单包并写入点钞机，执行结果经版本控制反馈服务器
    /// </summary>
    class CommandDeviceBlackListDownload : CommandBase
    {
        private static readonly ILog log = LogManager.GetLogger("syririoLogger");

        public override string execute(HeartBeatBean data)
        {
            log.Info("执行点钞机黑名单下发命令开始！");
            DownloadClientBlackList blacklist = JSONSerializer.parse<DownloadClientBlackList>(data.content);
            if (blacklist == null)
            {
                log.Info("点钞机黑名单信息为空！");
                return "点钞机黑名单信息为空！";
            }
            try
            {
                // The level is forced to machine before saving, whatever the body carried.
                blacklist.type = Consts.BLACKLIST_LEVEL_MACHINE;
                GlobalValuesManager.updateDownloadBlackList(blacklist);
                GlobalValuesManager.setBlackWaringInfoToGlobal();
                CommonFunction.SyncDBtoBillCounter();

                string hint;
                string ret = VersionControl.updateVersionControl(blacklist.version, blacklist.prompt, data.commandid, data.commandcd, out hint);
                // A version-control failure returns its message at once, so the done flag is not
                // set and the server gets no reply.
                if (!"OK".Equals(ret))
                {
                    return ret;
                }
                // Marks the version row for this command type and machine id "0" as done before
                // the server is answered.
                SQLiteDBManager.ExecuteSql(ConstsSQL.SQL_UPDATE_VERSIONCONTROL_DONE,
                    SQLiteDBManager.MakeSQLiteParameter("@versiontype", DbType.String, data.commandcd),
                    SQLiteDBManager.MakeSQLiteParameter("@machineid", DbType.String, "0"));
                GlobalValuesManager.ReplyServer();
            }
            catch (Exception e)
            {
                log.Error("点钞机黑名单更新失败！", e);
                return "点钞机黑名单更新失败！错误内容：" + e.Message;
            }
            log.Info("执行点钞机黑名单下发命令结束！");
            return "completed";
        }
    }
}
