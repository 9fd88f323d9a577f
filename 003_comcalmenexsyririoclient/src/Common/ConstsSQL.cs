/*
 * SQL text for the client's SQLite database, grouped by area: system parameters, messages and
 * currencies, operators and their permissions, count records, summaries, daily totals, exchange
 * rates, adverts, value-added orders, version control, blacklists and fake-note uploads. Two fill
 * styles are used: {n} placeholders filled by string.Format, mostly inside quotes, and @name
 * placeholders bound as SQLiteParameter. Several constants are aliases of others, so differently
 * named callers run identical text. ON CONFLICT and the INSERT OR REPLACE/IGNORE forms depend on
 * the tables' unique constraints.
 */
namespace com.calmenex.syririo.client.Common
{
    /// <summary>
    /// SQL语句（{n} 由调用方 string.Format 填入，@xxx 为 SQLiteParameter）
    /// </summary>
    class ConstsSQL
    {
        #region 系统参数

        /// <summary>
        /// Every parameter as a code/value pair, in no stated order.
        /// </summary>
        public const string SQL_SELECT_PARAMETER = "SELECT code, value FROM M_PARAMETER";

        /// <summary>
        /// Returns no row when the code is absent.
        /// </summary>
        public const string SQL_SELECT_PARAM = "SELECT value FROM M_PARAMETER WHERE code = '{0}'";

        // {0}:值 {1}:参数代码
        public const string SQL_UPDATE_PARAMETER = "UPDATE M_PARAMETER SET value = '{0}' WHERE code = '{1}'";

        /// <summary>
        /// Alias: switches are stored as parameters and take the same {0} value and {1} code.
        /// </summary>
        public const string SQL_UPDATE_TURNSWITCH = SQL_UPDATE_PARAMETER;

        // {0}:值 {1}:参数代码 {2}:说明
        public const string SQL_REPLACE_PARAMETER = "INSERT OR REPLACE INTO M_PARAMETER (code, value, description) VALUES ('{1}', '{0}', '{2}')";

        /// <summary>
        /// Returns the number of unused pages in the database file.
        /// </summary>
        public const string SQL_PRAGMA_FREELIST_COUNT = "PRAGMA freelist_count";

        #endregion

        #region 消息字典・币种

        // {0}:语言 {1}:消息种类
        public const string SQL_SELECT_SECRETQUESTION = "SELECT messageid, messagecontent FROM M_MESSAGE WHERE langcd = '{0}' AND messagetype = '{1}' ORDER BY sortno";

        /// <summary>
        /// Every currency with its name in language {0}. The LEFT JOIN leaves messagecontent NULL
        /// when no message exists. The CAST sorts numerically, so "10" follows "9" rather than "1".
        /// </summary>
        public const string SQL_SELECT_CURRENCYINFOANDMESSAGE = "SELECT c.currencytype, c.currencycd, c.currencysymbol, c.oftenusedflag, m.messagecontent"
            + " FROM M_CURRENCY c LEFT JOIN M_MESSAGE m ON m.messagetype = 'CURRENCY' AND m.messageid = c.currencycd AND m.langcd = '{0}'"
            + " ORDER BY CAST(c.currencytype AS INTEGER)";

        // {0}:常用标识 {1}:币种代码
        public const string SQL_UPDATE_CURRENCY_FLAG = "UPDATE M_CURRENCY SET oftenusedflag = '{0}' WHERE currencycd = '{1}'";

        /// <summary>
        /// Same numeric ordering as the currency list above.
        /// </summary>
        public const string SQL_SELECT_CURRENCYTYPE = "SELECT currencytype FROM M_CURRENCY ORDER BY CAST(currencytype AS INTEGER)";

        // 增值服务的消息种类为 'SPECIFICFUNCTION' + 种类（currency、language、voice）
        public const string SQL_SELECT_SPECIFICFUNCTION = "SELECT messagetype, messageid, messagecontent, sortno FROM M_MESSAGE"
            + " WHERE langcd = '{0}' AND messagetype LIKE 'SPECIFICFUNCTION%' ORDER BY messagetype, sortno";

        // {0}:国家 {1}:语言 {2}:种类 {3}:项目 {4}:名称 {5}:说明（数字时为编号）
        public const string SQL_INSERT_MESSAGE = "INSERT OR REPLACE INTO M_MESSAGE (countrycd, langcd, messagetype, messageid, messagecontent, description, sortno)"
            + " VALUES ('{0}', '{1}', 'SPECIFICFUNCTION{2}', '{3}', '{4}', '{5}', CAST('{5}' AS INTEGER))";

        // {0}:语言 {1}:项目
        public const string SQL_DELETE_MESSAGE = "DELETE FROM M_MESSAGE WHERE langcd = '{0}' AND messageid = '{1}' AND messagetype LIKE 'SPECIFICFUNCTION%'";

        #endregion

        #region 商家・操作员

        /// <summary>
        /// {0} is the adminflag value; invalidated operators are excluded.
        /// </summary>
        public const string SQL_SELECT_SYS_SHOPSINFO = "SELECT * FROM T_SHOPSINFO WHERE adminflag = '{0}' AND validflag = 'Y'";

        /// <summary>
        /// Alias of SQL_SELECT_SYS_SHOPSINFO.
        /// </summary>
        public const string SQL_SELECT_SHOPSINFOLIST = SQL_SELECT_SYS_SHOPSINFO;

        /// <summary>
        /// {0} is the operator id; only a valid operator is returned.
        /// </summary>
        public const string SQL_SELECT_SHOPINFO = "SELECT * FROM T_SHOPSINFO WHERE operatorid = '{0}' AND validflag = 'Y'";

