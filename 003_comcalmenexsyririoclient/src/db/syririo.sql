-- 本地数据库 db\syririo.db 的表结构与初始数据
-- 客户端首次启动时若 db\syririo.db 不存在，SQLiteDBManager 以本脚本建库（加密）

-- 系统参数（code 为 SysParametersType 的成员名）
CREATE TABLE M_PARAMETER (
    code TEXT PRIMARY KEY,
    value TEXT NOT NULL DEFAULT '',
    description TEXT NOT NULL DEFAULT ''
);

-- 消息字典（币种名称 CURRENCY、密保问题 SecretAnswer、增值服务 SPECIFICFUNCTION+种类）
CREATE TABLE M_MESSAGE (
    countrycd TEXT NOT NULL DEFAULT '',
    langcd TEXT NOT NULL,
    messagetype TEXT NOT NULL,
    messageid TEXT NOT NULL,
    messagecontent TEXT NOT NULL DEFAULT '',
    description TEXT NOT NULL DEFAULT '',
    sortno INTEGER NOT NULL DEFAULT 0,
    PRIMARY KEY (langcd, messagetype, messageid)
);

-- 币种
CREATE TABLE M_CURRENCY (
    currencytype TEXT PRIMARY KEY,
    currencycd TEXT NOT NULL,
    currencysymbol TEXT NOT NULL DEFAULT '',
    oftenusedflag TEXT NOT NULL DEFAULT 'N'
);

-- 版本控制（machineid 为 '0' 的是客户端级的版本）
CREATE TABLE T_VERSIONCONTROL (
    machineid TEXT NOT NULL,
    versiontype TEXT NOT NULL,
    currentversionno TEXT NOT NULL DEFAULT '',
    latestversionno TEXT NOT NULL DEFAULT '',
    releasedate TEXT NOT NULL DEFAULT '',
    commandid INTEGER NOT NULL DEFAULT 0,
    feedbackflag TEXT NOT NULL DEFAULT 'Y',
    remark TEXT NOT NULL DEFAULT '',
    PRIMARY KEY (machineid, versiontype)
);

-- 商家（管理员）与操作员
CREATE TABLE T_SHOPSINFO (
    operatorid TEXT PRIMARY KEY,
    nickname TEXT DEFAULT '',
    password TEXT DEFAULT '',
    secretquestion TEXT DEFAULT '',
    secretanswer TEXT DEFAULT '',
    langcd TEXT DEFAULT '',
    localcurrency TEXT DEFAULT '',
    oftenusedtel TEXT DEFAULT '',
    mobileno TEXT DEFAULT '',
    oftenusedmail TEXT DEFAULT '',
    shopsname TEXT DEFAULT '',
    countrycd TEXT DEFAULT '',
    province TEXT DEFAULT '',
    city TEXT DEFAULT '',
    district TEXT DEFAULT '',
    provincename TEXT DEFAULT '',
    cityname TEXT DEFAULT '',
    districtname TEXT DEFAULT '',
    street TEXT DEFAULT '',
    keeppasswordflag TEXT DEFAULT 'N',
    clientid TEXT DEFAULT '',
    updatedate TEXT DEFAULT '',
    adminflag TEXT DEFAULT 'N',
    validflag TEXT DEFAULT 'Y',
    insertdate TEXT DEFAULT ''
);

-- 操作员权限
CREATE TABLE T_SHOPSPERMISSION (
    operatorid TEXT PRIMARY KEY,
    realtimeviewflag TEXT DEFAULT 'N',
    datasearchflag TEXT DEFAULT 'N',
    statisticalreportsflag TEXT DEFAULT 'N',
    exchangerateflag TEXT DEFAULT 'N',
    fakenotemanagerflag TEXT DEFAULT 'N',
    fakenoteupdateflag TEXT DEFAULT 'N',
    specificfunctionflag TEXT DEFAULT 'N',
    softupdateflag TEXT DEFAULT 'N',
    shopsinfoflag TEXT DEFAULT 'N',
    machinemaintainflag TEXT DEFAULT 'N',
    permissionsettingflag TEXT DEFAULT 'N',
    updateoperatorid TEXT DEFAULT '',
    updatedate TEXT DEFAULT ''
);

