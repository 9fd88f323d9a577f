/*
 * Holds the shared data types of the counting program. These include a lock-protected frame queue
 * for raw device replies, a process-wide queue of counted-note records that runs a serial-number
 * blacklist check as each record is read out, and the blacklist matcher itself. Several holder
 * classes expose only static properties, so every reader sees one process-wide value that the
 * transfer classes overwrite. ObjectQuene.OpertQuene calls BlackListCheck.ContrastKey, so the
 * blacklist must be set up with InitBlackListCheck before records with currency type 1 and a
 * non-blank number are read.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.IO.Ports;
using System.Collections;


namespace EvroRel.Common
{
    /// <summary>
    /// 数据缓冲区
    /// </summary>
    namespace DataBeans
    {
        /// <summary>
        /// 数据帧
        /// </summary>
        public class Frame
        {
            /// <summary>
            /// Command code of the message; the transfer classes tell replies apart by it, for
            /// example 0x1040 against 0x1041.
            /// </summary>
            public int cmd;
            public int length;
            /// <summary>
            /// Whole message bytes; the transfer classes read reply fields from offset 6 onward.
            /// </summary>
            public byte[] data;
        }
         
        /// <summary>
        /// 数据帧缓冲区
        /// </summary> 
        public  class UsbFrameList
        {
 
            /// <summary>
            /// Guards FrameQueue. Every access goes through setFrame or getFrame under this lock,
            /// so producer and consumer threads can share one instance.
            /// </summary>
            private object mylock = new object();


            /// <summary>
            /// First-in first-out store, so frames come out in the order setFrame added them.
            /// </summary>
            private Queue<Frame> FrameQueue = new Queue<Frame>();

            //往队列中加数据
            public void setFrame(Frame f)
            {
                // No size limit applies here, unlike ObjectQuene.SetQuene, so frames accumulate
                // until getFrame drains them.
                lock (mylock)
                {
                    FrameQueue.Enqueue(f);
                }
            }

            //读队列中数据
            public Frame getFrame()
            {

                // Returns null instead of throwing when the queue is empty, so a caller can poll
                // in a loop until it gets null.
                Frame f = null;
                lock (mylock)
                {
                    // The count check and the dequeue sit inside one lock, so another thread
                    // cannot empty the queue between them.
                    if (FrameQueue.Count > 0)
                    {
                        f = FrameQueue.Dequeue();
                    }
                }
                return f;
            }
        }

        /// <summary>
        /// 金额显示数据
        /// </summary>
        public  class ObjectQuene
        {
            /// <summary>
            /// Static, so there is one queue for the whole process shared by every caller; it is
            /// guarded by ob.
            /// </summary>
            private static Queue<Dmoney> obQueue = new Queue<Dmoney>();

            private static object ob = new object();
            /// <summary>
            /// 读出队列中的数据
            /// </summary>
            /// <returns></returns>
            public static Dmoney OpertQuene()
            {
                Dmoney info = null;

                lock (ob)
                {
                    // Qcount reads obQueue.Count, so the emptiness check and the dequeue happen
                    // while ob is held.
                    if (Qcount != 0)
                        info = obQueue.Dequeue();
                }
                // The blacklist comparison runs after the lock is released, so a slow match does
                // not hold up SetQuene.
                if (info != null)
                {
                    //检查黑名单
                    if (info.CurrencyType == 1 && info.CurrencyNO.Trim() != "")
                    {
                        // Only records with CurrencyType 1 and a number that is not blank after
                        // trimming are compared. ContrastKey fills listBlackInfo and selfBlackList
                        // on the same object and returns it.
                        info = EvroRel.Common.DataBeans.BlackListCheck.ContrastKey(info);
                    }
                    return info;
                }
                else
                    return null;
            }

            /// <summary>
            /// 设置队列中的数据
            /// </summary>
            /// <param name="QueneData"></param>
            public static void SetQuene(Dmoney QueneData)
            {
                lock (ob)
                {
                    // When more than 1000 records are waiting, the whole backlog is dropped, not
                    // just the oldest. With 1000 queued the next call makes 1001, and the call
                    // after that clears all 1001 and leaves 1, so the queue never holds more than
                    // 1001.
                    if (obQueue.Count > 1000)
                        obQueue.Clear();
                    obQueue.Enqueue(QueneData);
                }
            }

            /// <summary>
            /// The getter itself takes no lock; inside OpertQuene it is read while ob is already
            /// held.
            /// </summary>
            public static Int32 Qcount
            {
                get { return obQueue.Count; }
            }
        }

        /// <summary>
        /// 金额对象
        /// </summary>
        public class Dmoney
        {
            /// <summary>
            /// Decoded fields of one counted note; CurrencyType and CurrencyNO decide whether
            /// OpertQuene runs the blacklist check on it.
            /// </summary>
            public String CurrencyCountDate { get; set; }
            public UInt16 CurrencySerialNumber { get; set; }
            public UInt32 CurrencyType { get; set; }
            public UInt16 LastTotal { get; set; }
            public String CurrencyVersion { get; set; }
            public UInt16 CurrencyValue { get; set; }
            public UInt32 CurrencyWaringCode { get; set; }
            public String CurrencyNO { get; set; }
            public UInt16 CurrencyTotal { get; set; }

            /// <summary>
            /// Filled by BlackListCheck.ContrastKey only when at least one alarm id matches.
            /// Otherwise it keeps whatever value it had, which is null for a new object.
            /// </summary>
            public List<BlackInfo> listBlackInfo { get; set; }

            /// <summary>
            /// 自身匹配的黑名单
            /// </summary>
            public String selfBlackList { get; set; }


            /// <summary>
            /// Raw byte buffers with fixed starting sizes of 2, 2, 4, 2, 1, 4, 12 and 1 bytes, kept
            /// next to the decoded properties. This class does not convert between the two, so
            /// whoever fills one must fill the other.
            /// </summary>
            public byte[] serial = new byte[2];
            public byte[] curValue = new byte[2];
            public byte[] result = new byte[4];
            public byte[] lastCount = new byte[2];
            public byte[] version = new byte[1];
            public byte[] totalSum = new byte[4];
            public byte[] curNumber = new byte[12];
            public byte[] curType = new byte[1];


        }

        public class BlackInfo
        {
            /// <summary>
            /// One blacklist hit built by ContrastKey. BlackId is the alarm id as text, BlackName
            /// comes from BlackListCheck.alarmDic and BlackNumber is the note's CurrencyNO;
            /// ContrastKey does not set BlackType.
            /// </summary>
            public string BlackId { get; set; }
            public string BlackType { get; set; }
            public string BlackName { get; set; }
            public string BlackNumber { get; set; }
        }

        /// <summary>
        /// 设备信息实体
        /// </summary>
        public class DeviceMess
        {
            /// <summary>
            /// 设备系列号
            /// </summary>
            public static String DSerial { get; set; }

            /// <summary>
            /// 反潮时间
            /// </summary>
            public static String SensitizeTime { get; set; }

            /// <summary>
            /// 软件版本
            /// </summary>
            public static String SoftVersion { get; set; }

            /// <summary>
            /// 营业厅
            /// </summary>
            public static String Business_Hall { get; set; }

            /// <summary>
            /// 省份
            /// </summary>
            public static String Province { get; set; }

            /// <summary>
            /// 业务代码
            /// </summary>
            public static String Business_Code { get; set; }

        }

        /// <summary>
        /// 设备参数值
        /// </summary>
        public class DeviceParameter
        {
            /// <summary>
            /// 鉴别等级
            /// </summary>
            public static String JIANBIE_LEVEL { get; set; }
            /// <summary>
            /// 红外灵敏等级
            /// </summary>
            public static String HONGWAI_LEVEL { get; set; }
            /// <summary>
            /// 紫光灵敏等级
            /// </summary>
            public static String ZIGUANG_LEVEL { get; set; }
            /// <summary>
            /// 中变磁灵敏等级
            /// </summary>
            public static String ZHONGBIANCI_LEVEL { get; set; }
            /// <summary>
            /// 反射灵敏等级
            /// </summary>
            public static String FANGSHE_LEVEL { get; set; }
            /// <summary>
            /// 多光谱灵敏等级
            /// </summary>
            public static String DUOGUANGPU_LEVEL { get; set; }
            /// <summary>
            /// 旧版分选红外灵敏等级
            /// </summary>
            public static String JIUBANHONGWAI_LEVEL { get; set; }
            /// <summary>
            /// 旧版分选开管灵敏等级
            /// </summary>
            public static String JIUBANKAIGUAN_LEVEL { get; set; }
            /// <summary>
            /// 变磁档位等级
            /// </summary>
            public static String BIANCIDANGWEI_LEVEL { get; set; }
            /// <summary>
            /// 显示模式灵敏等级
            /// </summary>
            public static String XIANSHIMOSHI_LEVEL { get; set; }
            /// <summary>
            /// 假币计数灵敏等级
            /// </summary>
            public static String jJIABIJISHU_LEVEL { get; set; }
            /// <summary>
            /// 模糊中次档位等级
            /// </summary>
            public static String MONIZHONGCIDANGWEI_LEVEL { get; set; }
            /// <summary>
            /// 点钞功能灵敏等级
            /// </summary>
            public static String DIANCHAOGONGNENG_LEVEL { get; set; }


        }


        /// <summary>
        /// 获取图像配置
        /// </summary>
        public class GetPicParanValue
        {
            /// <summary>
            /// 模式类型
            /// </summary>
            public int ChannelType { get; set; }
            /// <summary>
            /// 通道号
            /// </summary>
            public int ChannelIndex { get; set; }
            /// <summary>
            /// 通道个数
            /// </summary>
            public int ChannelCount { get; set; }
            /// <summary>
            /// 通道数据
            /// </summary>
            public string ChannelData { get; set; }

            /// <summary>
            /// Raw bytes of the channel data, kept beside the string form ChannelData; this class
            /// derives neither from the other.
            /// </summary>
            public byte[] byteChannelData { get; set; }
        }


        /// <summary>
        /// 获取下位机控制参数信息
        /// </summary>
        public class GetContralParamValue
        {


            /// <summary>
            /// 当前计数
            /// </summary>
            public int Currentcount { get; set; }
            ///<summary>
            ///控制参数的数目
            ///</summary>
            public int ParamNum { get; set; }
            ///<summary>
            ///控制参数的值
            ///</summary>
            public int ParamValue { get; set; }
        }

        /// <summary>
        /// 机器之版本号
        /// </summary>
        public class MACHINEVersion
        {
            /// <summary>
            /// DSP-VER版本号
            /// </summary>
            public static string DSP_ver { get; set; }

            /// <summary>
            /// CTRL-VER版本号
            /// </summary>
            public static string CTRL_ver { get; set; }
            /// <summary>
            /// IMG-VER版本号
            /// </summary>
            public static string IMG_ver { get; set; }
        }

        /// <summary>
        /// 对象
        /// </summary>
        public class ObjectData
        {
            /// <summary>
            /// Static one-byte buffers behind the control-parameter properties. The setters replace
            /// the array reference outright, so a caller can install an array of any length, and
            /// every reader then sees that array.
            /// </summary>
            private static byte[] derviceParamer_one = new byte[1];
            private static byte[] derviceParamer_two = new byte[1];
            private static byte[] derviceParamer_three = new byte[1];
            private static byte[] derviceParamer_four = new byte[1];
            private static byte[] derviceParamer_five = new byte[1];
            private static byte[] derviceParamer_six = new byte[1];
            private static byte[] derviceParamer_ser = new byte[1];
            private static byte[] derviceParamer_aig = new byte[1];
            private static byte[] derviceParamer_ten = new byte[1];
            private static byte[] derviceParamer_ele = new byte[1];
            private static byte[] derviceParamer_tw = new byte[1];
            private static byte[] derviceParamer_1 = new byte[1];
            private static byte[] derviceParamer_2 = new byte[1];
            /// <summary>
            /// Byte buffers with starting sizes of 4, 12, 4, 2, 1, 1 and 2 bytes. As with the
            /// parameters, the setters do not check the length of the array they store.
            /// </summary>
            private static byte[] byte_devicesum = new byte[4];
            private static byte[] byte_devicecode = new byte[12];
            private static byte[] byte_deviceresult = new byte[4];
            private static byte[] byte_devicedeno = new byte[2];
            private static byte[] byte_devicevcny = new byte[1];
            private static byte[] byte_deviceversion = new byte[1];
            private static byte[] byte_deviceserial = new byte[2];

            /// <summary>
            /// 设备控制参数1.
            /// </summary>
            public static byte[] DerviceParamer_one
            {
                // Returns the stored array itself, so a caller writing into it changes the value
                // every other reader sees.
                get { return derviceParamer_one; }
                set { derviceParamer_one = value; }
            }

            /// <summary>
            /// 设备控制参数2.
            /// </summary>
            public static byte[] DerviceParamer_two
            {
                get { return derviceParamer_two; }
                set { derviceParamer_two = value; }
            }

            /// <summary>
            /// 设备控制参数3.
            /// </summary>
            public static byte[] DerviceParamer_three
            {
                get { return derviceParamer_three; }
                set { derviceParamer_three = value; }
            }

            /// <summary>
            /// 设备控制参数4.
            /// </summary>
            public static byte[] DerviceParamer_four
            {
                get { return derviceParamer_four; }
                set { derviceParamer_four = value; }
            }

            /// <summary>
            /// 设备控制参数5.
            /// </summary>
            public static byte[] DerviceParamer_five
            {
                get { return derviceParamer_five; }
                set { derviceParamer_five = value; }
            }

            /// <summary>
            /// 设备控制参数6.
            /// </summary>
            public static byte[] DerviceParamer_six
            {
                get { return derviceParamer_six; }
                set { derviceParamer_six = value; }
            }

            /// <summary>
            /// 设备控制参数7.
            /// </summary>
            public static byte[] DerviceParamer_ser
            {
                get { return derviceParamer_ser; }
                set { derviceParamer_ser = value; }
            }

            /// <summary>
            /// 设备控制参数8.
            /// </summary>
            public static byte[] DerviceParamer_aig
            {
                get { return derviceParamer_aig; }
                set { derviceParamer_aig = value; }
            }

            /// <summary>
            /// 设备控制参数9.
            /// </summary>
            public static byte[] DerviceParamer_ten
            {
                get { return derviceParamer_ten; }
                set { derviceParamer_ten = value; }
            }

            /// <summary>
            /// 设备控制参数10.
            /// </summary>
            public static byte[] DerviceParamer_ele
            {
                get { return derviceParamer_ele; }
                set { derviceParamer_ele = value; }
            }

            /// <summary>
            /// 设备控制参数11.
            /// </summary>
            public static byte[] DerviceParamer_tw
            {
                get { return derviceParamer_tw; }
                set { derviceParamer_tw = value; }
            }

            /// <summary>
            /// 设备控制参数12.
            /// </summary>
            public static byte[] DerviceParamer_1
            {
                get { return derviceParamer_1; }
                set { derviceParamer_1 = value; }
            }

            /// <summary>
            /// 设备控制参数13.
            /// </summary>
            public static byte[] DerviceParamer_2
            {
                get { return derviceParamer_2; }
                set { derviceParamer_2 = value; }
            }

            /// <summary>
            /// 设备日结数目
            /// </summary>
            public static byte[] Byte_devicesum
            {
                get { return byte_devicesum; }
                set { byte_devicesum = value; }
            }
            /// <summary>
            /// 设备编号
            /// </summary>
            public static byte[] Byte_devicecode
            {
                get { return byte_devicecode; }
                set { byte_devicecode = value; }
            }
            /// <summary>
            /// 设备结果码
            /// </summary>
            public static byte[] Byte_deviceresult
            {
                get { return byte_deviceresult; }
                set { byte_deviceresult = value; }
            }
            /// <summary>
            /// 设备钞号
            /// </summary>
            public static byte[] Byte_devicedeno
            {
                get { return byte_devicedeno; }
                set { byte_devicedeno = value; }
            }
            /// <summary>
            /// 设备币种
            /// </summary>
            public static byte[] Byte_devicevcny
            {
                get { return byte_devicevcny; }
                set { byte_devicevcny = value; }
            }
            /// <summary>
            /// 设备钞版本号
            /// </summary>
            public static byte[] Byte_deviceversion
            {
                get { return byte_deviceversion; }
                set { byte_deviceversion = value; }
            }
            /// <summary>
            /// 设备序列号
            /// </summary>
            public static byte[] Byte_deviceserial
            {
                get { return byte_deviceserial; }
                set { byte_deviceserial = value; }
            }
        }


        /// <summary>
        /// 黑名单检查器
        /// </summary>
        public class BlackListCheck
        {
            /// <summary>
            /// Guards bcurList; every method that reads, changes or replaces the dictionary takes
            /// it.
            /// </summary>
            private static object bcurListLock = new object();

            /// <summary>
            /// Maps alarm id to alarm name. ContrastKey looks up every matched id here, so this
            /// must be assigned and hold each id passed to AddBlackList before a match can occur.
            /// </summary>
            public static Dictionary<int, string> alarmDic = null;

            /// <summary>
            /// Maps a serial-number pattern to the alarm ids that list it, where '*' in a pattern
            /// matches any character. It stays null until InitBlackListCheck runs, so that call
            /// must come before AddBlackList, DelBlackList or ContrastKey.
            /// </summary>
            private static Dictionary<String, List<int>> bcurList;
            /// <summary>
            /// 初始化黑名单列表
            /// </summary>
            public static void InitBlackListCheck()
            {
                lock (bcurListLock)
                {
                    // Replacing the dictionary rather than clearing it drops all patterns at once;
                    // ClrBlackList relies on this.
                    bcurList = new Dictionary<string, List<int>>();
                }
            }
            /// <summary>
            /// 添加黑名单
            /// </summary>
            /// <param name="myAlarm"></param>
            public static void AddBlackList(List<EvroRel.Common.DataBeans.MyAlarm> myAlarm)
            {
                // The lock is taken once per alarm, so another thread may run ContrastKey between
                // two items of the same list and see a partly added batch.
                foreach (EvroRel.Common.DataBeans.MyAlarm alarm in myAlarm)
                {
                    lock (bcurListLock)
                    {
                        if (bcurList.Keys.Contains(alarm.alarmName))
                        {
                            // Adding an id that a pattern already has does nothing, so loading the
                            // same alarms twice creates no duplicate hits.
                            if (!bcurList[alarm.alarmName].Contains(alarm.alarmId))
                            {
                                bcurList[alarm.alarmName].Add(alarm.alarmId);
                            }
                        }
                        else
                        {
                            // The first id for a new pattern starts that pattern's list.
                            List<int> temp = new List<int>();

                            temp.Add(alarm.alarmId);
                            bcurList.Add(alarm.alarmName, temp);
                        }
                    }

                }
            }
            /// <summary>
            /// 删除黑名单
            /// </summary>
            /// <param name="myAlarm"></param>
            /// 
            public static void DelBlackList(List<EvroRel.Common.DataBeans.MyAlarm> myAlarm)
            {
                foreach (EvroRel.Common.DataBeans.MyAlarm alarm in myAlarm)
                {
                    lock (bcurListLock)
                    {
                        if (bcurList.Keys.Contains(alarm.alarmName))
                        {
                            // Unknown patterns or ids are ignored.
                            if (bcurList[alarm.alarmName].Contains(alarm.alarmId))
                            {
                                bcurList[alarm.alarmName].Remove(alarm.alarmId);
                                // A pattern whose last id is removed is dropped, so bcurList never
                                // keeps a key with an empty list.
                                if (bcurList[alarm.alarmName].Count == 0)
                                {
                                    bcurList.Remove(alarm.alarmName);
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// 清除黑名单
            /// </summary>
            public static void ClrBlackList()
            {
                // Same effect as InitBlackListCheck: every pattern and id is discarded.
                InitBlackListCheck();
            }
            /// <summary>
            /// 黑名单对比
            /// </summary>
            /// <param name="money"></param>
            /// <returns></returns>
            public static DataBeans.Dmoney ContrastKey(DataBeans.Dmoney money)
            {
                // Collects distinct alarm ids across every matching pattern, so a note matching
                // two patterns that both carry id 7 yields 7 once.
                List<int> temp = new List<int>();
                lock (bcurListLock)
                {
                    foreach (String tt in bcurList.Keys)
                    {
                        // Only patterns of exactly the note number's length are compared, so a
                        // pattern never matches a mere prefix.
                        if (tt.Length == money.CurrencyNO.Length)
                        {
                            for (int i = 0; i < tt.Length; i++)
                            {
                                // Character-by-character wildcard test. Pattern "AB**12" against
                                // "AB3412" passes positions 2 and 3 via '*' and matches; against
                                // "AC3412" it stops at position 1.
                                if (tt[i] != '*' && tt[i] != money.CurrencyNO[i])
                                {
                                    break;
                                }
                                // Reaching the last index without a break means every position
                                // matched. An empty pattern never gets here, so it matches
                                // nothing.
                                if (i == tt.Length - 1)
                                {
                                    // Overwritten for each matching pattern, so it ends up holding
                                    // the last match in dictionary enumeration order.
                                    money.selfBlackList = tt;

                                    foreach (int id in bcurList[tt])
                                    {
                                        if (!temp.Contains(id))
                                        {
                                            temp.Add(id);
                                        }
                                    }
                                }
                            }
                        }

                    }
                }
                // listBlackInfo is replaced only when at least one id matched, so a note with no
                // hit keeps its previous list.
                if (temp.Count > 0)
                {
                    money.listBlackInfo = new List<BlackInfo>();
                    foreach (int tint in temp)
                    {
                        // Each hit gets the id as text, its name from alarmDic and the note's own
                        // number; this runs after the lock is released.
                        money.listBlackInfo.Add(new BlackInfo() { BlackId = tint.ToString(), BlackName = alarmDic[tint], BlackNumber = money.CurrencyNO });
                    }
                }
                return money;
            }
        }

        /// <summary>
        /// 报警实体
        /// </summary>
        public class MyAlarm
        {
            /// <summary>
            /// AddBlackList and DelBlackList use alarmName as the pattern key and alarmId as the id
            /// stored under it.
            /// </summary>
            public Int32 alarmId { get; set; }
            public String alarmName { get; set; }

        }

        public class fuzzyAlarm
        {
            public int alarmId { get; set; }
            public String currencyName { get; set; }
        }

        /// <summary>
        /// B型机点钞实时数据
        /// </summary>
        /// 
        public class BtypeRealTimeCount
        {
            /// <summary>
            /// 100元先达红钞灯
            /// </summary>
            public int Num100 { get; set; }

            /// <summary>
            /// 50元先达红钞灯
            /// </summary>
            public int Num50 { get; set; }

            /// <summary>
            /// 20元先达红钞灯
            /// </summary>
            public int Num20 { get; set; }

            /// <summary>
            /// 10元先达红钞灯
            /// </summary>
            public int Num10 { get; set; }

            /// <summary>
            /// 5元先达红钞灯
            /// </summary>
            public int Num5 { get; set; }

            /// <summary>
            /// 主红钞灯
            /// </summary>
            public int Zhg1 { get; set; }

            /// <summary>
            /// 侧红钞灯
            /// </summary>
            public int Zhg2 { get; set; }

            /// <summary>
            /// 单指状态
            /// </summary>
            public bool Zhang1 { get; set; }

            /// <summary>
            /// 双指即缩小型X状态
            /// </summary>
            public bool Zhang2 { get; set; }

            /// <summary>
            /// 险情指示灯
            /// </summary>
            public bool YiChang { get; set; }

            /// <summary>
            /// 元灯
            /// </summary>
            public bool Yuan { get; set; }

            /// <summary>
            /// －灯
            /// </summary>
            public bool ZhiNeg { get; set; }

            /// <summary>
            /// 金额灯
            /// </summary>
            public bool JinE { get; set; }

            /// <summary>
            /// 清分灯
            /// </summary>
            public bool QingFen { get; set; }

            /// <summary>
            /// 清点灯
            /// </summary>
            public bool QingDian { get; set; }
        }


        public class tellerInfo
        {
            public string name { get; set; }
            public string password { get; set; }
        }
    }


}
