/*
 * Answers a server-sent currency query. It parses the JSON request from the heartbeat content and
 * turns its comma-separated codes, optional date range and row limit into a SQL condition. It
 * fills a SQL template with that condition, runs it against the local SQLite database and packs
 * each row into a comma-separated line. Each line after the first leaves out fields that did not
 * change from the previous row. The lines go back to the server through the web service, and the
 * method returns "completed" only when that send reports success, otherwise "failed".
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Data;
using System.Collections;
using log4net;
using com.calmenex.syririo.client;
using com.calmenex.syririo.client.Common;
using com.calmenex.syririo.client.Common.DataBean;
using com.calmenex.syririo.client.Common.Enums;

namespace com.calmenex.syririo.client.Net
{
    class CommandQueryCurrencyInfo : CommandBase
    {
        //获取logger对象：syririoLogger
        static readonly ILog log = LogManager.GetLogger("syririoLogger");

        /// <summary>
        /// Doubles each single quote so a value stays inside its quoted SQL literal, e.g. O'B
        /// becomes O''B; null is returned unchanged.
        /// </summary>
        private static string SqlLiteral(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

        public override string execute(HeartBeatBean data)
        {
            log.Info("开始执行服务器查询指令");
            // Stays "failed" unless the send below reports success; any exception in the try block
            // also leaves this value.
            string resString = "failed";
            try
            {
                //得到服务器端查询请求
                CurrencyQuery querys = JSONSerializer.parse<CurrencyQuery>(data.content);
                //查询结果反馈实体
                CurrencyQueryInfo result = new CurrencyQueryInfo();
                result.tastID = querys.taskId;
                // When no rows are found wsRes remains null, and the result is still sent to the
                // server.
                result.wsRes = null;
                StringBuilder builder = new StringBuilder();
                //连接后台查询请求语句
                String[] gzhs = querys.gzhs.ToUpper().Split(',');
                if (gzhs == null || gzhs.Length == 0)
                {
                    return "failed";
                }
                // An asterisk becomes the SQL LIKE single-character wildcard, so AB*1 yields
                // currencyno LIKE 'AB_1'; the first code is appended without OR so the condition
                // starts with a bare test.
                if (gzhs[0].Contains('*'))
                {
                    String gzh = gzhs[0].Replace('*', '_');
                    builder.Append(" currencyno LIKE '" + SqlLiteral(gzh) + "' ");
                }
                else
                {
                    builder.Append(" currencyno = '" + SqlLiteral(gzhs[0]) + "' ");
                }
                for (int i = 1; i < gzhs.Length; i++)
                {
                    // Empty entries from doubled or trailing commas are skipped, so "A,,B," adds
                    // an OR only for B.
                    if (gzhs[i] != "")
                    {
                        if (gzhs[i].Contains("*"))
                        {
                            String gzh = gzhs[i].Replace('*', '_');
                            builder.Append(" OR currencyno LIKE '" + SqlLiteral(gzh) + "'");
                        }
                        else
                        {
                            builder.Append(" OR currencyno = '" + SqlLiteral(gzhs[i]) + "' ");
                        }
                    }
                }

                string startDate;
                if (querys.queryBeginDate == null || querys.queryBeginDate == string.Empty)
                {
                    startDate = string.Empty;
                }
                else
                {
                    // Appending 00:00:00 here and 23:59:59 for the end date makes the range
                    // include both whole days; each fragment starts with AND and is empty when no
                    // date is given.
                    startDate = "AND currencycountdate>='" + SqlLiteral(querys.queryBeginDate) + " 00:00:00'";
                }
                string endDate;
                if (querys.queryEndDate == null || querys.queryEndDate == string.Empty)
                {
                    endDate = string.Empty;
                }
                else
                {
                    endDate = "AND currencycountdate<='" + SqlLiteral(querys.queryEndDate) + " 23:59:59'";
                }
                string queryCnt;
                int parsedCnt;
                // A missing or non-numeric count falls back to 2000; a parsed value is rebuilt
                // from the integer, so only an integer's text reaches the SQL.
                if (querys.queryCnt == null || querys.queryCnt == string.Empty || !int.TryParse(querys.queryCnt, out parsedCnt))
                {
                    queryCnt = "2000";
                }
                else
                {
                    queryCnt = parsedCnt.ToString();
                }
                
                // The code condition, start filter, end filter and limit fill placeholders 0 to 3
                // of the template in that order.
                string sql = string.Format(ConstsSQL.SQL_QUERY_SERVERQUERY, builder.ToString(),startDate,endDate,queryCnt);

                //开始查询数据库
                DataSet ds = SQLiteDBManager.Query(sql);
                //如果找到查询结果将查询结果保存在CurrencyQueryInfo对象中
                if (ds != null && ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // Holds the previous row so that each later line carries only the fields
                        // that changed.
                        DataRow lastRow = null;
                        ArrayList m_wsResList = new ArrayList();
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            StringBuilder sb = new StringBuilder();
                            if (lastRow == null)
                            {
                                sb.Append(Convert.ToString(dr["currencyvalue"]));
                                sb.Append(",");
                                // Hyphens, colons and spaces are removed, so a stamp in the form
                                // yyyy-MM-dd HH:mm:ss becomes yyyyMMddHHmmss.
                                sb.Append(Regex.Replace(Convert.ToString(dr["currencycountdate"]), @"-|:| ", string.Empty));
                                sb.Append(",");
                                sb.Append(Convert.ToString(dr["currencytype"]));
                                sb.Append(",");
                                sb.Append(Convert.ToString(dr["currencyversion"]));
                                sb.Append(",");
                                sb.Append(Convert.ToString(dr["currencyno"]));
                                sb.Append(",");
                                sb.Append(Convert.ToString(dr["operatorid"]));
                                sb.Append(",");
                                // An empty machine id is sent as a single space.
                                sb.Append(CheckUtils.IsStrNullOrEmpty(Convert.ToString(dr["machineid"])) ? " " : Convert.ToString(dr["machineid"]));
                            }
                            else
                            {
                                // An unchanged field is written as an empty string, while the
                                // commas keep every field in its position for the receiver.
                                sb.Append(Convert.ToString(dr["currencyvalue"]) != Convert.ToString(lastRow["currencyvalue"]) ? Convert.ToString(dr["currencyvalue"]) : string.Empty);
                                sb.Append(",");
                                string currentTime = Regex.Replace(Convert.ToString(dr["currencycountdate"]), @"-|:| ", string.Empty);
                                string lastTime = Regex.Replace(Convert.ToString(lastRow["currencycountdate"]), @"-|:| ", string.Empty);
                                // When the first eight characters (the date) differ, the full
                                // stamp is written. When only the time part differs, just the
                                // characters from position 8 on are written. When both match, the
                                // field is left empty.
                                sb.Append(currentTime.Substring(0,8) != lastTime.Substring(0, 8) ? currentTime : currentTime.Substring(8) != lastTime.Substring(8) ? currentTime.Substring(8) : string.Empty);
                                sb.Append(",");
                                sb.Append(Convert.ToString(dr["currencytype"]) != Convert.ToString(lastRow["currencytype"]) ? Convert.ToString(dr["currencytype"]) : string.Empty);
                                sb.Append(",");
                                sb.Append(Convert.ToString(dr["currencyversion"]) != Convert.ToString(lastRow["currencyversion"]) ? Convert.ToString(dr["currencyversion"]) : string.Empty);
                                sb.Append(",");
                                sb.Append(Convert.ToString(dr["currencyno"]) != Convert.ToString(lastRow["currencyno"]) ? Convert.ToString(dr["currencyno"]) : string.Empty);
                                sb.Append(",");
                                sb.Append(Convert.ToString(dr["operatorid"]) != Convert.ToString(lastRow["operatorid"]) ? Convert.ToString(dr["operatorid"]) : string.Empty);
                                sb.Append(",");
                                // An unchanged machine id becomes a single space, the same marker
                                // the first line uses for an empty id.
                                sb.Append(Convert.ToString(dr["machineid"]) != Convert.ToString(lastRow["machineid"]) ? Convert.ToString(dr["machineid"]) : " ");
                            }
                            lastRow = dr;
                            m_wsResList.Add(sb.ToString());
                        }
                        // The packed lines keep the order in which the query returned the rows.
                        result.wsRes = (string[])m_wsResList.ToArray(typeof(string));
                    }
                }
                //开始封装反馈对象，准备发送给服务器返回查询结果指令
                ResultType result_2 = ResultType.failure;
                WebServiceUtils ws = new WebServiceUtils();
                // sendData reports its outcome through result_2, which stays failure unless the
                // call sets it.
                ws.sendData(FeedBackCommandType.queryResult, result, out result_2);
                if (result_2 == ResultType.success)
                {
                    //如果得到了查询结果发送成功就执行完成
                    resString = "completed";
                }
                
            }
            catch (Exception e) {
                // Only the exception message is logged, and the method still returns "failed".
                log.Error("执行服务器查询时出错：" + e.Message); 
            }
            
            log.Info("服务器查询结束");
            return resString;

        }
    }
}