-- 点钞记录（currencycountdate 为 yyyy-MM-dd HH:mm:ss；realfakeflag '0' 为真币）
CREATE TABLE T_CURRENCYCOUNTINFO (
    currencycountid INTEGER PRIMARY KEY AUTOINCREMENT,
    currencycountdate TEXT NOT NULL DEFAULT '',
    machineid TEXT DEFAULT '',
    alarmid INTEGER NOT NULL DEFAULT 0,
    currencycountbatchno INTEGER NOT NULL DEFAULT 0,
    currencyno TEXT DEFAULT '',
    currencytype TEXT DEFAULT '',
    currencyvalue INTEGER NOT NULL DEFAULT 0,
    businesstype TEXT DEFAULT '',
    realfakeflag TEXT NOT NULL DEFAULT '0',
    currencyversion TEXT DEFAULT '',
    operatorid TEXT DEFAULT '',
    uploadflag TEXT NOT NULL DEFAULT 'N',
    sensor_data TEXT DEFAULT ''
);
CREATE INDEX IX_CURRENCYCOUNTINFO_DATE ON T_CURRENCYCOUNTINFO (currencycountdate);
CREATE INDEX IX_CURRENCYCOUNTINFO_UPLOAD ON T_CURRENCYCOUNTINFO (uploadflag);

-- 点钞汇总（按日）
CREATE TABLE T_SUMMARYINFO (
    summaryid INTEGER PRIMARY KEY AUTOINCREMENT,
    currencycountdate TEXT NOT NULL,
    machineid TEXT DEFAULT '',
    currencytype TEXT DEFAULT '',
    currencyvalue INTEGER NOT NULL DEFAULT 0,
    businesstype TEXT DEFAULT '',
    realfakeflag TEXT DEFAULT '0',
    number INTEGER NOT NULL DEFAULT 0,
    uploadflag TEXT NOT NULL DEFAULT 'N'
);

-- 各币种当日总额
CREATE TABLE T_TODAYTOTAL (
    totaldate TEXT PRIMARY KEY,
    operatorid TEXT DEFAULT '',
    cny INTEGER NOT NULL DEFAULT 0,
    usd INTEGER NOT NULL DEFAULT 0,
    eur INTEGER NOT NULL DEFAULT 0,
    gbp INTEGER NOT NULL DEFAULT 0,
    hkd INTEGER NOT NULL DEFAULT 0,
    jpy INTEGER NOT NULL DEFAULT 0,
    cad INTEGER NOT NULL DEFAULT 0,
    krw INTEGER NOT NULL DEFAULT 0,
    aud INTEGER NOT NULL DEFAULT 0,
    ytl INTEGER NOT NULL DEFAULT 0,
    rub INTEGER NOT NULL DEFAULT 0
);

-- 汇率（currencytype / tocurrencytype 为币种代码，如 CNY）
CREATE TABLE T_EXCHANGERATE (
    standarddate TEXT NOT NULL,
    currencytype TEXT NOT NULL,
    tocurrencytype TEXT NOT NULL,
    rate REAL NOT NULL DEFAULT 0,
    PRIMARY KEY (standarddate, currencytype, tocurrencytype)
);

-- 广告
CREATE TABLE T_ADVERTINFO (
    advertviewcd TEXT PRIMARY KEY,
    advertname TEXT DEFAULT '',
    advertcontent TEXT DEFAULT '',
    openurl TEXT DEFAULT ''
);

-- 功能大全
CREATE TABLE T_FUNCTIONBOARD (
    functionid INTEGER PRIMARY KEY AUTOINCREMENT,
    functionname TEXT DEFAULT '',
    openurl TEXT DEFAULT '',
    functioniconname TEXT DEFAULT '',
    sortno INTEGER NOT NULL DEFAULT 0
);

