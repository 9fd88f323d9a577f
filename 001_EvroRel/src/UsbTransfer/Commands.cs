namespace EvroRel.UsbTransfer
{
    // Command codes of the A-type counter. The transfers written with a literal code keep it
    // there; every other code is here. stubs/LibUsbDotNet/SimulatedCounterCodes.cs repeats this
    // table for the simulated counter: change both together.

    /// <summary>
    /// 命令码(_RESP 为设备应答码)
    /// </summary>
    public enum Commands
    {
        CMD_HEART_BEAT = 0x1000,
        CMD_GET_SERIALS = 0x1007,
        CMD_BACK_TO_INIT = 0x1010,
        CMD_SIMULATE_KEY = 0x1011,
        CMD_SLEEP_ABANDON = 0x1012,
        CMD_SET_CONTROLPARM = 0x1013,
        CMD_GET_CONTROLPARM = 0x1014,
        CMD_TRENDS_ADD_BLACKNO = 0x1020,
        CMD_BLANK_BLACKLIST = 0x1024,
        CMD_GET_BLACKLIST_NUM = 0x1025,
        CMD_GET_BLACKNO = 0x1026,
        CMD_ADD_BLACKNO = 0x1027,
        CMD_DEL_BLACKNO = 0x1028,
        CMD_CLEAR_TEMP = 0x1039,
        CMD_SUPER_INIT = 0x103C,
        CMD_CHANGE_LANGUAGE = 0x103E,
        CMD_QUERY_BUSYNESSTYPE = 0x1044,
        CMD_READ_TELLERNAME = 0x1046,
        CMD_FAKENOTE_TIP = 0x1050,
        CMD_BEEP = 0x1051,
        CMD_READ_SENSORPARM = 0x1060,
        CMD_UPDATA_CLIENT_NORFLASH = 0x1070,
        CMD_UPDATA_CLIENT_NORFLASH_CONTINUE = 0x1071,
        CMD_UPDATA_CLIENT_PACKET = 0x1072,
        CMD_UPDATA_CLIENT_EXECUTE = 0x1073,
        CMD_UPDATA_VOICE = 0x1074,
        CMD_UPDATA_VOICE_PACKET = 0x1075,
        CMD_UPDATA_VOICE_END = 0x1076,

        CMD_READ_TELLERNAME_RESP = 0x9046,
        CMD_UPDATA_CLIENT_EXECUTE_RESP = 0x9073,
        CMD_UPDATA_VOICE_RESP = 0x9074,
        CMD_UPDATA_VOICE_END_RESP = 0x9076,
    }

    /// <summary>
    /// 终端显示类命令码
    /// </summary>
    public enum CMD
    {
        YTPAF_CMD_SET_TIME_REQ = 0x2001,
        YTPAF_CMD_AUDIO_PLAY = 0x2002,
        YTPAF_CMD_IMG_ADV = 0x2003,
        YTPAF_CMD_IMG_ADV_TRANS = 0x2004,
        YTPAF_CMD_IMG_ADV_OVER = 0x2005,
        YTPAF_VIRTUAL_KEYBOARD = 0x2006,
        FAKENOTE_BMP_PACKAGE = 0x2007,
    }

    /// <summary>
    /// Whole frame lengths: payload + 10.
    /// </summary>
    public enum FRAME_LENGTH
    {
        YTPAF_CMD_SET_TIME_REQ = 17,
        YTPAF_CMD_AUDIO_PLAY = 12,
        YTPAF_CMD_IMG_ADV_NORFLASH = 18,
        YTPAF_CMD_IMG_ADV_OVER = 12,
        YTPAF_VIRTUAL_KEYBOARD = 12,
    }

    /// <summary>
    /// 设备应答状态
    /// </summary>
    public enum ERROR
    {
        NO_ERROR = 0,
    }
}
