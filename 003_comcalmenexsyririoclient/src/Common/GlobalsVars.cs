/*
 * Holds the client's process-wide state as static fields behind getters and Set/Add/Clear methods.
 * That state covers login and permission data, a parameter dictionary loaded from a DataSet,
 * location and admin strings, daily totals per currency, upgrade metadata, timers and the tab user
 * controls. Several producer/consumer queues each have their own lock object around Enqueue,
 * Dequeue and Clear, and their Out methods return null instead of throwing when empty.
 * getSysParameter, and everything built on it (SummarySwitch, DetailSwitch, SetAutoRun), needs
 * SetParameterDictionary to have run first, because the dictionary starts out null. Status bar
 * messages are hidden and revived through a DelFlg flag rather than removed or duplicated.
 * setCommonCurrency turns the currency list into an array indexed by numeric currency type.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Data;
using log4net;
using com.calmenex.syririo.client.Common.DataBean;
using com.calmenex.syririo.client.UI.RealTimeView;
using com.calmenex.syririo.client.UI.DataSearch;
using com.calmenex.syririo.client.UI.StatisticalReports;
using com.calmenex.syririo.client.UI.ExchangeRate;
using com.calmenex.syririo.client.UI.FakeNoteManager;
using com.calmenex.syririo.client.UI.FakeNoteUpdate;
using com.calmenex.syririo.client.UI.Maintenance;
using com.calmenex.syririo.client.UI.SoftwareUpgrade;
using EvroRel.Common.DataBeans;
using System.Timers;

namespace com.calmenex.syririo.client.Common
{
    /// <summary>
    /// 全域変数　class
    /// </summary>
    class GlobalsVars
    {
        /// <summary>
        /// Named logger that writes the two error paths in this class: setCommonCurrency's failure
        /// and SetAutoRun's registry failure.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger("syririoLogger");

        #region パラメーター系

        /// <summary>
        /// ログイン情報
        /// </summary>
        private static ShopsInfo loginInfo = null;

        /// <summary>
        /// Returns the stored ShopsInfo reference itself, null until SetLoginInfo is called;
        /// callers share the one object rather than a copy.
        /// </summary>
        public static ShopsInfo LoginInfo
        {
            get { return loginInfo; }
        }

        /// <summary>
        /// Plain reference assignment with no lock or validation; passing null clears the login
        /// information.
        /// </summary>
        public static void SetLoginInfo(ShopsInfo val)
        {
            loginInfo = val;
        }

        /// <summary>
        /// 権限ファンクション
        /// </summary>
        private static ShopsPermission loginPermission = null;

        /// <summary>
        /// Null until SetLoginPermission runs, so permission checks made before login see null
        /// rather than an empty permission set.
        /// </summary>
        public static ShopsPermission LoginPermission
        {
            get { return loginPermission; }
        }

        public static void SetLoginPermission(ShopsPermission val)
        {
            loginPermission = val;
        }

        /// <summary>
        /// ロケール毎に外貨交換レート
        /// </summary>
        private static List<ExchangeRate> listExchangeRate = null;

        /// <summary>
        /// Returns the list instance last passed to SetExchangeRateList, or null before the first
        /// call; there is no copy, so edits through this getter change the shared list.
        /// </summary>
        public static List<ExchangeRate> ExchangeRateList
        {
            get { return listExchangeRate; }
        }

        public static void SetExchangeRateList(List<ExchangeRate> val)
        {
            listExchangeRate = val;
        }

        /// <summary>
        /// 币种信息
        /// </summary>
        private static List<CurrencyInfo> listCurrencyInfo = null;

        /// <summary>
        /// Null until SetCurrencyInfoList; setCommonCurrency builds its indexed array separately
        /// and is not called from this setter.
        /// </summary>
        public static List<CurrencyInfo> CurrencyInfoList
        {
            get { return listCurrencyInfo; }
        }

        public static void SetCurrencyInfoList(List<CurrencyInfo> val)
        {
            listCurrencyInfo = val;
        }

        /// <summary>
        /// 系统Parameters字典
        /// </summary>
        private static Dictionary<string, string> dicParameters = null;

        /// <summary>
        /// Looks the enum's ToString() name up as the key, so the database row's first column must
        /// match the enum member name exactly (case-sensitive, default string comparer). Returns
        /// null for a missing key. dicParameters is null until SetParameterDictionary has run, and
        /// a call before then throws NullReferenceException.
        /// </summary>
        public static string getSysParameter(Enums.SysParametersType key)
        {
            if (dicParameters.ContainsKey(key.ToString()))
            {
                return dicParameters[key.ToString()];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Parameters值獲取
        /// </summary>
        /// <param name="ds"></param>
        public static void SetParameterDictionary(DataSet ds)
        {
            // A fresh dictionary replaces the old one on every call, so a reload drops keys that
            // no longer come back. A null or empty DataSet leaves an empty dictionary, after which
            // every getSysParameter lookup returns null.
            dicParameters = new Dictionary<string, string>();
            // Only the first table is read; column 0 is taken as the key and column 1 as the
            // value.
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                // Dictionary.Add throws ArgumentException if two rows carry the same key, and the
                // (String) casts throw InvalidCastException on a DBNull cell. Either exception
                // leaves a partly filled dictionary already assigned to dicParameters.
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    //本地字典中本来没有这个key
                    dicParameters.Add((String)dr[0], (String)dr[1]);
                }
            }
        }

        /// <summary>
        /// 国家コード
        /// </summary>
        private static String strCountrycd = "";

        /// <summary>
        /// Starts as an empty string rather than null, so callers can concatenate or compare it
        /// before SetCountrycd runs.
        /// </summary>
        public static string Countrycd
        {
            get { return strCountrycd; }
        }

        public static void SetCountrycd(string val)
        {
            strCountrycd = val;
        }

        /// <summary>
        /// 言語コード
        /// </summary>
        private static String strLangcd = "";

        public static string Langcd
        {
            get { return strLangcd; }
        }

        public static void SetLangcd(string val)
        {
            strLangcd = val;
        }

        /// <summary>
        /// 本位币种
        /// </summary>
        private static string strLocalCurrency = "1";

        public static string LocalCurrency
        {
            get { return strLocalCurrency; }
        }

        /// <summary>
        /// Upper-cases the code before storing it, so "cny" is stored as "CNY"; a null argument
        /// throws NullReferenceException from ToUpper. The default before any call is "1".
        /// </summary>
        public static void SetLocalCurrency(String val)
        {
            strLocalCurrency = val.ToUpper();
        }

        /// <summary>
        /// 首次登陆时是否需要系统登录(柜员->admin)
        /// </summary>
        private static bool isFirstLogin = false;

        /// <summary>
        /// False until SetFirstLogin(true) is called.
        /// </summary>
        public static bool FirstLogin
        {
            get { return isFirstLogin; }
        }

        public static void SetFirstLogin(bool val)
        {
            isFirstLogin = val;
        }

        /// <summary>
        /// 管理员操作员ID
        /// </summary>
        private static String strAdminOperatorid = "";

        public static string AdminOperatorid
        {
            get { return strAdminOperatorid; }
        }

        public static void SetAdminOperatorid(String val)
        {
            strAdminOperatorid = val;
        }

        /// <summary>
        /// 管理员密码
        /// </summary>
        private static String strAdminPassword = "";

        /// <summary>
        /// Returns the stored admin password string exactly as it was set; this class does no
        /// transformation on it.
        /// </summary>
        public static string AdminPassword
        {
            get { return strAdminPassword; }
        }

        public static void SetAdminPassword(String val)
        {
            strAdminPassword = val;
        }

        /// <summary>
        /// 管理员姓名
        /// </summary>
        private static String strAdminNickName = "";

        public static string AdminNickName
        {
            get { return strAdminNickName; }
        }

        public static void SetAdminNickName(String val)
        {
            strAdminNickName = val;
        }

        /// <summary>
        /// 机器ID
        /// </summary>
        private static String strMachineid = "";

        public static String Machineid
        {
            get { return strMachineid; }
        }

        public static void SetMachineid(String val)
        {
            strMachineid = val;
        }

        /// <summary>
        /// 省名称
        /// </summary>
        private static String strProvinceName = "";

        public static String ProvinceName
        {
            get { return strProvinceName; }
        }

        public static void SetProvinceName(String val)
        {
            strProvinceName = val;
        }

        /// <summary>
        /// 市名称
        /// </summary>
        private static String strCityName = "";

        public static String CityName
        {
            get { return strCityName; }
        }

        public static void SetCityName(String val)
        {
            strCityName = val;
        }

        /// <summary>
        /// 地区名称
        /// </summary>
        private static String strDistrictName = "";

        public static String DistrictName
        {
            get { return strDistrictName; }
        }

        public static void SetDistrictName(String val)
        {
            strDistrictName = val;
        }

        /// <summary>
        /// 本日支出金额CNY
        /// </summary>
        private static int intTodayTotalCNY = 0;

        /// <summary>
        /// Each of these daily totals is an int that starts at 0 and is replaced whole by its
        /// setter, with no accumulation or locking here; callers that add to a total must read, add
        /// and set it back themselves.
        /// </summary>
        public static int TodayTotalCNY
        {
            get { return intTodayTotalCNY; }
        }

        public static void SetTodayTotalCNY(int val)
        {
            intTodayTotalCNY = val;
        }

        /// <summary>
        /// 本日支出金额USD
        /// </summary>
        private static int intTodayTotalUSD = 0;

        public static int TodayTotalUSD
        {
            get { return intTodayTotalUSD; }
        }

        public static void SetTodayTotalUSD(int val)
        {
            intTodayTotalUSD = val;
        }

        /// <summary>
        /// 本日支出金额JPY
        /// </summary>
        private static int intTodayTotalJPY = 0;

        public static int TodayTotalJPY
        {
            get { return intTodayTotalJPY; }
        }

        public static void SetTodayTotalJPY(int val)
        {
            intTodayTotalJPY = val;
        }

        /// <summary>
        /// 本日支出金额EUR
        /// </summary>
        private static int intTodayTotalEUR = 0;

        public static int TodayTotalEUR
        {
            get { return intTodayTotalEUR; }
        }

        public static void SetTodayTotalEUR(int val)
        {
            intTodayTotalEUR = val;
        }

        /// <summary>
        /// 本日支出金额HKD
        /// </summary>
        private static int intTodayTotalHKD = 0;

        public static int TodayTotalHKD
        {
            get { return intTodayTotalHKD; }
        }

        public static void SetTodayTotalHKD(int val)
        {
            intTodayTotalHKD = val;
        }

        /// <summary>
        /// 本日支出金额GBP
        /// </summary>
        private static int intTodayTotalGBP = 0;

        public static int TodayTotalGBP
        {
            get { return intTodayTotalGBP; }
        }

        public static void SetTodayTotalGBP(int val)
        {
            intTodayTotalGBP = val;
        }

        /// <summary>
        /// 本日支出金额RUB
        /// </summary>
        private static int intTodayTotalRUB = 0;

        public static int TodayTotalRUB
        {
            get { return intTodayTotalRUB; }
        }

        public static void SetTodayTotalRUB(int val)
        {
            intTodayTotalRUB = val;
        }

        /// <summary>
        /// 本日支出金额KER
        /// </summary>
        private static int intTodayTotalKER = 0;

        public static int TodayTotalKER
        {
            get { return intTodayTotalKER; }
        }

        public static void SetTodayTotalKER(int val)
        {
            intTodayTotalKER = val;
        }

        /// <summary>
        /// 本日支出金额CAD
        /// </summary>
        private static int intTodayTotalCAD = 0;

        public static int TodayTotalCAD
        {
            get { return intTodayTotalCAD; }
        }

        public static void SetTodayTotalCAD(int val)
        {
            intTodayTotalCAD = val;
        }

        /// <summary>
        /// 本日支出金额AUD
        /// </summary>
        private static int intTodayTotalAUD = 0;

        public static int TodayTotalAUD
        {
            get { return intTodayTotalAUD; }
        }

        public static void SetTodayTotalAUD(int val)
        {
            intTodayTotalAUD = val;
        }

        /// <summary>
        /// 本日支出金额YTL
        /// </summary>
        private static int intTodayTotalYTL = 0;

        public static int TodayTotalYTL
        {
            get { return intTodayTotalYTL; }
        }

        /// <summary>
        /// Despite its name, this setter writes intTodayTotalYTL, the value read back through
        /// TodayTotalYTL.
        /// </summary>
        public static void SetTodayTotalTRY(int val)
        {
            intTodayTotalYTL = val;
        }

        /// <summary>
        /// 清点批次
        /// </summary>
        private static int intCurrencyCountBatchNo = 0;

        public static int CurrencyCountBatchNo
        {
            get { return intCurrencyCountBatchNo; }
        }

        /// <summary>
        /// Replaces the batch number outright; nothing here increments it or guards concurrent
        /// writers.
        /// </summary>
        public static void SetCurrencyCountBatchNo(int val)
        {
            intCurrencyCountBatchNo = val;
        }

        /// <summary>
        /// 广告信息
        /// </summary>
        private static List<AdvertInfo> listAdvertInfo = null;

        /// <summary>
        /// The property shares the AdvertInfo name with its element type; inside this class the
        /// bare name refers to the property, so the type has to be written in full where needed.
        /// </summary>
        public static List<AdvertInfo> AdvertInfo
        {
            get { return listAdvertInfo; }
        }

        public static void SetAdvertInfo(List<AdvertInfo> val)
        {
            listAdvertInfo = val;
        }

        /// <summary>
        /// クイックボード機能
        /// </summary>
        private static List<FunctionBoard> listFunctionBoard = null;

        public static List<FunctionBoard> FunctionBoard
        {
            get { return listFunctionBoard; }
        }

        public static void SetFunctionBoard(List<FunctionBoard> val)
        {
            listFunctionBoard = val;
        }

        /// <summary>
        /// 明示号码机能
        /// </summary>
        private static List<DataBean.SpecificFunction> listSpecificFunction = null;

        /// <summary>
        /// The DataBean prefix picks the SpecificFunction type from this project's DataBean
        /// namespace; the property itself has the same name.
        /// </summary>
        public static List<DataBean.SpecificFunction> SpecificFunction
        {
            get { return listSpecificFunction; }
        }

        public static void SetSpecificFunction(List<DataBean.SpecificFunction> val)
        {
            listSpecificFunction = val;
        }

        /// <summary>
        /// 下载伪钞信息
        /// </summary>
        private static List<WaringFakeInfo> listPushDownInfo = new List<WaringFakeInfo>();

        /// <summary>
        /// Starts as an empty list, not null, so callers can iterate or Add before anything is
        /// pushed down. Unlike the upload list, Add and Clear on this list take no lock.
        /// </summary>
        public static List<WaringFakeInfo> PushDownFakeInfo
        {
            get { return listPushDownInfo; }
        }

        public static void AddPushDownFakeInfo(WaringFakeInfo val)
        {
            listPushDownInfo.Add(val);
        }

        public static void ClearPushDownFakeInfo()
        {
            listPushDownInfo.Clear();
        }

        /// <summary>
        /// たまっている伪钞上传的信息
        /// </summary>
        private static List<UploadFakeInfo> listUploadFakeInfo = new List<UploadFakeInfo>();

        /// <summary>
        /// Guards only the four mutators of listUploadFakeInfo; the UploadFakeInfo getter hands out
        /// the list without taking it.
        /// </summary>
        private static object lkUploadFake = new Object();  //锁

        public static List<UploadFakeInfo> UploadFakeInfo
        {
            get { return listUploadFakeInfo; }
        }

        /// <summary>
        /// Replaces the list reference under the lock; a caller that fetched the old list through
        /// the getter keeps working on the old instance, and later adds go to the new one.
        /// </summary>
        public static void SetUploadFakeInfo(List<UploadFakeInfo> val)
        {
            lock (lkUploadFake)
            {
                listUploadFakeInfo = val;
            }
        }

        public static void AddUploadFakeInfo(UploadFakeInfo val)
        {
            lock (lkUploadFake)
            {
                listUploadFakeInfo.Add(val);
            }
        }

        /// <summary>
        /// Removes by position; an index outside 0..Count-1 throws ArgumentOutOfRangeException from
        /// List.RemoveAt. Indexes taken before another thread's Remove can shift by one.
        /// </summary>
        public static void RemoveUploadFakeInfo(int val)
        {
            lock (lkUploadFake)
            {
                listUploadFakeInfo.RemoveAt(val);
            }
        }

        public static void ClearUploadFakeInfo()
        {
            lock (lkUploadFake)
            {
                listUploadFakeInfo.Clear();
            }
        }

        /// <summary>
        /// 版本情報
        /// </summary>
        private static List<VersionInfo> listVersionInfo = new List<VersionInfo>();

        /// <summary>
        /// Starts as an empty list; SetVersionInfo replaces the reference, while AddVersionInfo
        /// appends to whichever list is current.
        /// </summary>
        public static List<VersionInfo> VersionInfo
        {
            get { return listVersionInfo; }
        }

        public static void SetVersionInfo(List<VersionInfo> val)
        {
            listVersionInfo = val;
        }

        /// <summary>
        /// 版本情報リスト追加
        /// </summary>
        /// <param name="val"></param>
        public static void AddVersionInfo(VersionInfo val)
        {
            // No lock is taken here, and a null list set through SetVersionInfo would make this
            // throw.
            listVersionInfo.Add(val);
        }

        /// <summary>
        /// 在册机器ID
        /// </summary>
        private static String clientid = "";

        public static String ClientID
        {
            get { return clientid; }
        }

        public static void SetClientID(String val)
        {
            clientid = val;
        }

        /// <summary>
        /// 下载临时文件 ダウンロードフォルダ位置
        /// </summary>
        private static String swUpdateDir = Consts.currentDir + "swupdate\\";

        /// <summary>
        /// All three folder paths are built once, when the class is first initialised, from
        /// Consts.currentDir plus a subfolder name and a trailing backslash, so callers can append
        /// a file name directly. There are no setters.
        /// </summary>
        public static String SWUpdateDir
        {
            get { return swUpdateDir; }
        }

        /// <summary>
        /// 下载临时文件 バックアップフォルダ位置
        /// </summary>
        private static String swUpdateBackUpDir = Consts.currentDir + "backup\\";

        public static String SWUpdateBackUpDir
        {
            get { return swUpdateBackUpDir; }
        }

        /// <summary>
        /// MC数据下载位置
        /// </summary>
        private static String mcUpdateDir = Consts.currentDir + "mcupdate\\";

        public static String MCUpdateDir
        {
            get { return mcUpdateDir; }
        }

        /// <summary>
        /// 状态栏消息
        /// </summary>
        private static List<StatusMessage> listStatusMessage = new List<StatusMessage>();
        /// <summary>
        /// Each of the status message methods below takes this lock; the StatusMessage getter
        /// returns the list without it.
        /// </summary>
        private static Object obStatusMessageLock = new Object();    //StatusMessage锁

        public static List<StatusMessage> StatusMessage
        {
            get { return listStatusMessage; }
        }

        /// <summary>
        /// 状态消息初始化
        /// </summary>
        /// <param name="val"></param>
        public static void SetStatusMessage(List<StatusMessage> val)
        {
            // Swaps in a whole new list; entries flagged in the previous list are not carried
            // over.
            lock (obStatusMessageLock)
            {
                listStatusMessage = val;
            }
        }

        /// <summary>
        /// 状态栏消息删除
        /// </summary>
        /// <param name="mi"></param>
        /// <param name="strType"></param>
        public static void RemoveStatusMessage(Enums.MenuID mi, String strType)
        {
            // Soft delete: matching entries get DelFlg = true and stay in the list, so a later
            // AddStatusMessage for the same key can revive them. The loop does not break, so every
            // matching entry is flagged, not just the first.
            lock (obStatusMessageLock)
            {
                // FakeNoteUpdate messages match on MsgType alone and strType is ignored. Every
                // other menu also needs SubType to equal strType. Example: Remove(FakeNoteUpdate,
                // "x") flags all FakeNoteUpdate entries, while Remove(Maintenance, "a") flags only
                // Maintenance entries whose SubType is "a".
                for (int i = 0; i < listStatusMessage.Count; i++)
                {
                    //如果存在MenuId的消息
                    if (listStatusMessage[i].MsgType == mi && mi == Enums.MenuID.FakeNoteUpdate)
                    {
                        listStatusMessage[i].DelFlg = true;
                    }

                    // The mi != FakeNoteUpdate test keeps this branch from also applying to
                    // FakeNoteUpdate entries, which the branch above already handles without
                    // looking at SubType.
                    if (listStatusMessage[i].MsgType == mi && mi != Enums.MenuID.FakeNoteUpdate && listStatusMessage[i].SubType == strType)
                    {
                        listStatusMessage[i].DelFlg = true;
                    }
                }
            }
        }

        /// <summary>
        /// 状态栏消息添加
        /// </summary>
        /// <param name="val"></param>
        public static void AddStatusMessage(StatusMessage val)
        {
            // De-duplicates by the same key rules as RemoveStatusMessage: an existing match is
            // un-hidden instead of adding a second entry.
            lock (obStatusMessageLock)
            {
                // Set when an existing entry was revived; only when it stays false is val
                // appended.
                bool b = false;
                // Stops at the first match. Example: if the list holds {FakeNoteUpdate, "A",
                // DelFlg=true} and val is {FakeNoteUpdate, "B"}, the old entry gets DelFlg=false,
                // its SubType stays "A", and val is discarded.
                for (int i = 0; i < listStatusMessage.Count; i++)
                {
                    //如果存在MenuId相同但subType不同的消息
                    if (listStatusMessage[i].MsgType == val.MsgType && val.MsgType == Enums.MenuID.FakeNoteUpdate)
                    {
                        listStatusMessage[i].DelFlg = false;
                        b = true;
                        break;
                    }
                    
                    // For any menu other than FakeNoteUpdate, both MsgType and SubType must match.
                    // {Maintenance, "a"} against an existing {Maintenance, "b"} does not match, so
                    // val is appended as a new entry.
                    if (listStatusMessage[i].MsgType == val.MsgType && val.MsgType != Enums.MenuID.FakeNoteUpdate && listStatusMessage[i].SubType == val.SubType)
                    {
                        listStatusMessage[i].DelFlg = false;
                        b = true;
                        break;
                    }
                }

                // Only reached when no entry matched; val is appended as given, keeping whatever
                // DelFlg it carries.
                if (!b)
                {

                    listStatusMessage.Add(val);
                }
            }
        }

        /// <summary>
        /// 标签页可用
        /// </summary>
        private static bool boolChangeTabIsEnable = false;

        public static bool ChangeTabIsEnable
        {
            get { return boolChangeTabIsEnable; }
        }

        public static void SetChangeTabIsEnable(bool isenable)
        {
            boolChangeTabIsEnable = isenable;
        }

        /// <summary>
        /// 自检信息上传成功标志
        /// </summary>
        private static bool booSelfCheckInfoHasUpload = false;

        public static bool SelfCheckInfoHasUpload
        {
            get { return booSelfCheckInfoHasUpload; }
        }

        public static void SetSelfCheckHasUpload(bool val)
        {
            booSelfCheckInfoHasUpload = val;
        }

        /// <summary>
        /// 出入金信息 锁对象
        /// </summary>
        private static Object obClosingMoneyLock = new Object();

        /// <summary>
        /// 结账的出入金信息
        /// </summary>
        private static Queue<MoneyInfo> queueClosingMoneyInfo = new Queue<MoneyInfo>();

        /// <summary>
        /// 出入金信息入列 锁
        /// </summary>
        public static void ClosingMoneyInfoIn(MoneyInfo moneyInfo)
        {
            // Enqueue accepts null here, and ClosingMoneyInfoOut would then return null for it
            // just as it does for an empty queue.
            lock (obClosingMoneyLock)
            {
                queueClosingMoneyInfo.Enqueue(moneyInfo);
            }
        }

        /// <summary>
        /// 出入金信息队列出列 锁
        /// </summary>
        public static MoneyInfo ClosingMoneyInfoOut()
        {
            // The null default is what callers get when the queue is empty, so a null return means
            // there was nothing to take.
            MoneyInfo moneyInfo = null;
            lock (obClosingMoneyLock)
            {
                // The emptiness test runs inside the lock so no other Out call can drain the queue
                // between the test and Dequeue; Queue.Dequeue on an empty queue would throw
                // InvalidOperationException.
                if (ClosingMoneyInfoCount != 0)
                {
                    moneyInfo = queueClosingMoneyInfo.Dequeue();
                }
            }
            return moneyInfo;
        }

        /// <summary>
        /// 结账出入金判断
        /// </summary>
        public static int ClosingMoneyInfoCount
        {
            // Reads Count without taking the lock, so outside callers get a snapshot that can
            // change at once; the Out method re-checks it under the lock.
            get { return queueClosingMoneyInfo.Count; }
        }

        public static void ClearClosingMoneyInfo()
        {
            lock (obClosingMoneyLock)
            {
                queueClosingMoneyInfo.Clear();
            }
        }


        /// <summary>
        /// 出入金信息 锁对象
        /// </summary>
        private static Object obMoneyLock = new Object();

        /// <summary>
        /// 出入金信息
        /// </summary>
        private static Queue<MoneyInfoDB> queueMoneyInfo = new Queue<MoneyInfoDB>();

        /// <summary>
        /// 出入金信息入列 锁
        /// </summary>
        public static void MoneyInfoIn(MoneyInfoDB moneyInfo)
        {
            // Same enqueue pattern as the closing queue, on a separate lock, so the two queues
            // never block each other.
            lock (obMoneyLock)
            {
                queueMoneyInfo.Enqueue(moneyInfo);
            }
        }

        /// <summary>
        /// 出入金信息队列出列 锁
        /// </summary>
        public static MoneyInfoDB MoneyInfoOut()
        {
            // Returns null when the queue is empty instead of throwing; callers loop until they
            // get null.
            MoneyInfoDB moneyInfo = null;
            lock (obMoneyLock)
            {
                if (MoneyInfoCount != 0)
                {
                    moneyInfo = queueMoneyInfo.Dequeue();
                }
            }
            return moneyInfo;
        }

        /// <summary>
        /// 出入金判断
        /// </summary>
        public static int MoneyInfoCount
        {
            get { return queueMoneyInfo.Count; }
        }

        public static void ClearMoneyInfo()
        {
            lock (obMoneyLock)
            {
                queueMoneyInfo.Clear();
            }
        }


        //对比中的点钞信息
        private static List<MoneyInfoDB> listCompareMoneyInfo = new List<MoneyInfoDB>();

        //对比中的点钞信息额队列
        private static Queue<List<MoneyInfoDB>> queueCompareMoney = new Queue<List<MoneyInfoDB>>();

        /// <summary>
        /// 对比中的点钞信息额队列 锁对象
        /// </summary>
        private static Object obCompareMoneyLock = new Object();

        /// <summary>
        /// 对比中的点钞信息额队列 入列
        /// </summary>
        public static void CompareMoneyInfoIn(List<MoneyInfoDB> listMoneyInfo)
        {
            // Enqueues the list reference itself, so later changes made by the caller to that list
            // show up when it is dequeued or peeked.
            lock (obCompareMoneyLock)
            {
                queueCompareMoney.Enqueue(listMoneyInfo);
            }
        }

        /// <summary>
        /// 对比中的点钞信息额队列 出列
        /// </summary>
        public static List<MoneyInfoDB> CompareMoneyInfoOut()
        {
            // Takes a whole batch of MoneyInfoDB records at once, or null when no batch is
            // waiting.
            List<MoneyInfoDB> listMoneyInfo = null;
            lock (obCompareMoneyLock)
            {
                if (QueueCompareMoneyCount != 0)
                {
                    listMoneyInfo = queueCompareMoney.Dequeue();
                }
            }
            return listMoneyInfo;
        }

        /// <summary>
        /// 对比中的点钞信息额队列 检查无出列
        /// </summary>
        public static List<MoneyInfoDB> CompareMoneyInfoPeek()
        {
            // Same as CompareMoneyInfoOut but leaves the head batch in the queue; the returned
            // list is the very object still queued, so changes to it persist into the later
            // Dequeue.
            List<MoneyInfoDB> listMoneyInfo = null;
            lock (obCompareMoneyLock)
            {
                if (QueueCompareMoneyCount != 0)
                {
                    listMoneyInfo = queueCompareMoney.Peek();
                }
            }
            return listMoneyInfo;
        }

        /// <summary>
        /// 对比中的点钞信息额队列 数量
        /// </summary>
        public static int QueueCompareMoneyCount
        {
            // Unlocked read, also used inside the locked Out and Peek methods, which already hold
            // obCompareMoneyLock when they call it.
            get { return queueCompareMoney.Count; }
        }

        /// <summary>
        /// 对比中的点钞信息额队列 清空
        /// </summary>
        public static void ClearQueueCompareMoney()
        {
            lock (obCompareMoneyLock)
            {
                queueCompareMoney.Clear();
            }
        }

        /// <summary>
        /// 设置机具连接状态
        /// </summary>
        private static bool boolConnectStatus = false;

        /// <summary>
        /// Plain unlocked bool; false until SetConnectStatus(true).
        /// </summary>
        public static bool ConnectStatus
        {
            get { return boolConnectStatus; }
        }

        public static void SetConnectStatus(bool val)
        {
            boolConnectStatus = val;
        }


        /// <summary>
        /// 点钞信息 锁对象
        /// </summary>
        private static Object obSensorLock = new Object();

        /// <summary>
        /// 机具点钞信息
        /// </summary>
        private static Queue<MoneyInfoDB> queueSensorData = new Queue<MoneyInfoDB>();

        /// <summary>
        /// Per-note records from the counting device go in at the tail here and come out in arrival
        /// order through SensorDataOut.
        /// </summary>
        public static void SensorDataIn(MoneyInfoDB sensorData)
        {
            lock (obSensorLock)
            {
                queueSensorData.Enqueue(sensorData);
            }
        }

        /// <summary>
        /// Null means the sensor queue was empty at the moment of the locked check. This queue has
        /// no Clear method.
        /// </summary>
        public static MoneyInfoDB SensorDataOut()
        {
            MoneyInfoDB sensorData = null;
            lock (obSensorLock)
            {
                if (SensorDataCount != 0)
                {
                    sensorData = queueSensorData.Dequeue();
                }
            }
            return sensorData;
        }

        /// <summary>
        /// Unlocked snapshot of the sensor queue length.
        /// </summary>
        public static int SensorDataCount
        {
            get { return queueSensorData.Count; }
        }


        /// <summary>
        /// 警告模式下 锁对象
        /// </summary>
        private static Object obWaringLock = new Object();

        /// <summary>
        /// 警告伪钞信息 
        /// </summary>
        private static Queue<WaringFakeInfo> queueWaringFakeInfo = new Queue<WaringFakeInfo>();

        /// <summary>
        /// 警告模式下 入列
        /// </summary>
        public static void WaringFakeInfoIn(WaringFakeInfo fakeInfo)
        {
            // Queue of fake-note warnings, separate from the PushDownFakeInfo list and guarded by
            // its own lock.
            lock (obWaringLock)
            {
                queueWaringFakeInfo.Enqueue(fakeInfo);
            }
        }

        /// <summary>
        /// 警告模式下 出列
        /// </summary>
        public static WaringFakeInfo WaringFakeInfoOut()
        {
            // Returns the oldest warning, or null when none are waiting, using the same
            // check-then-dequeue under obWaringLock.
            WaringFakeInfo fakeInfo = null;
            lock (obWaringLock)
            {
                if (WaringFakeInfoCount != 0)
                {
                    fakeInfo = queueWaringFakeInfo.Dequeue();
                }
            }
            return fakeInfo;
        }

        /// <summary>
        /// 警告模式下 伪钞队列清空
        /// </summary>
        public static void ClearWaringFakeInfo()
        {
            lock (obWaringLock)
            {
                queueWaringFakeInfo.Clear();
            }
        }

        /// <summary>
        /// 警告模式下 伪钞队列数
        /// </summary>
        public static int WaringFakeInfoCount
        {
            get { return queueWaringFakeInfo.Count; }
        }

        /// <summary>
        /// 机具开机的日期
        /// </summary>
        private static string strClientOpendDate = DateTime.Now.ToString("yyyy-MM-dd", System.Globalization.DateTimeFormatInfo.InvariantInfo);
        /// <summary>
        /// Captured once, when the class is first initialised, in yyyy-MM-dd form with
        /// invariant-culture digits, so the text does not depend on the UI locale. It does not move
        /// forward past midnight unless SetClientOpendDate is called.
        /// </summary>
        public static string ClientOpendDate
        {
            get { return strClientOpendDate; }
        }

        public static void SetClientOpendDate(string val)
        {
            strClientOpendDate = val;
        }


        /// <summary>
        /// 获取クイックボード信息 多线程时用于等待
        /// </summary>
        private static bool boolFunctionBoardGot = false;

        /// <summary>
        /// Flag that other threads poll to wait for the quick-board data load; it is a plain static
        /// bool with no volatile or lock.
        /// </summary>
        public static bool FunctionBoardGot
        {
            get { return boolFunctionBoardGot; }
        }

        public static void SetFunctionBoardGot(bool val)
        {
            boolFunctionBoardGot = val;
        }


        /// <summary>
        /// 获取外货汇率信息 多线程时用于等待
        /// </summary>
        private static bool boolExchangeRateGot = false;

        /// <summary>
        /// Wait flag for the exchange-rate load, read and written like FunctionBoardGot with no
        /// synchronisation.
        /// </summary>
        public static bool ExchangeRateGot
        {
            get { return boolExchangeRateGot; }
        }

        public static void SetExchangeRateGot(bool val)
        {
            boolExchangeRateGot = val;
        }


        /// <summary>
        /// 数据上传线程
        /// </summary>
        private static System.Timers.Timer tmUploadCurrency = new System.Timers.Timer();

        /// <summary>
        /// One Timer instance for the life of the process; this class sets no interval, handler or
        /// Enabled state on it.
        /// </summary>
        public static System.Timers.Timer TimerUpload
        {
            get { return tmUploadCurrency; }
        }

        /// <summary>
        /// 汇率表和机能表更新
        /// </summary>
        private static System.Timers.Timer tmUpdateExchangeFunction = new System.Timers.Timer();

        /// <summary>
        /// Like TimerUpload, a single shared Timer that this class only creates and exposes.
        /// </summary>
        public static System.Timers.Timer TimerUpdateExchangeFunction
        {
            get { return tmUpdateExchangeFunction; }
        }

        /// <summary>
        /// 监听服务器情况
        /// </summary>
        private static System.Timers.Timer tmlistenServer = new System.Timers.Timer();

        /// <summary>
        /// Shared Timer instance, configured nowhere in this class.
        /// </summary>
        public static System.Timers.Timer TimerlistenServer
        {
            get { return tmlistenServer; }
        }


        /// <summary>
        /// 伪钞上传模式
        /// </summary>
        private static int intFakeNoteUploadMode = 0;

        /// <summary>
        /// Read without a lock even though the setter writes under obFakeNoteUploadLock.
        /// </summary>
        public static int FakeNoteUploadMode
        {
            get { return intFakeNoteUploadMode; }
        }

        public static void SetFakeNoteUploadMode(int val)
        {
            // obFakeNoteUploadLock is a static field declared at the end of the class; its
            // initialiser has run before any static method can be called.
            lock (obFakeNoteUploadLock)
            {
                intFakeNoteUploadMode = val;
            }
        }

        /// <summary>
        /// 自动点钞上传
        /// </summary>
        public static bool boolClosingCountMode = false;

        /// <summary>
        /// The backing field is also public, so a direct write to boolClosingCountMode has the same
        /// effect as SetClosingCountMode.
        /// </summary>
        public static bool ClosingCountMode
        {
            get { return boolClosingCountMode; }
        }

        public static void SetClosingCountMode(bool val)
        {
            boolClosingCountMode = val;
        }

        /// <summary>
        /// 异常提示窗口开启标志位
        /// </summary>
        public static bool boolFakeNoteWaringWindowOpend = false;

        /// <summary>
        /// As with the other public bool fields below, the field and this property read the same
        /// storage, so writes through either one are visible through both.
        /// </summary>
        public static bool FakeNoteWaringWindowOpend
        {
            get { return boolFakeNoteWaringWindowOpend; }
        }

        public static void SetFakeNoteWaringWindowOpend(bool val)
        {
            boolFakeNoteWaringWindowOpend = val;
        }

        /// <summary>
        /// 伪钞自动上传标志位
        /// </summary>
        public static bool boolFakeNoteAutoUpload = false;

        /// <summary>
        /// Separate from FakeNoteAutoUploading below: this one holds the auto-upload setting and
        /// the other is the in-progress flag, each with its own setter.
        /// </summary>
        public static bool FakeNoteAutoUpload
        {
            get { return boolFakeNoteAutoUpload; }
        }

        public static void SetFakeNoteAutoUpload(bool val)
        {
            boolFakeNoteAutoUpload = val;
        }

        /// <summary>
        /// 伪钞主动上传标志位
        /// </summary>
        public static bool boolFakeNoteAutoUploading = false;

        /// <summary>
        /// Plain bool with no lock; a check followed by a set across threads is not atomic.
        /// </summary>
        public static bool FakeNoteAutoUploading
        {
            get { return boolFakeNoteAutoUploading; }
        }

        public static void SetFakeNoteAutoUploading(bool val)
        {
            boolFakeNoteAutoUploading = val;
        }

        /// <summary>
        /// 手动比对时 检测当前查看索引
        /// </summary>
        public static int intCompareIndex = -1;

        /// <summary>
        /// 手动比对时 判断是否开始比对
        /// </summary>
        public static int intCompareCount = 0;

        /// <summary>
        /// 伪钞比对模式 对比时的数据
        /// </summary>
        public static List<MoneyInfoDB> CompareMoneyInfo
        {
            // Exposes the list used by the comparison mode. Add and Clear lock obCompareLock,
            // which is a different object from the lock that guards queueCompareMoney.
            get { return listCompareMoneyInfo; }
        }

        /// <summary>
        /// 伪钞比对模式 对比时的数据
        /// </summary>
        public static void AddCompareMoneyInfo(MoneyInfoDB val)
        {
            // Appends one record under obCompareLock; readers using the getter do not take that
            // lock.
            lock (obCompareLock)
            {
                listCompareMoneyInfo.Add(val);
            }
        }

        /// <summary>
        /// 伪钞比对模式 对比时的数据
        /// </summary>
        public static void ClearCompareMoneyInfo()
        {
            // Empties the list in place, so any caller holding the reference from the getter sees
            // it become empty.
            lock (obCompareLock)
            {
                listCompareMoneyInfo.Clear();
            }
        }

        /// <summary>
        /// 设置信息显示
        /// </summary>
        private static int intRGBImageStatus = 0;

        /// <summary>
        /// Stores an int status code with no range check; its default is 0.
        /// </summary>
        public static void SetIntRGBImageStatus(int val)
        {
            intRGBImageStatus = val;
        }

        public static int IntRGBImageStatus
        {
            get { return intRGBImageStatus; }
        }

        /// <summary>
        /// 点钞抄写　上传成功标志
        /// </summary>
        private static bool boolSummaryUploaded = false;

        /// <summary>
        /// False until SetSummaryUploaded(true) is called.
        /// </summary>
        public static bool SummaryUploaded
        {
            get { return boolSummaryUploaded; }
        }

        public static void SetSummaryUploaded(bool val)
        {
            boolSummaryUploaded = val;
        }

        public static string SummarySwitch
        {
            get
            {
                // Goes through getSysParameter, so it throws NullReferenceException if
                // SetParameterDictionary has not run yet.
                string val = getSysParameter(Enums.SysParametersType.CURRENCYUPLOAD_SUMMARY_SWITCH);
                if (val == null)
                {
                    // A missing parameter defaults to "N"; any stored value, including an empty
                    // string, is returned unchanged.
                    return "N";
                }
                else
                {
                    return val;
                }
            }
        }

        public static string DetailSwitch
        {
            get
            {
                // Same lookup as SummarySwitch, with the same need for the dictionary to be
                // loaded.
                string val = getSysParameter(Enums.SysParametersType.CURRENCYUPLOAD_DETAIL_SWITCH);
                if (val == null)
                {
                    // The detail switch defaults to "Y" when no row supplies it, the opposite of
                    // the summary default.
                    return "Y";
                }
                else
                {
                    return val;
                }
            }
        }

        /// <summary>
        /// 监听上传服务器情况
        /// </summary>
        private static System.Timers.Timer tmlistenFakeNoteUploadServer = new System.Timers.Timer();

        /// <summary>
        /// Another shared Timer, exposed under a property name that differs from its field name.
        /// </summary>
        public static System.Timers.Timer TimerlistenUploadServer
        {
            get { return tmlistenFakeNoteUploadServer; }
        }

        /// <summary>
        /// 通用货币信息
        /// </summary>
        private static CurrencyInfo[] commonCurrency = null;

        /// <summary>
        /// Builds a lookup array in which index n holds the CurrencyInfo whose currencytype parses
        /// to n, so callers can fetch a currency by its numeric code without searching.
        /// </summary>
        public static void setCommonCurrency(List<CurrencyInfo> curList)
        {
            // A null list returns early and keeps whatever array an earlier call built.
            if (curList == null)
            {
                return;
            }
            try
            {
                // Starting the maximum at 0 means the array always has at least one slot; an empty
                // list gives an array of length 1 holding null.
                int ctype = 0;
                int tmp = 0;
                foreach (CurrencyInfo c in curList)
                {
                    // Entries whose currencytype does not parse as an int are skipped in both
                    // passes and never appear in the array.
                    if (int.TryParse(c.currencytype, out tmp))
                    {
                        if (tmp > ctype)
                        {
                            ctype = tmp;
                        }
                    }
                }
                // Length is the largest parsed type plus one. Example: types "1", "3" and "x" give
                // ctype 3 and a length-4 array, with [1] and [3] filled, [0] and [2] null, and "x"
                // left out.
                commonCurrency = new CurrencyInfo[ctype + 1];
                foreach (CurrencyInfo c in curList)
                {
                    if (int.TryParse(c.currencytype, out tmp))
                    {
                            // If two entries parse to the same number, the later one in the list
                            // overwrites the earlier. A negative number such as "-1" throws
                            // IndexOutOfRangeException here, which the catch handles.
                            commonCurrency[tmp] = c;
                    }
                }

            }
            catch (Exception ex)
            {
                // On any exception, the array is set to null rather than kept half-filled, so
                // CommonCurrency returns null after a failed build.
                commonCurrency = null;
                log.Error("币种名称生成数组时出错:" + ex.Message);
            }
        }

        /// <summary>
        /// Null before the first successful setCommonCurrency and after a failed one; callers index
        /// it by numeric currency type and must check for null and for holes.
        /// </summary>
        public static CurrencyInfo[] CommonCurrency
        {
            get { return commonCurrency; }
        }

        /// <summary>
        /// 数数器类型
        /// </summary>
        private static string strCounterType = "";

        /// <summary>
        /// Empty string until SetCounterType is called.
        /// </summary>
        public static string CounterType
        {
            get
            {
                return strCounterType;
            }
        }

        public static void SetCounterType(string val)
        {
            strCounterType = val;
        }

        //本地升级更新地址
        private static string strBtypeUpdateUrl = null;

        /// <summary>
        /// The Btype fields below (URL, new version, MD5, remark) are independent nullable strings,
        /// each replaced whole by its own setter.
        /// </summary>
        public static void SetBtypeUpdateUrl(string url)
        {
            strBtypeUpdateUrl = url;
        }

        public static string BtypeUpdateUrl
        {
            get { return strBtypeUpdateUrl; }
        }

        //远程升级新版本
        private static string strBtypeNewVersion = null;

        /// <summary>
        /// This setter starts with a lower-case letter, unlike SetBtypeMD5 and the other setters
        /// beside it.
        /// </summary>
        public static void setBtypeNewVersion(string ver)
        {
            strBtypeNewVersion = ver;
        }

        public static string BtypeNewVersion
        {
            get { return strBtypeNewVersion; }
        }

        //远程升级MD5
        private static string strBtypeMD5 = null;

        public static void SetBtypeMD5(string md5)
        {
            strBtypeMD5 = md5;
        }

        public static string BtypeMD5
        {
            get { return strBtypeMD5; }
        }


        //远程升级备注
        private static string strBtypeRemark = null;

        public static void SetBtypeRemark(string remark)
        {
            strBtypeRemark = remark;
        }

        public static string BtypeRemark
        {
            get { return strBtypeRemark; }
        }

        //是否是旧型号机具
        private static bool isOldBtype = false;

        /// <summary>
        /// Only the exact, case-sensitive string "Y" turns the flag on. "y", "N", "" and null all
        /// store false.
        /// </summary>
        public static void SetIsOldBtype(string strOldBtype)
        {
            isOldBtype = ("Y" == strOldBtype ? true : false);
        }

        public static bool IsOldBtype
        {
            get { return isOldBtype; }
        }


        //本地升级更新地址
        private static string strZRBtypeUpdateUrl = null;

        /// <summary>
        /// The ZRBtype fields mirror the Btype group one for one, with separate storage so the two
        /// upgrade channels do not overwrite each other.
        /// </summary>
        public static void SetZRBtypeUpdateUrl(string url)
        {
            strZRBtypeUpdateUrl = url;
        }

        public static string ZRBtypeUpdateUrl
        {
            get { return strZRBtypeUpdateUrl; }
        }

        //远程升级新版本
        private static string strZRBtypeNewVersion = null;

        public static void setZRBtypeNewVersion(string ver)
        {
            strZRBtypeNewVersion = ver;
        }

        public static string ZRBtypeNewVersion
        {
            get { return strZRBtypeNewVersion; }
        }

        //远程升级MD5
        private static string strZRBtypeMD5 = null;

        public static void SetZRBtypeMD5(string md5)
        {
            strZRBtypeMD5 = md5;
        }

        public static string ZRBtypeMD5
        {
            get { return strZRBtypeMD5; }
        }


        //远程升级备注
        private static string strZRBtypeRemark = null;

        public static void SetZRBtypeRemark(string remark)
        {
            strZRBtypeRemark = remark;
        }

        public static string ZRBtypeRemark
        {
            get { return strZRBtypeRemark; }
        }

        /// <summary>
        /// Recomputed on every read from App.args0.
        /// </summary>
        public static bool isAutoRun
        {
            get
            {
                // string.Contains is ordinal and case-sensitive, so "autorun" matches anywhere
                // inside the argument, for example "--autorun=1", but "AutoRun" does not.
                if (App.args0 != null && App.args0.Contains("autorun"))
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Writes the "syririo" value under the current user's Run key, which Windows reads at logon
        /// to start programs. Returns false after logging on any exception. That includes the
        /// NullReferenceException from getSysParameter when the parameters are not loaded yet.
        /// </summary>
        public static bool SetAutoRun(string filePath)
        {
            // This name is the value name written under the Run key; Windows launches the string
            // stored there at user logon.
            string name = "syririo";                       //设置开机自启动的键名
            bool result = false;    //记录该操作是否成功
            try
            {
                // The path is walked one segment at a time under HKEY_CURRENT_USER. The leading
                // backslash makes Split return an empty first segment.
                string runpath = @"\Software\Microsoft\Windows\CurrentVersion\Run";
                string[] subkeyArr = runpath.Split(@"\".ToCharArray());
                RegistryKey hkml = Registry.CurrentUser;
                RegistryKey key2;
                // Each segment is opened writable, or created if it is missing, and hkml moves
                // down one level each pass, ending at the Run key.
                for (int i = 0; i < subkeyArr.Length; i++)
                {
                    key2 = hkml.OpenSubKey(subkeyArr[i], true);
                    if (key2 == null)
                    {
                        hkml = hkml.CreateSubKey(subkeyArr[i]);
                    }
                    else
                    {
                        hkml = key2;
                    }
                }


                // Stays empty when autorun is switched off, so the value is still written, but
                // with an empty string, rather than deleted.
                string applName = @"";

                // Only an explicit "N" disables autorun. A missing ISAUTORUN parameter returns
                // null, and !"N".Equals(null) is true, so filePath is written. If the parameter
                // dictionary is still null, this line throws and the catch returns false.
                if (!"N".Equals(GlobalsVars.getSysParameter(Enums.SysParametersType.ISAUTORUN)))
                {
                    applName = filePath;
                }
                
                // SetValue with a string stores a REG_SZ value and overwrites any earlier value of
                // the same name.
                hkml.SetValue(name, applName);
                hkml.Close();

                // Reached only when every registry call succeeded; any exception skips it and
                // returns false after logging.
                result = true;
            }
            catch (Exception ex)
            {
                log.Error("设置自启动或取消自启动失败：", ex);
                result = false;
            }
            return result;
        }

        #endregion

        /// <summary>
        /// Static references to each tab's user control, all null until assigned, so callers must
        /// check for null before use.
        /// </summary>
        public static RealTimeViewUserControl rtvUC = null;
        public static DataSearchUserControl dsUC = null;
        public static StatisticalReportsUserControl srUC = null;
        public static ExchangeRateUserControl erUC = null;
        public static FakeNoteManagerUserControl fnmUC = null;
        public static FakeNoteUpdateUserControl fnuUC = null;
        public static MaintenanceUserControl mUC = null;
        public static SoftwareUpgradeUserControl suUC = null;

        /// <summary>
        /// Public field with no setter, lock or default list; it stays null until assigned
        /// directly.
        /// </summary>
        public static List<tellerInfo> tellerList = null;

        /// <summary>
        /// Lock object used only by SetFakeNoteUploadMode.
        /// </summary>
        private static object obFakeNoteUploadLock = new Object();    //FakeNoteUpload锁

        /// <summary>
        /// Lock object used by AddCompareMoneyInfo and ClearCompareMoneyInfo; it is distinct from
        /// obCompareMoneyLock, which guards queueCompareMoney.
        /// </summary>
        private static Object obCompareLock = new Object();     //点钞比对锁
    }
}