-- 增值服务（每台点钞机的订单与状态，orderstatus '1'～'4'）
CREATE TABLE T_SPECIFICFUNCTION (
    machineid TEXT NOT NULL,
    specificfunctiontype TEXT NOT NULL,
    itemtype TEXT NOT NULL,
    orderno TEXT DEFAULT '',
    orderstatus TEXT DEFAULT '1',
    commandid INTEGER NOT NULL DEFAULT 0,
    orderdate TEXT DEFAULT '',
    itemiconname TEXT DEFAULT '',
    PRIMARY KEY (machineid, specificfunctiontype, itemtype)
);

-- 报警（黑名单包）信息：alarmtype '1' 国家、'2' 运营商、'3' 客户自定义、'4' 机器
CREATE TABLE T_ALARMINFO (
    alarmid INTEGER PRIMARY KEY AUTOINCREMENT,
    alarmtype TEXT DEFAULT '',
    alarmname TEXT DEFAULT '',
    alarmprompt TEXT DEFAULT '',
    picture TEXT DEFAULT '',
    selfflag TEXT DEFAULT 'N',
    serverid TEXT DEFAULT '',
    serverversionno TEXT DEFAULT '',
    validflag TEXT NOT NULL DEFAULT 'Y'
);

-- 黑名单冠字号
CREATE TABLE T_BLACKCURRENCY (
    alarmid INTEGER NOT NULL,
    currencyno TEXT NOT NULL
);
CREATE INDEX IX_BLACKCURRENCY_ALARMID ON T_BLACKCURRENCY (alarmid);
CREATE INDEX IX_BLACKCURRENCY_CURRENCYNO ON T_BLACKCURRENCY (currencyno);

-- 待上传的假币图像（content 为图像字节的十六进制串）
CREATE TABLE T_FAKENOTEUPLOAD (
    uploadid INTEGER PRIMARY KEY AUTOINCREMENT,
    currencyno TEXT DEFAULT '',
    currencytype TEXT DEFAULT '',
    currencyvalue TEXT DEFAULT '',
    businesstype TEXT DEFAULT '',
    realfakeflag TEXT DEFAULT '',
    waringcode TEXT DEFAULT '',
    content TEXT DEFAULT ''
);

