using System;

namespace EvroRel.Common
{
    /// <summary>
    /// Device, timing and protocol constants shared by the counter drivers. Timeouts and intervals
    /// are in milliseconds unless noted.
    /// </summary>
    internal class Consts
    {
        // USB设备参数
        public const int PID = 0x5751;
        /// <summary>
        /// Vendor and product ids used to find the counter on the bus; PID and VID here belong to
        /// one device, the Btype pair below to another.
        /// </summary>
        public const int VID = 0x483;

        /// <summary>
        /// Ids for the Btype counter, which is reached through the MA101 bridge.
        /// </summary>
        public const int Btype_PID = 0x103;
        public const int Btype_VID = 0xe6a;

        // 心跳包时间间隔，单位：毫秒
        public const int usbHeartBeatInterval = 30;
        /// <summary>
        /// Poll period for the Btype counter; each heartbeat is read and then acknowledged, so a
        /// shorter period means more bridge traffic under the transfer lock.
        /// </summary>
        public const int usbHeartBeatInterval_Btype = 300;
        public const int usbHeartBeatInterval_ZRBtype = 3000;

        // 读端点
        public const int ReadEndpointID = 0x81;
        // 写端点
        public const int WriteEndpointID = 0x03;

        /// <summary>
        /// usb读缓冲区
        /// </summary>
        public const int UsbReadBufferSize = 1024;


        /// <summary>
        /// 图像写缓冲区
        /// </summary>
        public const int FrameBufferSize = 8192;


        /// <summary>
        /// 写操作等待时间 单位：毫秒
        /// </summary>
        public const int WriteTimeOut = 100;

        /// <summary>
        /// 读操作等待时间 单位：毫秒
        /// </summary>
        public const int ReadTimeOut = 2000;


        /// <summary>
        /// 命令与命令之间默认间隔时间 单位：毫秒
        /// </summary>
        public const int DEFAUT_WAITTIME = 200;

        /// <summary>
        /// 获取传感器数据 单位：毫秒
        /// </summary>
        public const int CTRL_GET_SENSOR_WAITTIME = 500;
        /// <summary>
        /// 获取机蕊照片 单位：毫秒
        /// </summary>
        public const int IMG_GET_PHOTO_WAITTIME = 1000;
        /// <summary>
        /// 开始自检 单位：毫秒
        /// </summary>
        public const int CTRL_SELFCHECK_WAITTIME = 3000;
        /// <summary>
        /// 获取机型 单位：毫秒
        /// </summary>
        public const int GET_MACHINEVER_WAITTIME = 1000;
        /// <summary>
        /// 获取机蕊序列号
        /// </summary>
        public const int GET_SERIESNUM_WAITTIME = 1000;
        /// <summary>
        /// 添加黑名单 单位：毫秒
        /// </summary>
        public const int ADD_BLACKLIST_WAITTIME = 500;
        /// <summary>
        /// 动态添加黑名单
        /// </summary>
        public const int DY_ADD_BLACKLIST_WAITTIME = 500;
        /// <summary>
        /// 下发升级通知 单位：毫秒
        /// </summary>
        public const int PRG_UPDATENOTIFY_WAITTIME = 2000;
        /// <summary>
        /// 启动升级 单位：毫秒
        /// </summary>
        public const int IMG_UPDATESTART_WAITTIME = 70000;
        /// <summary>
        /// 软件自愈 单位：毫秒
        /// </summary>
        public const int CTRL_REPAIR_WAITTIME = 4000;
        /// <summary>
        /// 将黑名单恢复出厂
        /// </summary>
        public const int BLANK_BLAKLIST_WAITTIME = 3000;
        /// <summary>
        /// 设备自检
        /// </summary>
        public const int CTRL_DEVICE_CHECK_WAITTIME = 4000;

        /// <summary>
        /// 清洗模式 单位：毫秒
        /// </summary>
        public const int IMG_ADVER_EASER_WAITTIME = 15000;

        /// <summary>
        /// Placeholder serial pattern reported for Btype counters.
        /// </summary>
        public const String BtypeSerialNumber = "JBYD-HKXXXX(X)";

        public const int BAUD_RATE = 115200;
        public const int DATA_BIT = 8;
        /// <summary>
        /// Expected heartbeat packet size in bytes for the serial path; the Btype heartbeat read in
        /// transfer is 29 bytes.
        /// </summary>
        public const int HEART_BEAT_SIZE = 290;
        /// <summary>
        /// Maximum bytes per write packet.
        /// </summary>
        public const int WRITE_PACKET_LEN = 512;
        public const int UPDATE_RESET_SIZE = 2;

        /// <summary>
        /// Delay in milliseconds before trying the next port when probing.
        /// </summary>
        public const int WAIT_FIND_NEXT_PORT_TIME = 2000;
        public const int WAIT_UPDATE_FEED_TIME = 2000;

        public const String DRAVOTRO_FEATURE_B = "五磁";
        public const String DRAVOTRO_FEATURE_C = "三磁";

        /// <summary>
        /// Number of connection attempts before giving up.
        /// </summary>
        public const int RETRY_CONNECT_TIME = 5;

        public const String ZRBtypeSerialNumber = "JBYD-ZRXXXX(X)";
    }
}
