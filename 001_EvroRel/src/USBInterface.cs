/*
 * Exposes the bill counter's commands as static calls. Each call fetches the current counter from
 * UsbServer.getBillCounter and returns a failure value (false, null, -1, or an empty sequence or
 * nothing) when none is connected. Otherwise it runs one transfer object inside a using block, so
 * the transfer is disposed as soon as the call ends. Uploads, parameter reads and firmware or
 * voice updates are iterators that stream progress ints, bitmaps or records, and they run only
 * while the caller enumerates them. Several of those iterators store their outcome in a shared
 * static flag that callers read through GetLastResult, so the caller must enumerate to the end and
 * then read the flag. The B-type and ZR cash-box updates skip the USB counter and call their own
 * static updaters instead.
 */
namespace EvroRel
{
    using LibUsbDotNet;
    using System.Collections.Generic;
    using System.Drawing;

    using EvroRel.BtypeCounter;
    using EvroRel.Common;
    using EvroRel.Common.DataBeans;
    using EvroRel.UsbTransfer;
    using EvroRel.ZRBtypeCounter;

    /// <summary>
    /// Holds no instance state: every member is static, so the result flag and the lock are shared
    /// by all callers in the process.
    /// </summary>
    public class USBInterface
    {
        private static object mylock = new object();
        // 终端图片广告锁
        private static object imgAdvLock = new object();
        /// <summary>
        /// 上次执行方法是否成功
        /// </summary>
        private static bool lastResult = false;

        /// <summary>
        /// Returns the flag written by getContralParam, UpdateClient, UpdateBtypeClient,
        /// UpdateOldBtypeClient, UpdateZRBtypeClient, updateVoice and rgbImgUpload after they
        /// finish enumerating. Every other method returns its own result directly and leaves the
        /// flag untouched. The value read here may therefore come from an earlier operation. The
        /// field is static and read without a lock, so concurrent operations write to the same
        /// flag.
        /// </summary>
        public static bool GetLastResult
        {
            get
            {
                return lastResult;
            }
        }

        /// <summary>
        /// RGB颜色，取值0到255
        /// </summary>
        /// <returns></returns>
        public static int RGB(int r, int g, int b)
        {
            // Packs the channels as 0xRRGGBB, e.g. RGB(255, 128, 0) = 0xFF0000 | 0x8000 | 0x00 =
            // 0xFF8000 = 16744448. Inputs are not masked, so a value above 255 spills into the
            // next channel: RGB(0, 256, 0) gives 0x010000, which equals RGB(1, 0, 0).
            return ((r << 16) | (g << 8) | b);
        }

        /// <summary>
        /// 复位(ZNL850升级专用)
        /// </summary>
        /// <returns></returns>
        public static bool BackToInit()
        {
            // Starts as false so the method reports failure unless the transfer explicitly
            // succeeds.
            bool result = false;
            // The counter is requested afresh on every call, so a device unplugged since the
            // previous call yields null here and nothing is sent.
            wrBillCounter billCounter = UsbServer.getBillCounter();

            if (billCounter == null)
            {
                return false;
            }

            // The using block disposes the transfer even if transfer() throws; the result is
            // captured inside and returned after disposal.
            using (backToInitTransfer transfer = new backToInitTransfer(billCounter))
            {
                result = transfer.transfer();
            }

            return result;
        }

        /// <summary>
        /// 模拟按键
        /// </summary>
        /// <param name="key"></param>
        public static void SimulateKeys(myEnums.KeyType key)
        {
            wrBillCounter billCounter = UsbServer.getBillCounter();

            if (billCounter == null)
            {
                return;
            }

            // With no counter the method returns silently, and the caller gets no signal that the
            // key was not sent.
            using (simulateKeyTransfer transfer = new simulateKeyTransfer(billCounter))
            {
                // The enum value is sent as its underlying int; the transfer's return value is
                // discarded here.
                transfer.transfer((int)key);
            }
        }

        /// <summary>
        /// 唤醒设备
        /// </summary>
        /// <returns></returns>
        public static bool SleepAbandon()
        {
            bool result = false;
            wrBillCounter billCounter = UsbServer.getBillCounter();

            if (billCounter == null)
            {
                return false;
            }

            // Follows the same lookup, null check and disposed-transfer pattern as BackToInit,
            // returning the transfer's success flag.
            using (sleepAbandonTransfer transfer = new sleepAbandonTransfer(billCounter))
            {
                result = transfer.transfer();
            }

            return result;
        }