-- 初始数据
INSERT INTO M_PARAMETER (code, value, description) VALUES
('ADVERTVIEW_OPENUR1', '', '广告1打开链接'),
('ADVERTVIEW_OPENUR2', '', '广告2打开链接'),
('ADVERTVIEW_OPENUR3', '', '广告3打开链接'),
('ADVERTVIEW_OPENUR4', '', '广告4打开链接'),
('ADVERTVIEW_OPENUR5', '', '广告5打开链接'),
('ADVERT_CHANGE_TIME', '2000', '广告切换时间(毫秒)'),
('CURRENCYCOUNTINFO_REMOVE_DUPLICATE', 'N', '点钞信息自动去重'),
('CURRENCYUPLOAD_DETAIL_SWITCH', 'Y', '点钞详细信息上传开关'),
('CURRENCYUPLOAD_DETAIL_SWITCH_DATE', '', '点钞详细信息上传开始日期'),
('CURRENCYUPLOAD_SUMMARY_SWITCH', 'N', '点钞汇总信息上传开关'),
('CURRENT_COUNTRYCD', '86', '国家或地区代码'),
('CURRENT_LANGCD', 'zh-CN', '语言'),
('DATASEARCH_DATAEXPORT_EACHTIME', '100', '数据导出每次条数'),
('DATASEARCH_DATAEXPORT_MAX', '1000000', '数据导出最大条数'),
('DATASEARCH_PAGEQUERY_EACHPAGE', '50', '数据查询每页条数'),
('DELETE_CURRENCYCOUNTINFO_MAX', '5000000', '点钞记录最大保留条数'),
('DELETE_EXCHANGERATE_MAXDAY', '30', '汇率显示天数'),
('DEVICE_CHECKING_PARMS_NUM', '35', '点钞机参数个数'),
('FAKEMMANAGER_ALARMLIST_MAX', '2000', '报警列表冠字号最大显示数'),
('HEARTBEAT_URL', 'https://127.0.0.1:8443/syririoService/ac/ht?mc={0}&cid={1}&u={2}&p={3}&ts={4}&tk={5}&st={6}', '心跳地址'),
('ISAUTORUN', 'Y', '程序自启动标识'),
('LISTER_MESSAGE_TIME', '2000', '状态栏消息切换时间(毫秒)'),
('LOCAL_CURRENCY', '1', '本地币种'),
('OPEN_ALARM_SOUND', 'Y', '声音警报'),
('SERVER_HEART_BEAT_MAX_IO_THREAD', '30', '服务器指令最大IO线程数'),
('SERVER_HEART_BEAT_MAX_THREAD', '30', '服务器指令最大线程数'),
('SERVER_HEART_BEAT_TIME', '60000', '心跳间隔(毫秒)'),
('SPECIFICFUNCTION_BUYTYPE_BANK', '', '增值服务购买方式：银行'),
('SPECIFICFUNCTION_BUYTYPE_OTHER', '', '增值服务购买方式：其他'),
('SPECIFICFUNCTION_BUYTYPE_TAOBAO', '', '增值服务购买方式：网店'),
('SPECIFICFUNC_PAY_LINK', 'http://127.0.0.1:8080/business/buypage.jsp?mainType={0}&subType={1}&orderNumber={2}&account={3}&machineCode={4}', '增值服务支付链接'),
('SYRIRIO_MSG_NOTIFY_TIME', '10000', '消息提示时间(毫秒)'),
('TELLER_LASTCHANGE_TIME', '', '操作员最后变更时间'),
('UPDATE_EXCHANGEFUNCTION_TIME', '10000', '汇率与功能大全更新间隔(毫秒)'),
('UPLOAD_CURRENCY_MAX', '2000', '点钞信息每次上传条数'),
('UPLOAD_CURRENCY_TIME', '300000', '点钞信息上传间隔(毫秒)'),
('UPLOAD_FAKENOTE_MAX', '200', '伪钞信息每次上传条数'),
('UPLOAD_SUMMARY_MAX', '5000', '汇总信息每次上传条数'),
('USB_CONNECT_AUTO_CLOSE_TIME', '2000', '点钞机连接提示关闭时间(毫秒)'),
('VENDER_CODE', 'CALMENEX', '厂商代码'),
('WEATHER_QUERY_360INTERFACE_GETINFO', 'http://127.0.0.1:8080/weather/360?code={0}', '天气查询(区域代码)'),
('WEATHER_QUERY_CHINA_ICON', 'http://127.0.0.1:8080/weather/icon/{0}.gif', '天气图标(国内)'),
('WEATHER_QUERY_CHINA_URL', 'http://127.0.0.1:8080/weather/{0}.xml', '天气查询(国内)'),
('WEATHER_QUERY_FOREIGN_ICON', 'http://127.0.0.1:8080/weather/icon/', '天气图标(国外)'),
('WEATHER_QUERY_FOREIGN_LOCATION', 'http://127.0.0.1:8080/weather/location?query=', '天气地点查询(国外)'),
('WEATHER_QUERY_FOREIGN_URL', 'http://127.0.0.1:8080/weather/forecast?code=', '天气查询(国外)'),
('WEATHER_QUERY_TIME', '3600000', '天气查询间隔(毫秒)'),
('WEBSERVICE_FAKENOTEUPLOAD_URL', 'https://127.0.0.1:8443/syririoService/JWFileService', '假币图像上传服务地址'),
('WEBSERVICE_URL', 'https://127.0.0.1:8443/syririoService/SyriRioService', '服务地址');

INSERT INTO T_VERSIONCONTROL (machineid, versiontype, currentversionno, latestversionno, releasedate, commandid, feedbackflag, remark)
VALUES ('0', 'C0002', '1.0.0', '1.0.0', '', 0, 'Y', '');

