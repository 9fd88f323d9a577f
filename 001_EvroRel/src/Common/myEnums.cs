namespace EvroRel.Common
{
    /// <summary>
    /// Enums shared by the counter drivers and the client.
    /// </summary>
    public static class myEnums
    {
        /// <summary>
        /// Panel keys sent with USBInterface.SimulateKeys; the value is the key code the device
        /// takes. Each key has both spellings the client uses.
        /// </summary>
        public enum KeyType
        {
            // 经营模式切换键，与 changeBusynessType 发送的键码相同
            BIS = 0x01,
            CURR = 0x02,
            ADD = 0x03,
            LANG = 0x04,
            MD = 0x05,
            BACK = 0x06,
            OK = 0x07,
            UP = 0x08,
            DOWN = 0x09,
            LEFT = 0x0A,
            RIGHT = 0x0B,
            // 柜员键
            BCS = 0x0C,

            Curr = CURR,
            Add = ADD,
            Lang = LANG,
            Md = MD,
            Back = BACK,
            Up = UP,
            Down = DOWN,
            Left = LEFT,
            Right = RIGHT,
        }

        /// <summary>
        /// States of wrBillCounter's frame parser.
        /// </summary>
        public enum FrameCheckState
        {
            HandleStart,
            OneMark,
            TwoMark,
            CmdOne,
            CmdTwo,
            LenghtOne,
            LenghtTwo,
        }
    }
}