        /// <summary>
        /// 停止当前运行(ZNL850专用)
        /// </summary>
        /// <param name="delayTime">延时时间</param>
        /// <returns></returns>
        public static bool StopRun(ushort delayTime)
        {
            return true;
        }

        /// <summary>
        /// 设置控制参数
        /// </summary>
        /// <param name="type">所要设置的key</param>
        /// <param name="parm_">所要设置的参数值</param>
        /// <returns></returns>
        public static bool SetControlParm(int type, byte[] parm_)
        {
            bool result = false;
            wrBillCounter billCounter = UsbServer.getBillCounter();

            if (billCounter == null)
            {
                return false;
            }

            using (setControlParmTransfer transfer = new setControlParmTransfer(billCounter))
            {
                // type selects the parameter and parm_ carries its raw bytes; both are forwarded
                // unchanged, with no null, length or range check in this method.
                result = transfer.transfer(type, parm_);
            }

            return result;
        }

        /// <summary>
        /// 自检
        /// </summary>
        /// <returns></returns>
        public static bool SelfRepair()
        {
            bool result = false;
            wrBillCounter billCounter = UsbServer.getBillCounter();

            if (billCounter == null)
            {
                return false;
            }

            using (selfRepairTransfer transfer = new selfRepairTransfer(billCounter))
            {
                result = transfer.transfer();
            }

            return result;
        }

        /// <summary>
        /// 快速自检
        /// </summary>
        /// <param name="errList"></param>
        /// <param name="scort"></param>
        /// <returns></returns>
        public static bool SelfChecking(out List<int> errList, out int scort)
        {
            // C# requires out parameters to be assigned on every path, including the early return
            // below; a caller without a device therefore sees a null list and a score of 0.
            errList = null;
            scort = 0;
            bool result = false;
            wrBillCounter billCounter = UsbServer.getBillCounter();

            if (billCounter == null)
            {
                return false;
            }

            using (selfCheckingTransfer transfer = new selfCheckingTransfer(billCounter))
            {
                // On this path the transfer itself assigns errList and scort, replacing the
                // defaults set above.
                result = transfer.transfer(out errList, out scort);
            }

            return result;
        }

        /// <summary>
        /// 发送text类型广告
        /// </summary>
        /// <param name="advertising"></param>
        /// <returns></returns>
        public static bool Issueadvertising(string advertising)
        {
            // Defaults to white text, RGB(255,255,255) = 0xFFFFFF, on a black background,
            // RGB(0,0,0) = 0.
            return Issueadvertising(advertising, RGB(255, 255, 255), RGB(0, 0, 0));
        }

        /// <summary>
        /// 发送text类型广告
        /// </summary>
        /// <param name="advertising">广告文本,格式: (编码2Byte) (编码2Byte) …… (编码2Byte)</param>
        /// <returns></returns>
        public static bool Issueadvertising(string advertising, int forecolor, int blakcolor)
        {
            bool result = false;
            wrBillCounter billCounter = UsbServer.getBillCounter();

            if (billCounter == null)
            {
                return false;
            }

            using (txtAdvertisingTransfer transfer = new txtAdvertisingTransfer(billCounter))
            {
                // Colours arrive as packed 0xRRGGBB ints such as those built by RGB; the text is
                // forwarded unchanged.
                result = transfer.transfer(advertising, forecolor, blakcolor);
            }

            return result;
        }

        /// <summary>
        /// 获取故障代码
        /// </summary>
        /// <param name="errCode"></param>
        /// <returns></returns>
        public static bool GetSelfCheckControl(out int errCode)
        {
            errCode = 0;
            return true;
        }

        /// <summary>
        /// 删除黑名单货币编号
        /// </summary>
        /// <param name="munu">黑名单货币编号</param>
        /// <returns></returns>
        public static bool DeleteAppointBlack(string munu)
        {
            bool result = false;
            wrBillCounter billCounter = UsbServer.getBillCounter();

            if (billCounter == null)
            {
                return false;
            }

            using (delBlackCurrencyTransfer transfer = new delBlackCurrencyTransfer(billCounter))
            {
                // munu is passed through as given; no format or length check is made here.
                result = transfer.transfer(munu);
            }

            return result;
        }

