using System.Runtime.InteropServices;

namespace EvroRel.BtypeCounter
{
    /// <summary>
    /// MA101 USB-HID 桥接芯片驱动库的封装. The bridge DLL is the vendor's and ships with the
    /// counter's driver; where it is missing every call throws DllNotFoundException.
    /// </summary>
    public class MA101
    {
        private const string DllName = "MA101.dll";

        /// <summary>
        /// 桥接设备: the ids to connect to and the timeouts in ms; Handle is filled by
        /// MA101_ConnectBridge and used by every other call.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class MwBridge
        {
            public int VID;
            public int PID;
            public int ReadTimeOut;
            public int WriteTimeOut;
            public System.IntPtr Handle;
        }

        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern uint MA101_ConnectBridge([In, Out] MwBridge bridge, int deviceIndex);

        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern uint MA101_DisconnectBridge([In, Out] MwBridge bridge);

        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern uint MA101_ClearBridgeBuffer([In, Out] MwBridge bridge);

        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern uint MA101_ClearDevBuffer([In, Out] MwBridge bridge);

        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern uint MA101_SetMode([In, Out] MwBridge bridge, byte[] mode, byte modeLen);

        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern uint MA101_WriteData([In, Out] MwBridge bridge, byte[] buffer, uint length, ref uint written);

        [DllImport(DllName, CallingConvention = CallingConvention.StdCall)]
        public static extern uint MA101_ReadData([In, Out] MwBridge bridge, [Out] byte[] buffer, uint length, ref uint read);

        /// <summary>
        /// 通过桥接芯片在线烧录钞箱固件; the result codes are those of ResultHelper.helperBC.
        /// </summary>
        [DllImport(DllName, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        public static extern byte fnUpdate(string file, int timeOut);
    }

    /// <summary>
    /// 桥接库返回码; failures are the 0xE00000xx codes of ResultHelper.helper.
    /// </summary>
    public enum retCode : uint
    {
        OK = 0x00000000,
    }
}
