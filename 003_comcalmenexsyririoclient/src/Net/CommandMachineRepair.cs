/*
 * Runs the remote repair command on the connected bill counter. With no counter connected it
 * returns a text starting with [RETRY], which differs from the plain failure text returned when
 * the repair itself fails. Success returns "completed".
 */
using com.calmenex.syririo.client.Common.DataBean;
using EvroRel;
using EvroRel.Common;
using log4net;

namespace com.calmenex.syririo.client.Net
{
    /// <summary>
    /// 点钞机远程修复下发命令
    /// </summary>
    class CommandMachineRepair : CommandBase
    {
        private static readonly ILog log = LogManager.GetLogger("syririoLogger");

        public override string execute(HeartBeatBean data)
        {
            log.Info("执行点钞机修复下发命令开始！");
            if (!GlobalStatus.Devicestatus)
            {
                log.Info("点钞机没有连接，不能修复！");
                return "[RETRY]failed";
            }
            if (!USBInterface.SelfRepair())
            {
                log.Error("点钞机修复失败！");
                return "点钞机修复失败！";
            }
            log.Info("执行点钞机修复下发命令结束！");
            return "completed";
        }
    }
}