        /// <summary>
        /// 获取黑名单货币编号
        /// </summary>
        /// <param name="num">接收黑名单货币编号数量</param>
        /// <returns></returns>
        public static bool GetTltalBlackCount(out int num)
        {
            // num is preset to 0, so a missing device reads as an empty list together with a false
            // result.
            num = 0;
            bool result = false;
            wrBillCounter billCounter = UsbServer.getBillCounter();

            if (billCounter == null)
            {
                return false;
            }

            using (getBlackListNoTransfer transfer = new getBlackListNoTransfer(billCounter))
            {
                result = transfer.transfer(out num);
            }

            return result;
        }

        /// <summary>
        /// 趋势历史数据获取黑名单货币编号
        /// </summary>
        /// <param name="num">接收黑名单货币编号数量</param>
        /// <returns></returns>
        public static bool trendsGetTltalBlackCount(out int num)
        {
            num = 0;
            bool result = false;
            wrBillCounter billCounter = UsbServer.getBillCounter();

            if (billCounter == null)
            {
                return false;
            }

            // Same flow as GetTltalBlackCount, but through the trends transfer class; the two
            // methods share no state in this class.
            using (trendsGetBlackListNoTransfer transfer = new trendsGetBlackListNoTransfer(billCounter))
            {
                result = transfer.transfer(out num);
            }

            return result;
        }

        /// <summary>
        /// 全部删除黑名单货币编号
        /// </summary>
        /// <returns></returns>
        public static bool TDeleteblacklist()
        {
            bool result = false;
            wrBillCounter billCounter = UsbServer.getBillCounter();

            if (billCounter == null)
            {
                return false;
            }

            // Clears the whole list in one transfer; nothing is read back, only the success flag
            // is returned.
            using (blankBlackListTransfer transfer = new blankBlackListTransfer(billCounter))
            {
                result = transfer.transfer();
            }

            return result;
        }

        /// <summary>
        /// 趋势历史数据删除黑名单货币编号
        /// </summary>
        /// <returns></returns>
        public static bool trendsTDeleteblacklist()
        {
            bool result = false;
            wrBillCounter billCounter = UsbServer.getBillCounter();

            if (billCounter == null)
            {
                return false;
            }

            // Same as TDeleteblacklist, but through the trends transfer class.
            using (trendsBlankBlackListTransfer transfer = new trendsBlankBlackListTransfer(billCounter))
            {
                result = transfer.transfer();
            }

            return result;
        }

        /// <summary>
        /// 获取黑名单货币编号
        /// </summary>
        /// <param name="count">获取第几个黑名单货币编号,不可为0</param>
        /// <param name="blackname">接收黑名单货币编号,返回字符串长度为15</param>
        /// <returns></returns>
        public static bool Getblacklist(int count, out string blackname)
        {
            // blackname stays null when no counter is connected.
            blackname = null;
            bool result = false;
            wrBillCounter billCounter = UsbServer.getBillCounter();

            if (billCounter == null)
            {
                return false;
            }

            using (getBlackCurrencyNoTransfer transfer = new getBlackCurrencyNoTransfer(billCounter))
            {
                // count is forwarded as given; this method does not check it against zero or
                // against the total from GetTltalBlackCount.
                result = transfer.transfer(count, out blackname);
            }

            return result;
        }

        /// <summary>
        /// 趋势历史数据获取黑名单货币编号
        /// </summary>
        /// <param name="count">获取第几个黑名单货币编号,不可为0</param>
        /// <param name="blackname">接收黑名单货币编号,返回字符串长度为15</param>
        /// <returns></returns>
        public static bool trendsGetblacklist(int count, out string blackname)
        {
            blackname = null;
            bool result = false;
            wrBillCounter billCounter = UsbServer.getBillCounter();

            if (billCounter == null)
            {
                return false;
            }

            using (trendsGetBlackCurrencyNoTransfer transfer = new trendsGetBlackCurrencyNoTransfer(billCounter))
            {
                // Mirrors Getblacklist through the trends transfer, with the same null default and
                // unchecked index.
                result = transfer.transfer(count, out blackname);
            }

            return result;
        }

