/*
 * Handles a heartbeat command that sets the summary and detail upload switches. It parses the JSON
 * content, writes each switch as "Y" or "N" to the system parameters in one transaction, and then
 * reloads the global parameters.
 */
namespace com.calmenex.syririo.client.Net {
    using System;
    using System.Collections;

    using com.calmenex.syririo.client.Common;
    using com.calmenex.syririo.client.Common.DataBean;
    using Enums = com.calmenex.syririo.client.Common.Enums;

    class CommandTurnUploadSwitch : CommandBase {

        private static readonly log4net.ILog log = log4net.LogManager.GetLogger("syririoLogger");

        public override string execute(HeartBeatBean data) {

            log.Info("服务器设置点钞信息上传开关开始");

            try {
                currencyUploadSwitch swich = JSONSerializer.parse<currencyUploadSwitch>(data.content);
                ArrayList list = new ArrayList();

                // When the stored detail switch is "N" and the server turns it on, today's date is
                // recorded first. A switch that is already on keeps its earlier date.
                if (GlobalsVars.getSysParameter(Enums.SysParametersType.CURRENCYUPLOAD_DETAIL_SWITCH) == "N"
                    && swich.detailSwitch.ToLower() == "on") {
                    list.Add(string.Format(ConstsSQL.SQL_UPDATE_TURNSWITCH
                        , DateTime.Now.ToString("yyyy-MM-dd")
                        , Enums.SysParametersType.CURRENCYUPLOAD_DETAIL_SWITCH_DATE));
                }

                // Any value other than "on", compared case-insensitively, writes "N". A missing
                // switch value throws on ToLower and ends in the catch.
                list.Add(string.Format(ConstsSQL.SQL_UPDATE_TURNSWITCH
                    , swich.summarySwitch.ToLower() == "on" ? "Y" : "N"
                    , Enums.SysParametersType.CURRENCYUPLOAD_SUMMARY_SWITCH));

                list.Add(string.Format(ConstsSQL.SQL_UPDATE_TURNSWITCH
                    , swich.detailSwitch.ToLower() == "on" ? "Y" : "N"
                    , Enums.SysParametersType.CURRENCYUPLOAD_DETAIL_SWITCH));

                SQLiteDBManager.ExecuteSqlTran(list);
                GlobalValuesManager.setSysParametersToGlobal();
            }
            catch (Exception e) {
                log.Error("服务器设置点钞信息上传开关出错：" + e.Message);
            }
            log.Info("服务器设置点钞信息上传开关结束");
            // The reply is "completed" even when parsing or the update failed.
            return "completed";
        }

    }
}