        /// <summary>
        /// {0} is the validflag value. The inner JOIN drops operators with no permission row. Most
        /// recently updated operators come first.
        /// </summary>
        public const string SQL_SELECT_VALID_SHOPSINFOLIST = "SELECT s.*, p.realtimeviewflag, p.datasearchflag, p.statisticalreportsflag, p.exchangerateflag,"
            + " p.fakenotemanagerflag, p.fakenoteupdateflag, p.specificfunctionflag, p.softupdateflag, p.shopsinfoflag, p.machinemaintainflag, p.permissionsettingflag"
            + " FROM T_SHOPSINFO s JOIN T_SHOPSPERMISSION p ON p.operatorid = s.operatorid WHERE s.validflag = '{0}' ORDER BY s.updatedate DESC";

        /// <summary>
        /// {0} is the operator id. The stored password is returned for the caller to compare. An
        /// operator without a permission row cannot be found here.
        /// </summary>
        public const string SQL_SELECT_LOGIN_SHOPSINFO = "SELECT s.operatorid, s.nickname, s.password, p.realtimeviewflag, p.datasearchflag, p.statisticalreportsflag,"
            + " p.exchangerateflag, p.fakenotemanagerflag, p.fakenoteupdateflag, p.specificfunctionflag, p.softupdateflag, p.shopsinfoflag,"
            + " p.machinemaintainflag, p.permissionsettingflag"
            + " FROM T_SHOPSINFO s JOIN T_SHOPSPERMISSION p ON p.operatorid = s.operatorid WHERE s.operatorid = '{0}' AND s.validflag = 'Y'";

        /// <summary>
        /// Counts regardless of validflag, so an invalidated id still counts as existing.
        /// </summary>
        public const string SQL_SELECT_EXIST_SHOPSINFO = "SELECT COUNT(*) FROM T_SHOPSINFO WHERE operatorid = '{0}'";

        /// <summary>
        /// Valid operators whose adminflag is not 'Y'.
        /// </summary>
        public const string SQL_COUNT_SHOP = "SELECT COUNT(*) FROM T_SHOPSINFO WHERE validflag = 'Y' AND adminflag <> 'Y'";

        // {0}:最大人数
        public const string SQL_SELECT_TELLER = "SELECT operatorid, password FROM T_SHOPSINFO WHERE validflag = 'Y' AND adminflag <> 'Y' ORDER BY insertdate LIMIT {0}";

        /// <summary>
        /// adminflag DESC puts 'Y' before 'N', so the admin comes first, then the others by
        /// creation time.
        /// </summary>
        public const string SQL_SELECT_OPERATORID = "SELECT operatorid, nickname FROM T_SHOPSINFO WHERE validflag = 'Y' ORDER BY adminflag DESC, insertdate";

        /// <summary>
        /// Every column is bound through @ parameters, including insertdate and updatedate.
        /// </summary>
        public const string SQL_INSERT_SHOPSINFO = "INSERT INTO T_SHOPSINFO (operatorid, nickname, password, secretquestion, secretanswer, langcd, localcurrency,"
            + " oftenusedtel, mobileno, oftenusedmail, shopsname, countrycd, province, city, district, provincename, cityname, districtname, street,"
            + " keeppasswordflag, clientid, updatedate, adminflag, validflag, insertdate)"
            + " VALUES (@operatorid, @nickname, @password, @secretquestion, @secretanswer, @langcd, @localcurrency,"
            + " @oftenusedtel, @mobileno, @oftenusedmail, @shopsname, @countrycd, @province, @city, @district, @provincename, @cityname, @districtname, @street,"
            + " @keeppasswordflag, @clientid, @updatedate, @adminflag, @validflag, @insertdate)";

        /// <summary>
        /// Leaves keeppasswordflag, clientid, adminflag and insertdate untouched.
        /// </summary>
        public const string SQL_UPDATE_SHOPSINFO = "UPDATE T_SHOPSINFO SET nickname = @nickname, password = @password, secretquestion = @secretquestion,"
            + " secretanswer = @secretanswer, langcd = @langcd, localcurrency = @localcurrency, oftenusedtel = @oftenusedtel, mobileno = @mobileno,"
            + " oftenusedmail = @oftenusedmail, shopsname = @shopsname, countrycd = @countrycd, province = @province, city = @city, district = @district,"
            + " provincename = @provincename, cityname = @cityname, districtname = @districtname, street = @street, validflag = @validflag,"
            + " updatedate = @updatedate WHERE operatorid = @operatorid";

        // 服务器的商家信息同步到本地（密码、语言除外）
        public const string SQL_UPDATE_SHOPSINFO_SYNC = "UPDATE T_SHOPSINFO SET nickname = @nickname, secretquestion = @secretquestion, secretanswer = @secretanswer,"
            + " oftenusedtel = @oftenusedtel, mobileno = @mobileno, oftenusedmail = @oftenusedmail, shopsname = @shopsname, countrycd = @countrycd,"
            + " province = @province, city = @city, district = @district, provincename = @provincename, cityname = @cityname, districtname = @districtname,"
            + " street = @street WHERE operatorid = @operatorid";

        // {0}:记住密码标识 {1}:更新日时 {2}:操作员
        public const string SQL_UPDATE_REMEMBER_PASSWORD = "UPDATE T_SHOPSINFO SET keeppasswordflag = '{0}', updatedate = '{1}' WHERE operatorid = '{2}'";

        // {0}:密码 {1}:更新日时 {2}:操作员 {3}:有效标识
        public const string SQL_UPDATE_RESET_PASSWORD = "UPDATE T_SHOPSINFO SET password = '{0}', updatedate = '{1}' WHERE operatorid = '{2}' AND validflag = '{3}'";

        // {0}:语言 {1}:国家 {2}:操作员
        public const string SQL_UPDATE_SHOPINFO_LANGCOUNTRY = "UPDATE T_SHOPSINFO SET langcd = '{0}', countrycd = '{1}' WHERE operatorid = '{2}'";