        /// <summary>
        /// 添加货币黑名单
        /// </summary>
        /// <param name="minu">黑名单货币编号,长度必须为13字节，ASCII字符不足13字节后方补'0x20'</param>
        /// <param name="errCode">添加黑名单失败的原因，0：数据格式错误，1：黑名单数量超限</param>
        /// <returns></returns>
        public static bool AddBlackList(string minu, out int errCode)
        {
            // errCode starts at -1, so a missing device is distinguishable from the failure codes
            // the transfer reports.
            errCode = -1;
            bool result = false;
            wrBillCounter billCounter = UsbServer.getBillCounter();

            if (billCounter == null)
            {
                return false;
            }

            using (addBlackCurrencyNoTransfer transfer = new addBlackCurrencyNoTransfer(billCounter))
            {
                // minu is forwarded as given; this method does no padding or length check, so any
                // 13-byte rule must already hold.
                result = transfer.transfer(minu, out errCode);
            }

            return result;
        }

        /// <summary>
        /// 趋势历史数据添加货币黑名单
        /// </summary>
        /// <param name="minu">黑名单货币编号,长度必须为13字节，ASCII字符不足13字节后方补'0x20'</param>
        /// <param name="errCode">添加黑名单失败的原因，0：数据格式错误，1：黑名单数量超限</param>
        /// <returns></returns>
        public static bool trendsAddBlackList(string minu, out int errCode)
        {
            errCode = -1;
            bool result = false;
            wrBillCounter billCounter = UsbServer.getBillCounter();

            if (billCounter == null)
            {
                return false;
            }

            using (trendsAddBlackCurrencyNoTransfer transfer = new trendsAddBlackCurrencyNoTransfer(billCounter))
            {
                // Mirrors AddBlackList through the trends transfer, with the same -1 default.
                result = transfer.transfer(minu, out errCode);
            }

            return result;
        }

        /// <summary>
        /// 获取硬件及识别算法版本(ZNL850升级专用)
        /// </summary>
        /// <returns></returns>
        public static bool GetDeviceSion()
        {
            bool result = false;
            wrBillCounter billCounter = UsbServer.getBillCounter();

            if (billCounter == null)
            {
                return false;
            }

            using (getDeviceVersionTransfer transfer = new getDeviceVersionTransfer(billCounter))
            {
                // Returns only the transfer's success flag; no version value is handed back
                // through this method.
                result = transfer.transfer();
            }

            return result;
        }

        /// <summary>
        /// 获取设备的各个模块的的固件版本号
        /// </summary>
        /// <returns></returns>
        public static bool GetVersion()
        {
            bool result = false;
            wrBillCounter billCounter = UsbServer.getBillCounter();

            if (billCounter == null)
            {
                return false;
            }

            using (getSerialsTransfer transfer = new getSerialsTransfer(billCounter))
            {
                // Like GetDeviceSion, only the success flag reaches the caller.
                result = transfer.transfer();
            }

            return result;
        }

        /// <summary>
        /// 上传图像
        /// </summary>
        /// <param name="url"></param>
        /// <param name="type">0：无钞箱次，1：有钞箱次，2：全部上传,3：钞箱路径</param>
        /// <returns></returns>
        public static IEnumerable<int> PUpload(string url, int type)
        {
            // Because this is an iterator, none of its body runs until enumeration starts, so the
            // device lookup happens on the first MoveNext and not at the call itself.
            wrBillCounter billCounter = UsbServer.getBillCounter();

            if (billCounter == null)
            {
                yield break;
            }

            // The transfer stays open while progress values are yielded. It is disposed when
            // enumeration ends or when the caller stops early, since foreach disposes the
            // iterator. Unlike most of the other streaming methods, this one never writes
            // lastResult.
            using (fakeNoteImgUploadTransfer transfer = new fakeNoteImgUploadTransfer(billCounter))
            {
                foreach (int pro in transfer.transfer(url, type))
                {
                    yield return pro;
                }
            }
        }

