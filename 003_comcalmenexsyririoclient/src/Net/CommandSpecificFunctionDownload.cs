/*
 * Handles the server command that updates value-added functions. The JSON body is passed, with the
 * command id and machine code, to SpecificFunction.updateSpecificFunction. Its "OK" becomes
 * "completed", any other text it returns is passed back as the command result, and an empty body
 * returns a message.
 */
using com.calmenex.syririo.client.Common;
using com.calmenex.syririo.client.Common.DataBean;
using log4net;

namespace com.calmenex.syririo.client.Net
{
    /// <summary>
    /// 增值服务更新下发命令
    /// </summary>
    class CommandSpecificFunctionDownload : CommandBase
    {
        private static readonly ILog log = LogManager.GetLogger("syririoLogger");

        public override string execute(HeartBeatBean data)
        {
            log.Info("执行增值服务更新下发命令开始！");
            DownloadSpecificFunction dsfinfo = JSONSerializer.parse<DownloadSpecificFunction>(data.content);
            if (dsfinfo == null)
            {
                log.Info("增值服务信息为空！");
                return "增值服务信息为空！";
            }
            string ret = Common.SpecificFunction.updateSpecificFunction(dsfinfo, data.commandid, data.machineCode);
            if (!"OK".Equals(ret))
            {
                return ret;
            }
            log.Info("执行增值服务更新下发命令结束！");
            return "completed";
        }
    }
}