        /// <summary>
        /// Removes only the shop row; the permission row needs SQL_DELETE_SHOPSPERMISSION.
        /// </summary>
        public const string SQL_DELETE_SHOPSINFO = "DELETE FROM T_SHOPSINFO WHERE operatorid = @operatorid";

        public const string SQL_INSERT_SHOPSPERMISSION = "INSERT INTO T_SHOPSPERMISSION (operatorid, realtimeviewflag, datasearchflag, statisticalreportsflag,"
            + " exchangerateflag, fakenotemanagerflag, fakenoteupdateflag, specificfunctionflag, softupdateflag, shopsinfoflag, machinemaintainflag,"
            + " permissionsettingflag, updateoperatorid, updatedate)"
            + " VALUES (@operatorid, @realtimeviewflag, @datasearchflag, @statisticalreportsflag, @exchangerateflag, @FakeNotemanagerflag,"
            + " @FakeNoteupdateflag, @specificfunctionflag, @softupdateflag, @shopsinfoflag, @machinemaintainflag, @permissionsettingflag,"
            + " @updateoperatorid, @updatedate)";

        /// <summary>
        /// Uses the same parameter names as the insert, so one parameter set serves both
        /// statements.
        /// </summary>
        public const string SQL_UPDATE_SHOPSPERMISSION = "UPDATE T_SHOPSPERMISSION SET realtimeviewflag = @realtimeviewflag, datasearchflag = @datasearchflag,"
            + " statisticalreportsflag = @statisticalreportsflag, exchangerateflag = @exchangerateflag, fakenotemanagerflag = @FakeNotemanagerflag,"
            + " fakenoteupdateflag = @FakeNoteupdateflag, specificfunctionflag = @specificfunctionflag, softupdateflag = @softupdateflag,"
            + " shopsinfoflag = @shopsinfoflag, machinemaintainflag = @machinemaintainflag, permissionsettingflag = @permissionsettingflag,"
            + " updateoperatorid = @updateoperatorid, updatedate = @updatedate WHERE operatorid = @operatorid";

        public const string SQL_DELETE_SHOPSPERMISSION = "DELETE FROM T_SHOPSPERMISSION WHERE operatorid = @operatorid";

        #endregion

        #region 点钞信息

        // {0}:日时 {1}:机器 {2}:报警ID {3}:批次号 {4}:冠字号 {5}:币种 {6}:面值 {7}:收付款 {8}:真假币 {9}:版别 {10}:操作员 {11}:上传标识 {12}:传感器数据
        public const string SQL_INSERT_MONEYINFO = "INSERT INTO T_CURRENCYCOUNTINFO (currencycountdate, machineid, alarmid, currencycountbatchno, currencyno,"
            + " currencytype, currencyvalue, businesstype, realfakeflag, currencyversion, operatorid, uploadflag, sensor_data)"
            + " VALUES ('{0}', '{1}', '{2}', '{3}', '{4}', '{5}', '{6}', '{7}', '{8}', '{9}', '{10}', '{11}', '{12}')";

        // {0}:开始日时 {1}:结束日时
        public const string SQL_SELECT_CURRENCYCOUNTBATCHNO = "SELECT currencycountbatchno FROM T_CURRENCYCOUNTINFO"
            + " WHERE currencycountdate >= '{0}' AND currencycountdate <= '{1}' ORDER BY currencycountbatchno DESC LIMIT 1";

        // 保留最新的 {0} 条
        public const string SQL_DELETE_MAX_MONEYINFO = "DELETE FROM T_CURRENCYCOUNTINFO"
            + " WHERE currencycountid <= (SELECT MAX(currencycountid) FROM T_CURRENCYCOUNTINFO) - {0};";

        // {0}:详细上传开始日期 {1}:最大条数
        public const string SQL_SELECT_UPLOADCURRENCY = "SELECT c.currencycountid, c.currencyvalue, c.businesstype, c.currencycountdate, c.currencycountbatchno,"
            + " c.currencytype, c.currencyversion, c.currencyno, CASE WHEN c.alarmid > 1 THEN '1' ELSE '0' END AS isblackfake, c.realfakeflag,"
            + " c.machineid, a.serverid, c.sensor_data"
            + " FROM T_CURRENCYCOUNTINFO c LEFT JOIN T_ALARMINFO a ON a.alarmid = c.alarmid"
            + " WHERE c.uploadflag = 'N' AND c.currencycountdate >= '{0}' ORDER BY c.currencycountid LIMIT {1}";

        // {0}:最大条数
        public const string SQL_SELECT_FAKEUPLOADCURRENCY = "SELECT c.currencycountid, c.currencyvalue, c.businesstype, c.currencycountdate, c.currencytype,"
            + " c.currencyversion, c.currencyno, c.machineid, a.serverid, c.sensor_data"
            + " FROM T_CURRENCYCOUNTINFO c LEFT JOIN T_ALARMINFO a ON a.alarmid = c.alarmid"
            + " WHERE c.uploadflag = 'N' AND c.realfakeflag <> '0' ORDER BY c.currencycountid LIMIT {0}";

        /// <summary>
        /// {0} is an unquoted numeric currencycountid.
        /// </summary>
        public const string SQL_UPDATE_UPLOADCURRENCY = "UPDATE T_CURRENCYCOUNTINFO SET uploadflag = 'Y' WHERE currencycountid = {0}";

        // {0}:冠字号条件 {1}:开始日期条件 {2}:结束日期条件 {3}:最大条数
        public const string SQL_QUERY_SERVERQUERY = "SELECT currencyvalue, currencycountdate, currencytype, currencyversion, currencyno, operatorid, machineid"
            + " FROM T_CURRENCYCOUNTINFO WHERE ({0}) {1} {2} ORDER BY currencycountid LIMIT {3}";