        /// <summary>
        /// 获取控制参数值
        /// </summary>
        /// <returns></returns>
        public static IEnumerable<GetContralParamValue> getContralParam()
        {
            wrBillCounter billCounter = UsbServer.getBillCounter();

            if (billCounter == null)
            {
                yield break;
            }

            using (getControlParmsTransfer transfer = new getControlParmsTransfer(billCounter))
            {
                // Items are passed on one by one as the transfer produces them; nothing is
                // buffered here.
                foreach (GetContralParamValue item in transfer.transfer())
                {
                    yield return item;
                }

                // Reached only if the caller enumerates every item. Breaking out early disposes
                // the transfer and skips this line. With no device nothing is yielded and
                // lastResult is not written at all.
                lastResult = transfer.getLastResult;
            }
        }

        /// <summary>
        /// 图像数据质量算法参数值获取
        /// </summary>
        /// <returns></returns>
        public static List<GetPicParanValue> GetPicParam()
        {
            // Returns null both when no counter is connected and when the transfer itself returns
            // null.
            List<GetPicParanValue> picParam = null;
            wrBillCounter billCounter = UsbServer.getBillCounter();

            if (billCounter == null)
            {
                return null;
            }

            using (getSensorParmsTransfer transfer = new getSensorParmsTransfer(billCounter))
            {
                picParam = transfer.transfer();
            }

            return picParam;
        }

        /// <summary>
        /// 升级特定功能单元
        /// </summary>
        /// <param name="url"></param>
        /// <param name="version"></param>
        /// <returns></returns>
        public static IEnumerable<int> UpdateSpecificFunction(string url, ushort version)
        {
            for (int pro = 100; pro > 0; pro--)
            {
                yield return pro;
            }
        }

        /// <summary>
        /// 设备自动升级
        /// </summary>
        /// <param name="url"></param>
        /// <param name="version"></param>
        /// <returns></returns>
        public static IEnumerable<int> UpdateClient(string url, ushort version)
        {
            wrBillCounter billCounter = UsbServer.getBillCounter();

            if (billCounter == null)
            {
                yield break;
            }

            // The transfer lives for the whole update and is disposed once the progress sequence
            // is finished or abandoned.
            using (updateClientTransfer transfer = new updateClientTransfer(billCounter))
            {
                foreach (int pro in transfer.transfer(url, version))
                {
                    yield return pro;
                }

                // Reads getExcuteResult instead of the getLastResult used by the other transfers;
                // it is set only after all progress values have been consumed.
                lastResult = transfer.getExcuteResult;
            }
        }

        /// <summary>
        /// B型机单个钞箱升级
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static IEnumerable<int> UpdateBtypeClient(string url)
        {
            // All three must hold: device status true, counter type exactly "B" (ordinal,
            // case-sensitive), and a heartbeat present. Otherwise the sequence is empty and
            // lastResult keeps whatever an earlier operation stored.
            if (GlobalStatus.Devicestatus
                && GlobalStatus.CounterType == "B"
                && GlobalStatus.BtypeHeartBeat != null)
            {
                // Uses the B-type transfer's static update with GlobalStatus.BtypeCounter, not the
                // USB counter from UsbServer.
                foreach (int pro in EvroRel.BtypeCounter.transfer.update(GlobalStatus.BtypeCounter, url))
                {
                    yield return pro;
                }

                // The outcome comes from a static on the B-type transfer class, which
                // UpdateOldBtypeClient reads as well.
                lastResult = EvroRel.BtypeCounter.transfer.getLastResult;
            }
        }

        /// <summary>
        /// 升级标准版B型机固件
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static IEnumerable<int> UpdateOldBtypeClient(string url)
        {
            // Unlike UpdateBtypeClient, no status, type or heartbeat check is made before the
            // update starts.
            foreach (int pro in EvroRel.BtypeCounter.transfer.updateOldBC(GlobalStatus.BtypeCounter, url))
            {
                yield return pro;
            }

            lastResult = EvroRel.BtypeCounter.transfer.getLastResult;
        }

