/*
 * Keeps the local SQLite table of special functions (value-added services) in step with the server
 * and with the connected bill counter. update() pulls the server's item list, inserts messages for
 * new items, deletes local functions the server no longer lists, reloads the globals and then
 * signals waitServer. getOrderStatusViaServer() runs on USB connection events and waits up to two
 * seconds for that signal. It then adds rows the counter is missing and applies order states and
 * the language, currency and voice selections from the server, or defaults when the server call
 * fails. updateSpecificFunction() writes status "3" to one order row, and it and
 * getOrderStatusViaServer() notify subscribers through msgHandle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

using EvroRel.Common;

using com.calmenex.syririo.client.Common.DataBean;
using com.calmenex.syririo.client.Net;
using com.calmenex.syririo.client.ws;
using System.Windows;

namespace com.calmenex.syririo.client.Common
{
    /// <summary>
    /// 特殊功能设置
    /// </summary>
    class SpecificFunction
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger("syririoLogger");

        /// <summary>
        /// 特殊功能更新
        /// </summary>
        /// <param name="dsfinfo">有更新信息的特殊功能</param>
        public static string updateSpecificFunction(DownloadSpecificFunction dsfinfo, long commandid, string machineCode)
        {
            // Formats SQL_UPDATE_SPECIFICFUNCTION with the order number, fixed status "3" and the
            // command id, plus the main type, sub type and machine code that pick the row, then
            // runs it outside any transaction. It returns "OK" on success, otherwise a message
            // built from the exception.
            string sql = "";

            try
            {
                sql = string.Format(ConstsSQL.SQL_UPDATE_SPECIFICFUNCTION,
                    dsfinfo.orderNumber, "3", commandid,dsfinfo.mainType,dsfinfo.subType,machineCode);

                SQLiteDBManager.ExecuteSql(sql);

                // Subscribers are told only after the update succeeded. An exception thrown by a
                // handler lands in the catch below and is reported as a failure, although the row
                // is already written.
                if (msgHandle != null)
                {
                    msgHandle();
                }

            }
            catch (Exception e)
            {
                log.Error("增值服务更新失败！错误消息：", e);
                return "增值服务更新失败！错误消息：" + e.Message;
            }
            return "OK";
        }

        /// <summary>
        /// Parameterless notification, so handlers get no data and must reread the database or
        /// globals. It is raised here and in the finally of getOrderStatusViaServer, but not by
        /// update().
        /// </summary>
        public delegate void msg();
        public static event msg msgHandle;

        /// <summary>
        /// 获取全部的特殊功能
        /// </summary>
        public static void update()
        {
            // Any exception, including one from iterating a null result array, is logged and
            // swallowed, so callers see no outcome. On that path waitServer is left unset.
            try
            {
                WebServiceUtils ws = new WebServiceUtils();
                Enums.ResultType rtn;
                // The out parameter decides success. The cast assumes that individualGet answers
                // with a wsItem array.
                wsItem[] rs = (wsItem[])ws.requestServiceData(Enums.RequestType.individualGet, null, out rtn);
                if (rtn == Enums.ResultType.completed)
                {
                    ArrayList value = new ArrayList();
                    string sql;

                    bool findOK = false;
                    // Matched entries are removed from lfw as the loop goes, so afterwards lfw
                    // holds only the local functions the server no longer lists.
                    List<DataBean.SpecificFunction> lfw = GlobalsVars.SpecificFunction;
                    DataBean.SpecificFunction removeitem = null;

                    foreach (wsItem item in rs)
                    {
                        findOK = false;
                        foreach (DataBean.SpecificFunction sf in lfw)
                        {
                            // A server item matches a local function when mapItem equals the
                            // function type and key equals the item type, for example type
                            // "currency" with item "CNY".
                            if (item.mapItem == sf.specificfunctiontype && item.key == sf.itemtype)
                            {
                                findOK = true;
                                removeitem = sf;
                                break;
                            }
                        }

                        if (!findOK)
                        {
                            // An item with no local match becomes an insert into the message
                            // table, keyed by the current country and language codes and carrying
                            // the item's value and description.
                            sql = string.Format(ConstsSQL.SQL_INSERT_MESSAGE,
                                GlobalsVars.Countrycd, GlobalsVars.Langcd,
                                item.mapItem, item.key, item.value, item.itemDesc);
                            value.Add(sql);
                        }
                        else
                        {
                            // removeitem is not reset for each item. It is only used when findOK
                            // was set on this pass, so it is always the current match.
                            if (null != removeitem)
                            { lfw.Remove(removeitem); }
                        }
                    }

                    // Each leftover local function yields two statements: first drop its message
                    // row for the current language, then drop the function row itself.
                    foreach (DataBean.SpecificFunction sf in lfw)
                    {
                        sql = string.Format(ConstsSQL.SQL_DELETE_MESSAGE, GlobalsVars.Langcd, sf.itemtype);
                        value.Add(sql);
                        sql = string.Format(ConstsSQL.SQL_DELETE_SPECIFICFUNCTION, sf.specificfunctiontype,
                            sf.itemtype);
                        value.Add(sql);
                    }

                    // All inserts and deletes commit as one transaction. The globals are then
                    // reloaded from the database, and waitServer is signalled so that a waiting
                    // connection handler can go on with the fresh list.
                    SQLiteDBManager.ExecuteSqlTran(value);
                    GlobalValuesManager.setSpecificFunctionToGlobal();
                    waitServer.Set();
                }
                else
                {
                    // On this path waitServer is not set, so getOrderStatusViaServer continues
                    // after its two-second timeout.
                    log.Error("从服务器取得支持的个性功能失败！");
                }
            }
            catch (Exception e)
            {
                log.Error("从服务器取得支持的个性功能失败！", e);

            }
        }

        /// <summary>
        /// Starts unsignalled, and update() sets it once the sync has finished.
        /// getOrderStatusViaServer consumes it with a bounded wait and sets it again right away, so
        /// later connections pass straight through.
        /// </summary>
        static AutoResetEvent waitServer = new AutoResetEvent(false);

        // 从服务器更新点钞机相关增值服务状态
        public static void getOrderStatusViaServer(object sender, UsbConnectionEventArgs e) {
            try {
                // Runs for every USB connection change, but only a connect of a type "A" counter
                // builds rows. The finally below still raises msgHandle for disconnects and other
                // types.
                if (e.isConnected && GlobalStatus.CounterType == "A") { //只有点钞机连接时候才进入检索处理 20160926修改 对于多机型 只有A类型生成增值服务
                    log.Info("点钞机连接，生成该点钞机的增值服务");
                    ArrayList list = new ArrayList();
                    string status;
                    wrBillCounter blc = UsbServer.getBillCounter();
                    // Supported currencies are asked from the device only while the counter object
                    // has none. Each byte becomes a flag at the same index, so bytes {1,0,1} give
                    // {true,false,true}, and sf.Code later indexes this array.
                    if (blc.currencyType == null) {
                        // 取得点钞机支持的币种
                        log.Info("增值服务中取支持的币种");
                        byte[] currencyType = EvroRel.USBInterface.getCurrencyType();
                        if (currencyType != null) {
                            blc.currencyType = new bool[currencyType.Length];
                            for (int i = 0; i < currencyType.Length; i++) {
                                blc.currencyType[i] = (currencyType[i] != 0 ? true : false);
                            }
                        }
                    }
                    // Waits up to 2000 ms for update() to finish, then re-signals the event so the
                    // wait costs nothing next time.
                    waitServer.WaitOne(2000);
                    waitServer.Set();

                    // Only functions with no row yet for this machine are inserted. Non-currency
                    // items and CNY always qualify, while other currencies need a true flag at
                    // index sf.Code. With flags {true,false,true}, Code 2 qualifies and Code 3 is
                    // out of range and skipped.
                    foreach (DataBean.SpecificFunction sf in GlobalsVars.SpecificFunction) {
                        if (!SQLiteDBManager.Exists(string.Format(ConstsSQL.SQL_EXIST_SPECIFICFUNCTION,
                            sf.specificfunctiontype, sf.itemtype, GlobalsVars.Machineid))) {
                            //添加点钞机不存在的币种和语言设置
                            if ((sf.specificfunctiontype != "currency")
                                || (sf.itemtype == "CNY")
                                || (null != blc.currencyType
                                    && sf.Code < blc.currencyType.Length
                                    && blc.currencyType[sf.Code])) {
                                //插入待发送到点钞机的数据
                                if (sf.itemtype == "simplechinese" || sf.itemtype == "CNY") {
                                    status = "4";   // 直接完成状态
                                } else if (sf.itemtype == "chinese") {
                                    status = "3";   // 已处理状态
                                } else {
                                    status = "1";   // 已接收状态
                                }
                                list.Add(string.Format(ConstsSQL.SQL_INSERT_SPE_FROMSERVER,
                                    GlobalsVars.Machineid, sf.specificfunctiontype,
                                    sf.itemtype, "",
                                    status, sf.messagecontent));
                            }
                        }
                    }

                    // The inserts are only queued so far. They run together with the updates below
                    // in a single transaction.
                    WebServiceUtils ws = new WebServiceUtils();
                    Enums.ResultType rtn;
                    //取得服务器上所有增值服务
                    getIndividualOrderVOResult indivi =
                        (getIndividualOrderVOResult)ws.requestServiceData(
                        Enums.RequestType.individualStatus,
                        null, out rtn);
                    // A failed call, a null result or a null order array all take this fallback.
                    // It sets the language and currency switches and derives the selected entries
                    // from local state only.
                    if (rtn != Enums.ResultType.completed || indivi == null || indivi.individualOrderVo == null) {
                        //如果服务器取不到数据，使用默认的
                        log.Info("服务器取支持的增值服务订单状态失败，生成默认增值服务");
                        list.Add(string.Format(ConstsSQL.SQL_UPDATE_SPECIFICFUNCTION_SWITCH
                            , "3", GlobalsVars.Machineid, "language", "4"));
                        list.Add(string.Format(ConstsSQL.SQL_UPDATE_SPECIFICFUNCTION_SWITCH
                            , "3", GlobalsVars.Machineid, "currency", "4"));
                        foreach (DataBean.SpecificFunction sf in GlobalsVars.SpecificFunction) {
                            if (sf.specificfunctiontype == "language") {
                                // The language whose Code equals the current UI language index is
                                // marked as pressed. A currency is marked when the counter's
                                // switch flag at index Code is true, and a null or short switch
                                // array skips it.
                                if (GlobalStatus.getLanguage == sf.Code) {
                                    list.Add(string.Format(ConstsSQL.SQL_UPDATE_SPECIFICFUNCTION_BTNPRESS
                                        , "4", GlobalsVars.Machineid, "language", sf.itemtype));
                                }
                            } else if (sf.specificfunctiontype == "currency"
                                 && blc.currencyTypeSwitch != null
                                 && sf.Code < blc.currencyTypeSwitch.Length
                                 && blc.currencyTypeSwitch[sf.Code]) {
                                list.Add(string.Format(ConstsSQL.SQL_UPDATE_SPECIFICFUNCTION_BTNPRESS
                                    , "4", GlobalsVars.Machineid, "currency", sf.itemtype));
                            }
                        }
                        // Voice only gets its switch here, because without server data no voice
                        // item is known.
                        list.Add(string.Format(ConstsSQL.SQL_UPDATE_SPECIFICFUNCTION_SWITCH
                            , "3", GlobalsVars.Machineid, "voice", "4"));
                        SQLiteDBManager.ExecuteSqlTran(list);
                        // Returning inside try still runs the finally, so subscribers are notified
                        // on this path too.
                        return;
                    }

                    individualOrderVo[] list1 = indivi.individualOrderVo;
                    currency cs = indivi.currency;
                    string voice = indivi.voice;
                    language language = indivi.language;

                    // 服务器上存在的增值服务
                    foreach (individualOrderVo item in list1) {
                        // Server order state "1" maps to local "3", and any other value maps to
                        // "2". Rows are picked by the machine code, main type and sub type of the
                        // server item.
                        if (item.orderState == "1") {
                            status = "3";   // 已处理状态
                        } else {
                            status = "2";   // 等待处理状态
                        }
                        list.Add(string.Format(ConstsSQL.SQL_UPDATE_SPE_FROMSERVER,
                            item.orderNumber, status, item.machineCode, item.mainType, item.subType));
                    }

                    // 设置语逓信息
                    if (voice != null && voice != string.Empty) {
                        // Voice is switched on and its item pressed only when the server names a
                        // non-empty voice item.
                        list.Add(string.Format(ConstsSQL.SQL_UPDATE_SPECIFICFUNCTION_SWITCH
                            , "3", GlobalsVars.Machineid, "voice", "4"));
                        list.Add(string.Format(ConstsSQL.SQL_UPDATE_SPECIFICFUNCTION_BTNPRESS
                            , "4", GlobalsVars.Machineid, "voice", voice));
                    }

                    //设置币种和语言
                    list.Add(string.Format(ConstsSQL.SQL_UPDATE_SPECIFICFUNCTION_SWITCH
                        , "3", GlobalsVars.Machineid, "language", "4"));
                    // Language and currency are marked exactly as in the fallback path above.
                    list.Add(string.Format(ConstsSQL.SQL_UPDATE_SPECIFICFUNCTION_SWITCH
                        , "3", GlobalsVars.Machineid, "currency", "4"));
                    foreach (DataBean.SpecificFunction sf in GlobalsVars.SpecificFunction) {
                        if (sf.specificfunctiontype == "language") {
                            if (GlobalStatus.getLanguage == sf.Code) {
                                list.Add(string.Format(ConstsSQL.SQL_UPDATE_SPECIFICFUNCTION_BTNPRESS
                                    , "4", GlobalsVars.Machineid, "language", sf.itemtype));
                            }
                        } else if (sf.specificfunctiontype == "currency"
                                        && blc.currencyTypeSwitch != null
                                        && sf.Code < blc.currencyTypeSwitch.Length
                                        && blc.currencyTypeSwitch[sf.Code]) {
                            list.Add(string.Format(ConstsSQL.SQL_UPDATE_SPECIFICFUNCTION_BTNPRESS
                                , "4", GlobalsVars.Machineid, "currency", sf.itemtype));
                        }
                    }

                    // The queued inserts and the server-driven updates are run as one transaction.
                    SQLiteDBManager.ExecuteSqlTran(list);
                    log.Info("点钞机连接，成功生成对应的增值服务");
                }
            } catch (Exception e1) {
                log.Error("点钞机连接，更新增值服务界面出错！", e1);
            } finally {
                // Runs on every call, including the early return, disconnects, non-"A" counters
                // and errors.
                if (msgHandle != null) {
                    msgHandle();
                }
            }
        }

    }
}
