/*
 * Applies downloaded exchange rates to the SQLite store. Each record is first tried as an update
 * and is inserted when ExecuteSql returns 0 for it. The global exchange rate info is refreshed
 * once, after all records. Any exception ends the run and returns an error message, without the
 * "[RETRY]" prefix, instead of "completed".
 */
using System;
using System.Linq;
using com.calmenex.syririo.client.Common;
using com.calmenex.syririo.client.Common.DataBean;
using EvroRel;
using log4net;

namespace com.calmenex.syririo.client.Net
{
    class CommandExchangeRateDownload : CommandBase
    {
        private static readonly ILog log = LogManager.GetLogger("syririoLogger");
        public override string execute(HeartBeatBean data)
        {
            log.Info("执行汇率更新下发命令开始！");
            try
            {
                DownloadExchangeRate[] exchangerates = JSONSerializer.parse<DownloadExchangeRate[]>(data.content);
                // A null array from parse makes Count() throw, which the catch turns into the
                // error message. Rows written before a failure stay written.
                if (exchangerates.Count() != 0)
                {
                    string sqlCommand = "";
                    for (int i = 0; i < exchangerates.Count(); i++)
                    {
                        //Update Exchangerate
                        sqlCommand = string.Format(ConstsSQL.SQL_UPDATE_EXCHANGERATE, EscapeSqlValue(exchangerates[i].exchangerate), EscapeSqlValue(exchangerates[i].exchangedate), EscapeSqlValue(exchangerates[i].localcurrency), EscapeSqlValue(exchangerates[i].fractionalcurrent));
                        // Placeholder order differs between the two templates: the rate is the
                        // first argument in the update and the last in the insert.
                        if (SQLiteDBManager.ExecuteSql(sqlCommand) == 0)
                        {
                            //Insert Exchangerate
                            sqlCommand = string.Format(ConstsSQL.SQL_INSERT_EXCHANGERATE, EscapeSqlValue(exchangerates[i].exchangedate), EscapeSqlValue(exchangerates[i].localcurrency), EscapeSqlValue(exchangerates[i].fractionalcurrent), EscapeSqlValue(exchangerates[i].exchangerate));
                            SQLiteDBManager.ExecuteSql(sqlCommand);
                        }
                    }
                    GlobalValuesManager.setExchangeRateInfoToGlobal();
                }
            }
            catch (Exception ex)
            {
                log.Error("更新汇率转换信息失败! ", ex);
                return "更新汇率转换信息失败! 错误内容：" + ex.Message;
            }
            log.Info("执行汇率更新下发命令结束！");
            return "completed";
        }

        /// <summary>
        /// Converts the value to text and doubles each single quote, e.g. it's becomes it''s, for
        /// use inside quoted SQL literals. A null value gives an empty string.
        /// </summary>
        private static string EscapeSqlValue(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }
    }
}