        // {0}:收付款 {1}:币种 {2}:开始日时 {3}:结束日时
        public const string SQL_SELECT_TODAYREALCOLL = "SELECT SUM(currencyvalue) AS currencyvalue FROM T_CURRENCYCOUNTINFO"
            + " WHERE businesstype = '{0}' AND currencytype = '{1}' AND realfakeflag = '0' AND currencycountdate >= '{2}' AND currencycountdate <= '{3}'";

        // {0}:开始日时 {1}:结束日时 {2}:操作员
        public const string SQL_SELECT_TODAYFAKENOTE = "SELECT c.currencycountdate, c.currencytype, c.currencyvalue, c.businesstype, c.realfakeflag, c.currencyno,"
            + " c.alarmid, a.alarmname, s.nickname"
            + " FROM T_CURRENCYCOUNTINFO c LEFT JOIN T_ALARMINFO a ON a.alarmid = c.alarmid LEFT JOIN T_SHOPSINFO s ON s.operatorid = c.operatorid"
            + " WHERE c.currencycountdate >= '{0}' AND c.currencycountdate <= '{1}' AND c.operatorid = '{2}' AND c.realfakeflag <> '0'"
            + " ORDER BY c.currencycountid";

        // {0}:检索条件（不含 WHERE）
        public const string SQL_SELECT_COUNT = "SELECT COUNT(*) AS count FROM T_CURRENCYCOUNTINFO WHERE {0}";

        // {0}:币种 {1}:真假币条件（"=0"、"<>0"） {2}:检索条件
        public const string SQL_SELECT_COUNT_REALMONEY = "SELECT currencyvalue AS value, COUNT(*) AS count FROM T_CURRENCYCOUNTINFO"
            + " WHERE currencytype = '{0}' AND realfakeflag {1} AND {2} GROUP BY currencyvalue ORDER BY currencyvalue";

        /// <summary>
        /// {0} is the currency type; returns the distinct denominations counted for it, ascending.
        /// </summary>
        public const string SQL_SELECT_CURRENCYVALUE = "SELECT DISTINCT currencyvalue FROM T_CURRENCYCOUNTINFO WHERE currencytype = '{0}' ORDER BY currencyvalue";

        // {0}:检索条件（含 WHERE）
        public const string SQL_SELECT_DATAREQUEST_NMAX = "SELECT COUNT(*) FROM T_CURRENCYCOUNTINFO {0}";

        // {0}:检索条件（含 WHERE） {1}:条数 {2}:开始位置
        public const string SQL_SELECT_PAGEQUERY = "SELECT t.*, a.alarmname FROM"
            + " (SELECT * FROM T_CURRENCYCOUNTINFO {0} ORDER BY currencycountdate DESC, currencycountid DESC LIMIT {1} OFFSET {2}) t"
            + " LEFT JOIN T_ALARMINFO a ON a.alarmid = t.alarmid ORDER BY t.currencycountdate DESC, t.currencycountid DESC";

        #endregion

        #region 汇总信息

        /// <summary>
        /// Returns no row before the first summary exists.
        /// </summary>
        public const string SQL_SELECT_SUMMARY_INFO_LASTDATE = "SELECT currencycountdate FROM T_SUMMARYINFO ORDER BY currencycountdate DESC LIMIT 1";

        // {0}:上次汇总日 {1}:本日（本日不汇总）
        public const string SQL_GET_SUMMARY_INFO = "SELECT substr(currencycountdate, 1, 10) AS countdate, machineid, currencytype, currencyvalue, businesstype,"
            + " CASE WHEN realfakeflag = '0' THEN '0' ELSE '1' END AS realflag, COUNT(*) AS number FROM T_CURRENCYCOUNTINFO"
            + " WHERE currencycountdate > '{0} 23:59:59' AND currencycountdate < '{1}'"
            + " GROUP BY countdate, machineid, currencytype, currencyvalue, businesstype, realflag";

        // {0}:日期 {1}:机器 {2}:币种 {3}:面值 {4}:收付款 {5}:真假币 {6}:张数
        public const string SQL_INSERT_SUMMARY_INFO = "INSERT INTO T_SUMMARYINFO (currencycountdate, machineid, currencytype, currencyvalue, businesstype,"
            + " realfakeflag, number, uploadflag) VALUES ('{0}', '{1}', '{2}', {3}, '{4}', '{5}', {6}, 'N')";

        /// <summary>
        /// {0} is an unquoted row limit; the oldest unsent summaries come first.
        /// </summary>
        public const string SQL_SELECT_SUMMARY_INFO_UPLOAD = "SELECT summaryid, currencycountdate, machineid, currencytype, currencyvalue, businesstype,"
            + " realfakeflag, number FROM T_SUMMARYINFO WHERE uploadflag = 'N' ORDER BY summaryid LIMIT {0}";

        /// <summary>
        /// {0} is an unquoted summaryid.
        /// </summary>
        public const string SQL_UPDATE_SUMMARY_INFO_UPLOAD = "UPDATE T_SUMMARYINFO SET uploadflag = 'Y' WHERE summaryid = {0}";

        #endregion

        #region 当日总额

        /// <summary>
        /// Eleven fixed currency columns per date; {0} is the date.
        /// </summary>
        public const string SQL_SELECT_TODAYTOTAL = "SELECT cny, usd, eur, gbp, hkd, jpy, cad, krw, aud, ytl, rub FROM T_TODAYTOTAL WHERE totaldate = '{0}'";

        /// <summary>
        /// If a row already holds this date under the table's unique constraint, IGNORE leaves it
        /// and its totals as they are.
        /// </summary>
        public const string SQL_INSERT_TODAYTOTAL = "INSERT OR IGNORE INTO T_TODAYTOTAL (totaldate, operatorid) VALUES ('{0}', '{1}')";