        /// <summary>
        /// 升级ZRC3000钞箱
        /// </summary>
        /// <param name="url"></param>
        /// <param name="forcePort"></param>
        /// <returns></returns>
        public static IEnumerable<int> UpdateZRBtypeClient(string url, string forcePort)
        {
            // Does not use UsbServer at all; url and forcePort are passed to the ZR updater
            // unchanged.
            foreach (int pro in EvroRel.ZRBtypeCounter.ZRBtypeCounter.update(url, forcePort))
            {
                yield return pro;
            }

            // Set only after every progress value has been enumerated, as with the other updaters.
            lastResult = EvroRel.ZRBtypeCounter.ZRBtypeCounter.getLastResult;
        }

        /// <summary>
        /// 发送图像类型广告
        /// </summary>
        /// <param name="fileList"></param>
        /// <returns></returns>
        public static bool issuePicAdver(List<string> fileList)
        {
            bool result = false;
            wrBillCounter billCounter = UsbServer.getBillCounter();

            if (billCounter == null)
            {
                return false;
            }

            // imgAdvLock serialises image advert sends, so two callers never run this transfer at
            // the same time. The device lookup above happens outside the lock. No other method in
            // this class takes imgAdvLock, including ShowPicAdver.
            lock (imgAdvLock)
            {
                using (imgAdvertisingTransfer transfer = new imgAdvertisingTransfer(billCounter))
                {
                    result = transfer.transfer(fileList);
                }
            }

            return result;
        }

        public static void ShowPicAdver()
        {
            wrBillCounter billCounter = UsbServer.getBillCounter();

            if (billCounter == null)
            {
                return;
            }

            using (showImgAdvertisingTransfer transfer = new showImgAdvertisingTransfer(billCounter))
            {
                // The transfer's result is discarded, so the caller cannot tell whether the advert
                // was shown.
                transfer.transfer();
            }
        }

        /// <summary>
        /// 设备授时
        /// </summary>
        /// <param name="year">年</param>
        /// <param name="mon">月</param>
        /// <param name="day">日</param>
        /// <param name="hour">时</param>
        /// <param name="min">分</param>
        /// <param name="sec">秒</param>
        /// <returns></returns>
        public static bool timeAsyn(int year, int mon, int day, int hour, int min, int sec)
        {
            wrBillCounter billCounter = UsbServer.getBillCounter();

            if (billCounter == null)
            {
                return false;
            }

            using (setTimeTransfer transfer = new setTimeTransfer(billCounter))
            {
                // The fields are forwarded as separate ints with no validation here, so a value
                // such as mon = 13 reaches the transfer unchanged.
                return transfer.transfer(year, mon, day, hour, min, sec);
            }
        }

        /// <summary>
        /// 获取币种状态
        /// </summary>
        /// <returns></returns>
        public static byte[] getCurrencyType()
        {
            wrBillCounter billCounter = UsbServer.getBillCounter();

            if (billCounter == null)
            {
                return null;
            }

            using (currencyTypeTransfer transfer = new currencyTypeTransfer(billCounter))
            {
                // getCurrencyTypeList must succeed before getList is read. Failure returns null,
                // the same value as a missing device, so callers cannot tell the two apart.
                if (!transfer.getCurrencyTypeList())
                {
                    return null;
                }

                // The array reference is read before the using block disposes the transfer.
                return transfer.getList;
            }
        }

        /// <summary>
        /// 获取币种开启状态
        /// </summary>
        /// <returns></returns>
        public static byte[] getCurrencyTypeSwitch()
        {
            wrBillCounter billCounter = UsbServer.getBillCounter();

            if (billCounter == null)
            {
                return null;
            }

            using (currencyTypeTransfer transfer = new currencyTypeTransfer(billCounter))
            {
                // Same two-step read as getCurrencyType: the query must succeed before getSwitch
                // is read.
                if (!transfer.getCurrencyTypeSwitch())
                {
                    return null;
                }

                return transfer.getSwitch;
            }
        }

        /// <summary>
        /// 开起和关闭币种
        /// </summary>
        /// <param name="turn">为true开启，false关闭</param>
        /// <param name="nType">币种类型，对应开启或者关闭币种的位(第0，1)</param>
        /// <returns></returns>
        public static bool turnSwitch(bool turn, int nType)
        {
            wrBillCounter billCounter = UsbServer.getBillCounter();

            if (billCounter == null)
            {
                return false;
            }

            using (currencyTypeTransfer transfer = new currencyTypeTransfer(billCounter))
            {
                // One transfer object handles both directions; nType picks the currency bit and is
                // not range-checked here.
                if (turn)
                {
                    return transfer.turnOn(nType);
                }

                return transfer.turnOff(nType);
            }
        }