INSERT INTO M_CURRENCY (currencytype, currencycd, currencysymbol, oftenusedflag) VALUES
('1', 'CNY', '￥', 'Y'),
('2', 'USD', '＄', 'Y'),
('3', 'EUR', '€', 'Y'),
('4', 'GBP', '￡', 'Y'),
('5', 'HKD', 'HK＄', 'Y'),
('6', 'JPY', '￥', 'N'),
('7', 'CAD', 'C＄', 'N'),
('8', 'KRW', '₩', 'N'),
('9', 'AUD', 'A＄', 'N'),
('10', 'YTL', '￡T', 'N'),
('11', 'RUB', 'Rbs', 'N');

INSERT INTO M_MESSAGE (countrycd, langcd, messagetype, messageid, messagecontent, description, sortno) VALUES
('86', 'zh-CN', 'CURRENCY', 'CNY', '人民币', '', 1),
('86', 'zh-CN', 'CURRENCY', 'USD', '美元', '', 2),
('86', 'zh-CN', 'CURRENCY', 'EUR', '欧元', '', 3),
('86', 'zh-CN', 'CURRENCY', 'GBP', '英镑', '', 4),
('86', 'zh-CN', 'CURRENCY', 'HKD', '港币', '', 5),
('86', 'zh-CN', 'CURRENCY', 'JPY', '日元', '', 6),
('86', 'zh-CN', 'CURRENCY', 'CAD', '加拿大元', '', 7),
('86', 'zh-CN', 'CURRENCY', 'KRW', '韩元', '', 8),
('86', 'zh-CN', 'CURRENCY', 'AUD', '澳元', '', 9),
('86', 'zh-CN', 'CURRENCY', 'YTL', '土耳其里拉', '', 10),
('86', 'zh-CN', 'CURRENCY', 'RUB', '俄罗斯卢布', '', 11),
('01', 'en-US', 'CURRENCY', 'CNY', 'Chinese Yuan', '', 1),
('01', 'en-US', 'CURRENCY', 'USD', 'US Dollar', '', 2),
('01', 'en-US', 'CURRENCY', 'EUR', 'Euro', '', 3),
('01', 'en-US', 'CURRENCY', 'GBP', 'British Pound', '', 4),
('01', 'en-US', 'CURRENCY', 'HKD', 'Hong Kong Dollar', '', 5),
('01', 'en-US', 'CURRENCY', 'JPY', 'Japanese Yen', '', 6),
('01', 'en-US', 'CURRENCY', 'CAD', 'Canadian Dollar', '', 7),
('01', 'en-US', 'CURRENCY', 'KRW', 'Korean Won', '', 8),
('01', 'en-US', 'CURRENCY', 'AUD', 'Australian Dollar', '', 9),
('01', 'en-US', 'CURRENCY', 'YTL', 'Turkish Lira', '', 10),
('01', 'en-US', 'CURRENCY', 'RUB', 'Russian Ruble', '', 11),
('86', 'zh-CN', 'SecretAnswer', '1', '您母亲的姓名是？', '', 1),
('86', 'zh-CN', 'SecretAnswer', '2', '您父亲的姓名是？', '', 2),
('86', 'zh-CN', 'SecretAnswer', '3', '您配偶的姓名是？', '', 3),
('86', 'zh-CN', 'SecretAnswer', '4', '您的出生地是？', '', 4),
('86', 'zh-CN', 'SecretAnswer', '5', '您小学的校名是？', '', 5),
('86', 'zh-CN', 'SecretAnswer', '6', '您最喜欢的颜色是？', '', 6),
('01', 'en-US', 'SecretAnswer', '1', 'What is your mother''s name?', '', 1),
('01', 'en-US', 'SecretAnswer', '2', 'What is your father''s name?', '', 2),
('01', 'en-US', 'SecretAnswer', '3', 'What is your spouse''s name?', '', 3),
('01', 'en-US', 'SecretAnswer', '4', 'Where were you born?', '', 4),
('01', 'en-US', 'SecretAnswer', '5', 'What is the name of your primary school?', '', 5),
('01', 'en-US', 'SecretAnswer', '6', 'What is your favourite colour?', '', 6),
('86', 'zh-CN', 'SPECIFICFUNCTIONlanguage', 'simplechinese', '简体中文', '', 0),
('86', 'zh-CN', 'SPECIFICFUNCTIONlanguage', 'english', '英文', '', 1),
('86', 'zh-CN', 'SPECIFICFUNCTIONvoice', 'chinese', '中文语音', '', 0),
('86', 'zh-CN', 'SPECIFICFUNCTIONvoice', 'english', '英文语音', '', 1),
('86', 'zh-CN', 'SPECIFICFUNCTIONcurrency', 'CNY', '人民币', '', 0),
('86', 'zh-CN', 'SPECIFICFUNCTIONcurrency', 'USD', '美元', '', 1),
('86', 'zh-CN', 'SPECIFICFUNCTIONcurrency', 'EUR', '欧元', '', 2),
('86', 'zh-CN', 'SPECIFICFUNCTIONcurrency', 'GBP', '英镑', '', 3),
('86', 'zh-CN', 'SPECIFICFUNCTIONcurrency', 'HKD', '港币', '', 4),
('86', 'zh-CN', 'SPECIFICFUNCTIONcurrency', 'JPY', '日元', '', 5),
('86', 'zh-CN', 'SPECIFICFUNCTIONcurrency', 'CAD', '加拿大元', '', 6),
('86', 'zh-CN', 'SPECIFICFUNCTIONcurrency', 'KRW', '韩元', '', 7),
('86', 'zh-CN', 'SPECIFICFUNCTIONcurrency', 'AUD', '澳元', '', 8),
('86', 'zh-CN', 'SPECIFICFUNCTIONcurrency', 'YTL', '土耳其里拉', '', 9),
('86', 'zh-CN', 'SPECIFICFUNCTIONcurrency', 'RUB', '俄罗斯卢布', '', 10),
('01', 'en-US', 'SPECIFICFUNCTIONlanguage', 'simplechinese', 'Chinese', '', 0),
('01', 'en-US', 'SPECIFICFUNCTIONlanguage', 'english', 'English', '', 1),
('01', 'en-US', 'SPECIFICFUNCTIONvoice', 'chinese', 'Chinese voice', '', 0),
('01', 'en-US', 'SPECIFICFUNCTIONvoice', 'english', 'English voice', '', 1),
('01', 'en-US', 'SPECIFICFUNCTIONcurrency', 'CNY', 'CNY', '', 0),
('01', 'en-US', 'SPECIFICFUNCTIONcurrency', 'USD', 'USD', '', 1),
('01', 'en-US', 'SPECIFICFUNCTIONcurrency', 'EUR', 'EUR', '', 2),
('01', 'en-US', 'SPECIFICFUNCTIONcurrency', 'GBP', 'GBP', '', 3),
('01', 'en-US', 'SPECIFICFUNCTIONcurrency', 'HKD', 'HKD', '', 4),
('01', 'en-US', 'SPECIFICFUNCTIONcurrency', 'JPY', 'JPY', '', 5),
('01', 'en-US', 'SPECIFICFUNCTIONcurrency', 'CAD', 'CAD', '', 6),
('01', 'en-US', 'SPECIFICFUNCTIONcurrency', 'KRW', 'KRW', '', 7),
('01', 'en-US', 'SPECIFICFUNCTIONcurrency', 'AUD', 'AUD', '', 8),
('01', 'en-US', 'SPECIFICFUNCTIONcurrency', 'YTL', 'YTL', '', 9),
('01', 'en-US', 'SPECIFICFUNCTIONcurrency', 'RUB', 'RUB', '', 10);

-- 报警 1：点钞机自身报警（名称与提示为语言资源键）
INSERT INTO T_ALARMINFO (alarmid, alarmtype, alarmname, alarmprompt, picture, selfflag, serverid, serverversionno, validflag)
VALUES (1, '4', 'FAKEMMANAGER_DEFAULTALARMNAME', 'FAKEMMANAGER_DEFAULTALARMPROMPT', '', 'N', '', '', 'Y');