        // {0}～{10}:各币种总额 {11}:日期
        public const string SQL_UPDATE_TODAYTOTAL = "UPDATE T_TODAYTOTAL SET cny = {0}, usd = {1}, eur = {2}, gbp = {3}, hkd = {4}, jpy = {5}, cad = {6},"
            + " krw = {7}, aud = {8}, ytl = {9}, rub = {10} WHERE totaldate = '{11}'";

        #endregion

        #region 汇率（日期统一存为 yyyy/MM/dd）

        /// <summary>
        /// Every date that has at least one rate, in no stated order.
        /// </summary>
        public const string SQL_SELECT_EXCHANGEDATEINFO = "SELECT DISTINCT standarddate FROM T_EXCHANGERATE";

        // 最新日期的汇率，币种为 M_CURRENCY 的币种编号
        public const string SQL_SELECT_EXCHANGEINFO = "SELECT e.standarddate, f.currencytype, t.currencytype AS tocurrencytype, e.rate"
            + " FROM T_EXCHANGERATE e JOIN M_CURRENCY f ON f.currencycd = e.currencytype JOIN M_CURRENCY t ON t.currencycd = e.tocurrencytype"
            + " WHERE e.standarddate = (SELECT MAX(x.standarddate) FROM T_EXCHANGERATE x"
            + " WHERE x.currencytype = e.currencytype AND x.tocurrencytype = e.tocurrencytype)";

        // {0}:日期 {1}:币种 {2}:兑换币种 {3}:汇率
        public const string SQL_INSERT_EXCHANGERATE = "INSERT OR REPLACE INTO T_EXCHANGERATE (standarddate, currencytype, tocurrencytype, rate)"
            + " VALUES (REPLACE('{0}', '-', '/'), '{1}', '{2}', '{3}')";

        // {0}:汇率 {1}:日期 {2}:币种 {3}:兑换币种
        public const string SQL_UPDATE_EXCHANGERATE = "UPDATE T_EXCHANGERATE SET rate = '{0}'"
            + " WHERE standarddate = REPLACE('{1}', '-', '/') AND currencytype = '{2}' AND tocurrencytype = '{3}'";

        // {0}:yyyy-MM-dd，此日期前的删除
        public const string SQL_DELETE_MAX_EXCHANGERATE = "DELETE FROM T_EXCHANGERATE WHERE REPLACE(standarddate, '/', '-') < '{0}';";

        // {0}:币种 {1}:兑换币种 {2}:天数
        public const string SQL_SELECT_EXCHANGEINFOBYCURTYPE = "SELECT standarddate, rate FROM T_EXCHANGERATE"
            + " WHERE currencytype = '{0}' AND tocurrencytype = '{1}' AND REPLACE(standarddate, '/', '-') >= date('now', 'localtime', '-{2} day')"
            + " ORDER BY standarddate DESC";

        // {0}:币种 {1}:语言
        public const string SQL_SELECT_EXCHANGEINFOANDMESSAGEBYTYPE = "SELECT e.standarddate, e.currencytype, e.tocurrencytype AS tocurrencycd, e.rate, m.messagecontent"
            + " FROM T_EXCHANGERATE e LEFT JOIN M_MESSAGE m ON m.messagetype = 'CURRENCY' AND m.messageid = e.tocurrencytype AND m.langcd = '{1}'"
            + " WHERE e.currencytype = '{0}' AND e.standarddate = (SELECT MAX(x.standarddate) FROM T_EXCHANGERATE x"
            + " WHERE x.currencytype = e.currencytype AND x.tocurrencytype = e.tocurrencytype)";

        #endregion

        #region 广告・功能大全

        /// <summary>
        /// Ordering by advertviewcd groups the rows by area prefix (B, C, D, W).
        /// </summary>
        public const string SQL_SELECT_ADVERTINFO = "SELECT advertviewcd, advertname, advertcontent, openurl FROM T_ADVERTINFO ORDER BY advertviewcd";

        /// <summary>
        /// Filled by AdvertViewManager.insertDownloadAdvertInfo; a clash on a unique key replaces
        /// the old row.
        /// </summary>
        public const string SQL_REPLACE_ADVERTINFO = "INSERT OR REPLACE INTO T_ADVERTINFO (advertviewcd, advertname, advertcontent, openurl)"
            + " VALUES (@advertviewcd, @advertname, @advertcontent, @openurl)";

        /// <summary>
        /// Sorted by sortno, with functionid breaking ties.
        /// </summary>
        public const string SQL_SELECT_FUNCTIONBOARD = "SELECT functionid, functionname, openurl, functioniconname FROM T_FUNCTIONBOARD ORDER BY sortno, functionid";

        // {0}:名称 {1}:链接 {2}:图片 {3}:顺序
        public const string SQL_INSERT_FUNCTIONBOARD = "INSERT INTO T_FUNCTIONBOARD (functionname, openurl, functioniconname, sortno) VALUES ('{0}', '{1}', '{2}', '{3}')";

        /// <summary>
        /// Empties the whole function board.
        /// </summary>
        public const string SQL_DELETE_FUNCTIONBOARD = "DELETE FROM T_FUNCTIONBOARD";

        #endregion

        #region 增值服务

        // {0}:机器 {1}:语言
        public const string SQL_SELECT_SPE_VARMID = "SELECT s.specificfunctiontype, s.itemtype, m.messagecontent AS itemiconname, s.orderno, s.orderstatus,"
            + " s.orderdate, s.commandid, m.sortno"
            + " FROM T_SPECIFICFUNCTION s JOIN M_MESSAGE m ON m.messagetype = 'SPECIFICFUNCTION' || s.specificfunctiontype"
            + " AND m.messageid = s.itemtype AND m.langcd = '{1}'"
            + " WHERE s.machineid = '{0}' ORDER BY s.specificfunctiontype, m.sortno";