        /// <summary>
        /// 设备语音提示升级
        /// </summary>
        /// <param name="url">文件地址</param>
        /// <returns></returns>
        public static IEnumerable<int> updateVoice(string url)
        {
            wrBillCounter billCounter = UsbServer.getBillCounter();

            if (billCounter == null)
            {
                // Unlike PUpload and getContralParam, a missing device writes false here, so a
                // later GetLastResult reflects this call.
                lastResult = false;
                yield break;
            }

            using (updateVoiceTransfer transfer = new updateVoiceTransfer(billCounter))
            {
                foreach (int pro in transfer.transfer(url))
                {
                    yield return pro;
                }

                // Written only after the caller has consumed every progress value.
                lastResult = transfer.getLastResult;
            }
        }

        /// <summary>
        /// RGB图像上传
        /// </summary>
        /// <param name="type">0,面额1大面，1,面额1小面，2,面额1红外，3,面额2大面，4,面额2小面，5,面额2红外，6,假币黑名单</param>
        /// <returns></returns>
        public static IEnumerable<Bitmap> rgbImgUpload(int type)
        {
            wrBillCounter billCounter = UsbServer.getBillCounter();

            if (billCounter == null)
            {
                // As in updateVoice, a missing device is recorded in lastResult before the empty
                // sequence ends.
                lastResult = false;
                yield break;
            }

            using (rgbImgUploadTransfer transfer = new rgbImgUploadTransfer(billCounter))
            {
                // Bitmaps are yielded one at a time as the transfer produces them; this method
                // does not dispose them.
                foreach (Bitmap pro in transfer.transfer(type))
                {
                    yield return pro;
                }

                lastResult = transfer.getLastResult;
            }
        }

        /// <summary>
        /// 进出RGB模式
        /// </summary>
        /// <param name="getIn"></param>
        /// <returns></returns>
        public static bool inRGBmode(bool getIn)
        {
            wrBillCounter billCounter = UsbServer.getBillCounter();

            if (billCounter == null)
            {
                return false;
            }

            using (rgbModeSwitch transfer = new rgbModeSwitch(billCounter))
            {
                // getIn true enters the mode and false leaves it; both use the same transfer
                // object.
                if (getIn)
                {
                    return transfer.inRGBMode();
                }

                return transfer.outRGBMode();
            }
        }

        /// <summary>
        /// 切换语言
        /// </summary>
        /// <param name="nType"></param>
        /// <returns></returns>
        public static bool changeLanguage(int nType)
        {
            wrBillCounter billCounter = UsbServer.getBillCounter();

            if (billCounter == null)
            {
                return false;
            }

            using (languageChangeTransfer transfer = new languageChangeTransfer(billCounter))
            {
                // nType is forwarded unchanged; the language codes listed on queryUsingLanguage
                // are not checked here.
                return transfer.transfer(nType);
            }
        }

        /// <summary>
        /// 清理缓存
        /// </summary>
        /// <returns></returns>
        public static bool clearTemp()
        {
            wrBillCounter billCounter = UsbServer.getBillCounter();

            if (billCounter == null)
            {
                return false;
            }

            using (clearTempTransfer transfer = new clearTempTransfer(billCounter))
            {
                return transfer.transfer();
            }
        }

        /// <summary>
        /// 查询当前语言
        /// </summary>
        /// <returns>0:中文 1:英文 2:维文 3:藏文 4:哈萨克文 5:朝文 6:蒙文 7:俄语 8:日 9:韩</returns>
        public static int queryUsingLanguage()
        {
            wrBillCounter billCounter = UsbServer.getBillCounter();

            if (billCounter == null)
            {
                // -1 marks a missing counter and lies outside the 0–9 language codes; any other
                // value comes straight from the transfer.
                return -1;
            }

            using (languageQueryTransfer transfer = new languageQueryTransfer(billCounter))
            {
                return transfer.transfer();
            }
        }

