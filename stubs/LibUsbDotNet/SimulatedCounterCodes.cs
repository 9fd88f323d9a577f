// Stand-in for the LibUsbDotNet library: command codes of the simulated A-type bill counter.
// The same codes are in 001_EvroRel/src/UsbTransfer/Commands.cs (Commands, CMD, FRAME_LENGTH)
// and, for the transfers that name theirs in place, in those transfer files: change both together.
namespace LibUsbDotNet.Simulation
{
    internal static class Codes
    {
        public const int HEART_BEAT = 0x1000;
        public const int GET_DEVICE_VERSION = 0x1006;
        public const int GET_SERIALS = 0x1007;
        public const int TXT_ADVERTISING = 0x1008;
        public const int OEM_CONTACT = 0x100F;
        public const int BACK_TO_INIT = 0x1010;
        public const int SIMULATE_KEY = 0x1011;
        public const int SLEEP_ABANDON = 0x1012;
        public const int SET_CONTROLPARM = 0x1013;
        public const int GET_CONTROLPARM = 0x1014;
        public const int TRENDS_ADD_BLACKNO = 0x1020;
        public const int TRENDS_BLANK_BLACKLIST = 0x1021;
        public const int TRENDS_GET_BLACKLIST_NUM = 0x1022;
        public const int TRENDS_GET_BLACKNO = 0x1023;
        public const int BLANK_BLACKLIST = 0x1024;
        public const int GET_BLACKLIST_NUM = 0x1025;
        public const int GET_BLACKNO = 0x1026;
        public const int ADD_BLACKNO = 0x1027;
        public const int DEL_BLACKNO = 0x1028;
        public const int CLEAR_TEMP = 0x1039;
        public const int SUPER_INIT = 0x103C;
        public const int SELF_CHECKING = 0x103D;
        public const int CHANGE_LANGUAGE = 0x103E;
        public const int QUERY_LANGUAGE = 0x103F;
        public const int CURRENCY_TYPE = 0x1040;
        public const int CURRENCY_SWITCH = 0x1041;
        public const int CURRENCY_SWITCH_SET = 0x1042;
        public const int QUERY_BUSYNESSTYPE = 0x1044;
        public const int TELLER_CLEAR = 0x1045;
        public const int READ_TELLERNAME = 0x1046;
        public const int TELLER_DATE = 0x1047;
        public const int TELLER_DATA = 0x1048;
        public const int TELLER_END = 0x1049;
        public const int FAKENOTE_TIP = 0x1050;
        public const int BEEP = 0x1051;
        public const int SHOW_IMG_ADVERTISING = 0x1053;
        public const int TELLER_LOGIN = 0x1056;
        public const int READ_SENSORPARM = 0x1060;
        public const int UPDATA_CLIENT_NORFLASH = 0x1070;
        public const int UPDATA_CLIENT_NORFLASH_CONTINUE = 0x1071;
        public const int UPDATA_CLIENT_PACKET = 0x1072;
        public const int UPDATA_CLIENT_EXECUTE = 0x1073;
        public const int UPDATA_VOICE = 0x1074;
        public const int UPDATA_VOICE_PACKET = 0x1075;
        public const int UPDATA_VOICE_END = 0x1076;
        public const int RGB_IMG_UPLOAD = 0x1100;
        public const int RGB_MODE = 0x1101;
        public const int SET_TIME = 0x2001;
        public const int IMG_ADV = 0x2003;
        public const int IMG_ADV_TRANS = 0x2004;
        public const int IMG_ADV_OVER = 0x2005;
        public const int VIRTUAL_KEYBOARD = 0x2006;
        public const int FAKENOTE_BMP_PACKAGE = 0x2007;
        public const int SYNC_INFO = 0x2008;
        public const int VIRTUAL_BOARD_FRAME = 0xFFFF;

        public const int READ_TELLERNAME_RESP = 0x9046;
        public const int UPDATA_CLIENT_EXECUTE_RESP = 0x9073;
        public const int UPDATA_VOICE_RESP = 0x9074;
        public const int UPDATA_VOICE_END_RESP = 0x9076;

        // Panel keys (EvroRel.Common.myEnums.KeyType).
        public const int KEY_BIS = 0x01;
        public const int KEY_MD = 0x05;
    }
}