        // {0}:种类 {1}:项目 {2}:机器
        public const string SQL_EXIST_SPECIFICFUNCTION = "SELECT COUNT(*) FROM T_SPECIFICFUNCTION"
            + " WHERE specificfunctiontype = '{0}' AND itemtype = '{1}' AND machineid = '{2}'";

        /// <summary>
        /// {0} type, {1} item, {2} machine, in the same order as SQL_EXIST_SPECIFICFUNCTION.
        /// </summary>
        public const string SQL_SELECT_SPECIFICFUNCTION_ORDERNO = "SELECT orderno FROM T_SPECIFICFUNCTION"
            + " WHERE specificfunctiontype = '{0}' AND itemtype = '{1}' AND machineid = '{2}'";

        // {0}:机器 {1}:种类 {2}:项目 {3}:订单号 {4}:状态 {5}:名称
        public const string SQL_INSERT_SPE_FROMSERVER = "INSERT OR IGNORE INTO T_SPECIFICFUNCTION (machineid, specificfunctiontype, itemtype, orderno, orderstatus, itemiconname)"
            + " VALUES ('{0}', '{1}', '{2}', '{3}', '{4}', '{5}')";

        // {0}:订单号 {1}:状态 {2}:订单日期 {3}:种类 {4}:项目 {5}:机器
        public const string SQL_INSERT_SPECIFICFUNCTION = "INSERT INTO T_SPECIFICFUNCTION (machineid, specificfunctiontype, itemtype, orderno, orderstatus, orderdate)"
            + " VALUES ('{5}', '{3}', '{4}', '{0}', '{1}', '{2}')"
            + " ON CONFLICT (machineid, specificfunctiontype, itemtype) DO UPDATE SET orderno = excluded.orderno, orderstatus = excluded.orderstatus,"
            + " orderdate = excluded.orderdate";

        // {0}:订单号 {1}:状态 {2}:指令ID {3}:种类 {4}:项目 {5}:机器
        public const string SQL_UPDATE_SPECIFICFUNCTION = "UPDATE T_SPECIFICFUNCTION SET orderno = '{0}', orderstatus = '{1}', commandid = '{2}'"
            + " WHERE specificfunctiontype = '{3}' AND itemtype = '{4}' AND machineid = '{5}'";

        // {0}:订单号 {1}:状态 {2}:机器 {3}:种类 {4}:项目
        public const string SQL_UPDATE_SPE_FROMSERVER = "UPDATE T_SPECIFICFUNCTION SET orderno = '{0}', orderstatus = '{1}'"
            + " WHERE machineid = '{2}' AND specificfunctiontype = '{3}' AND itemtype = '{4}'";

        // {0}:新状态 {1}:机器 {2}:种类 {3}:原状态
        public const string SQL_UPDATE_SPECIFICFUNCTION_SWITCH = "UPDATE T_SPECIFICFUNCTION SET orderstatus = '{0}'"
            + " WHERE machineid = '{1}' AND specificfunctiontype = '{2}' AND orderstatus = '{3}'";

        // {0}:状态 {1}:机器 {2}:种类 {3}:项目
        public const string SQL_UPDATE_SPECIFICFUNCTION_BTNPRESS = "UPDATE T_SPECIFICFUNCTION SET orderstatus = '{0}'"
            + " WHERE machineid = '{1}' AND specificfunctiontype = '{2}' AND itemtype = '{3}'";

        // {0}:种类 {1}:项目
        public const string SQL_DELETE_SPECIFICFUNCTION = "DELETE FROM T_SPECIFICFUNCTION WHERE specificfunctiontype = '{0}' AND itemtype = '{1}'";

        #endregion

        #region 版本控制

        /// <summary>
        /// Shared column list; each variant only appends its WHERE, so all return the same columns
        /// in the same order.
        /// </summary>
        private const string VERSIONCONTROL_COLUMNS = "SELECT machineid, versiontype, currentversionno, latestversionno, releasedate, commandid, feedbackflag, remark"
            + " FROM T_VERSIONCONTROL";

        // {0}:版本种类 {1}:机器
        public const string SQL_SELECT_VERSIONCONTROL = VERSIONCONTROL_COLUMNS + " WHERE versiontype = '{0}' AND machineid = '{1}'";

        // {0}、{1}:版本种类 {2}:机器
        public const string SQL_SELECT_VERSIONCONTROL_MIX = VERSIONCONTROL_COLUMNS + " WHERE versiontype IN ('{0}', '{1}') AND machineid = '{2}'";

        /// <summary>
        /// {0} is the machine id.
        /// </summary>
        public const string SQL_SELECT_GETALLVERSIONINFO = VERSIONCONTROL_COLUMNS + " WHERE machineid = '{0}'";

        /// <summary>
        /// {0} is the version type, across all machines.
        /// </summary>
        public const string SQL_SELECT_GETVERSIONINFO = VERSIONCONTROL_COLUMNS + " WHERE versiontype = '{0}' ORDER BY machineid";

        // 已更新但未反馈服务器的版本
        public const string SQL_SELECT_UNREPLYVERSIONLIST = "SELECT commandid, versiontype, machineid FROM T_VERSIONCONTROL"
            + " WHERE feedbackflag = 'N' AND currentversionno = latestversionno";

        // {0}:版本号 {1}:版本种类 {2}:机器
        public const string SQL_UPDATE_CURRENTVERSIONNO = "UPDATE T_VERSIONCONTROL SET currentversionno = '{0}' WHERE versiontype = '{1}' AND machineid = '{2}'";

        // {0}:反馈标识 {1}:版本种类 {2}:机器
        public const string SQL_UPDATE_FEEDBACKFLAG = "UPDATE T_VERSIONCONTROL SET feedbackflag = '{0}' WHERE versiontype = '{1}' AND machineid = '{2}'";