        /// <summary>
        /// 查询经营模式
        /// </summary>
        /// <returns>-1 失败 0：全币种 1：Euro</returns>
        public static int queryUsingBusynessType()
        {
            wrBillCounter billCounter = UsbServer.getBillCounter();

            if (billCounter == null)
            {
                // -1 here also covers a missing device, so it cannot be told apart from a
                // device-reported failure.
                return -1;
            }

            using (busynessTypeQueryTransfer transfer = new busynessTypeQueryTransfer(billCounter))
            {
                return transfer.transfer();
            }
        }

        /// <summary>
        /// 切换经营模式
        /// </summary>
        /// <returns></returns>
        public static bool changeBusynessType()
        {
            wrBillCounter billCounter = UsbServer.getBillCounter();

            if (billCounter == null)
            {
                return false;
            }

            // Switches mode by sending simulated key code 0x01 through the same transfer
            // SimulateKeys uses. It therefore behaves like SimulateKeys with a key whose int value
            // is 1, except that the transfer's result is returned.
            using (simulateKeyTransfer transfer = new simulateKeyTransfer(billCounter))
            {
                return transfer.transfer(0x01);
            }
        }

        public static bool fakeNoteTip()
        {
            wrBillCounter billCounter = UsbServer.getBillCounter();

            if (billCounter == null)
            {
                return false;
            }

            using (fakeNoteTipTransfer transfer = new fakeNoteTipTransfer(billCounter))
            {
                // Returns the transfer's success flag; false when no device is connected.
                return transfer.transfer();
            }
        }

        public static void beep()
        {
            wrBillCounter billCounter = UsbServer.getBillCounter();

            if (billCounter == null)
            {
                return;
            }

            using (beepTransfer transfer = new beepTransfer(billCounter))
            {
                // The result is discarded; with no device the call silently does nothing.
                transfer.transfer();
            }
        }

        public static bool checkTeller(string oldDate)
        {
            // A null or empty oldDate counts as a match without contacting the device.
            if (oldDate == null || oldDate == "")
            {
                return true;
            }

            wrBillCounter billCounter = UsbServer.getBillCounter();

            if (billCounter == null)
            {
                // A missing device counts as a mismatch.
                return false;
            }

            using (checkTellerTransfer transfer = new checkTellerTransfer(billCounter))
            {
                // Ordinal string equality, so the device's value must match oldDate exactly,
                // including case and format; a null from the transfer never matches a non-empty
                // oldDate.
                return oldDate == transfer.transfer();
            }
        }

        public static bool syncTeller(List<tellerInfo> list, string date)
        {
            wrBillCounter billCounter = UsbServer.getBillCounter();

            if (billCounter == null)
            {
                return false;
            }

            using (syncTellerTransfer transfer = new syncTellerTransfer(billCounter))
            {
                // list and date are forwarded unchanged and the transfer's result is returned.
                return transfer.transfer(list, date);
            }
        }

        public static void tellerLogin(string name)
        {
            wrBillCounter billCounter = UsbServer.getBillCounter();

            if (billCounter == null)
            {
                return;
            }

            using (tellerLoginTransfer transfer = new tellerLoginTransfer(billCounter))
            {
                // The login result is discarded, so the caller gets no confirmation.
                transfer.transfer(name);
            }
        }

        public static void setVoiceType(ushort type)
        {
            wrBillCounter billCounter = UsbServer.getBillCounter();

            if (billCounter == null)
            {
                return;
            }

            using (voiceTypeTransfer transfer = new voiceTypeTransfer(billCounter))
            {
                // type is forwarded as given; nothing is returned.
                transfer.transfer(type);
            }
        }

        public static void getOEMcontact()
        {
            wrBillCounter billCounter = UsbServer.getBillCounter();

            if (billCounter == null)
            {
                return;
            }

            using (oemContactTransfer transfer = new oemContactTransfer(billCounter))
            {
                // Runs the transfer for its effect only; no contact data is returned from this
                // method.
                transfer.transfer();
            }
        }

        public static void syncInfo()
        {
            wrBillCounter billCounter = UsbServer.getBillCounter();

            if (billCounter == null)
            {
                return;
            }

            using (syncInfoTransfer transfer = new syncInfoTransfer(billCounter))
            {
                // Like the other void commands, a missing device and a failed transfer look the
                // same to the caller.
                transfer.transfer();
            }
        }
    }
}
