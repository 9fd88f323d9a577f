/*
 * Talks to the remote service for the client: a timer-driven heartbeat pulls server commands and
 * hands each one to a command object on the thread pool, two more timer handlers push locally
 * stored counting records and fake-note images and then mark or delete the rows the server
 * accepted, and two dispatch methods map a request or feedback enum onto the matching web-service
 * call. Calls to the main service go through GetInstance, which builds a fresh client from the
 * configured URL after setting the certificate policy. Each timer handler disables its timer,
 * rereads the interval from system parameters, does its work and re-enables the timer at the end,
 * so a slow round trip never overlaps the next tick. The heartbeat reports its outcome through
 * GlobalsVars.SetConnectStatus, and the other methods read GlobalsVars.ConnectStatus to skip some
 * calls while offline.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

using System.Data;
using EvroRel.Common;
using System.Runtime.CompilerServices;
using System.IO;
using System.Net;
using System.Threading;

using com.calmenex.syririo.client.Common;
using com.calmenex.syririo.client.Common.DataBean;
using com.calmenex.syririo.client.Common.Enums;
using com.calmenex.syririo.client.ws;

namespace com.calmenex.syririo.client.Net
{
    /// <summary>
    /// 分装请求WebService的接口
    /// </summary>
    class WebServiceUtils
    {
        /// <summary>
        /// Holds the most recent client built by GetInstance; each call replaces it, and the
        /// methods here work with the returned local reference rather than reading this field.
        /// </summary>
        private static SyriRioServiceClient server = null;
        /// <summary>
        /// Shared log4net logger named "syririoLogger"; the public methods log their start and end
        /// at Info level and failures at Error level.
        /// </summary>
        private static readonly log4net.ILog log =
    log4net.LogManager.GetLogger("syririoLogger");

        /// <summary>
        /// Builds a new service client on every call, so each request picks up the current
        /// WEBSERVICE_URL parameter; the certificate policy is set first so it is in place before
        /// the client connects, and "SyriRioServicePort" is passed as the endpoint name with the
        /// URL as the address.
        /// </summary>
        private SyriRioServiceClient GetInstance()
        {
            CertificateUtil.SetCertificatePolicy();
            string strUrl = GlobalsVars.getSysParameter(com.calmenex.syririo.client.Common.Enums.SysParametersType.WEBSERVICE_URL);
            server = new SyriRioServiceClient("SyriRioServicePort", strUrl);
            return server;
        }

        /// <summary>
        /// 向服务端发送心跳,,并接收服务端传输的指令,
        /// 并调用命令控制器，产生新的线程执行命令。
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        public void listenServerBeat(Object source, System.Timers.ElapsedEventArgs e)
        {
            log.Info("访问服务器心跳开始！");
            // Disabling this timer for the whole run and re-enabling it in finally keeps
            // heartbeats from overlapping when the server is slow; the finally also runs on the
            // early return taken when no commands arrive.
            System.Timers.Timer objTimer = GlobalsVars.TimerlistenServer;
            try
            {
                objTimer.Enabled = false;
                // The interval is reread on each tick, so a changed SERVER_HEART_BEAT_TIME takes
                // effect from the next one; 60000 is the default handed to StrToInt, which for a
                // timer interval in milliseconds is one minute.
                objTimer.Interval = ConvertUtils.StrToInt(GlobalsVars.getSysParameter(SysParametersType.SERVER_HEART_BEAT_TIME), 60000);
                heartBeatResult objResult = null;
                // Machine id, client id, admin credentials and the device status flag go into the
                // heartbeat request; a null result means the HTTP call, the read or the JSON parse
                // failed or returned nothing.
                objResult = this.getHeartBeatContent(GlobalsVars.Machineid, GlobalsVars.ClientID, GlobalsVars.AdminOperatorid, GlobalsVars.AdminPassword,GlobalStatus.Devicestatus);
                // Only errorCode "0" counts as a live connection; any other code or a null result
                // marks the client offline in the else branch, and a thrown exception does the
                // same in the catch.
                if (objResult != null && "0" == objResult.errorCode)
                {
                    GlobalsVars.SetConnectStatus(true);
                    // No commands is the normal idle case; returning here still runs the finally,
                    // which re-enables the timer.
                    if (objResult.cmdList == null || objResult.cmdList.Length == 0)
                    {
                        return;
                    }
                    HeartBeatBean objHeartBeatBean = null;

                    foreach (command objCommandVo in objResult.cmdList)
                    {
                        // A new bean is built per command because each one is handed to a pool
                        // thread as its state; sharing one bean would let a later command
                        // overwrite fields an earlier worker is still reading.
                        objHeartBeatBean = new HeartBeatBean();
                        objHeartBeatBean.commandid = objCommandVo.cmdId;
                        objHeartBeatBean.commandcd = objCommandVo.cmdCode;
                        objHeartBeatBean.content = objCommandVo.cmdBody;
                        objHeartBeatBean.machineCode = objCommandVo.machineCode;
                        log.Info(String.Format("接受到指令：{0} {1} {2}......", objHeartBeatBean.commandid, objHeartBeatBean.commandcd, objHeartBeatBean.content));

                        // Commands with an empty body are logged but otherwise dropped: no
                        // acknowledgement is sent and no handler runs.
                        if (!CheckUtils.IsStrNullOrEmpty(objHeartBeatBean.content))
                        {
                            // Acceptance is reported before a handler is chosen, so a command with
                            // an unknown code is still acknowledged, and a rejected C0003 to C0005
                            // sends both "accepted" and then "failed" for the same id.
                            feedBackCommandResult(objCommandVo.cmdId, objCommandVo.cmdCode, "accepted", null);
                            CommandBase commandObj = null;
                            // Several codes share a handler class (C0001 and C0013, C0002 to
                            // C0005, C0007 and C0008, C0010 and C0012); any code not listed leaves
                            // commandObj null, so nothing is queued for it.
                            switch (objHeartBeatBean.commandcd)
                            {
                                case "C0001":
                                    commandObj = new CommandAdvertDownload();
                                    break;
                                case "C0004":
                                case "C0005":
                                case "C0003":
                                case "C0002":
                                    // C0002 always proceeds; C0003, C0004 and C0005 need a machine
                                    // id that is not the empty string, and otherwise report
                                    // "failed" and queue nothing.
                                    if (objHeartBeatBean.commandcd != "C0002" && GlobalsVars.Machineid=="")
                                    {
                                        feedBackCommandResult(objCommandVo.cmdId, objCommandVo.cmdCode, "failed", null);
                                    }
                                    else
                                    {
                                        commandObj = new CommandSoftwareDownload();
                                    }
                                    break;
                                case "C0006":
                                    commandObj = new CommandDeviceBlackListDownload();
                                    break;
                                case "C0007":
                                case "C0008":
                                    commandObj = new CommandClientBlackListDownload();
                                    break;
                                case "C0009":
                                    commandObj = new CommandSpecificFunctionDownload();
                                    break;
                                case "C0010":
                                    commandObj = new CommandSQLExcute();
                                    break;
                                case "C0011":
                                    commandObj = new CommandMachineRepair();
                                    break;
                                case "C0012":
                                    commandObj = new CommandSQLExcute();
                                    break;
                                case "C0013":
                                    commandObj = new CommandAdvertDownload();
                                    break;
                                case "C0014":
                                    commandObj = new CommandQueryCurrencyInfo();
                                    break;
                                case "C0015":
                                    commandObj = new CommandTurnUploadSwitch();
                                    break;
                                case "C0016":
                                    commandObj = new CommandShowAnimateWindow();
                                    break;
                                default:
                                    break;
                            }
                            if (commandObj != null)
                            {
                                // excuteCommand runs on a pool thread with the bean as its state,
                                // so this loop moves on to the next command without waiting for
                                // the previous one to finish.
                                WaitCallback waitCallback = new WaitCallback(commandObj.excuteCommand);
                                // The pool limits are reapplied from parameters before each
                                // queueing, defaulting to 30 worker and 30 I/O threads;
                                // ThreadPool.SetMaxThreads changes the limits for the whole
                                // process, not just for these commands.
                                ThreadPool.SetMaxThreads(ConvertUtils.StrToInt(GlobalsVars.getSysParameter(SysParametersType.SERVER_HEART_BEAT_MAX_THREAD), 30), ConvertUtils.StrToInt(GlobalsVars.getSysParameter(SysParametersType.SERVER_HEART_BEAT_MAX_IO_THREAD), 30));
                                ThreadPool.QueueUserWorkItem(waitCallback, objHeartBeatBean);
                            }
                            
                        }

                    }
                }
                else
                {
                    GlobalsVars.SetConnectStatus(false);
                }
            }
            catch (Exception ex)
            {
                // Any exception, whether from the heartbeat request or from dispatching a command,
                // counts as a lost connection, which the upload handlers and the offline checks in
                // the request methods then see until a heartbeat succeeds again.
                GlobalsVars.SetConnectStatus(false);
                log.Error("处理服务器心跳出错！",ex);
            }
            finally
            {
                objTimer.Enabled = true;
                log.Info("访问服务器心跳结束！");
            }

        }
        /// <summary>
        /// 反馈服务端指令的执行结果
        /// </summary>
        /// <param name="lngCommandid"></param>
        /// <param name="strCommandCD"></param>
        /// <param name="strStatus"></param>
        /// <param name="strErrMsg"></param>
        /// <returns></returns>
        public ResultType feedBackCommandResult(long lngCommandid, String strCommandCD, String strStatus, String strErrMsg)
        {
            // Reports a command's status to the server by id and code; listenServerBeat calls it
            // with "accepted" or "failed" and a null message. The initial failure value is always
            // replaced: success once cmdFeedback returns, exception if it throws, and the server's
            // reply is not examined.
            log.Info("向服务器反馈心跳执行结果开始！" + strCommandCD);
            ResultType resulttype = ResultType.failure;
            try
            {
                SyriRioServiceClient client = this.GetInstance();
                String strTmpErrMsg = strErrMsg;
                // Messages longer than 64 characters are cut to their first 63; a 100-character
                // message is sent as 63 characters, while one of exactly 64 passes unchanged and a
                // null or empty message is passed through as it is.
                if (!CheckUtils.IsStrNullOrEmpty(strTmpErrMsg) && strTmpErrMsg.Length > 64)
                {
                    strTmpErrMsg = strTmpErrMsg.Substring(0, 63);
                }
                // The command id is sent as its decimal string, together with the global client
                // id.
                client.cmdFeedback(GlobalsVars.ClientID, Convert.ToString(lngCommandid), strCommandCD, strStatus, strTmpErrMsg);
                resulttype = ResultType.success;
            }
            catch (Exception ex)
            {
                resulttype = ResultType.exception;                
                log.Error("调用接口发生异常WebServiceUtils.cmdFeedback", ex);
            }
            log.Info("向服务器反馈心跳执行结果结束！" + strCommandCD);
            return resulttype;
        }

        /// <summary>
        /// 获取服务器数据
        /// </summary>
        /// <param name="requestType"></param>
        /// <param name="requestBean"></param>
        /// <param name="returnType"></param>
        /// <returns></returns>
        public Object requestServiceData(RequestType requestType, object requestBean, out ResultType returnType)
        {
            // Dispatches a RequestType to one service call, casting requestBean to the type that
            // case expects; a wrong bean type throws InvalidCastException, which the catch turns
            // into a null result with returnType exception.
            log.Info("从服务端接口取数据开始！" + requestType);

            object oRet = null;
            baseResult objBaseResult = null;
            returnType = ResultType.failure;
            // Offline, only the five request types below are refused up front, returning null with
            // returnType failure; every other type still tries the service even though the last
            // heartbeat failed.
            if (!GlobalsVars.ConnectStatus)
            {
                if (requestType == RequestType.isUpdate || requestType == RequestType.updateSoftware || requestType == RequestType.uploadFakeNote ||
                    requestType == RequestType.createOrder || requestType == RequestType.individualSoftware)
                {
                    log.Info("未连接服务器！");
                    return oRet;
                }
            }


            try
            {
                SyriRioServiceClient client = this.GetInstance();
                // Most cases set success without checking the reply's errorCode; only the four
                // area lookups inspect it and return "code:message" text on failure, so callers
                // must check returnType before casting the returned object.
                switch (requestType)
                {
                    case RequestType.updateFakeInfo:
                        //获取更新的假币名单信息
                        wsBlackPackageClient[] CBkgPackage = (wsBlackPackageClient[])requestBean;
                        // The caller's package array is passed through unchanged, and only the
                        // returned blackPkgList is handed back.
                        objBaseResult = client.getClientBlackPackage(GlobalsVars.Machineid, GlobalsVars.ClientID, CBkgPackage);
                        oRet = ((getClientBlackPackageResult)objBaseResult).blackPkgList;
                        returnType = ResultType.success;
                        break;
                    case RequestType.updateSoftware:
                        VersionInfo objVersionInfo = (VersionInfo)requestBean;
                        // versiontype and latestversionno come from the caller's VersionInfo; the
                        // fourth argument is always the literal "1".
                        objBaseResult = client.getSoftwareUpgrade(GlobalsVars.Machineid, GlobalsVars.ClientID, objVersionInfo.versiontype,"1", objVersionInfo.latestversionno);
                        oRet = ((getSoftwareUpgradeResult)objBaseResult).wsSoftwareUpgrade;
                        returnType = ResultType.success;
                        break;
                    case RequestType.uploadFakeNote:
                        UploadFakeInfo objUploadFakeInfo = (UploadFakeInfo)requestBean;
                        // Nothing is read from this reply, so the result stays null and success
                        // means only that the call did not throw.
                        client.uploadFakeMoneyWithImage(GlobalsVars.Machineid, GlobalsVars.ClientID, objUploadFakeInfo.CurrencyNO, objUploadFakeInfo.CurrencyTypeUpload, objUploadFakeInfo.CurrencyValue, objUploadFakeInfo.BusinessTypeUpload, objUploadFakeInfo.RealMoneyUpload, objUploadFakeInfo.WaringCodeUpload, objUploadFakeInfo.FileInfo);
                        returnType = ResultType.success;
                        break;
                    case RequestType.individualGet:
                        //获取个性化软件类别
                        objBaseResult = client.getIndividual();
                        oRet = ((areaResult)objBaseResult).itemList;
                        returnType = ResultType.success;
                        break;
                    case RequestType.createOrder:
                        //个性化软件下单
                        string[] strCreateOrder = (string[])requestBean;
                        // The bean must be a string array of at least three elements, passed by
                        // position; a shorter array throws IndexOutOfRangeException and ends in
                        // the catch with a null result.
                        objBaseResult = client.sendIndividualOrder(GlobalsVars.Machineid, GlobalsVars.ClientID, strCreateOrder[0], strCreateOrder[1], strCreateOrder[2]);
                        oRet = ((individualOrderResult)objBaseResult).wsIndividualOrder;
                        returnType = ResultType.success;
                        break;
                    case RequestType.individualSoftware:
                        //查询是否有未下载的个性化定制软件
                        objBaseResult = client.queryIndividualOrder(GlobalsVars.Machineid, GlobalsVars.ClientID, (string)requestBean);
                        oRet = ((queryIndividualOrderResult)objBaseResult).individualSoftVo;
                        returnType = ResultType.success;
                        break;
                    case RequestType.individualSoftwareVoiceCN:
                        //查询是否有未下载的个性化粤语软件
                        objBaseResult = client.queryIndividualOrderCN(GlobalsVars.Machineid, GlobalsVars.ClientID);
                        oRet = ((queryIndividualOrderResult)objBaseResult).individualSoftVo;
                        returnType = ResultType.success;
                        break;
                    case RequestType.updateFunctionBoard:
                        //功能推荐区数据
                        objBaseResult = client.getClientLink(GlobalsVars.getSysParameter(SysParametersType.VENDER_CODE), GlobalsVars.ClientID);
                        oRet = ((getClientLinkResult)objBaseResult).wsClientLinkList;
                        returnType = ResultType.success;
                        break;
                    case RequestType.getCountrys:
                        //取得国家信息
                        objBaseResult = client.getCountrys();
                        // errorCode "0" yields the item list; any other code yields text such as
                        // "12:message" and returnType failure.
                        if ("0".Equals(objBaseResult.errorCode))
                        {
                            oRet = ((areaResult)objBaseResult).itemList;
                            returnType = ResultType.success;
                        }
                        else
                        {
                            oRet = string.Format("{0}:{1}", objBaseResult.errorCode, objBaseResult.errorMsg);
                            returnType = ResultType.failure;
                        }
                        break;
                    case RequestType.getProvinces:
                        //取得省份信息
                        objBaseResult = client.getProvinces(((AdministrationPartition)requestBean).Country);
                        if ("0".Equals(objBaseResult.errorCode))
                        {
                            oRet = ((areaResult)objBaseResult).itemList;
                            returnType = ResultType.success;
                        }
                        else
                        {
                            oRet = string.Format("{0}:{1}", objBaseResult.errorCode, objBaseResult.errorMsg);
                            returnType = ResultType.failure;
                        }
                        break;
                    case RequestType.getCities:
                        //取得城市信息
                        objBaseResult = client.getCities(((AdministrationPartition)requestBean).Province);
                        if ("0".Equals(objBaseResult.errorCode))
                        {
                            oRet = ((areaResult)objBaseResult).itemList;
                            returnType = ResultType.success;
                        }
                        else
                        {
                            oRet = string.Format("{0}:{1}", objBaseResult.errorCode, objBaseResult.errorMsg);
                            returnType = ResultType.failure;
                        }
                        break;
                    case RequestType.getDistricts:
                        //取得区域信息
                        objBaseResult = client.getDistricts(((AdministrationPartition)requestBean).City);
                        if ("0".Equals(objBaseResult.errorCode))
                        {
                            oRet = ((areaResult)objBaseResult).itemList;
                            returnType = ResultType.success;
                        }
                        else
                        {
                            oRet = string.Format("{0}:{1}", objBaseResult.errorCode, objBaseResult.errorMsg);
                            returnType = ResultType.failure;
                        }
                        break;
                    case RequestType.updateExchangeRate:
                        //更新汇率
                        objBaseResult = client.getExchangeRate((string[])requestBean);
                        oRet = ((exchangeRateResult)objBaseResult).rateList;
                        returnType = ResultType.success;
                        break;
                    case RequestType.individualStatus:
                        //个性化软件下载状态
                        objBaseResult = client.getIndividualOrder(GlobalsVars.Machineid, GlobalsVars.ClientID, GlobalsVars.AdminOperatorid);
                        // Here the whole result object is returned rather than one of its fields,
                        // so the caller can read its errorCode itself.
                        oRet = (getIndividualOrderVOResult)objBaseResult;
                        returnType = ResultType.success;
                        break;
                    case RequestType.btypeUpdateInfo:
                        // btypeUpdateInfo reads the V2 result and its wsSoftwareBCV2 list, while
                        // zrbtypeUpdateInfo below reads the original result type; both take the
                        // bean as a string.
                        objBaseResult = client.getWRSoftwareBC((string)requestBean);
                        oRet = ((getSoftwareBCResultV2)objBaseResult).wsSoftwareBCV2;
                        returnType = ResultType.success;
                        break;
                    case RequestType.zrbtypeUpdateInfo:
                        objBaseResult = client.getZRSoftwareBC((string)requestBean);
                        oRet = ((getSoftwareBCResult)objBaseResult).wsSoftwareBC;
                        returnType = ResultType.success;
                        break;
                    // An unhandled type leaves the result null and returnType failure, the same
                    // pair the offline check returns.
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any exception discards a partly built result; returnType exception distinguishes
                // this case from the offline and unhandled-type failures.
                oRet = null;
                returnType = ResultType.exception;
                log.Error("调用接口发生异常", ex);
            }
            finally
            {
                log.Info("从服务端接口取数据结束！" + requestType);
            }

            return oRet;
        }

        /// <summary>
        /// 向服务器反馈结果
        /// </summary>
        /// <param name="commandCode"></param>
        /// <param name="sourceBean"></param>
        /// <param name="rettype"></param>
        /// <returns></returns>
        public Object sendData(FeedBackCommandType commandCode, Object sourceBean, out ResultType rettype)
        {
            // Sends one feedback call chosen by commandCode and turns the reply's errorCode into
            // rettype: on code "0" registerAccount returns the new client id, checkExistAccount
            // and sendMessage return the whole reply and the rest return null, while any other
            // code returns "code:message" text.
            log.Info("向服务器反馈结果开始！" + commandCode);
            rettype = ResultType.failure;
            //发送给服务器的指令结果值
            baseResult objBaseResult = null;
            // Offline, only machine-repair reports and log uploads are refused, returning null
            // with rettype failure; other commands still attempt the call.
            if (!GlobalsVars.ConnectStatus)
            {
                if (commandCode == FeedBackCommandType.reportmachinerepair ||
                    commandCode == FeedBackCommandType.uploadClientLog)
                {
                    log.Info("未连接服务器！");
                    return objBaseResult;
                }
            }

            try
            {
                SyriRioServiceClient client = this.GetInstance();
                switch (commandCode)
                {
                    case FeedBackCommandType.registerAccount:
                        //注册用户
                        objBaseResult = client.registerAccountV2(this.shopsInfo2uservoV2(sourceBean));
                        break;
                    case FeedBackCommandType.updateAccount:
                        //更新用户
                        objBaseResult = client.updateAccount(this.shopsInfo2uservo(sourceBean));
                        break;
                    case FeedBackCommandType.isAccountUnique:
                        //检查邮箱地址是否已被使用
                        objBaseResult = client.isAccountUnique((string)sourceBean);
                        // isUnique is parsed with a default of false, so an unparsable value
                        // counts as already taken; this case returns null straight away and skips
                        // the errorCode check after the switch.
                        if (ConvertUtils.StrToBool(((accountUniqueResult)objBaseResult).isUnique, false))
                        {
                            rettype = ResultType.success;
                        }
                        else
                        {
                            rettype = ResultType.failure;
                        }
                        return null;
                    case FeedBackCommandType.resetPassword:
                        //重置密码
                        objBaseResult = client.resetPwd(GlobalsVars.Machineid, GlobalsVars.ClientID, GlobalsVars.AdminOperatorid, (string)sourceBean);
                        break;
                    case FeedBackCommandType.reportmachinerepair:
                        //上报指令执行结果
                        objBaseResult = client.reportMachineRepair(GlobalsVars.Machineid, GlobalsVars.ClientID, GlobalsVars.AdminOperatorid, (string)sourceBean);
                        break;
                    case FeedBackCommandType.sendVerificationCode:
                        //发送验证码
                        VerificationCode objverificationvo = (VerificationCode)sourceBean;
                        objBaseResult = client.sendVerificationCode(objverificationvo.Operatorid, objverificationvo.Mail, objverificationvo.VerifyCode, objverificationvo.Nickname);
                        break;
                    case FeedBackCommandType.uploadSelfCheckInfo:
                        //自检结果上报
                        MachineInfo machineInfo = (MachineInfo)sourceBean;
                        objBaseResult = client.uploadMachineErrors(GlobalsVars.Machineid, GlobalsVars.ClientID, GlobalsVars.AdminOperatorid, GlobalStatus.CounterType, machineInfo.SelfCheckCode, machineInfo.DSP_ver, machineInfo.CTRL_ver, machineInfo.IMG_ver, machineInfo.SOFT_ver);
                        // The success set here and in the following cases is provisional: the
                        // errorCode check after the switch overwrites rettype either way.
                        rettype = ResultType.success;
                        break;
                    case FeedBackCommandType.uploadPersonalBlackList:
                        //反馈假币信息上报
                        wsBlackPackage[] objBlackpackage = (wsBlackPackage[])sourceBean;
                        objBaseResult = client.uploadSelfBlackList(GlobalsVars.Machineid, GlobalsVars.ClientID,objBlackpackage);
                        rettype = ResultType.success;
                        break;
                    case FeedBackCommandType.uploadClientLog:
                        //日志信息上报
                        string strLog = sourceBean.ToString();
                        // Log text is capped at 2048 characters; anything longer is cut to its
                        // first 2048 before the upload.
                        if (strLog.Length > 2048)
                        {
                            strLog = strLog.Substring(0, 2048);
                        }
                        objBaseResult = client.uploadClientLog(GlobalsVars.Machineid, GlobalsVars.ClientID, strLog);
                        rettype = ResultType.success;
                        break;
                    case FeedBackCommandType.checkExistAccount:
                        //检查升级文件
                        string[] fileList = (string[])sourceBean;
                        // The bean must be a string array of at least five elements, passed in
                        // order as the last five arguments of loginV3.
                        objBaseResult = client.loginV3(GlobalsVars.Machineid, GlobalsVars.ClientID, fileList[0],fileList[1],fileList[2],fileList[3],fileList[4]);
                        rettype = ResultType.success;
                        break;
                    case FeedBackCommandType.isAccountCheck:
                        //检查用户是否可用
                        objBaseResult = client.isAccountCheck(GlobalsVars.AdminOperatorid,(string)sourceBean);
                        // Unlike isAccountUnique, the default here is true, so an unparsable
                        // isUnique counts as available; this case also returns null before the
                        // errorCode check.
                        if (ConvertUtils.StrToBool(((accountUniqueResult)objBaseResult).isUnique, true))
                        {
                            rettype = ResultType.success;
                        }
                        else
                        {
                            rettype = ResultType.failure;
                        }
                        return null;
                    case FeedBackCommandType.uploadSummaryInfo:
                        //指令集统计结果上报
                        wsSumRecord[] sumRecord = (wsSumRecord[])sourceBean;
                        objBaseResult = client.uploadSumRecord(GlobalsVars.Machineid, GlobalsVars.ClientID, sumRecord);
                        rettype = ResultType.success;
                        break;
                    case FeedBackCommandType.queryResult:
                        //查询结果上报
                        objBaseResult = client.uploadClientQueryResult(GlobalsVars.Machineid, GlobalsVars.ClientID, ((CurrencyQueryInfo)sourceBean).tastID, ((CurrencyQueryInfo)sourceBean).wsRes);
                        rettype = ResultType.success;
                        break;
                    case FeedBackCommandType.ExecuteSql:
                        //用户参数更新
                        string[] arrayValue = (string[])sourceBean;
                        objBaseResult = client.uploadClientParameter(GlobalsVars.Machineid, GlobalsVars.ClientID, arrayValue);
                        rettype = ResultType.success;
                        break;
                    case FeedBackCommandType.individualStatusChange:
                        //下载状态修改
                        string[] strValue = (string[])sourceBean;
                        // Fewer than three values means no call is made and objBaseResult stays
                        // null for the check after the switch.
                        if (strValue.Length > 2)
                        {
                            objBaseResult = client.updateUseState(GlobalsVars.Machineid, GlobalsVars.ClientID, strValue[0], strValue[1], strValue[2]);
                            rettype = ResultType.success;
                        }
                        else
                        {
                            rettype = ResultType.failure;
                        }
                        break;
                    case FeedBackCommandType.sendMessage:
                        string[] message = (string[])sourceBean;
                        // Needs at least five strings, passed by position; unlike its neighbours,
                        // this case sets no provisional rettype.
                        objBaseResult = client.sendMessage(message[0], message[1], message[2], message[3], message[4]);
                        break;
                    default:
                        break;
                }
                // If no call was made, as in the default case or a short individualStatusChange
                // array, objBaseResult is null, reading errorCode throws, and the catch sets
                // rettype to exception.
                if ("0".Equals(objBaseResult.errorCode))
                {
                    rettype = ResultType.success;
                    switch (commandCode)
                    {
                        case FeedBackCommandType.registerAccount:
                            return ((registerAccountResult)objBaseResult).clientId;
                        case FeedBackCommandType.checkExistAccount:
                        case FeedBackCommandType.sendMessage:
                            return objBaseResult;
                        default:
                            return null;
                    }
                    
                }
                else
                {
                    rettype = ResultType.failure;
                    // The failure text has the form code:message, for example "12:message" for
                    // error code 12, and rettype is failure.
                    return string.Format("{0}:{1}", objBaseResult.errorCode, objBaseResult.errorMsg);
                }


            }
            catch (Exception ex)
            {
                log.Error("向服务器反馈结果:" + commandCode, ex); 
                rettype = ResultType.exception;
            }
            finally {
                log.Info("向服务器反馈结果结束！" + commandCode);
            }
            // Reached only after an exception; the method then returns the boxed rettype value
            // itself, so callers must rely on the out parameter rather than the type of the
            // returned object.
            return rettype;
        }

        /// <summary>
        /// 
        /// 上传点钞信息,
        /// 每5分钟执行一次
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        public void uploadCurrency(Object source, System.Timers.ElapsedEventArgs e)
        {
            // Uploads stored counting records in two independent batches, detail and fake, each
            // only when its switch reads "Y" in either case; both batches run in this one tick.
            log.Info("上传点钞信息开始！");
            System.Timers.Timer objTimer = GlobalsVars.TimerUpload;
            baseResult objServerResult = null;
            try
            {
                // The timer stays disabled while the batches upload and is re-enabled in finally,
                // including on the offline return below.
                objTimer.Enabled = false;
                // Defaults to 300000 ms, five minutes, when the parameter does not convert.
                objTimer.Interval = ConvertUtils.StrToInt(GlobalsVars.getSysParameter(SysParametersType.UPLOAD_CURRENCY_TIME), 300000);
                // While offline nothing is queried or sent; stored rows stay for a later tick.
                if (!GlobalsVars.ConnectStatus)
                {
                    return;
                }
                //上传点钞信息
                //*************点钞详细信息上报***************************
                if (GlobalsVars.DetailSwitch.ToUpper() == "Y")
                {
                    // The query format is filled with the CURRENCYUPLOAD_DETAIL_SWITCH_DATE
                    // parameter and a row limit parameter that defaults to 2000.
                    DataSet objDataSet = SQLiteDBManager.Query(String.Format(ConstsSQL.SQL_SELECT_UPLOADCURRENCY, GlobalsVars.getSysParameter(SysParametersType.CURRENCYUPLOAD_DETAIL_SWITCH_DATE), ConvertUtils.StrToInt(GlobalsVars.getSysParameter(SysParametersType.UPLOAD_CURRENCY_MAX), 2000)));
                    if (objDataSet != null && objDataSet.Tables.Count > 0 && objDataSet.Tables[0].Rows.Count > 0)
                    {

                        // args receives one comma-separated line per row and sqls one update
                        // statement per row, in matching order.
                        ArrayList args = new ArrayList();
                        ArrayList sqls = new ArrayList();
                        StringBuilder sb = new StringBuilder();
                        // row holds the previous row, so each line after the first can be written
                        // as a difference from it.
                        DataRow row = null;
                        SyriRioServiceClient objClient = this.GetInstance();
                        // The row's update statement is queued before its line is built, so both
                        // lists grow together; the updates only run if the whole batch is
                        // accepted.
                        foreach (DataRow temprow in objDataSet.Tables[0].Rows)
                        {
                            //做成delete文
                            sqls.Add(string.Format(ConstsSQL.SQL_UPDATE_UPLOADCURRENCY, temprow["currencycountid"].ToString()));
                            sb = new StringBuilder();
                            // The first row is written in full: ten fields, each followed by a
                            // comma, with the count date stripped of '-', ':' and spaces.
                            if (row == null)
                            {
                                sb.Append(Convert.ToString(temprow["currencyvalue"]));
                                sb.Append(",");
                                sb.Append(Convert.ToString(temprow["businesstype"]));
                                sb.Append(",");
                                sb.Append(Regex.Replace(Convert.ToString(temprow["currencycountdate"]), "-|:| ", String.Empty));
                                sb.Append(",");
                                sb.Append(Convert.ToString(temprow["currencycountbatchno"]));
                                sb.Append(",");
                                sb.Append(Convert.ToString(temprow["currencytype"]));
                                sb.Append(",");
                                sb.Append(Convert.ToString(temprow["currencyversion"]));
                                sb.Append(",");
                                sb.Append(Convert.ToString(temprow["currencyno"]));
                                sb.Append(",");
                                sb.Append(Convert.ToString(temprow["isblackfake"]));
                                sb.Append(",");
                                sb.Append(Convert.ToString(temprow["realfakeflag"]));
                                sb.Append(",");
                                sb.Append(Convert.ToString(temprow["machineid"]));
                                sb.Append(",");
                            }
                            else
                            {
                                // Later rows send a field only when it differs from the previous
                                // row and an empty slot otherwise, keeping the comma positions
                                // fixed; currencyvalue 100 after 100 is sent as empty, while 50
                                // after 100 is sent as 50.
                                sb.Append(Convert.ToString(temprow["currencyvalue"]) != Convert.ToString(row["currencyvalue"]) ? Convert.ToString(temprow["currencyvalue"]) : String.Empty);
                                sb.Append(",");
                                sb.Append(Convert.ToString(temprow["businesstype"]) != Convert.ToString(row["businesstype"]) ? Convert.ToString(temprow["businesstype"]) : String.Empty);
                                sb.Append(",");
                                string tt1 = Regex.Replace(Convert.ToString(temprow["currencycountdate"]), "-|:| ", String.Empty);
                                string tt2 = Regex.Replace(Convert.ToString(row["currencycountdate"]), "-|:| ", String.Empty);
                                // The stripped date is split after its eighth character: if the
                                // first eight differ the whole value is sent, if only the rest
                                // differs just the rest is sent, and if both match the slot is
                                // empty. For AAAAAAAA0900 after AAAAAAAA0830 only 0900 is sent; a
                                // value shorter than eight characters throws and aborts the run
                                // through the catch.
                                sb.Append((tt1.Substring(0, 8) != tt2.Substring(0, 8)) ? tt1 : (tt1.Substring(8) != tt2.Substring(8)) ? tt1.Substring(8) : String.Empty);
                                sb.Append(",");
                                sb.Append(Convert.ToString(temprow["currencycountbatchno"]) != Convert.ToString(row["currencycountbatchno"]) ? Convert.ToString(temprow["currencycountbatchno"]) : String.Empty);
                                sb.Append(",");
                                sb.Append(Convert.ToString(temprow["currencytype"]) != Convert.ToString(row["currencytype"]) ? Convert.ToString(temprow["currencytype"]) : String.Empty);
                                sb.Append(",");
                                sb.Append(Convert.ToString(temprow["currencyversion"]) != Convert.ToString(row["currencyversion"]) ? Convert.ToString(temprow["currencyversion"]) : String.Empty);
                                sb.Append(",");
                                sb.Append(Convert.ToString(temprow["currencyno"]) != Convert.ToString(row["currencyno"]) ? Convert.ToString(temprow["currencyno"]) : String.Empty);
                                sb.Append(",");
                                sb.Append(Convert.ToString(temprow["isblackfake"]) != Convert.ToString(row["isblackfake"]) ? Convert.ToString(temprow["isblackfake"]) : String.Empty);
                                sb.Append(",");
                                sb.Append(Convert.ToString(temprow["realfakeflag"]) != Convert.ToString(row["realfakeflag"]) ? Convert.ToString(temprow["realfakeflag"]) : String.Empty);
                                sb.Append(",");
                                sb.Append(Convert.ToString(temprow["machineid"]) != Convert.ToString(row["machineid"]) ? Convert.ToString(temprow["machineid"]) : String.Empty);
                                sb.Append(",");
                            }
                            // serverid is sent only when present and not "0", otherwise the slot
                            // is empty; it is never compared with the previous row.
                            if (CheckUtils.IsStrNullOrEmpty(Convert.ToString(temprow["serverid"])) || Convert.ToString(temprow["serverid"]) == "0")
                            {
                                sb.Append("");
                            }
                            else
                            {
                                sb.Append(Convert.ToString(temprow["serverid"]));
                            }
                            sb.Append(",");
                            // Sensor data is the last field and gets no trailing comma; an empty
                            // value is sent as a single space, anything else as the output of
                            // GZipCompress.
                            if (CheckUtils.IsStrNullOrEmpty(Convert.ToString(temprow["sensor_data"])))
                            {
                                sb.Append(" ");
                            }
                            else
                            {
                                sb.Append(ConvertUtils.GZipCompress(Convert.ToString(temprow["sensor_data"])));
                            }

                            args.Add(sb.ToString());
                            // The row just written becomes the reference for the next row's
                            // differences.
                            row = temprow;
                        }
                        // The whole batch goes out in one call, with the client id as text and the
                        // lines as a string array.
                        objServerResult = objClient.uploadCounterRecordV2(GlobalsVars.ClientID.ToString(), (string[])(args.ToArray(typeof(string))));
                        // Only a reply with errorCode "0" runs the queued updates, in one
                        // transaction; a rejected batch, a null reply or an exception leaves the
                        // rows untouched.
                        if (objServerResult != null && "0".Equals(objServerResult.errorCode))
                        {
                            SQLiteDBManager.ExecuteSqlTran(sqls);
                        }
                    }
                }
                //*********************************************************


                //*************鲁棒伪钞上报******************************
                if (GlobalsVars.SummarySwitch.ToUpper() == "Y")
                {
                    // The machine id is read once here and sent as the first argument of
                    // uploadFakeRecord.
                    String strCurMachineid = GlobalsVars.Machineid;
                    // This batch's row limit parameter defaults to 200.
                    DataSet objFakeDataSet = SQLiteDBManager.Query(String.Format(ConstsSQL.SQL_SELECT_FAKEUPLOADCURRENCY, ConvertUtils.StrToInt(GlobalsVars.getSysParameter(SysParametersType.UPLOAD_FAKENOTE_MAX), 200)));
                    if (objFakeDataSet != null && objFakeDataSet.Tables.Count > 0 && objFakeDataSet.Tables[0].Rows.Count > 0)
                    {

                        ArrayList args = new ArrayList();
                        ArrayList sqls = new ArrayList();
                        StringBuilder sb = new StringBuilder();
                        DataRow row = null;
                        SyriRioServiceClient objClient = this.GetInstance();
                        // Rows in this batch are marked with the same SQL_UPDATE_UPLOADCURRENCY
                        // statement as the detail batch.
                        foreach (DataRow drow in objFakeDataSet.Tables[0].Rows)
                        {
                            //做成delete文
                            sqls.Add(string.Format(ConstsSQL.SQL_UPDATE_UPLOADCURRENCY, drow["currencycountid"].ToString()));
                            //之前无已经上传的记录
                            sb = new StringBuilder();
                            if (row == null)
                            {
                                sb.Append(Convert.ToString(drow["currencyvalue"]));
                                sb.Append(",");
                                sb.Append(Convert.ToString(drow["businesstype"]));
                                sb.Append(",");
                                sb.Append(Regex.Replace(Convert.ToString(drow["currencycountdate"]), "-|:| ", String.Empty));
                                sb.Append(",");
                                sb.Append(Convert.ToString(drow["currencytype"]));
                                sb.Append(",");
                                sb.Append(Convert.ToString(drow["currencyversion"]));
                                sb.Append(",");
                                sb.Append(Convert.ToString(drow["currencyno"]));
                                sb.Append(",");
                                sb.Append(Convert.ToString(drow["machineid"]));
                                sb.Append(",");
                            }
                            else
                            {
                                sb.Append(Convert.ToString(drow["currencyvalue"]) != Convert.ToString(row["currencyvalue"]) ? Convert.ToString(drow["currencyvalue"]) : String.Empty);
                                sb.Append(",");
                                sb.Append(Convert.ToString(drow["businesstype"]) != Convert.ToString(row["businesstype"]) ? Convert.ToString(drow["businesstype"]) : String.Empty);
                                sb.Append(",");
                                string t1 = Regex.Replace(Convert.ToString(drow["currencycountdate"]), "-|:| ", String.Empty);
                                string t2 = Regex.Replace(Convert.ToString(row["currencycountdate"]), "-|:| ", String.Empty);
                                sb.Append((t1.Substring(0, 8) != t2.Substring(0, 8)) ? t1 : (t1.Substring(8) != t2.Substring(8)) ? t1.Substring(8) : String.Empty);
                                sb.Append(",");
                                sb.Append(Convert.ToString(drow["currencytype"]) != Convert.ToString(row["currencytype"]) ? Convert.ToString(drow["currencytype"]) : String.Empty);
                                sb.Append(",");
                                sb.Append(Convert.ToString(drow["currencyversion"]) != Convert.ToString(row["currencyversion"]) ? Convert.ToString(drow["currencyversion"]) : String.Empty);
                                sb.Append(",");
                                sb.Append(Convert.ToString(drow["currencyno"]) != Convert.ToString(row["currencyno"]) ? Convert.ToString(drow["currencyno"]) : String.Empty);
                                sb.Append(",");
                                sb.Append(Convert.ToString(drow["machineid"]) != Convert.ToString(row["machineid"]) ? Convert.ToString(drow["machineid"]) : String.Empty);
                                sb.Append(",");
                            }
                            if (CheckUtils.IsStrNullOrEmpty(Convert.ToString(drow["serverid"])) || Convert.ToString(drow["serverid"]) == "0")
                            {
                                sb.Append("");
                            }
                            else
                            {
                                sb.Append(Convert.ToString(drow["serverid"]));
                            }
                            sb.Append(",");
                            if (CheckUtils.IsStrNullOrEmpty(Convert.ToString(drow["sensor_data"])))
                            {
                                sb.Append(" ");
                            }
                            else
                            {
                                sb.Append(ConvertUtils.GZipCompress(Convert.ToString(drow["sensor_data"])));
                            }

                            args.Add(sb.ToString());
                            row = drow;
                        }
                        // Unlike the detail upload, this call also carries the machine id before
                        // the client id.
                        objServerResult = objClient.uploadFakeRecord(strCurMachineid, GlobalsVars.ClientID.ToString(), (string[])(args.ToArray(typeof(string))));
                        if (objServerResult != null && "0".Equals(objServerResult.errorCode))
                        {
                            SQLiteDBManager.ExecuteSqlTran(sqls);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Both batches share this try, so an exception in the detail batch also skips the
                // fake batch for this tick.
                log.Error("上传点钞信息异常!", ex);
            }
            finally
            {
                objTimer.Enabled = true;
                log.Info("上传点钞信息结束！");
            }

        }

        /// <summary>
        /// Copies the account fields of a ShopsInfo into the service's wsUser for updateAccount;
        /// the object must be a ShopsInfo or the cast throws, which sendData reports as exception.
        /// </summary>
        private wsUser shopsInfo2uservo(object obj)
        {
            wsUser objuservo = new wsUser();
            ShopsInfo objShopsInfo = (ShopsInfo)obj;
            objuservo.account = objShopsInfo.Operatorid;
            objuservo.nickName = objShopsInfo.Nickname;
            objuservo.pwd = objShopsInfo.Password;
            objuservo.pwdQuestion = objShopsInfo.Secretquestion;
            objuservo.pwdAnswer = objShopsInfo.Secretanswer;
            objuservo.telephone = objShopsInfo.Oftenusedtel;
            objuservo.mobilephone = objShopsInfo.Mobileno;
            objuservo.email = objShopsInfo.Oftenusedmail;
            objuservo.companyName = objShopsInfo.Shopsname;
            objuservo.country = objShopsInfo.Countrycd;
            objuservo.province = objShopsInfo.Province;
            objuservo.district = objShopsInfo.District;
            objuservo.city = objShopsInfo.City;
            objuservo.address = objShopsInfo.Street;
            // A client id that does not convert becomes 0.
            objuservo.clientId = ConvertUtils.StrToInt(objShopsInfo.Clientid, 0);
            // The Specified flag is set so the serializer emits clientId, even when it is 0.
            objuservo.clientIdSpecified = true;
            objuservo.machineCode = objShopsInfo.machineCode;
            // The client's own version number is attached to every account record built here.
            objuservo.softVersion = VersionControl.getClientVersionNo();
            return objuservo;
        }

        /// <summary>
        /// Same mapping as shopsInfo2uservo but into wsUserV2 for registerAccountV2; the only extra
        /// field is factory, taken from the vendor code parameter.
        /// </summary>
        private wsUserV2 shopsInfo2uservoV2(object obj)
        {
            wsUserV2 objuservo = new wsUserV2();
            ShopsInfo objShopsInfo = (ShopsInfo)obj;
            objuservo.account = objShopsInfo.Operatorid;
            objuservo.nickName = objShopsInfo.Nickname;
            objuservo.pwd = objShopsInfo.Password;
            objuservo.pwdQuestion = objShopsInfo.Secretquestion;
            objuservo.pwdAnswer = objShopsInfo.Secretanswer;
            objuservo.telephone = objShopsInfo.Oftenusedtel;
            objuservo.mobilephone = objShopsInfo.Mobileno;
            objuservo.email = objShopsInfo.Oftenusedmail;
            objuservo.companyName = objShopsInfo.Shopsname;
            objuservo.country = objShopsInfo.Countrycd;
            objuservo.province = objShopsInfo.Province;
            objuservo.district = objShopsInfo.District;
            objuservo.city = objShopsInfo.City;
            objuservo.address = objShopsInfo.Street;
            objuservo.clientId = ConvertUtils.StrToInt(objShopsInfo.Clientid, 0);
            objuservo.clientIdSpecified = true;
            objuservo.machineCode = objShopsInfo.machineCode;
            objuservo.softVersion = VersionControl.getClientVersionNo();
            objuservo.factory = GlobalsVars.getSysParameter(SysParametersType.VENDER_CODE);
            return objuservo;
        }
        /// <summary>
        /// Uploads stored fake-note images one row at a time to a separate file service, then
        /// deletes the rows the service accepted.
        /// </summary>
        public void uploadFakeNoteImageInfo(Object source, System.Timers.ElapsedEventArgs e)
        {
            log.Info("上传假币图像信息开始！");
            System.Timers.Timer objTimer = GlobalsVars.TimerlistenUploadServer;
            // The timer is disabled before the try, so the offline return below must re-enable it
            // itself: that return leaves the first try, which has no finally.
            objTimer.Enabled = false;
            List<int> listupload = new List<int>();
            try
            {


                // Shares UPLOAD_CURRENCY_TIME with uploadCurrency but defaults to 60000 ms instead
                // of 300000.
                objTimer.Interval = ConvertUtils.StrToInt(GlobalsVars.getSysParameter(SysParametersType.UPLOAD_CURRENCY_TIME), 60000);
                if (!GlobalsVars.ConnectStatus)
                {
                    objTimer.Enabled = true;
                    return;
                }

                //假币图像信息上报
                DataSet objDataSet = SQLiteDBManager.Query(ConstsSQL.SQL_SELECT_FAKENOTEUPLOAD_INFO);
                if (objDataSet != null && objDataSet.Tables.Count > 0 && objDataSet.Tables[0].Rows.Count > 0)
                {
                    // The file service has its own URL parameter and client type, separate from
                    // GetInstance, so the certificate policy is set here directly.
                    CertificateUtil.SetCertificatePolicy();
                    ws_fakenoteupload.JWFileServiceClient objFileClient = new ws_fakenoteupload.JWFileServiceClient("JWFileServicePort", GlobalsVars.getSysParameter(SysParametersType.WEBSERVICE_FAKENOTEUPLOAD_URL));
                    if (objFileClient != null)
                    {
                        ws_fakenoteupload.canUploadFakeResult checkReturn = null;
                        //检查是否能上传图片
                        checkReturn = objFileClient.canUploadFake(GlobalsVars.Machineid, GlobalsVars.ClientID);
                        if (checkReturn != null && checkReturn.canUpload)
                        {
                            
                            for (int i = 0; i < objDataSet.Tables[0].Rows.Count; i++)
                            {
                                // content holds the image as hex text, two characters per byte:
                                // "0AFF" becomes the bytes 0x0A and 0xFF, and an odd final
                                // character is dropped because the length is halved with integer
                                // division. A pair that is not hex throws and stops the loop, but
                                // ids already collected are still deleted below.
                                string strFileInfo = objDataSet.Tables[0].Rows[i]["content"].ToString();
                                byte[] strFileInfo1 = new byte[strFileInfo.Length/2];
                                for(int n = 0; n < strFileInfo.Length/2; n++)
                                {
                                    strFileInfo1[n] = byte.Parse(strFileInfo.Substring(n * 2,2),System.Globalization.NumberStyles.AllowHexSpecifier);
                                }

                                ws_fakenoteupload.baseResult objBaseResult = null;

                                objBaseResult = objFileClient.uploadFakeMoneyWithImage(GlobalsVars.Machineid, GlobalsVars.ClientID, objDataSet.Tables[0].Rows[i]["currencyno"].ToString(), objDataSet.Tables[0].Rows[i]["currencytype"].ToString(), objDataSet.Tables[0].Rows[i]["currencyvalue"].ToString(), objDataSet.Tables[0].Rows[i]["businesstype"].ToString(), objDataSet.Tables[0].Rows[i]["realfakeflag"].ToString(), objDataSet.Tables[0].Rows[i]["waringcode"].ToString(), strFileInfo1);
                                // Rows whose upload fails or returns a non-zero code are not
                                // recorded, so they remain for the next run.
                                if (objBaseResult != null && objBaseResult.errorCode == "0")
                                {
                                    //记录成功上传的报文
                                    listupload.Add(int.Parse(objDataSet.Tables[0].Rows[i]["uploadid"].ToString()));
                                }

                            }
                            
                        }
                    }
                    
                }
            }
            catch (Exception ex)
            {
                log.Error("上传假币图像信息异常!", ex);
            }
            // Deletion runs in its own try after the upload loop, so rows uploaded before an
            // exception are still removed.
            try
            {
                
                if (listupload != null && listupload.Count > 0)
                {
                    string strTemp = "";
                    // Ids are joined with commas, so 3, 7 and 9 become "3,7,9", and the whole list
                    // goes into one delete statement.
                    foreach (int i in listupload)
                    {
                        if (strTemp == "")
                        {
                            strTemp = i.ToString();
                        }
                        else
                        {
                            strTemp = strTemp + "," + i.ToString();
                        }
                    }
                    {
                        string strSql = string.Format(ConstsSQL.SQL_DELETE_FAKENOTEUPLOAD_INFO, strTemp);
                        SQLiteDBManager.ExecuteSql(strSql);
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("删除假币图像信息异常!", ex);
            }
            finally
            {
                // This finally belongs to the deletion try and re-enables the timer on every path
                // except the offline return above.
                objTimer.Enabled = true;
                log.Info("上传假币图像信息结束！");
            }
        }

        /// <summary>
        /// 获取心跳内容
        /// </summary>
        /// <param name="mc"></param>
        /// <param name="cid"></param>
        /// <param name="username"></param>
        /// <param name="pwd"></param>
        /// <param name="st"></param>
        /// <returns></returns>
        private heartBeatResult getHeartBeatContent(String mc, String cid, String username, String pwd,bool st)
        {
            // Performs the heartbeat as a plain HTTP GET rather than through the service client,
            // and converts the JSON reply into the heartBeatResult that listenServerBeat reads.
            try
            {
                //http访问账号验证
                DateTime indate = DateTime.Now;
                // The token is the MD5 of the current tick count with a fixed suffix, so ts and tk
                // must be sent together from the same value.
                String ts = indate.Ticks.ToString();
                String tk = ConvertUtils.MD5ToString(ts + "$88");
                String strResonpeDataList = string.Empty;
                //请求服务器 获取心跳数据
                String strUrl = GlobalsVars.getSysParameter(SysParametersType.HEARTBEAT_URL);
                // An empty HEARTBEAT_URL falls back to a built-in template; a configured one must
                // use placeholders {0} to {6} in the order mc, cid, u, p, ts, tk, st.
                if (CheckUtils.IsStrNullOrEmpty(strUrl))
                {
                    strUrl = "https://service.example:8443/syririoService/ac/ht?mc={0}&cid={1}&u={2}&p={3}&ts={4}&tk={5}&st={6}";
                }
                CertificateUtil.SetCertificatePolicy();
                HttpWebRequest myReq = null;
                // Only user name and password are URL-encoded; machine and client ids are inserted
                // as they are, and the status flag becomes "True" or "False".
                myReq = WebRequest.Create(String.Format(strUrl, mc, cid, WebUtility.UrlEncode(username), WebUtility.UrlEncode(pwd), ts, tk, st.ToString())) as HttpWebRequest;

                // GetResponse throws WebException for error status codes, which ends in the catch
                // and returns null.
                HttpWebResponse cawr = myReq.GetResponse() as HttpWebResponse;

                using (Stream responseStream = cawr.GetResponseStream())
                {

                    using (StreamReader streamReader = new StreamReader(responseStream))
                    {

                        strResonpeDataList = streamReader.ReadToEnd();

                    }
                }
                heartBeatResAdapter retAdapter = null;
                heartBeatResult retResult = null;

                // An empty body gives a null result, which listenServerBeat treats as offline.
                if (!CheckUtils.IsStrNullOrEmpty(strResonpeDataList))
                {
                    retAdapter = JSONSerializer.parse<heartBeatResAdapter>(strResonpeDataList);
                    if (retAdapter != null)
                    {
                        retResult = new heartBeatResult();
                        // Empty strings from the JSON become null, so callers test for one kind of
                        // missing value.
                        retResult.errorCode = CheckUtils.IsStrNullOrEmpty(retAdapter.errorCode) ? null : retAdapter.errorCode;
                        retResult.errorMsg = CheckUtils.IsStrNullOrEmpty(retAdapter.errorMsg) ? null : retAdapter.errorMsg;
                        if (retAdapter.cmdList != null)
                        {
                            retResult.cmdList = new command[retAdapter.cmdList.Length];
                            for (int i = 0; i < retResult.cmdList.Length; i++)
                            {
                                retResult.cmdList[i] = new command();
                                retResult.cmdList[i].cmdBody = CheckUtils.IsStrNullOrEmpty(retAdapter.cmdList[i].cmdBody) ? null : retAdapter.cmdList[i].cmdBody;
                                retResult.cmdList[i].cmdCode = CheckUtils.IsStrNullOrEmpty(retAdapter.cmdList[i].cmdCode) ? null : retAdapter.cmdList[i].cmdCode;
                                // cmdId is copied as it is, with no null handling.
                                retResult.cmdList[i].cmdId = retAdapter.cmdList[i].cmdId;
                                retResult.cmdList[i].machineCode = CheckUtils.IsStrNullOrEmpty(retAdapter.cmdList[i].machineCode) ? null : retAdapter.cmdList[i].machineCode;
                            }
                        }
                        else
                        {
                            retResult.cmdList = null;
                        }
                    }
                }
                return retResult;
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed; the caller only sees a null result.
                log.Error("获取心跳数据时出错：" + ex);

            }
            return null;
        }
    }
}