        /// <summary>
        /// {0} is the version type; the rows of every machine are removed.
        /// </summary>
        public const string SQL_DELETE_VERSIONCONTROL = "DELETE FROM T_VERSIONCONTROL WHERE versiontype = '{0}'";

        // 服务器下发的新版本
        public const string SQL_MERGE_VERSIONCONTROL = "INSERT INTO T_VERSIONCONTROL (machineid, versiontype, currentversionno, latestversionno, releasedate,"
            + " commandid, feedbackflag, remark) VALUES (@machineid, @versiontype, '', @latestversionno, @releasedate, @commandid, 'N', @remark)"
            + " ON CONFLICT (machineid, versiontype) DO UPDATE SET latestversionno = excluded.latestversionno, releasedate = excluded.releasedate,"
            + " commandid = excluded.commandid, feedbackflag = 'N', remark = excluded.remark";

        // 点钞机连接时登记其版本
        public const string SQL_INSERT_MACHINEVERSION = "INSERT OR IGNORE INTO T_VERSIONCONTROL (machineid, versiontype, currentversionno, latestversionno)"
            + " VALUES (@machineid, @versiontype, @versionno, @versionno)";

        // 下发内容已保存，版本即为最新
        public const string SQL_UPDATE_VERSIONCONTROL_DONE = "UPDATE T_VERSIONCONTROL SET currentversionno = latestversionno"
            + " WHERE versiontype = @versiontype AND machineid = @machineid";

        #endregion

        #region 黑名单・报警

        /// <summary>
        /// Valid alarm packages only.
        /// </summary>
        public const string SQL_SELECT_WARINGLIST = "SELECT alarmid, alarmname FROM T_ALARMINFO WHERE validflag = 'Y'";

        /// <summary>
        /// Numbers from every valid package of any type; CommonFunction.SyncBlackListToTrend reads
        /// only currencyno from it.
        /// </summary>
        public const string SQL_SELECT_WARINGCURRENCYNO = "SELECT b.alarmid, b.currencyno FROM T_BLACKCURRENCY b JOIN T_ALARMINFO a ON a.alarmid = b.alarmid"
            + " WHERE a.validflag = 'Y'";

        // 点钞机（机器级）黑名单的冠字号
        public const string SQL_SELECT_DEVICEBLACKCURRENCYNO = "SELECT b.currencyno FROM T_BLACKCURRENCY b JOIN T_ALARMINFO a ON a.alarmid = b.alarmid"
            + " WHERE a.alarmtype = '4' AND a.validflag = 'Y' ORDER BY b.alarmid";

        // {0}:种类
        public const string SQL_SELECT_BLACKLIST = "SELECT serverid, serverversionno FROM T_ALARMINFO WHERE alarmtype = '{0}' AND validflag = 'Y'";

        // {0}:服务器黑名单包ID
        public const string SQL_SELECT_BLANKLIST = "SELECT alarmid FROM T_ALARMINFO WHERE serverid = '{0}' AND validflag = 'Y'";

        // {0}:种类 {1}:名称 {2}:提示 {3}:图片 {4}:自定义标识 {5}:服务器黑名单包ID {6}:版本 {7}:有效标识
        public const string SQL_INSERT_BLANKLIST = "INSERT INTO T_ALARMINFO (alarmtype, alarmname, alarmprompt, picture, selfflag, serverid, serverversionno, validflag)"
            + " VALUES ('{0}', '{1}', '{2}', '{3}', '{4}', '{5}', '{6}', '{7}')";

        // {0}:种类 {1}:名称 {2}:提示 {3}:图片 {4}:自定义标识 {5}:版本 {6}:有效标识 {7}:服务器黑名单包ID
        public const string SQL_UPDATE_BLANKLIST = "UPDATE T_ALARMINFO SET alarmtype = '{0}', alarmname = '{1}', alarmprompt = '{2}', picture = '{3}',"
            + " selfflag = '{4}', serverversionno = '{5}', validflag = '{6}' WHERE serverid = '{7}' AND validflag = 'Y'";

        // {0}:有效标识 {1}:服务器黑名单包ID
        public const string SQL_DELETE_BLACKLIST = "UPDATE T_ALARMINFO SET validflag = '{0}' WHERE serverid = '{1}'";

        // {0}:报警ID（或 @alarmid） {1}:冠字号
        public const string SQL_INSERT_BLACKCURRENCYLIST = "INSERT INTO T_BLACKCURRENCY (alarmid, currencyno) VALUES ({0}, '{1}')";

        // {0}:服务器黑名单包ID
        public const string SQL_DELETE_BLACKCURRENCYLIST = "DELETE FROM T_BLACKCURRENCY WHERE alarmid IN (SELECT alarmid FROM T_ALARMINFO WHERE serverid = '{0}')";

        /// <summary>
        /// {0} is the alarm type; customer-made packages are stored as type '3' by
        /// SQL_INSERT_ITEM_INTO_BLACKLIST.
        /// </summary>
        public const string SQL_SELECT_SELFBLACKLISTPACKAGE = "SELECT alarmid, alarmname, alarmprompt FROM T_ALARMINFO WHERE alarmtype = '{0}' AND validflag = 'Y'";

        /// <summary>
        /// {0} is an unquoted alarmid.
        /// </summary>
        public const string SQL_SELECT_SELFBLACKLIST = "SELECT currencyno FROM T_BLACKCURRENCY WHERE alarmid = {0}";

        /// <summary>
        /// The inner JOIN omits packages that have no numbers.
        /// </summary>
        public const string SQL_SELECT_CURRENCYNO_BLACKLIST = "SELECT a.alarmid, a.alarmtype, a.alarmname, a.alarmprompt, b.currencyno"
            + " FROM T_ALARMINFO a JOIN T_BLACKCURRENCY b ON b.alarmid = a.alarmid WHERE a.validflag = 'Y' ORDER BY a.alarmid, b.currencyno";

