/*
 * Loads rows from the local SQLite store into the shared GlobalsVars state, keeps that state in
 * step with the server through web-service calls, and writes counting results and running daily
 * totals back. Most loaders run one query, map each row into a bean and replace the global only
 * when rows came back, logging and swallowing any exception so that a failed load leaves the
 * previous global in place. The server refreshes (function board, exchange rates, summary upload)
 * are driven by a System.Timers handler that re-arms itself until the FunctionBoardGot,
 * ExchangeRateGot and SummaryUploaded flags are all set. Each refresh reloads its global and then
 * raises its static event. Daily totals flow from getTodayTotal (load or create today's row)
 * through setTodayTotal and SaveDuplicateData increments to saveTodayTotal, while status-bar
 * messages and menu update marks are derived from the cached VersionInfo list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Timers;
using com.calmenex.syririo.client.Common.DataBean;
using com.calmenex.syririo.client.Net;

namespace com.calmenex.syririo.client.Common
{
    /// <summary>
    /// Signature for OnUpdateFunctionBoard handlers; UpdateFunctionBoard raises the event with a
    /// null sender and a fresh empty EventArgs, after the board list has been reloaded.
    /// </summary>
    public delegate void UpdateFunctionBoard(object sender, EventArgs e);
    /// <summary>
    /// Signature for OnUpdateRealTimeExchange handlers; UpdateExchangeRate raises the event with
    /// both sender and args null, so handlers must not dereference either.
    /// </summary>
    public delegate void UpdateRealTimeExchange(object sender, System.Windows.RoutedEventArgs e);

    /// <summary>
    /// Holds no fields besides the logger and three static events. All cached state lives in
    /// GlobalsVars, and callers decide the order in which the loaders and refreshes run.
    /// </summary>
    class GlobalValuesManager
    {
        #region log

        /// <summary>
        /// Shared named logger. Every catch block in this class reports through it and none
        /// rethrows, so the log is the only trace left when a loader or refresh fails.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger("syririoLogger");

        #endregion

        /// <summary>
        /// 设置系统参数到内存中(客户端启动后只加载一次)
        /// </summary>
        public static void setSysParametersToGlobal()
        {
            try
            {
                DataSet ds = SQLiteDBManager.Query(ConstsSQL.SQL_SELECT_PARAMETER);

                // GlobalsVars builds its parameter dictionary from this DataSet. The
                // getSysParameter lookups below (timer interval, upload and delete limits,
                // duplicate switch) pass their own default to StrToInt or compare against Y.
                GlobalsVars.SetParameterDictionary(ds);
            }
            catch (Exception e)
            {
                log.Error("查询币种信息失败！", e);
            }
        }
        /// <summary>
        /// 设置币种信息到全局变量中
        /// </summary>
        public static void setCurrencyInfoToGlobal()
        {
            try
            {
                List<CurrencyInfo> CurrInfo = new List<CurrencyInfo>();
                // Langcd is read at call time and fills the SQL template, so the joined message
                // text gives each currency's name in whatever language is set at that moment.
                DataSet dataSet = SQLiteDBManager.Query(String.Format(ConstsSQL.SQL_SELECT_CURRENCYINFOANDMESSAGE, GlobalsVars.Langcd));
                // A null or empty result leaves the previous currency lists untouched instead of
                // clearing them. A DataSet with no tables fails at Tables[0] and ends in the
                // catch.
                if (dataSet != null && dataSet.Tables[0].Rows.Count != 0)
                {
                    for (int i = 0; i < dataSet.Tables[0].Rows.Count; i++)
                    {
                        CurrencyInfo bean = new CurrencyInfo();
                        bean.currencytype = dataSet.Tables[0].Rows[i]["currencytype"].ToString();
                        bean.currencysymbol = dataSet.Tables[0].Rows[i]["currencysymbol"].ToString();
                        bean.currencycd = dataSet.Tables[0].Rows[i]["currencycd"].ToString();
                        bean.oftenusedflag = dataSet.Tables[0].Rows[i]["oftenusedflag"].ToString();
                        // The display name comes from the joined message table's messagecontent
                        // column, not from a currency column.
                        bean.currencyname = dataSet.Tables[0].Rows[i]["messagecontent"].ToString();
                        CurrInfo.Add(bean);
                    }
                    // The same list instance goes to both setters, so the full list and the
                    // common-currency view come from one read.
                    GlobalsVars.SetCurrencyInfoList(CurrInfo);
                    GlobalsVars.setCommonCurrency(CurrInfo);
                }
            }
            catch (Exception e)
            {
                log.Error("查询币种信息失败！", e);
            }
        }

        /// <summary>
        /// 设置账币汇率到全局变量
        /// </summary>
        public static void setExchangeRateInfoToGlobal()
        {
            try
            {
                List<ExchangeRate> exchangerateinfo = new List<ExchangeRate>();
                DataSet ds = SQLiteDBManager.Query(ConstsSQL.SQL_SELECT_EXCHANGEINFO);
                // As with the other loaders, no rows means the previous rate list is kept.
                if (ds != null && ds.Tables[0].Rows.Count != 0)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        ExchangeRate echangeRate = new ExchangeRate();
                        echangeRate.standarddate = ds.Tables[0].Rows[i]["standarddate"].ToString();
                        echangeRate.currencytype = ds.Tables[0].Rows[i]["currencytype"].ToString();
                        echangeRate.tocurrencytype = ds.Tables[0].Rows[i]["tocurrencytype"].ToString();
                        echangeRate.rate = Convert.ToDouble(ds.Tables[0].Rows[i]["rate"]);
                        exchangerateinfo.Add(echangeRate);
                    }
                    GlobalsVars.SetExchangeRateList(exchangerateinfo);
                }
            }
            catch (Exception e)
            {
                log.Error("查询汇率转换信息失败！", e);
            }
        }

        /// <summary>
        /// 设置黑名单一览信息到全局变量
        /// </summary>
        public static void setBlackWaringInfoToGlobal()
        {
            // The start and end log lines bracket the whole reload, so a failure between them
            // shows in the log together with its exception.
            log.Info("设置黑名单一览信息为全局变量开始");
            try
            {
                DataSet ds = SQLiteDBManager.Query(ConstsSQL.SQL_SELECT_WARINGLIST);
                Dictionary<int, string> dic = new Dictionary<int, string>();
                if (ds != null && ds.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        // Dictionary.Add throws on a repeated alarmid. That aborts the method in
                        // the catch before either alarmDic or the blacklist is touched.
                        dic.Add(int.Parse(row["alarmid"].ToString()), row["alarmname"].ToString());
                    }
                }
                // This is assigned even when the query returned nothing, so an empty table clears
                // the id-to-name map. The blacklist below, by contrast, is only rebuilt when rows
                // exist.
                EvroRel.Common.DataBeans.BlackListCheck.alarmDic = dic;

                ds = SQLiteDBManager.Query(ConstsSQL.SQL_SELECT_WARINGCURRENCYNO);
                {
                    List<EvroRel.Common.DataBeans.MyAlarm> alarmlist = new List<EvroRel.Common.DataBeans.MyAlarm>();
                    {
                        if (ds != null && ds.Tables[0].Rows.Count > 0)
                        {
                            EvroRel.Common.DataBeans.MyAlarm moneyalarm = null;
                            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                            {
                                moneyalarm = new EvroRel.Common.DataBeans.MyAlarm();
                                moneyalarm.alarmId = int.Parse(ds.Tables[0].Rows[i]["alarmid"].ToString());
                                // alarmName here carries the currencyno value, not an alarm name;
                                // BlackListCheck receives one entry per alarmid and currencyno
                                // row.
                                moneyalarm.alarmName = ds.Tables[0].Rows[i]["currencyno"].ToString();
                                alarmlist.Add(moneyalarm);
                            }
                            // Clear then add replaces the blacklist wholesale. Because this sits
                            // inside the rows check, an empty result keeps the previous list.
                            EvroRel.Common.DataBeans.BlackListCheck.ClrBlackList();
                            EvroRel.Common.DataBeans.BlackListCheck.AddBlackList(alarmlist);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                log.Error("查询黑名单信息一览失败！", e);
            }
            log.Info("GlobalValuesManager:setBlackWaringInfoToGlobal 设置黑名单一览信息为全局变量结束");
        }

        /// <summary>
        /// 设置点钞批次号到全局变量
        /// </summary>
        public static void setCurrencyCountBatchNoToGlobal()
        {
            try
            {
                // Builds the first and last second of the current day as invariant-culture
                // strings, so the text passed to SQL does not depend on the OS culture's calendar
                // or digits.
                String startDate = DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + " 00:00:00";
                String endDate = DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + " 23:59:59";
                String sql = String.Format(ConstsSQL.SQL_SELECT_CURRENCYCOUNTBATCHNO, startDate, endDate);
                DataSet ds = SQLiteDBManager.Query(sql);
                // Only the first row's currencycountbatchno is used, so the query's ordering
                // decides which batch number wins. With no row for today, the previous global
                // value stays. A null DataSet is not checked here and ends in the catch.
                if (ds.Tables[0].Rows.Count != 0)
                {
                    GlobalsVars.SetCurrencyCountBatchNo(Convert.ToInt32(ds.Tables[0].Rows[0]["currencycountbatchno"]));
                }

            }
            catch (Exception e)
            {
                log.Error("点钞批次号取得失败！", e);
            }
        }

        /// <summary>
        /// 设置广告信息到全局变量
        /// </summary>
        public static void setAdvertInfoToGlobal()
        {
            try
            {
                List<AdvertInfo> Adverts = new List<AdvertInfo>();
                DataSet dataSet = SQLiteDBManager.Query(ConstsSQL.SQL_SELECT_ADVERTINFO);
                if (dataSet != null && dataSet.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < dataSet.Tables[0].Rows.Count; i++)
                    {
                        AdvertInfo bean = new AdvertInfo();
                        // AdvertName is the value that deleteNoUsedImages later compares against
                        // file names in the download directory.
                        bean.AdvertViewCD = dataSet.Tables[0].Rows[i]["advertviewcd"].ToString();
                        bean.AdvertName = dataSet.Tables[0].Rows[i]["advertname"].ToString();
                        bean.AdvertContent = dataSet.Tables[0].Rows[i]["advertcontent"].ToString();
                        bean.OpenURL = dataSet.Tables[0].Rows[i]["openurl"].ToString();
                        Adverts.Add(bean);
                    }
                    GlobalsVars.SetAdvertInfo(Adverts);
                }
            }
            catch (Exception e)
            {
                log.Error("广告信息取得失败！", e);
            }
        }

        /// <summary>
        /// 设置功能大全信息到全局变量
        /// </summary>
        public static void setFunctionBoardInfoToGlobal()
        {
            try
            {
                List<FunctionBoard> functionboard = new List<FunctionBoard>();
                DataSet dataSet = SQLiteDBManager.Query(ConstsSQL.SQL_SELECT_FUNCTIONBOARD);
                if (dataSet != null && dataSet.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < dataSet.Tables[0].Rows.Count; i++)
                    {
                        FunctionBoard bean = new FunctionBoard();
                        bean.FunctionID = dataSet.Tables[0].Rows[i]["functionid"].ToString();
                        bean.FunctionName = dataSet.Tables[0].Rows[i]["functionname"].ToString();
                        bean.OpenURL = dataSet.Tables[0].Rows[i]["openurl"].ToString();
                        bean.FunctionIconName = dataSet.Tables[0].Rows[i]["functioniconname"].ToString();
                        functionboard.Add(bean);
                    }
                    // Replaces the list that UpdateFunctionBoard reloads after writing server
                    // links to the table. An empty table keeps the old list.
                    GlobalsVars.SetFunctionBoard(functionboard);
                }
            }
            catch (Exception e)
            {
                log.Error("功能大全信息取得失败！", e);
            }
        }

        /// <summary>
        /// 设置增值服务信息到全局变量
        /// </summary>
        public static void setSpecificFunctionToGlobal()
        {
            try
            {
                List<DataBean.SpecificFunction> specificfunction = new List<DataBean.SpecificFunction> { };
                DataSet dataSet = SQLiteDBManager.Query(String.Format(ConstsSQL.SQL_SELECT_SPECIFICFUNCTION, GlobalsVars.Langcd));
                if (dataSet != null && dataSet.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < dataSet.Tables[0].Rows.Count; i++)
                    {
                        DataBean.SpecificFunction bean = new DataBean.SpecificFunction();
                        // Drops the first 16 characters of messagetype. The remainder is what
                        // updateMarkInfo matches against currency, language and voice. A
                        // messagetype shorter than 16 characters throws, and the catch then leaves
                        // the previous list in place.
                        bean.specificfunctiontype = dataSet.Tables[0].Rows[i]["messagetype"].ToString().Substring(16);
                        bean.itemtype = dataSet.Tables[0].Rows[i]["messageid"].ToString();
                        bean.messagecontent = dataSet.Tables[0].Rows[i]["messagecontent"].ToString();
                        // sortno must parse as an int; it becomes Code. A non-numeric sortno
                        // abandons the whole list in the catch.
                        bean.Code = int.Parse(dataSet.Tables[0].Rows[i]["sortno"].ToString());
                        specificfunction.Add(bean);
                    }

                    GlobalsVars.SetSpecificFunction(specificfunction);
                }
            }
            catch (Exception e)
            {
                log.Error("增值服务信息取得失败！", e);
            }
        }
        /// <summary>
        /// 设置登陆者的操作员信息与权限信息到全局变量
        /// </summary>
        public static void setLoginInfoToGlobal(String strOperatorid)
        {
            try
            {
                // Reads the operator's row by id. Only the first row is used, and Operatorid is
                // copied from the argument, not from the row.
                DataSet dataSet = SQLiteDBManager.Query(string.Format(ConstsSQL.SQL_SELECT_LOGIN_SHOPSINFO, strOperatorid));
                if (dataSet != null && dataSet.Tables.Count > 0 && dataSet.Tables[0].Rows.Count > 0)
                {
                    ShopsInfo hop = new ShopsInfo();
                    ShopsPermission perm = new ShopsPermission();
                    hop.Operatorid = strOperatorid;
                    // Direct string casts throw InvalidCastException on a DBNull column. That
                    // sends control to the catch before either login global is set.
                    hop.Nickname = (string)dataSet.Tables[0].Rows[0]["nickname"];
                    hop.Password = (string)dataSet.Tables[0].Rows[0]["password"];
                    
                    perm.Operatorid=strOperatorid;
                    perm.Realtimeviewflag = (string)dataSet.Tables[0].Rows[0]["realtimeviewflag"];
                    perm.Datasearchflag = (string)dataSet.Tables[0].Rows[0]["datasearchflag"];
                    perm.Statisticalreportsflag = (string)dataSet.Tables[0].Rows[0]["statisticalreportsflag"];
                    perm.Exchangerateflag = (string)dataSet.Tables[0].Rows[0]["exchangerateflag"];
                    // DataTable column lookup falls back to a case-insensitive match when no exact
                    // match exists, so these mixed-case names still find their columns.
                    perm.Fakenotemanagerflag = (string)dataSet.Tables[0].Rows[0]["FAKENOTEmanagerflag"];
                    perm.Fakenoteupdateflag = (string)dataSet.Tables[0].Rows[0]["FAKENOTEupdateflag"];
                    perm.Specificfunctionflag = (string)dataSet.Tables[0].Rows[0]["specificfunctionflag"];
                    perm.Softupdateflag = (string)dataSet.Tables[0].Rows[0]["softupdateflag"];
                    perm.Shopsinfoflag = (string)dataSet.Tables[0].Rows[0]["shopsinfoflag"];
                    perm.Machinemaintainflag = (string)dataSet.Tables[0].Rows[0]["machinemaintainflag"];
                    perm.Permissionsettingflag = (string)dataSet.Tables[0].Rows[0]["permissionsettingflag"];
                    
                    GlobalsVars.SetLoginInfo(hop);
                    GlobalsVars.SetLoginPermission(perm);
                }
            }
            catch (Exception e)
            {
                log.Error("登陆者的操作员信息与权限信息取得失败！", e);
            }
        }
        /// <summary>
        /// 设置软件更新信息到全局变量
        /// </summary>
        public static void setSoftwareUpgradeToGlobal()
        {
            try
            {
                //更新信息
                List<VersionInfo> verInfo = new List<VersionInfo>();
                String dataSql = "";
                DataSet dataSet = null;

                //客户端汇总
                dataSql = String.Format(ConstsSQL.SQL_SELECT_VERSIONCONTROL_MIX, "C0002", "C0008", "0");
                // The first query fills its template with the codes C0002 and C0008 and the value
                // 0. Its rows, C0008 ones included, go into the list first.
                dataSet = SQLiteDBManager.Query(dataSql);
                if (dataSet != null && dataSet.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < dataSet.Tables[0].Rows.Count; i++)
                    {
                        VersionInfo bean = new VersionInfo();
                        bean.machineid = dataSet.Tables[0].Rows[i]["machineid"].ToString();
                        bean.versiontype = dataSet.Tables[0].Rows[i]["versiontype"].ToString();
                        bean.currenctversionno = dataSet.Tables[0].Rows[i]["currentversionno"].ToString();
                        bean.latestversionno = dataSet.Tables[0].Rows[i]["latestversionno"].ToString();
                        bean.releasedate = dataSet.Tables[0].Rows[i]["releasedate"].ToString();
                        // A non-numeric commandid throws here, and the catch abandons the whole
                        // list, keeping the previous VersionInfo.
                        bean.commandid = int.Parse(dataSet.Tables[0].Rows[i]["commandid"].ToString());
                        bean.feedbackflag = dataSet.Tables[0].Rows[i]["feedbackflag"].ToString();
                        verInfo.Add(bean);
                    }
                }

                //智能机版本控制取得
                if (GlobalsVars.Machineid != "")
                {
                    // This query only runs when a machine id is known. An empty id skips it and
                    // leaves just the first query's rows.
                    dataSql = String.Format(ConstsSQL.SQL_SELECT_GETALLVERSIONINFO, GlobalsVars.Machineid);
                    dataSet = SQLiteDBManager.Query(dataSql);
                    if (dataSet != null && dataSet.Tables[0].Rows.Count > 0)
                    {
                        for (int i = 0; i < dataSet.Tables[0].Rows.Count; i++)
                        {
                            string strVerType = dataSet.Tables[0].Rows[i]["versiontype"].ToString();
                            // C0008 rows from this query are skipped, so the C0008 entries in the
                            // final list come only from the first query.
                            if (strVerType != "C0008")
                            {
                                VersionInfo bean = new VersionInfo();
                                bean.machineid = dataSet.Tables[0].Rows[i]["machineid"].ToString();
                                bean.versiontype = dataSet.Tables[0].Rows[i]["versiontype"].ToString();
                                bean.currenctversionno = dataSet.Tables[0].Rows[i]["currentversionno"].ToString();
                                bean.latestversionno = dataSet.Tables[0].Rows[i]["latestversionno"].ToString();
                                bean.releasedate = dataSet.Tables[0].Rows[i]["releasedate"].ToString();
                                bean.commandid = int.Parse(dataSet.Tables[0].Rows[i]["commandid"].ToString());
                                bean.feedbackflag = dataSet.Tables[0].Rows[i]["feedbackflag"].ToString();
                                verInfo.Add(bean);
                            }
                        }
                    }
                }

                // verInfo is never null here. The count check means a run that finds nothing keeps
                // the previous VersionInfo, which viewUpdateMark and the check methods read.
                if (verInfo != null && verInfo.Count != 0)
                {
                    GlobalsVars.SetVersionInfo(verInfo);
                }
            }
            catch (Exception e)
            {
                log.Error("软件更新信息取得失败！", e);
            }
        }

        /// <summary>
        /// 插入点钞信息到数据库
        /// </summary>
        public static void insertMoneyInfoToDB()
        {
            try
            {
                if (GlobalsVars.MoneyInfoCount != 0)
                {
                    ArrayList arrList = new ArrayList();

                    // Drains the queue completely: MoneyInfoOut is called until MoneyInfoCount
                    // reaches zero, and a null from it is skipped rather than stopping the loop.
                    while (GlobalsVars.MoneyInfoCount != 0)
                    {
                        MoneyInfoDB moneyInfo = GlobalsVars.MoneyInfoOut();
                        if (moneyInfo != null)
                        {
                            // Each record becomes one literal INSERT string. The order of these 13
                            // arguments must match the positional placeholders in
                            // SQL_INSERT_MONEYINFO.
                            string SQLString_currencymoneyinfo = String.Format(ConstsSQL.SQL_INSERT_MONEYINFO, moneyInfo.Date, moneyInfo.MachineId, moneyInfo.AlarmId
                                        , moneyInfo.BatchNo, moneyInfo.CurrencyNO, moneyInfo.CurrencyType, moneyInfo.CurrencyValue
                                        , moneyInfo.BusinessType, moneyInfo.RealMoney, moneyInfo.CurrencyVersion
                                        , moneyInfo.OperatorID, moneyInfo.UploadFlg, moneyInfo.SensorData);
                            arrList.Add(SQLString_currencymoneyinfo);
                        }
                    }

                    // All drained records are written in one batch. If it throws, the records have
                    // already left the queue; they are only logged, not re-queued.
                    SQLiteDBManager.ExecuteSqlTran(arrList);
                }
            }
            catch (Exception e)
            {
                log.Error("点钞信息插入失败！", e);
            }
        }

        /// <summary>
        /// 设置各币种的当日总额
        /// </summary>
        /// <param name="currencytype">币种种类</param>
        /// <param name="currencyvalue">币种面值</param>
        public static void setTodayTotal(string currencytype, string currencyvalue)
        {
            // Maps a currency code string to its running total and adds the note value. For
            // example, ("2", "100") with TodayTotalUSD at 500 stores 600. Codes outside 1 to 11
            // fall to default and change nothing. Convert.ToInt32 adds 0 for a null string, but it
            // throws on non-numeric text, and with no catch here that exception reaches the
            // caller.
            switch (currencytype)
            {
                case "1":
                    GlobalsVars.SetTodayTotalCNY(GlobalsVars.TodayTotalCNY + Convert.ToInt32(currencyvalue));
                    break;
                case "2":
                    GlobalsVars.SetTodayTotalUSD(GlobalsVars.TodayTotalUSD + Convert.ToInt32(currencyvalue));
                    break;
                case "3":
                    GlobalsVars.SetTodayTotalEUR(GlobalsVars.TodayTotalEUR + Convert.ToInt32(currencyvalue));
                    break;
                case "4":
                    GlobalsVars.SetTodayTotalGBP(GlobalsVars.TodayTotalGBP + Convert.ToInt32(currencyvalue));
                    break;
                case "5":
                    GlobalsVars.SetTodayTotalHKD(GlobalsVars.TodayTotalHKD + Convert.ToInt32(currencyvalue));
                    break;
                case "6":
                    GlobalsVars.SetTodayTotalJPY(GlobalsVars.TodayTotalJPY + Convert.ToInt32(currencyvalue));
                    break;
                case "7":
                    GlobalsVars.SetTodayTotalCAD(GlobalsVars.TodayTotalCAD + Convert.ToInt32(currencyvalue));
                    break;
                case "8":
                    // Code 8 uses the KER pair, which getTodayTotal loads from the krw column.
                    GlobalsVars.SetTodayTotalKER(GlobalsVars.TodayTotalKER + Convert.ToInt32(currencyvalue));
                    break;
                case "9":
                    GlobalsVars.SetTodayTotalAUD(GlobalsVars.TodayTotalAUD + Convert.ToInt32(currencyvalue));
                    break;
                case "10":
                    // Code 10 reads TodayTotalYTL and writes through SetTodayTotalTRY.
                    // getTodayTotal and saveTodayTotal use the same pair against the ytl column.
                    GlobalsVars.SetTodayTotalTRY(GlobalsVars.TodayTotalYTL + Convert.ToInt32(currencyvalue));
                    break;
                case "11":
                    GlobalsVars.SetTodayTotalRUB(GlobalsVars.TodayTotalRUB + Convert.ToInt32(currencyvalue));
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Zeroes all eleven totals. getTodayTotal calls this after inserting a fresh row for
        /// today, so memory starts the day in agreement with that row.
        /// </summary>
        public static void initTodayTotal()
        {
            GlobalsVars.SetTodayTotalCNY(0);
            GlobalsVars.SetTodayTotalUSD(0);
            GlobalsVars.SetTodayTotalEUR(0);
            GlobalsVars.SetTodayTotalGBP(0);
            GlobalsVars.SetTodayTotalHKD(0);
            GlobalsVars.SetTodayTotalJPY(0);
            GlobalsVars.SetTodayTotalCAD(0);
            GlobalsVars.SetTodayTotalKER(0);
            GlobalsVars.SetTodayTotalAUD(0);
            GlobalsVars.SetTodayTotalTRY(0);
            GlobalsVars.SetTodayTotalRUB(0);
        }

        /// <summary>
        /// Writes the in-memory totals to the row for strNowDate. The eleven totals fill
        /// placeholders 0 to 10 in the same currency order as setTodayTotal's codes, and the date
        /// fills placeholder 11. Failures are only logged, so the stored row can lag behind memory.
        /// </summary>
        public static void saveTodayTotal(string strNowDate)
        {
            try
            {
                string sql = String.Format(ConstsSQL.SQL_UPDATE_TODAYTOTAL, GlobalsVars.TodayTotalCNY, GlobalsVars.TodayTotalUSD
                    , GlobalsVars.TodayTotalEUR, GlobalsVars.TodayTotalGBP, GlobalsVars.TodayTotalHKD, GlobalsVars.TodayTotalJPY
                    , GlobalsVars.TodayTotalCAD, GlobalsVars.TodayTotalKER, GlobalsVars.TodayTotalAUD
                    , GlobalsVars.TodayTotalYTL, GlobalsVars.TodayTotalRUB
                    , strNowDate);
                SQLiteDBManager.ExecuteSql(sql);
            }
            catch (Exception e)
            {
                log.Error("取得各币种的当日总额失败！", e);
            }
        }

        /// <summary>
        /// Loads today's totals or creates today's row. It also stores today's invariant yyyy-MM-dd
        /// date as the client-opened date before touching the database.
        /// </summary>
        public static void getTodayTotal()
        {
            try
            {
                String nowDate = DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                GlobalsVars.SetClientOpendDate(nowDate);

                String sql = String.Format(ConstsSQL.SQL_SELECT_TODAYTOTAL, nowDate);
                DataSet dataSet = SQLiteDBManager.Query(sql);
                // A stored row for today restores the totals one by one with int.Parse. A null or
                // non-integer column throws, leaving the totals set only up to that column.
                if (dataSet != null && dataSet.Tables[0].Rows.Count != 0)
                {
                    GlobalsVars.SetTodayTotalCNY(int.Parse(dataSet.Tables[0].Rows[0]["cny"].ToString()));
                    GlobalsVars.SetTodayTotalUSD(int.Parse(dataSet.Tables[0].Rows[0]["usd"].ToString()));
                    GlobalsVars.SetTodayTotalEUR(int.Parse(dataSet.Tables[0].Rows[0]["eur"].ToString()));
                    GlobalsVars.SetTodayTotalGBP(int.Parse(dataSet.Tables[0].Rows[0]["gbp"].ToString()));
                    GlobalsVars.SetTodayTotalHKD(int.Parse(dataSet.Tables[0].Rows[0]["hkd"].ToString()));
                    GlobalsVars.SetTodayTotalJPY(int.Parse(dataSet.Tables[0].Rows[0]["jpy"].ToString()));
                    GlobalsVars.SetTodayTotalCAD(int.Parse(dataSet.Tables[0].Rows[0]["cad"].ToString()));
                    GlobalsVars.SetTodayTotalKER(int.Parse(dataSet.Tables[0].Rows[0]["krw"].ToString()));
                    GlobalsVars.SetTodayTotalAUD(int.Parse(dataSet.Tables[0].Rows[0]["aud"].ToString()));
                    GlobalsVars.SetTodayTotalTRY(int.Parse(dataSet.Tables[0].Rows[0]["ytl"].ToString()));
                    GlobalsVars.SetTodayTotalRUB(int.Parse(dataSet.Tables[0].Rows[0]["rub"].ToString()));
                }
                else
                {
                    // No row exists yet, so one is inserted keyed by today's date and
                    // AdminOperatorid, and memory is then zeroed to match it.
                    sql = String.Format(ConstsSQL.SQL_INSERT_TODAYTOTAL, nowDate, GlobalsVars.AdminOperatorid);
                    SQLiteDBManager.ExecuteSql(sql);
                    initTodayTotal();
                }
            }
            catch (Exception e)
            {
                log.Error("取得各币种的当日总额失败！", e);
            }
        }

        /// <summary>
        /// Returns the local currency's total with its symbol. For example, LocalCurrency "2" with
        /// TodayTotalUSD at 12345 gives COMMON_CURRENCY_SYMBOL[1] followed by 12,345 and two
        /// spaces, under a culture that groups digits with commas. The symbol index is always the
        /// code minus one, and an unknown code returns an empty string.
        /// </summary>
        public static string viewTodayTotal()
        {
            string strTodayCount = "";
            switch (GlobalsVars.LocalCurrency)
            {
                case "1":
                    // {0:N0} adds group separators and no decimals using the current culture.
                    strTodayCount = Consts.COMMON_CURRENCY_SYMBOL[0] + String.Format("{0:N0}", GlobalsVars.TodayTotalCNY) + "  ";
                    break;
                case "2":
                    strTodayCount = Consts.COMMON_CURRENCY_SYMBOL[1] + String.Format("{0:N0}", GlobalsVars.TodayTotalUSD) + "  ";
                    break;
                case "3":
                    strTodayCount = Consts.COMMON_CURRENCY_SYMBOL[2] + String.Format("{0:N0}", GlobalsVars.TodayTotalEUR) + "  ";
                    break;
                case "4":
                    strTodayCount = Consts.COMMON_CURRENCY_SYMBOL[3] + String.Format("{0:N0}", GlobalsVars.TodayTotalGBP) + "  ";
                    break;
                case "5":
                    strTodayCount = Consts.COMMON_CURRENCY_SYMBOL[4] + String.Format("{0:N0}", GlobalsVars.TodayTotalHKD) + "  ";
                    break;
                case "6":
                    strTodayCount = Consts.COMMON_CURRENCY_SYMBOL[5] + String.Format("{0:N0}", GlobalsVars.TodayTotalJPY) + "  ";
                    break;
                case "7":
                    strTodayCount = Consts.COMMON_CURRENCY_SYMBOL[6] + String.Format("{0:N0}", GlobalsVars.TodayTotalCAD) + "  ";
                    break;
                case "8":
                    strTodayCount = Consts.COMMON_CURRENCY_SYMBOL[7] + String.Format("{0:N0}", GlobalsVars.TodayTotalKER) + "  ";
                    break;
                case "9":
                    strTodayCount = Consts.COMMON_CURRENCY_SYMBOL[8] + String.Format("{0:N0}", GlobalsVars.TodayTotalAUD) + "  ";
                    break;
                case "10":
                    strTodayCount = Consts.COMMON_CURRENCY_SYMBOL[9] + String.Format("{0:N0}", GlobalsVars.TodayTotalYTL) + "  ";
                    break;
                case "11":
                    strTodayCount = Consts.COMMON_CURRENCY_SYMBOL[10] + String.Format("{0:N0}", GlobalsVars.TodayTotalRUB) + "  ";
                    break;
                default:
                    break;
            }
            return strTodayCount;
        }

        /// <summary>
        /// 功能大全更新触发内容
        /// </summary>
        public static event UpdateFunctionBoard OnUpdateFunctionBoard;
        /// <summary>
        /// 功能大全更新
        /// </summary>
        public static void UpdateFunctionBoard()
        {
            try
            {
                ArrayList arrSQLString = new ArrayList();
                com.calmenex.syririo.client.Common.Enums.ResultType iResult;
                WebServiceUtils WSS = new WebServiceUtils();
                // Requests the current link list from the server. The outcome is reported through
                // iResult, and the returned object is cast to the link array type.
                com.calmenex.syririo.client.ws.wsClientLink[] lstWsLink = (com.calmenex.syririo.client.ws.wsClientLink[])WSS.requestServiceData(Enums.RequestType.updateFunctionBoard, "", out iResult);
                // Success marks the connection up and sets FunctionBoardGot, which stops the timer
                // handler from calling this method again. Failure only marks the connection down.
                if (iResult == Enums.ResultType.sucess)
                {
                    GlobalsVars.SetConnectStatus(true);
                    GlobalsVars.SetFunctionBoardGot(true);
                }
                else
                {
                    GlobalsVars.SetConnectStatus(false);
                }

                // The local refresh below depends only on a non-empty link array, not on iResult.
                // A null or empty array leaves the images, the table and the globals untouched.
                if (lstWsLink != null && lstWsLink.Length > 0)
                {
                    // 删除以前的功能大全图片
                    string FunctionBoardImgFolePath = Consts.UPDOWNFILE_DIRECTORY.Substring(0, Consts.UPDOWNFILE_DIRECTORY.LastIndexOf("\\"));
                    // The folder is UPDOWNFILE_DIRECTORY cut at its last backslash. The deletion
                    // below rebuilds each path as UPDOWNFILE_DIRECTORY plus the file name, which
                    // points at the listed file only when the constant ends with a backslash.
                    bool FunctionBoardImgFolePathFlag = Directory.Exists(FunctionBoardImgFolePath);
                    if (FunctionBoardImgFolePathFlag)
                    {
                        DirectoryInfo dirInfo = new DirectoryInfo(FunctionBoardImgFolePath);
                        DirectoryInfo[] dirs = dirInfo.GetDirectories();
                        FileInfo[] files = dirInfo.GetFiles();

                        foreach (FileInfo fileInfo in files)
                        {
                            // Any file whose name contains funboard_ anywhere is removed, not only
                            // files that start with it.
                            if (fileInfo.Name.IndexOf("funboard_") >= 0)
                            {
                                File.Delete(Consts.UPDOWNFILE_DIRECTORY + fileInfo.Name);
                            }
                        }
                    }

                    // 清空功能大全表
                    String delSql = String.Format(ConstsSQL.SQL_DELETE_FUNCTIONBOARD);
                    // The table is emptied by its own statement, outside the insert batch below.
                    // If the inserts fail, the table stays empty until a later refresh succeeds.
                    SQLiteDBManager.ExecuteSql(delSql);

                    // 插入功能大全表
                    for (int i = 0; i < lstWsLink.Length; i++)
                    {
                        // Links missing either a target url or an image url are skipped and never
                        // stored.
                        if (lstWsLink[i].url != "" && lstWsLink[i].imageUrl != "")
                        {
                            // The image file name is the text after the last slash of imageUrl. A
                            // URL with no slash gives LastIndexOf -1, plus 1 is 0, so the whole
                            // string is used.
                            string strImageName = lstWsLink[i].imageUrl.Substring(lstWsLink[i].imageUrl.LastIndexOf("/") + 1);
                            // Names that are empty, dot names, or contain characters invalid in
                            // file names are logged and skipped, so each stored name fills
                            // FUNCTIONBOARD_DOWNLOADPICTURE as a single path segment.
                            if (!isPlainFileName(strImageName))
                            {
                                log.Error("功能大全图片名称无效：" + strImageName);
                                continue;
                            }
                            String downloadResult = "OK";
                            // An image already on disk is reused and counts as OK. Otherwise
                            // FileDownload.execute must return the exact string OK for the link to
                            // be stored.
                            if (!File.Exists(string.Format(Consts.FUNCTIONBOARD_DOWNLOADPICTURE, strImageName)))
                            {
                                downloadResult = FileDownload.execute(lstWsLink[i].imageUrl, string.Format(Consts.FUNCTIONBOARD_DOWNLOADPICTURE, strImageName));
                            }
                            if ("OK".Equals(downloadResult))
                            {
                                // The row stores only the bare image name, not the full path,
                                // together with the link name, url and order.
                                delSql = String.Format(ConstsSQL.SQL_INSERT_FUNCTIONBOARD, lstWsLink[i].linkName, lstWsLink[i].url, strImageName, lstWsLink[i].linkOrder);
                                arrSQLString.Add(delSql);
                            }
                        }
                    }
                    if (arrSQLString.Count != 0)
                    {
                        // All inserts are run together. With no valid link nothing is inserted and
                        // the table stays empty.
                        SQLiteDBManager.ExecuteSqlTran(arrSQLString);
                    }

                    // Reloads the global list from the table just written, so subscribers read the
                    // new rows when the event fires next.
                    setFunctionBoardInfoToGlobal();

                    #region 功能大全变更
                    EventArgs args = new EventArgs();
                    // Subscribers are invoked only after the global list has been reloaded, and
                    // they receive a null sender.
                    if (OnUpdateFunctionBoard != null)
                    {
                        OnUpdateFunctionBoard(null, args);
                    }
                    #endregion

                }

            }
            catch (Exception e)
            {
                log.Error("功能大全更新失败！", e);
            }
        }

        /// <summary>
        /// Accepts a name only if it is non-empty, is not . or .., and contains none of
        /// Path.GetInvalidFileNameChars. On Windows that set includes both slashes and the colon,
        /// so ..\a.png or C:x.png is rejected, while funboard_1.png passes.
        /// </summary>
        private static bool isPlainFileName(string name)
        {
            return !String.IsNullOrEmpty(name)
                && name != "."
                && name != ".."
                && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }


        /// <summary>
        /// Builds status-bar messages from cached state: one per version entry whose current and
        /// latest numbers differ, and one per value-added entry whose orderstatus is 3. Each
        /// qualifying entry makes its own call, so two outdated entries of the same type give two
        /// messages.
        /// </summary>
        public static void viewUpdateMark()
        {
            //刷新软件升级变化

            //更新信息,包含客户端，视窗，主控软件的更新情况
            if (GlobalsVars.VersionInfo != null && GlobalsVars.VersionInfo.Count != 0)
            {
                foreach (VersionInfo ver in GlobalsVars.VersionInfo)
                {
                    // Compared as strings, so any textual difference, even in formatting alone,
                    // counts as an update.
                    if (ver.currenctversionno != ver.latestversionno)
                    {
                        updateMarkInfo(ver.versiontype, "");
                    }
                }
            }

            //增值服务更新
            if (GlobalsVars.SpecificFunction != null && GlobalsVars.SpecificFunction.Count != 0)
            {
                foreach (DataBean.SpecificFunction spec in GlobalsVars.SpecificFunction)
                {
                    // Value-added entries go through the C0009 branch of updateMarkInfo together
                    // with their subtype.
                    if (spec.orderstatus == "3")
                    {
                        updateMarkInfo("C0009", spec.specificfunctiontype);
                    }
                }
            }
        }

        /// <summary>
        /// 在状态栏及菜单进行
        /// </summary>
        /// <param name="strVersiontype"></param>
        private static void updateMarkInfo(string strVersiontype, string strSubType)
        {
            // C0008 maps to the FakeNoteUpdate menu, C0009 to SpecificFunction, and every other
            // type to SoftwareUpgrade. Each branch adds a message only if the logged-in operator
            // has the matching header permission.
            if (strVersiontype == "C0008")
            {
                if (CheckUtils.HavePermission(CheckUtils.PermissionType.FAKENOTEUPDATE_HEADER))
                {
                    // This message has an empty SubType. Every message built in this method has
                    // DelFlg false.
                    GlobalsVars.AddStatusMessage(new StatusMessage()
                    {
                        MsgInfo = ConvertUtils.GetResource("STATUSBAR_BLACKUPDATEMSG"),
                        MsgType = Enums.MenuID.FakeNoteUpdate,
                        SubType = "",
                        DelFlg  = false
                    });
                }
            }
            else if (strVersiontype == "C0009")
            {
                if (CheckUtils.HavePermission(CheckUtils.PermissionType.SPECIFICFUNCTION_HEADER))
                {
                    String strSubMsg = "";
                    String strSubKind = "";
                    // An unrecognised subtype leaves both strings empty, so the message is still
                    // added, with an empty inserted name and an empty SubType.
                    switch (strSubType)
                    {
                        case "currency":
                            strSubMsg = ConvertUtils.GetResource("SPECIFICFUNCTION_CURRENCY");
                            strSubKind = "currency";
                            break;
                        case "language":
                            strSubMsg = ConvertUtils.GetResource("SPECIFICFUNCTION_LANGUAGE");
                            strSubKind = "language";
                            break;
                        case "voice":
                            strSubMsg = ConvertUtils.GetResource("SPECIFICFUNCTION_VOICE");
                            strSubKind = "voice";
                            break;
                        default:
                            break;
                    }

                    GlobalsVars.AddStatusMessage(new StatusMessage()
                    {
                        MsgInfo = String.Format(ConvertUtils.GetResource("STATUSBAR_SPECIFICUPDATEMSG"),strSubMsg),
                        MsgType = Enums.MenuID.SpecificFunction,
                        SubType = strSubKind,
                        DelFlg  = false
                    });
                }
            }
            else
            {
                if (CheckUtils.HavePermission(CheckUtils.PermissionType.SOFTWAREUPGRADE_HEADER))
                {
                    String strNameUpdateMsg = "";
                    String strVersiontypeMsg = "";
                    // Only C0002 to C0005 get a display name. Any other code falls through and
                    // still produces a message with an empty name and an empty SubType.
                    switch (strVersiontype)
                    {
                        case "C0002":
                            // The client name resource depends on the vendor check: the _TY
                            // resource is used when that check returns false.
                            if (!CheckUtils.isCalmeNexVender())
                            {
                                strNameUpdateMsg = ConvertUtils.GetResource("SOFTUPDATE_CLIENT_TY");
                            }
                            else
                            {
                                strNameUpdateMsg = ConvertUtils.GetResource("SOFTUPDATE_CLIENT");
                            }
                            strVersiontypeMsg = "C0002";
                            break;
                        case "C0003":
                            strNameUpdateMsg = ConvertUtils.GetResource("SOFTUPDATE_VISION");
                            strVersiontypeMsg = "C0003";
                            break;
                        case "C0004":
                            strNameUpdateMsg = ConvertUtils.GetResource("SOFTUPDATE_MASTERCONTROL");
                            strVersiontypeMsg = "C0004";
                            break;
                        case "C0005":
                            strNameUpdateMsg = ConvertUtils.GetResource("SOFTUPDATE_IMAGE");
                            strVersiontypeMsg = "C0005";
                            break;
                        default:
                            break;
                    }

                    GlobalsVars.AddStatusMessage(new StatusMessage()
                    {
                        MsgInfo = String.Format(ConvertUtils.GetResource("STATUSBAR_SOFTUPDATEMSG"), strNameUpdateMsg),
                        MsgType = Enums.MenuID.SoftwareUpgrade,
                        SubType = strVersiontypeMsg,
                        DelFlg  = false
                    });

                }

            }
        }

        /// <summary>
        /// 汇率更新触发内容
        /// </summary>
        public static event UpdateRealTimeExchange OnUpdateRealTimeExchange;

        /// <summary>
        /// 汇率更新
        /// </summary>
        public static void UpdateExchangeRate()
        {
            // No try wraps this whole method. A failure in the web call or the insert batch
            // reaches the caller, which on the timer path is caught by
            // updateExchangeRateAndFunctionBoard.
            String delSql = ConstsSQL.SQL_SELECT_EXCHANGEDATEINFO;
            DataSet dataSet = null;
            String[] arrExchangeRate = null;
            ArrayList arAddExchangeRate = new ArrayList();
            // Starts with 30 day keys in yyyyMMdd form, from 29 days ago through today. Days
            // already stored locally are removed below, so only missing days are requested.
            for (int i = -29; i <= 0; i++)
            {
                arAddExchangeRate.Add(DateTime.Now.AddDays(i).ToString("yyyyMMdd"));
            }

            dataSet = SQLiteDBManager.Query(delSql);
            if (dataSet != null && dataSet.Tables.Count > 0 && dataSet.Tables[0].Rows.Count > 0)
            {
                arrExchangeRate = new String[dataSet.Tables[0].Rows.Count];
                for (int i = 0; i < dataSet.Tables[0].Rows.Count; i++)
                {
                    try
                    {
                        // Each stored standarddate is parsed with the current culture and
                        // reformatted to yyyyMMdd. An unparsable value is logged and skipped
                        // without stopping the loop.
                        arrExchangeRate[i] = Convert.ToDateTime(dataSet.Tables[0].Rows[i]["standarddate"].ToString()).ToString("yyyyMMdd");
                        for (int j = 0; j < arAddExchangeRate.Count; j++)
                        {
                            if (arrExchangeRate[i] == arAddExchangeRate[j].ToString())
                            {
                                // Removing the first match and breaking keeps the index valid, and
                                // a repeated stored date simply finds nothing on its second pass.
                                // For example, if only today and yesterday are stored, 28 keys
                                // remain to request.
                                arAddExchangeRate.Remove(arAddExchangeRate[j]);
                                break;
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        log.Error("取得本地汇率信息失败！", e);
                    }
                }

            }

            Enums.ResultType iResult;
            WebServiceUtils WSS = new WebServiceUtils();
            // Sends the remaining keys as a string array. When all 30 days are present the array
            // is empty, but the request is still made.
            com.calmenex.syririo.client.ws.wsExchangeRate[] lstWsExRate = (com.calmenex.syririo.client.ws.wsExchangeRate[])WSS.requestServiceData(com.calmenex.syririo.client.Common.Enums.RequestType.updateExchangeRate, arAddExchangeRate.ToArray(typeof(String)), out iResult);

            // Success also sets ExchangeRateGot, which ends timer retries for rates.
            if (iResult == Enums.ResultType.sucess)
            {
                GlobalsVars.SetConnectStatus(true);
                GlobalsVars.SetExchangeRateGot(true);
            }
            else
            {
                GlobalsVars.SetConnectStatus(false);
            }

            if (iResult == Enums.ResultType.sucess && lstWsExRate != null && lstWsExRate.Length > 0)
            {
                ArrayList arrSQLString = new ArrayList();
                for (int i = 0; i < lstWsExRate.Length; i++)
                {
                    if (lstWsExRate[i].rates != null && lstWsExRate[i].rates.Length > 0)
                    {
                        for (int j = 0; j < lstWsExRate[i].rates.Length; j++)
                        {
                            // Turns yyyyMMdd into yyyy/MM/dd by inserting at index 6 first and
                            // then at index 4, so the first insert does not shift the second
                            // position. The rate is written with two decimals, so 6.4567 becomes
                            // 6.46.
                            delSql = String.Format(ConstsSQL.SQL_INSERT_EXCHANGERATE, lstWsExRate[i].date.Insert(6, "/").Insert(4, "/"),
                                                                lstWsExRate[i].rates[j].local,
                                                                lstWsExRate[i].rates[j].fractional,
                                                                Convert.ToDecimal(lstWsExRate[i].rates[j].rate).ToString("f2"));
                            arrSQLString.Add(delSql);
                        }
                    }
                }
                // Nothing is reloaded or signalled when the server returned no rate rows.
                if (arrSQLString.Count > 0)
                {
                    SQLiteDBManager.ExecuteSqlTran(arrSQLString);
                    // Reloads the rate list from the table before raising the event, so handlers
                    // read the new rates.
                    setExchangeRateInfoToGlobal();

                    #region 汇率变更
                    if (OnUpdateRealTimeExchange != null)
                    {
                        OnUpdateRealTimeExchange(null, null);
                    }
                    #endregion
                }
            }
        }

        /// <summary>
        /// 自定义假币情报向服务器发送
        /// </summary>
        public static void PersonalBlackListUpload()
        {
            try
            {
                com.calmenex.syririo.client.Common.Enums.ResultType iResult;
                WebServiceUtils WSS = new WebServiceUtils();
                //开始上传
                String strSql = String.Format(ConstsSQL.SQL_SELECT_SELFBLACKLISTPACKAGE, "3");
                // Selects the locally defined packages of type 3, then queries each package's
                // numbers by its alarmid.
                DataSet dataSet = SQLiteDBManager.Query(strSql);
                ws.wsBlackPackage[] lstBlackPackage = null;
                if (dataSet != null && dataSet.Tables.Count > 0 && dataSet.Tables[0].Rows.Count > 0)
                {
                    // The array is sized to the package count. A package with no numbers leaves
                    // its slot null rather than being removed.
                    lstBlackPackage = new ws.wsBlackPackage[dataSet.Tables[0].Rows.Count];
                    for (int i = 0; i < dataSet.Tables[0].Rows.Count; i++)
                    {
                        strSql = String.Format(ConstsSQL.SQL_SELECT_SELFBLACKLIST, dataSet.Tables[0].Rows[i]["alarmid"].ToString());
                        DataSet dataSub = SQLiteDBManager.Query(strSql);
                        if (dataSub != null && dataSub.Tables.Count > 0 && dataSub.Tables[0].Rows.Count > 0)
                        {
                            ws.wsBlackPackage eachPackage = new ws.wsBlackPackage();
                            eachPackage.packageId = Convert.ToInt32(dataSet.Tables[0].Rows[i]["alarmid"].ToString());
                            eachPackage.packageName = dataSet.Tables[0].Rows[i]["alarmname"].ToString();
                            eachPackage.hint = dataSet.Tables[0].Rows[i]["alarmprompt"].ToString();
                            // Every package is sent with type 3, the same value used to filter the
                            // query.
                            eachPackage.type = "3";

                            String[] arrBlack = new String[dataSub.Tables[0].Rows.Count];
                            for (int j = 0; j < dataSub.Tables[0].Rows.Count; j++)
                            {
                                arrBlack[j] = dataSub.Tables[0].Rows[j]["currencyno"].ToString();
                            }

                            eachPackage.blacklist = arrBlack;
                            lstBlackPackage[i] = eachPackage;
                        }
                    }
                }
                // Sent even when no package was found, in which case the payload is null. iResult
                // is not examined, and nothing is marked locally.
                WSS.sendData(Enums.FeedBackCommandType.uploadPersonalBlackList, lstBlackPackage, out iResult);
            }
            catch (Exception e)
            {
                log.Error("自定义假币上传失败", e);
            }

        }

        /// <summary>
        /// 版本控制反馈服务器
        /// </summary>
        public static void ReplyServer()
        {
            log.Info("版本控制反馈服务器开始");
            try
            {
                WebServiceUtils WSS = new WebServiceUtils();

                //取得所有未反馈的数据
                DataSet dataSet = null;
                //反馈
                dataSet = SQLiteDBManager.Query(ConstsSQL.SQL_SELECT_UNREPLYVERSIONLIST);
                // Each unreported version row is reported separately, so one failed reply does not
                // stop the rest.
                if (dataSet != null && dataSet.Tables.Count > 0 && dataSet.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < dataSet.Tables[0].Rows.Count; i++)
                    {
                        Enums.ResultType iResult;
                        // commandid is converted with 0 as the default when it cannot be parsed.
                        // The status is always sent as completed with an empty message.
                        iResult = WSS.feedBackCommandResult(ConvertUtils.StrToLong(dataSet.Tables[0].Rows[i]["commandid"].ToString(), 0),
                                                            dataSet.Tables[0].Rows[i]["versiontype"].ToString(),
                                                            "completed",
                                                            "");
                        // Only a successful reply sets the feedback flag to Y for that versiontype
                        // and machineid. Failed rows keep their flag and are picked up again on
                        // the next call.
                        if (iResult == Enums.ResultType.sucess)
                        {
                            //设置反馈标记
                            String strUpdateSql = String.Format(ConstsSQL.SQL_UPDATE_FEEDBACKFLAG,
                                                                "Y",
                                                                dataSet.Tables[0].Rows[i]["versiontype"].ToString(),
                                                                dataSet.Tables[0].Rows[i]["machineid"].ToString());
                            SQLiteDBManager.ExecuteSql(strUpdateSql);
                        }
                        else
                        {
                            log.Error("versiontype:" + dataSet.Tables[0].Rows[i]["versiontype"].ToString() + ",状态反馈失败");
                        }

                    }

                }
            }
            catch (Exception e)
            {
                log.Error("版本控制反馈服务器失败", e);
            }
            log.Info("版本控制反馈服务器结束");
        }

        public static void ClearOutDateData()
        {
            try
            {
                // Both delete statements are appended into one command text and run by a single
                // ExecuteSql call. The record limit comes from DELETE_CURRENCYCOUNTINFO_MAX, with
                // 5000000 passed as the default.
                String strSql = "";

                //清除超出系统设置值的点钞记录, 根据系统参数设置，最多保留5000000（大约800M）
                strSql = strSql + String.Format(ConstsSQL.SQL_DELETE_MAX_MONEYINFO,
                                                        ConvertUtils.StrToInt(GlobalsVars.getSysParameter(Enums.SysParametersType.DELETE_CURRENCYCOUNTINFO_MAX),
                                                                                                5000000));

                //清除某个日期前的汇率
                strSql = strSql + String.Format(ConstsSQL.SQL_DELETE_MAX_EXCHANGERATE,
                                                        DateTime.Now.AddDays(-90).ToString("yyyy-MM-dd"));
                // Rates are cut at the date 90 days back in yyyy-MM-dd form. If the combined
                // command fails, the error is only logged.
                SQLiteDBManager.ExecuteSql(strSql);

            }
            catch (Exception e)
            {
                log.Error("清除过期数据失败", e);
            }

        }
        /// <summary>
        /// 在线自动更新汇率信息、功能大全信息
        /// </summary>
        public static void updateExchangeRateAndFunctionBoard(Object source, ElapsedEventArgs e)
        {
            // The timer instance comes from GlobalsVars, not from source, so this handler always
            // re-arms the shared timer.
            Timer timer = GlobalsVars.TimerUpdateExchangeFunction;
            try
            {
                // Disabled first, so a run that outlasts the interval is not entered again by the
                // next Elapsed event.
                timer.Enabled = false;
                //更新
                if (!GlobalsVars.FunctionBoardGot)
                {
                    UpdateFunctionBoard();
                }
                if (!GlobalsVars.ExchangeRateGot)
                {
                    UpdateExchangeRate();
                }
                // Summary upload also needs a live connection, as set by the calls above, and the
                // SummarySwitch parameter set to Y.
                if (!GlobalsVars.SummaryUploaded && GlobalsVars.ConnectStatus && GlobalsVars.SummarySwitch == "Y")
                {
                    UploadSummaryInfo();
                }
            }
            catch (Exception er)
            {
                log.Error("定时更新汇率转换信息和功能大全信息异常", er);
            }
            finally
            {
                // Re-armed while any of the three flags is still false, using the interval from
                // UPDATE_EXCHANGEFUNCTION_TIME with 10000 ms as the default. Once all three are
                // true, the timer stays off. In this class SummaryUploaded turns true only after a
                // successful upload, so with the switch off or no rows to send, the timer keeps
                // firing.
                if (!GlobalsVars.FunctionBoardGot || !GlobalsVars.ExchangeRateGot || !GlobalsVars.SummaryUploaded)
                {
                    timer.Interval = ConvertUtils.StrToInt(GlobalsVars.getSysParameter(Enums.SysParametersType.UPDATE_EXCHANGEFUNCTION_TIME), 10000);
                    timer.Enabled = true;
                }
            }
        }

        /// <summary>
        /// 保存商家信息到一览表
        /// </summary>
        /// <param name="shopsinfo">商家信息</param>
        /// <returns></returns>
        public static Boolean insertShopsInfo(ShopsInfo shopsinfo)
        {
            Boolean result = false;
            int iRet = 0;
            // Both rows use bound SQLite parameters from MakeSQLiteParameter, and keeppasswordflag
            // is forced to N whatever the input holds.
            try
            {
                //向shopsinfo表插入记录
                SQLiteParameter[] parametersShopsinfo ={
                                                         SQLiteDBManager.MakeSQLiteParameter("@operatorid",DbType.String,shopsinfo.Operatorid),
                                                         SQLiteDBManager.MakeSQLiteParameter("@nickname",DbType.String,shopsinfo.Nickname),
                                                         SQLiteDBManager.MakeSQLiteParameter("@password",DbType.String,shopsinfo.Password),
                                                         SQLiteDBManager.MakeSQLiteParameter("@secretquestion",DbType.String,shopsinfo.Secretquestion),
                                                         SQLiteDBManager.MakeSQLiteParameter("@secretanswer",DbType.String,shopsinfo.Secretanswer),
                                                         SQLiteDBManager.MakeSQLiteParameter("@langcd",DbType.String,shopsinfo.Langcd),
                                                         SQLiteDBManager.MakeSQLiteParameter("@localcurrency",DbType.String,shopsinfo.Localcurrency),
                                                         SQLiteDBManager.MakeSQLiteParameter("@oftenusedtel",DbType.String,shopsinfo.Oftenusedtel),
                                                         SQLiteDBManager.MakeSQLiteParameter("@mobileno",DbType.String,shopsinfo.Mobileno),
                                                         SQLiteDBManager.MakeSQLiteParameter("@oftenusedmail",DbType.String,shopsinfo.Oftenusedmail),
                                                         SQLiteDBManager.MakeSQLiteParameter("@shopsname",DbType.String,shopsinfo.Shopsname),
                                                         SQLiteDBManager.MakeSQLiteParameter("@countrycd",DbType.String,shopsinfo.Countrycd),
                                                         SQLiteDBManager.MakeSQLiteParameter("@province",DbType.String,shopsinfo.Province),
                                                         SQLiteDBManager.MakeSQLiteParameter("@city",DbType.String,shopsinfo.City),
                                                         SQLiteDBManager.MakeSQLiteParameter("@district",DbType.String,shopsinfo.District),
                                                         SQLiteDBManager.MakeSQLiteParameter("@provincename",DbType.String,shopsinfo.ProvinceName),
                                                         SQLiteDBManager.MakeSQLiteParameter("@cityname",DbType.String,shopsinfo.CityName),
                                                         SQLiteDBManager.MakeSQLiteParameter("@districtname",DbType.String,shopsinfo.DistrictName),
                                                         SQLiteDBManager.MakeSQLiteParameter("@street",DbType.String,shopsinfo.Street),
                                                         SQLiteDBManager.MakeSQLiteParameter("@keeppasswordflag",DbType.String,"N"),
                                                         SQLiteDBManager.MakeSQLiteParameter("@clientid",DbType.String,shopsinfo.Clientid),
                                                         SQLiteDBManager.MakeSQLiteParameter("@updatedate",DbType.String,shopsinfo.Updatedate),
                                                         SQLiteDBManager.MakeSQLiteParameter("@adminflag",DbType.String,shopsinfo.Adminflag),
                                                         SQLiteDBManager.MakeSQLiteParameter("@validflag",DbType.String,shopsinfo.Validflag),
                                                         SQLiteDBManager.MakeSQLiteParameter("@insertdate",DbType.String,shopsinfo.Insertdate)
                                                       };
                // The new operator gets every permission flag set to Y and is recorded as its own
                // updater, with Insertdate as the permission row's update date.
                SQLiteParameter[] parametersOperperm ={
                                                         SQLiteDBManager.MakeSQLiteParameter("@operatorid",DbType.String,shopsinfo.Operatorid),
                                                         SQLiteDBManager.MakeSQLiteParameter("@realtimeviewflag",DbType.String,"Y"),
                                                         SQLiteDBManager.MakeSQLiteParameter("@datasearchflag",DbType.String,"Y"),
                                                         SQLiteDBManager.MakeSQLiteParameter("@statisticalreportsflag",DbType.String,"Y"),
                                                         SQLiteDBManager.MakeSQLiteParameter("@exchangerateflag",DbType.String,"Y"),
                                                         SQLiteDBManager.MakeSQLiteParameter("@FakeNotemanagerflag",DbType.String,"Y"),
                                                         SQLiteDBManager.MakeSQLiteParameter("@FakeNoteupdateflag",DbType.String,"Y"),
                                                         SQLiteDBManager.MakeSQLiteParameter("@specificfunctionflag",DbType.String,"Y"),
                                                         SQLiteDBManager.MakeSQLiteParameter("@softupdateflag",DbType.String,"Y"),
                                                         SQLiteDBManager.MakeSQLiteParameter("@shopsinfoflag",DbType.String,"Y"),
                                                         SQLiteDBManager.MakeSQLiteParameter("@machinemaintainflag",DbType.String,"Y"),
                                                         SQLiteDBManager.MakeSQLiteParameter("@permissionsettingflag",DbType.String,"Y"),
                                                         SQLiteDBManager.MakeSQLiteParameter("@updateoperatorid",DbType.String,shopsinfo.Operatorid),
                                                         SQLiteDBManager.MakeSQLiteParameter("@updatedate",DbType.String,shopsinfo.Insertdate)
                                                       };
                //插入权限表数据
                Hashtable hasSql = new Hashtable();
                // Statements are keyed by their SQL text in a Hashtable, whose enumeration order
                // is unspecified, so neither insert may rely on the other running first. The two
                // texts must also differ, or Add throws.
                hasSql.Add(ConstsSQL.SQL_INSERT_SHOPSINFO, parametersShopsinfo);
                hasSql.Add(ConstsSQL.SQL_INSERT_SHOPSPERMISSION, parametersOperperm);
                // Success is judged only by ExecuteSqlTran returning a positive number. Zero, a
                // negative value or an exception all give false.
                iRet = SQLiteDBManager.ExecuteSqlTran(hasSql);
                if (iRet > 0)
                {
                    result = true;
                }
                else
                {
                    result = false;
                }
            }
            catch (Exception e)
            {
                result = false;
                log.Error("商家信息登录失败！", e);
            }
            return result;
        }

        public static void updateDownloadBlackList(DownloadClientBlackList blacklist)
        {
            // Dispatches on the flag case-insensitively to add, modify or delete. Any other flag
            // is ignored, and delete needs only the package id.
            switch (blacklist.flag.ToLower())
            {
                case "add":
                    addBlackList(blacklist);
                    break;
                case "modify":
                    modifyBlackList(blacklist);
                    break;
                case "delete":

                    deleteBlackList(blacklist.packageId);
                    break;

                default:
                    break;
            }
        }

        private static void addBlackList(DownloadClientBlackList blackInfo)
        {
            string strSql = "";
            String strCurreny = "";
            Int32 alarmId = 0;
            try
            {
                // The package row takes the package's type, name, prompt, picture, id and version,
                // plus the fixed values N and Y in their slots.
                strSql = String.Format(ConstsSQL.SQL_INSERT_BLANKLIST,
                                       blackInfo.type, blackInfo.name, blackInfo.prompt, blackInfo.picture, "N", blackInfo.packageId, blackInfo.version, "Y");
                ArrayList sqlStrList = new ArrayList();
                // An empty blacklist still inserts the package row with no numbers.
                if (blackInfo.blacklist.Length > 0)
                {
                    for (int i = 0; i < blackInfo.blacklist.Length; i++)
                    {
                        // Each number row carries the literal token @alarmid instead of an id,
                        // because the package row's id does not exist until that row is inserted.
                        strCurreny = String.Format(ConstsSQL.SQL_INSERT_BLACKCURRENCYLIST, "@alarmid", blackInfo.blacklist[i]);
                        sqlStrList.Add(strCurreny);
                    }
                }
                // The package insert, the token and the number rows are handed over in one call.
                // The new id comes back in alarmId, which is not used further here.
                SQLiteDBManager.ExecuteSqlTranWithMainInsert(null, strSql, "@alarmid", sqlStrList, out alarmId);
            }
            catch (Exception er)
            {
                log.Error("添加客户端黑名单失败! 错误内容：", er);
            }
        }

        private static void modifyBlackList(DownloadClientBlackList blackInfo)
        {
            string strSql = "";
            String strAlarmID = "";
            try
            {
                // Looks up the existing package by packageId so its local alarmid can be reused
                // for the new number rows.
                strSql = String.Format(ConstsSQL.SQL_SELECT_BLANKLIST, blackInfo.packageId);
                DataSet dataSet = SQLiteDBManager.Query(strSql);
                if (dataSet != null && dataSet.Tables.Count > 0 && dataSet.Tables[0].Rows.Count > 0)
                {
                    strAlarmID = dataSet.Tables[0].Rows[0]["alarmid"].ToString();

                    ArrayList sqlStrList = new ArrayList();
                    strSql = String.Format(ConstsSQL.SQL_UPDATE_BLANKLIST,
                                            blackInfo.type, blackInfo.name, blackInfo.prompt, blackInfo.picture, "N", blackInfo.version, "Y", blackInfo.packageId);
                    sqlStrList.Add(strSql);
                    // Numbers are replaced only when the new list is non-empty. An empty list
                    // updates the package row and keeps its old numbers.
                    if (blackInfo.blacklist.Length > 0)
                    {
                        strSql = String.Format(ConstsSQL.SQL_DELETE_BLACKCURRENCYLIST, blackInfo.packageId);
                        sqlStrList.Add(strSql);

                        for (int i = 0; i < blackInfo.blacklist.Length; i++)
                        {
                            strSql = String.Format(ConstsSQL.SQL_INSERT_BLACKCURRENCYLIST, strAlarmID, blackInfo.blacklist[i]);
                            sqlStrList.Add(strSql);
                        }
                    }
                    // The update, delete and inserts are handed to ExecuteSqlTran as one batch.
                    SQLiteDBManager.ExecuteSqlTran(sqlStrList);
                }
                else
                {
                    // An unknown package id turns a modify into an add.
                    addBlackList(blackInfo);
                }
            }
            catch (Exception er)
            {
                log.Error("修改客户端黑名单失败! 错误内容：", er);
            }
        }

        private static void deleteBlackList(string strPackageID)
        {
            string strSql = "";
            try
            {
                ArrayList sqlStrList = new ArrayList();
                // Number rows are deleted before the package row, both in one batch. The package
                // delete statement also takes the value N.
                strSql = String.Format(ConstsSQL.SQL_DELETE_BLACKCURRENCYLIST, strPackageID);
                sqlStrList.Add(strSql);
                strSql = String.Format(ConstsSQL.SQL_DELETE_BLACKLIST, "N",strPackageID);
                sqlStrList.Add(strSql);
                SQLiteDBManager.ExecuteSqlTran(sqlStrList);
            }
            catch (Exception er)
            {
                log.Error("删除客户端黑名单失败! 错误内容：", er);
            }
        }

        public static void SaveDuplicateData()
        {
            // Runs only when CURRENCYCOUNTINFO_REMOVE_DUPLICATE is Y. Otherwise the queue is left
            // alone and no totals change here.
            if ("Y" == GlobalsVars.getSysParameter(Enums.SysParametersType.CURRENCYCOUNTINFO_REMOVE_DUPLICATE))
            {
                if (GlobalsVars.CompareMoneyInfo != null && GlobalsVars.CompareMoneyInfo.Count > 0)
                {
                    // The current comparison list is copied and enqueued as a new batch, so later
                    // changes to CompareMoneyInfo's membership do not alter the queued batch.
                    List<MoneyInfoDB> srcQueue = new List<MoneyInfoDB>(GlobalsVars.CompareMoneyInfo);
                    GlobalsVars.CompareMoneyInfoIn(srcQueue);
                }

                // Walks the queue pairwise: each batch is dequeued and compared with the batch now
                // at the head, and only batches that differ from their successor are added to the
                // totals. For example, with queue A, B, C where A equals B, A is skipped and B and
                // C are each counted once.
                while (GlobalsVars.QueueCompareMoneyCount > 1)
                {
                    Boolean bStIsEqual = true;
                    List<MoneyInfoDB> imageMoney = new List<MoneyInfoDB>(GlobalsVars.CompareMoneyInfoOut());
                    List<MoneyInfoDB> targetMoney = new List<MoneyInfoDB>(GlobalsVars.CompareMoneyInfoPeek());
                    // Two batches are comparable only if they have the same note count and the
                    // same business type and currency type on their first note. Anything else
                    // counts as different.
                    if (imageMoney.Count == targetMoney.Count
                        && imageMoney[0].BusinessType == targetMoney[0].BusinessType
                        && imageMoney[0].CurrencyType == targetMoney[0].CurrencyType)
                    {
                        //按币号进行排序
                        List<MoneyInfoDB> imgData = SortCompareMoney(imageMoney);
                        List<MoneyInfoDB> tarData = SortCompareMoney(targetMoney);

                        // After both batches are sorted by CurrencyNO, notes are compared position
                        // by position on number, value and version. The first mismatch marks the
                        // pair as different.
                        for (int i = 0; i < imgData.Count; i++)
                        {
                            // 金额一致, 就是重复的点钞数据
                            if (imgData[i].CurrencyNO != tarData[i].CurrencyNO
                                || imgData[i].CurrencyValue != tarData[i].CurrencyValue
                                || imgData[i].CurrencyVersion != tarData[i].CurrencyVersion)
                            {
                                bStIsEqual = false;
                                break;
                            }
                        }
                    }
                    else
                    {
                        bStIsEqual = false;
                    }

                    if (bStIsEqual == false)
                    {
                        // Each note of a non-duplicate batch adds its value to its currency type's
                        // total through setTodayTotal.
                        foreach (MoneyInfoDB moneyInfo in imageMoney)
                        {
                            //取得各币种的当日总额
                            GlobalValuesManager.setTodayTotal(moneyInfo.CurrencyType.ToString(), moneyInfo.CurrencyValue.ToString());
                        }
                    }
                }

                // The last batch has no successor to compare with, so it is always counted.
                if (GlobalsVars.QueueCompareMoneyCount > 0)
                {
                    List<MoneyInfoDB> imageMoney = new List<MoneyInfoDB>(GlobalsVars.CompareMoneyInfoOut());
                    foreach (MoneyInfoDB moneyInfo in imageMoney)
                    {
                        //取得各币种的当日总额
                        GlobalValuesManager.setTodayTotal(moneyInfo.CurrencyType.ToString(), moneyInfo.CurrencyValue.ToString());
                    }
                }

            }
        }

        /// <summary>
        /// 按币号排序
        /// </summary>
        /// <param name="mi"></param>
        /// <returns></returns>
        public static List<MoneyInfoDB> SortCompareMoney(List<MoneyInfoDB> mi)
        {
            // Returns a new list ordered by CurrencyNO with the default comparer. orderby is
            // stable, so notes with the same number keep their original relative order, and the
            // input list is not changed.
            List<MoneyInfoDB> RetData = new List<MoneyInfoDB>();
            var result = from items in mi
                         orderby items.CurrencyNO
                         select items;
            foreach (MoneyInfoDB items in result)
            {
                RetData.Add(items);
            }
            return RetData;
        }

        /// <summary>
        /// ６、客户端登录到服务器之后，修改密码页面，新密码输入强弱规则及反馈（提示）
        /// </summary>
        public static Enums.PwdStrength PasswordStrength(string password)
        {
            // Bands the 0 to 100 score: 0 is None, 1 to 19 Very_Weak, 20 to 39 Weak, 40 to 59
            // Good, 60 to 79 Strong, and 80 or more Very_Strong.
            int ps = GetPasswordScore(password);
            if (ps == 0)
            {
                return Enums.PwdStrength.None;
            }
            else if (ps > 0 && ps < 20)
            {
                return Enums.PwdStrength.Very_Weak;
            }
            else if (ps >= 20 && ps < 40)
            {
                return Enums.PwdStrength.Weak;
            }
            else if (ps >= 40 && ps < 60)
            {
                return Enums.PwdStrength.Good;
            }
            else if (ps >= 60 && ps < 80)
            {
                return Enums.PwdStrength.Strong;
            }
            else if (ps >= 80)
            {
                return Enums.PwdStrength.Very_Strong;
            }
            return Enums.PwdStrength.None;
        }

        private static int GetPasswordScore(string password)
        {
            //空白删除
            password = new Regex(@"\s+").Replace(password, "");

            //最低长度判断
            if (password.Length < 6)
            {
                // All whitespace is stripped before this length check, so "a b c d e" has only
                // five characters and scores 0 (None).
                return 0;
            }

            // The lowercase copy is used only by the repeat and sequence searches. The class
            // counts below read the original case.
            String passwordLower = password.ToLower();

            // Score terms used below: 4 per character, 2 per upper, 2 per lower, 4 per digit, 6
            // per other character, 2 per digit or symbol that is neither first nor last, plus a
            // variety bonus and a letters-only or digits-only penalty.
            int pwdscore = 0;
            int pwdlen = password.Length;

            int hasUpper = 0;
            int hasLower = 0;
            int hasNumber = 0;
            int hasSymbol = 0;

            int middleCount = 0;
            int upperAdjCount = 0;
            int lowerAdjCount = 0;
            int numbAdjCount = 0;
            int repeatCount = 0;
            int consecUpper = 0;
            int consecLower = 0;
            int consecNumber = 0;

            int distUpper = 0;
            int distLower = 0;
            ///////////////////////////////////////////////////////////////// 
            // 统计
            ///////////////////////////////////////////////////////////////// 
            for (int i = 0; i < pwdlen; i++)
            {
                //统计大写个数和连续大写个数
                if (Char.IsUpper(password[i]))
                {
                    // distUpper holds the index of the previous uppercase letter. Because 0 also
                    // means none yet, an uppercase at index 0 followed by one at index 1 is not
                    // counted as adjacent.
                    if (distUpper != 0 && distUpper + 1 == i)
                    {
                        upperAdjCount += 1;
                    }
                    distUpper = i;
                    hasUpper += 1;
                }
                //统计小写个数和连续小写个数
                else if (Char.IsLower(password[i]))
                {
                    if (distLower != 0 && distLower + 1 == i)
                    {
                        lowerAdjCount += 1;
                    }
                    distLower = i;
                    hasLower += 1;
                }
                //统计数字个数和连续数字个数
                else if (Char.IsNumber(password[i]))
                {
                    // Digits and symbols strictly between the first and last characters count
                    // toward middleCount.
                    if ((i > 0) && (i < (pwdlen - 1)))
                    {
                        middleCount += 1;
                    }
                    if (consecNumber != 0 && consecNumber + 1 == i)
                    {
                        numbAdjCount += 1;
                    }
                    consecNumber = i;
                    hasNumber += 1;
                }
                else
                {
                    if ((i > 0) && (i < (pwdlen - 1)))
                    {
                        middleCount += 1;
                    }
                    hasSymbol += 1;
                }

                //重复计算
                for (int j = 0; j < pwdlen; j++)
                {
                    if (i == j)
                        continue;
                    // Every ordered pair of equal lowercased characters is counted, so a character
                    // appearing three times adds six.
                    if (passwordLower[i].Equals(passwordLower[j]))
                    {
                        repeatCount += 1;
                    }
                }

            }

            //过滤连续字母
            String alphas = "abcdefghijklmnopqrstuvwxyz";
            String numbers = "01234567890";
            int maxCharLen = 3;
            // Each three-letter run of the alphabet, and its reverse, is searched for in the
            // lowercased password.
            for (int i = 0; i < alphas.Length - maxCharLen; i++)
            {
                String chStr = alphas.Substring(i, maxCharLen);
                Char[] revStr = chStr.ToCharArray();
                Array.Reverse(revStr);
                if (passwordLower.IndexOf(chStr) != -1 || passwordLower.IndexOf(new String(revStr)) != -1)
                {
                    consecUpper += 1;
                }
            }

            //过滤连续数字
            for (int i = 0; i < numbers.Length - maxCharLen; i++)
            {
                // The same window search runs over the digit string, using three-digit runs and
                // their reverses.
                String chStr = numbers.Substring(i, maxCharLen);
                Char[] revStr = chStr.ToCharArray();
                Array.Reverse(revStr);
                if (passwordLower.IndexOf(chStr) != -1 || passwordLower.IndexOf(new String(revStr)) != -1)
                {
                    consecLower += 1;
                }
            }


            ///////////////////////////////////////////////////////////////// 
            // 确定得分
            ///////////////////////////////////////////////////////////////// 

            pwdscore += pwdlen * 4;
            // Worked example for Abcdef12: length 8 gives 32, one upper 2, five lowers 10, two
            // digits 8, and the 1 at index 6 is a middle digit for 2, totalling 54. Three classes
            // at length 8 add (3+1)*2 = 8, giving 62, which PasswordStrength reports as Strong.
            pwdscore += hasUpper * 2;
            pwdscore += hasLower * 2;
            pwdscore += hasNumber * 4;
            pwdscore += hasSymbol * 6;
            pwdscore += middleCount * 2;

            int intScoreValue = 0;
            if (hasUpper > 0)
                intScoreValue += 1;
            if (hasLower > 0)
                intScoreValue += 1;
            if (hasNumber > 0)
                intScoreValue += 1;
            if (hasSymbol > 0)
                intScoreValue += 1;
            // The variety bonus needs at least 8 characters and at least three of the four
            // classes, and is worth 8 or 10.
            if (pwdlen >= 8 && intScoreValue >= 3)
                pwdscore += (intScoreValue + 1) * 2;

            // Letters with no digit or symbol lose one point per character. For example, abcdef
            // scores 24 + 12 = 36, minus 6 gives 30 (Weak).
            if (hasLower > 0 || hasUpper > 0)
            {
                if (hasSymbol == 0 && hasNumber == 0)
                {
                    pwdscore -= pwdlen;
                }
            }

            // Digits alone also lose one point per character. For example, 123456 scores 24 + 24 +
            // 8 for four middle digits = 56, minus 6 gives 50 (Good).
            if (hasLower == 0 && hasUpper == 0 && hasSymbol == 0 && hasNumber > 0)
            {
                pwdscore -= pwdlen;
            }

            // Clamped to the range 0 to 100, so PasswordStrength's bands cover every result.
            if (pwdscore < 0)
                pwdscore = 0;
            if (pwdscore > 100)
                pwdscore = 100;

            return pwdscore;
        }

        public static void UploadSummaryInfo()
        {
            try
            {

                // 0000-00-00 is the lower bound used when no summary row exists yet.
                String strLastDate = "0000-00-00";
                String strToday = DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                ArrayList arrSQLLocal = new ArrayList();
                DataSet ds = SQLiteDBManager.Query(ConstsSQL.SQL_SELECT_SUMMARY_INFO_LASTDATE);
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    strLastDate = ds.Tables[0].Rows[0]["currencycountdate"].ToString();
                }
                // Aggregation runs unless the last summarised date is exactly yesterday in
                // yyyy-MM-dd form. The range passed runs from the last summarised date to today,
                // and SQL_GET_SUMMARY_INFO decides how those bounds are treated.
                if (strLastDate == "0000-00-00" || strLastDate != DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd"))
                {
                    String strSQL = String.Format(ConstsSQL.SQL_GET_SUMMARY_INFO, strLastDate, strToday);
                    ds = SQLiteDBManager.Query(strSQL);
                    if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                    {
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            // Value, business type and count must parse as int. The insert's
                            // placeholders follow this argument order.
                            strSQL = String.Format(ConstsSQL.SQL_INSERT_SUMMARY_INFO,
                                                    ds.Tables[0].Rows[i]["countdate"].ToString(),
                                                    ds.Tables[0].Rows[i]["machineid"].ToString(),
                                                    ds.Tables[0].Rows[i]["currencytype"].ToString(),
                                                    int.Parse(ds.Tables[0].Rows[i]["currencyvalue"].ToString()),
                                                    int.Parse(ds.Tables[0].Rows[i]["businesstype"].ToString()),
                                                    ds.Tables[0].Rows[i]["realflag"].ToString(),
                                                    int.Parse(ds.Tables[0].Rows[i]["number"].ToString())
                                                    );

                            arrSQLLocal.Add(strSQL);
                        }
                        // The aggregated rows are inserted in one batch; nothing is uploaded in
                        // this step.
                        SQLiteDBManager.ExecuteSqlTran(arrSQLLocal);
                    }
                }

                // Uploading needs ConnectStatus already true, which the web calls in this class
                // set.
                if (GlobalsVars.ConnectStatus)
                {
                    com.calmenex.syririo.client.ws.wsSumRecord[] objSumRec = null;

                    // At most UPLOAD_SUMMARY_MAX rows are sent per call, with 5000 passed as the
                    // default; the rest wait for later calls.
                    ds = SQLiteDBManager.Query(String.Format(ConstsSQL.SQL_SELECT_SUMMARY_INFO_UPLOAD, ConvertUtils.StrToInt(GlobalsVars.getSysParameter(Enums.SysParametersType.UPLOAD_SUMMARY_MAX), 5000)));
                    if (ds != null
                        && ds.Tables.Count > 0
                        && ds.Tables[0].Rows.Count > 0)
                    {
                        ArrayList arrExecuteSql = new ArrayList();

                        objSumRec = new ws.wsSumRecord[ds.Tables[0].Rows.Count];
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            objSumRec[i] = new ws.wsSumRecord();
                            objSumRec[i].countDate = ds.Tables[0].Rows[i]["currencycountdate"].ToString();
                            objSumRec[i].machineCode = ds.Tables[0].Rows[i]["machineid"].ToString();
                            objSumRec[i].currency = ds.Tables[0].Rows[i]["currencytype"].ToString();
                            objSumRec[i].amount = ds.Tables[0].Rows[i]["currencyvalue"].ToString();
                            objSumRec[i].businessType = ds.Tables[0].Rows[i]["businesstype"].ToString();
                            objSumRec[i].isFake = ds.Tables[0].Rows[i]["realfakeflag"].ToString();
                            objSumRec[i].num = ds.Tables[0].Rows[i]["number"].ToString();
                            // Every record carries the logged-in client id and the admin operator
                            // id, so LoginInfo must already be set (setLoginInfoToGlobal does
                            // this). Otherwise this throws, and the catch logs it.
                            objSumRec[i].clientId = GlobalsVars.LoginInfo.Clientid;
                            objSumRec[i].account = GlobalsVars.AdminOperatorid;
                            // Each row's summaryid gets its own mark-as-uploaded statement, which
                            // runs only after the server accepts the batch.
                            arrExecuteSql.Add(String.Format(ConstsSQL.SQL_UPDATE_SUMMARY_INFO_UPLOAD, ds.Tables[0].Rows[i]["summaryid"].ToString()));
                        }

                        WebServiceUtils WSS = new WebServiceUtils();
                        Enums.ResultType iResult;
                        WSS.sendData(Enums.FeedBackCommandType.uploadSummaryInfo, objSumRec, out iResult);
                        // On success, the flag that stops timer retries is set and the rows are
                        // marked uploaded. On failure, the rows stay unmarked and are sent again
                        // on the next call.
                        if (iResult == Enums.ResultType.sucess)
                        {
                            GlobalsVars.SetSummaryUploaded(true);
                            SQLiteDBManager.ExecuteSqlTran(arrExecuteSql);
                            log.Info("上传汇总信息成功！");
                        }
                        else
                        {
                            log.Error("上传汇总信息失败！");
                        }
                    }
                }

            }
            catch (Exception e)
            {
                log.Error("上传汇总信息失败！", e);
            }
        }

        public static void syncTeller()
        {
            // The query runs before tellerList is replaced, so a failing query throws with the old
            // list intact. A successful but empty query leaves an empty list.
            DataSet ds = SQLiteDBManager.Query(String.Format(ConstsSQL.SQL_SELECT_TELLER, 16));
            GlobalsVars.tellerList = new List<EvroRel.Common.DataBeans.tellerInfo>();
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    // Each teller keeps operatorid as its name, along with the stored password
                    // value.
                    GlobalsVars.tellerList.Add(new EvroRel.Common.DataBeans.tellerInfo { name = row["operatorid"].ToString(), password = row["password"].ToString() });
                }
            }
        }

        #region NoUpgradeMark应用
        /// <summary>
        /// Maker更新
        /// </summary>
        public static event UpdateMakerChanged OnUpdateMakerChanged;

        /// <summary>
        /// Raises OnUpdateMakerChanged with a null sender. The add methods pass remove as false,
        /// and the remove methods pass it as true.
        /// </summary>
        public static void UpdateMakerChanged(Enums.MenuID strMarkID, Boolean remove)
        {
            UpdateMakerChangedEventArgs args = new UpdateMakerChangedEventArgs(strMarkID, remove);
            if (OnUpdateMakerChanged != null)
            {
                OnUpdateMakerChanged(null, args);
            }
        }

        /// <summary>
        /// 添加（假币管理、软件更新的更新点提示, 维护不添加）
        /// </summary>
        /// <param name="strMarkID"></param>
        public static void addUpdateMark(Enums.MenuID strMarkID)
        {
            // Only FakeNoteUpdate and SoftwareUpgrade raise an add. Maintenance and every other
            // menu do nothing.
            switch (strMarkID)
            {
                case Enums.MenuID.FakeNoteUpdate:               // 真币假币管理
                    GlobalValuesManager.UpdateMakerChanged(strMarkID, false);
                    break;
                case Enums.MenuID.SoftwareUpgrade:              // 软件更新
                    GlobalValuesManager.UpdateMakerChanged(strMarkID, false);
                    break;
                case Enums.MenuID.Maintenance:                  // 维护
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 添加全部更新提示
        /// </summary>
        public static void addUpdateMarkAll()
        {
            //点钞管理更新提示
            if (CheckUtils.HavePermission(CheckUtils.PermissionType.FAKENOTEUPDATE_HEADER))
            {
                // A mark is added only when the operator has the menu's permission and the cached
                // versions show an update pending for that menu.
                if (!checkFakeNoteUpgrade())
                {
                    GlobalValuesManager.UpdateMakerChanged(Enums.MenuID.FakeNoteUpdate, false);
                }
            }
            //软件更新更新提示
            if (CheckUtils.HavePermission(CheckUtils.PermissionType.SOFTWAREUPGRADE_HEADER))
            {
                if (!checkSoftUpgrade())
                {
                    GlobalValuesManager.UpdateMakerChanged(Enums.MenuID.SoftwareUpgrade, false);
                }
            }
        }

        /// <summary>
        /// 移除, 权限不在当前菜单时，不应该调用该函数，这样才能在菜单上提示出来。
        /// </summary>
        /// <param name="strMarkID"></param>
        public static void removeUpdateMark(Enums.MenuID strMarkID)
        {
            // FakeNoteUpdate is cleared unconditionally. SoftwareUpgrade is cleared only when
            // checkSoftUpgrade finds every non-C0008 entry current, so that mark stays while any
            // software update is pending.
            switch (strMarkID)
            {
                case Enums.MenuID.FakeNoteUpdate:
                    GlobalValuesManager.UpdateMakerChanged(strMarkID, true);
                    break;
                case Enums.MenuID.SoftwareUpgrade:
                    if (checkSoftUpgrade())
                    {
                        GlobalValuesManager.UpdateMakerChanged(strMarkID, true);
                    }
                    break;
                case Enums.MenuID.Maintenance:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 全部移除
        /// </summary>
        public static void removeUpdateMarkAll()
        {
            // Clears both marks without checking permissions or versions.
            GlobalValuesManager.UpdateMakerChanged(Enums.MenuID.FakeNoteUpdate, true);
            GlobalValuesManager.UpdateMakerChanged(Enums.MenuID.SoftwareUpgrade, true);
        }

        /// <summary>
        /// Returns true when VersionInfo is null or empty, or when every entry other than C0008 has
        /// matching current and latest numbers. The first mismatch returns false.
        /// </summary>
        private static Boolean checkSoftUpgrade()
        {
            Boolean isLatest = true;
            if (GlobalsVars.VersionInfo != null && GlobalsVars.VersionInfo.Count != 0)
            {
                foreach (VersionInfo ver in GlobalsVars.VersionInfo)
                {
                    if (ver.versiontype == "C0008")
                    {
                        continue;
                    }
                    if (ver.currenctversionno != ver.latestversionno)
                    {
                        isLatest = false;
                        break;
                    }
                }
            }
            return isLatest;
        }

        /// <summary>
        /// Mirrors checkSoftUpgrade but looks only at C0008 entries. With no C0008 entry, it
        /// reports latest.
        /// </summary>
        private static Boolean checkFakeNoteUpgrade()
        {
            Boolean isLatest = true;
            if (GlobalsVars.VersionInfo != null && GlobalsVars.VersionInfo.Count != 0)
            {
                foreach (VersionInfo ver in GlobalsVars.VersionInfo)
                {
                    if (ver.versiontype == "C0008" && ver.currenctversionno != ver.latestversionno)
                    {
                        isLatest = false;
                        break;
                    }
                }
            }
            return isLatest;
        }
        #endregion

        #region delete no used images
        /// <summary>
        /// 删除没有用到的背景图片
        /// </summary>
        public static void deleteNoUsedImages()
        {
            Boolean find = false;
            try
            {
                // Only files directly in UPDOWNFILE_DIRECTORY are examined, and a missing
                // directory ends the method quietly.
                DirectoryInfo d = new DirectoryInfo(Consts.UPDOWNFILE_DIRECTORY);
                if (!d.Exists)
                {
                    return;
                }
                FileInfo[] Files = d.GetFiles("*.*");
                if (Files != null && Files.Length > 0)
                {
                    foreach (FileInfo f in Files)
                    {
                        // A file is deleted only if its name starts with advert_ and no cached
                        // advert has an AdvertName equal to the file name, compared exactly and
                        // case-sensitively. With no adverts cached, nothing is deleted.
                        if (f.Name.StartsWith("advert_"))
                        {
                            if (GlobalsVars.AdvertInfo != null && GlobalsVars.AdvertInfo.Count != 0)
                            {
                                find = false;
                                foreach (AdvertInfo ad in GlobalsVars.AdvertInfo)
                                {
                                    if (ad.AdvertName == f.Name)
                                    {
                                        find = true;
                                        break;
                                    }
                                }
                                if (!find)
                                {
                                    if (File.Exists(f.FullName))
                                    {
                                        File.Delete(f.FullName);
                                    }

                                }
                            }

                        }
                        else if (f.Name.StartsWith("BillCountAdvert_"))
                        {
                            // Same rule as the advert_ branch, applied to the BillCountAdvert_
                            // prefix.
                            if (GlobalsVars.AdvertInfo != null && GlobalsVars.AdvertInfo.Count != 0)
                            {
                                find = false;
                                foreach (AdvertInfo ad in GlobalsVars.AdvertInfo)
                                {
                                    if (ad.AdvertName == f.Name)
                                    {
                                        find = true;
                                        break;
                                    }
                                }
                                if (!find)
                                {
                                    if (File.Exists(f.FullName))
                                    {
                                        File.Delete(f.FullName);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                log.Error("删除过期的图片资源失败！", e);
            }
        }
        #endregion

        #region 判断允许柜员登录的管理终端
        public static Boolean isAllowTellerLogin()
        {
            Boolean isAllow = false;
            // The machine version must be exactly 10 characters. It is split into a 2-character
            // type, a 6-character middle and a 2-character suffix, and any other length returns
            // false.
            String strMachineversion = EvroRel.Common.DataBeans.MACHINEVersion.DSP_ver;
            if (strMachineversion != null
                && strMachineversion != ""
                && strMachineversion.Length == 10)
            {
                String strMachineType = strMachineversion.Substring(0, 2);
                String strMachineOther = strMachineversion.Substring(2, 6);
                String strMachineIdent = strMachineversion.Substring(8);
                // Login is allowed only for type WA, TA or ZA, middle 33015R, and a suffix other
                // than 01 to 04. For example, WA33015R05 is allowed, while WA33015R02 and
                // XA33015R05 are not.
                if (strMachineType == "WA" || strMachineType == "TA" || strMachineType == "ZA")
                {
                    if (strMachineOther == "33015R")
                    {
                        if (strMachineIdent != "01"
                            && strMachineIdent != "02"
                            && strMachineIdent != "03"
                            && strMachineIdent != "04")
                        {
                            isAllow = true;
                        }
                    }
                }
            }
            return isAllow;
        }
        #endregion
    }
}