        // 点钞时命中报警的冠字号
        public const string SQL_SELECT_CURRENCYNO_ALARMLIST = "SELECT c.alarmid, a.alarmname, a.alarmprompt, c.currencyno"
            + " FROM T_CURRENCYCOUNTINFO c JOIN T_ALARMINFO a ON a.alarmid = c.alarmid ORDER BY c.alarmid, c.currencycountid DESC";

        /// <summary>
        /// {0} is an unquoted alarmid, newest first. The LEFT JOIN keeps records whose operator row
        /// no longer exists, with nickname NULL.
        /// </summary>
        public const string SQL_SELECT_CURRENCYNO_ALARMLIST_INFO = "SELECT c.currencycountdate, c.currencytype, c.currencyvalue, c.businesstype, c.currencyno,"
            + " c.realfakeflag, s.nickname FROM T_CURRENCYCOUNTINFO c LEFT JOIN T_SHOPSINFO s ON s.operatorid = c.operatorid"
            + " WHERE c.alarmid = {0} ORDER BY c.currencycountid DESC";

        /// <summary>
        /// Count records are not deleted; setting alarmid to 0 detaches them from the alarm list.
        /// </summary>
        public const string SQL_DELETE_CURRENCYNO_ALARMLIST = "UPDATE T_CURRENCYCOUNTINFO SET alarmid = 0 WHERE alarmid = {0}";

        // {0}:名称（大写）
        public const string SQL_SELECT_ISNAMEEXIST = "SELECT alarmid FROM T_ALARMINFO WHERE UPPER(alarmname) = '{0}' AND validflag = 'Y'";

        // {0}:名称（大写） {1}:修改中的报警ID
        public const string SQL_SELECT_ISNAMEEXIST_MMODIFY = SQL_SELECT_ISNAMEEXIST + " AND alarmid <> {1}";

        /// <summary>
        /// {0} is matched exactly, so a '*' entry only matches the literal string.
        /// </summary>
        public const string SQL_SELECT_IS_CURRENCYNO_EXIST = "SELECT b.alarmid FROM T_BLACKCURRENCY b JOIN T_ALARMINFO a ON a.alarmid = b.alarmid"
            + " WHERE b.currencyno = '{0}' AND a.validflag = 'Y'";

        /// <summary>
        /// {1} is the package being edited, excluded so that its own numbers do not count as
        /// duplicates.
        /// </summary>
        public const string SQL_SELECT_IS_CURRENCYNO_EXIST_FOR_MODIFY = SQL_SELECT_IS_CURRENCYNO_EXIST + " AND b.alarmid <> {1}";

        // 客户自定义黑名单 {0}:名称 {1}:提示
        public const string SQL_INSERT_ITEM_INTO_BLACKLIST = "INSERT INTO T_ALARMINFO (alarmtype, alarmname, alarmprompt, picture, selfflag, serverid, serverversionno, validflag)"
            + " VALUES ('3', '{0}', '{1}', '', 'Y', '', '', 'Y')";

        // {0}:名称 {1}:提示 {2}:报警ID
        public const string SQL_UPDATE_ITEM_IN_BLACKLIST = "UPDATE T_ALARMINFO SET alarmname = '{0}', alarmprompt = '{1}' WHERE alarmid = {2}";

        /// <summary>
        /// Soft delete: the package's T_BLACKCURRENCY rows remain, but queries that join on
        /// validflag = 'Y' skip them.
        /// </summary>
        public const string SQL_DELETE_ITEM_IN_BLACKLIST = "UPDATE T_ALARMINFO SET validflag = 'N' WHERE alarmid = {0}";

        /// <summary>
        /// Alias of SQL_INSERT_BLACKCURRENCYLIST.
        /// </summary>
        public const string SQL_INSERT_ITEM_CURRENCYBLACKLIST = SQL_INSERT_BLACKCURRENCYLIST;

        /// <summary>
        /// {0} is an unquoted alarmid; all of that package's numbers are removed.
        /// </summary>
        public const string SQL_DELETE_ORIGIN_BLACKCURRENCYLIST = "DELETE FROM T_BLACKCURRENCY WHERE alarmid = {0}";

        /// <summary>
        /// Alias: it removes every number of package {0}, not a single number.
        /// </summary>
        public const string SQL_DELETE_CURRENCYNO_IN_BLACKCURRENCYLIST = SQL_DELETE_ORIGIN_BLACKCURRENCYLIST;

        #endregion

        #region 假币图像上传

        // {0}:冠字号 {1}:币种 {2}:面值 {3}:收付款 {4}:真假币 {5}:报警代码 {6}:图像（十六进制）
        public const string SQL_INSERT_FAKENOTEUPLOAD_INFO = "INSERT INTO T_FAKENOTEUPLOAD (currencyno, currencytype, currencyvalue, businesstype, realfakeflag, waringcode, content)"
            + " VALUES ('{0}', '{1}', '{2}', '{3}', '{4}', '{5}', '{6}')";

        /// <summary>
        /// Every queued upload, oldest first; content holds the image as hex text.
        /// </summary>
        public const string SQL_SELECT_FAKENOTEUPLOAD_INFO = "SELECT uploadid, currencyno, currencytype, currencyvalue, businesstype, realfakeflag, waringcode, content"
            + " FROM T_FAKENOTEUPLOAD ORDER BY uploadid";

        // {0}:上传ID（逗号分隔）
        public const string SQL_DELETE_FAKENOTEUPLOAD_INFO = "DELETE FROM T_FAKENOTEUPLOAD WHERE uploadid IN ({0})";

        #endregion
    }
}
