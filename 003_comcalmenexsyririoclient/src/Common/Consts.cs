/*
 * Holds the client's shared lookup data and runs no logic of its own. It defines string and
 * numeric codes for currencies, statuses, commands and blacklist levels, machine mode numbers,
 * resource names and file paths. Many of its arrays line up position by position with those codes
 * or with each other, so callers pick entries by index. Examples are the three per-currency arrays
 * in currency code order, the self-check tables beside the maintenance info list, and the virtual
 * panel mode images indexed by machine mode value. The file paths are built from currentDir during
 * static initialization, so their declaration order matters, while const fields are fixed at
 * compile time.
 */
using System;
using System.Collections;

namespace com.calmenex.syririo.client.Common
{
    /// <summary>
    /// Has no access modifier, so it is internal and visible only inside this assembly. Its static
    /// arrays are ordinary mutable fields: code can reassign an element at runtime, and every later
    /// reader in the process sees that change.
    /// </summary>
    class Consts
    {
        /// <summary>
        /// Static field initializers run in textual order, so this field must stay above every path
        /// that concatenates it. If it moved below them, they would be built while it was still
        /// null and would lose the base directory prefix. Each path is a plain string
        /// concatenation, so this value needs a trailing separator for the results to land inside
        /// the folder.
        /// </summary>
        public static string currentDir = AppDomain.CurrentDomain.BaseDirectory; 
        // 公共编码定义
        public const int COMMON_UTF8_ENCODE = 65001; // UTF8
        /// <summary>
        /// Codes are kept as strings rather than numbers, so comparisons against received data are
        /// ordinal string comparisons. For example, "86" does not equal " 86" or "086".
        /// </summary>
        public const string COUNTRY_CD_CHINA = "86";//国家代码常量
        public const string LANGUAGE_CD_CHINA = "zh-CN";//语言代码常量
        /// <summary>
        /// The eleven currency codes run from "1" to "11" in the same order as
        /// COMMON_CURRENCY_SYMBOL, REALTIMEVIEW_MONEYMARK and VIRTUALPANEL_MONEYMARK. Each of those
        /// arrays has eleven entries, so code n matches index n-1. For example, "5" matches index
        /// 4, which is "HK＄" in the symbol array.
        /// </summary>
        public const string CURRENCY_CD_CNY = "1"; // 币种(回送数据):人民币
        public const string CURRENCY_CD_USD = "2"; // 币种(回送数据):美元
        public const string CURRENCY_CD_EUR = "3"; // 币种(回送数据):欧元
        public const string CURRENCY_CD_GBP = "4"; // 币种(回送数据):英镑
        public const string CURRENCY_CD_HKD = "5"; // 币种(回送数据):港币
        public const string CURRENCY_CD_JPY = "6"; // 币种(回送数据):日元
        public const string CURRENCY_CD_CAD = "7"; // 币种(回送数据):加拿大元
        public const string CURRENCY_CD_KRW = "8"; // 币种(回送数据):韩元
        public const string CURRENCY_CD_AUD = "9"; // 币种(回送数据):澳元
        public const string CURRENCY_CD_YTL = "10"; // 币种(回送数据):土耳其里拉
        public const string CURRENCY_CD_RUB = "11"; // 币种(回送数据):俄罗斯卢布      
        /// <summary>
        /// The mode values are 0, 1, 2, 4, 5 and 6, with no mode equal to 3. These values are also
        /// the row indices of VIRTUALPANEL_MODE.
        /// </summary>
        public const int MACHINE_MODE_SMART = 0; // 机器智能模式
        public const int MACHINE_MODE_MIX = 1; // 机器混点模式
        public const int MACHINE_MODE_SORT = 2; // 机器分币模式
        public const int MACHINE_MODE_SORT_VERSION = 5; // 机器分版模式
        public const int MACHINE_MODE_SORT_WORN = 6; // 机器分残模式
        public const int MACHINE_MODE_COUNT = 4; // 机器清分模式
        public const int TABITEM_MARGIN_LEFT = 176;//主窗体二级菜单每级菜单LMARGIN
        public const int TABITEM_ICON_SIZE = 80;//主窗体二级菜单每级菜单图片大小
        /// <summary>
        /// MAINWINDOW_TABITEM_NAME has exactly this many entries, eight.
        /// </summary>
        public const int TABITEM_MAX_COUNT = 8;//主窗体二级菜单菜单级数不要超过此设定值
        public const string RESULT_OK = "OK"; // 验证结果正常
        public const int FAKENOTE_PUSHDOWN_MAX_COUNT = 50;//人工打假员最大可选择数量
        /// <summary>
        /// Three rows of twelve names each; the first row ends with SPACEBACK.
        /// </summary>
        public static string[][] MAINTENANCE_PARAMSNAME = new string[][]{//退全视机器参数子画面参数名数组
             new string[] {"PARAMS_ZIGUANG","PARAMS_YINGGUANG","PARAMS_GUANGPU","PARAMS_YOUMO","PARAMS_HOUDU",
             "PARAMS_ZHANTIE","PARAMS_PINGCHAO100","PARAMS_PINGCHAO50","PARAMS_ZHONGCI","PARAMS_BIANCI",
             "PARAMS_JINCHAO","SPACEBACK"},
             new string[] {
                      "PARAMS_YUYIN","PARAMS_JIUBAN","PARAMS_XIANSHI","PARAMS_BIANCI50","PARAMS_JIABIJISHU",
             "PARAMS_DAIJI","PARAMS_BAOCUN","PARAMS_BAOJINFUWEI","PARAMS_SHENGYIN","PARAMS_YUZHI",
             "PARAMS_FANXUANCHUAN","PARAMS_ZHINENG"},
             new string[] {
                "PARAMS_IMAG1","PARAMS_IMAG2","PARAMS_IMAG3","PARAMS_IMAG4","PARAMS_IMAG5",
            "PARAMS_IMAG6","PARAMS_IMAG7","PARAMS_IMAG8","PARAMS_IMAG9","PARAMS_IMAG10","PARAMS_IMAG11","PARAMS_IMAG12"}
        };
        /// <summary>
        /// Monday is index 0 and Sunday is index 6. System.DayOfWeek numbers Sunday as 0, so a
        /// DayOfWeek value cannot serve as an index here without shifting it.
        /// </summary>
        public static string[] WEEKDAT = {"MONDAY","TUESDAY","WEDNESDAY","THURSDAY","FRIDAY","SATURDAY","SUNDAY"}; //周一为0,依次排到周日,完成定时采用定义
        /// <summary>
        /// Each row is a pair: a name at index 0 and a "1" or "0" flag at index 1. There are 51
        /// rows, with SPACEBACK first and 50 MAN_ entries after it.
        /// </summary>
        public static string[][] MAINTENANCE_SELFCHECK_NORMAL = new string[][]{//退全视机器自检模式下各部件正常时状态设定数组
            new string[]{"SPACEBACK","1"},
            new string[]{"MAN_ZIGUANG","1"},
            new string[]{"MAN_MAPAN","1"},new string[]{"MAN_ZUOJISHU","1"},new string[]{"MAN_YOUJISHU","1"},
            new string[]{"MAN_JINCHAO","1"},new string[]{"MAN_CHANGCITOU","1"},new string[]{"MAN_ZUOBIANCI","1"},
            new string[]{"MAN_JIECHAO","1"},new string[]{"MAN_YOUBIANCI","1"},new string[]{"MAN_ANJIAN","1"},
            new string[]{"MAN_B1HONGWAI","1"},new string[]{"MAN_A1HONGWAI","1"},new string[]{"MAN_CHANGDU","0"},
            new string[]{"MAN_SHUANGJISHU","0"},new string[]{"MAN_JIGUANG","0"},new string[]{"MAN_ZUOZHONGBIANCI","1"},
            new string[]{"MAN_YOUZHONGBIANCI","1"},new string[]{"MAN_B3HONGWAI","1"},new string[]{"MAN_A3HONGWAI","1"},
            new string[]{"MAN_B15FANSHE","1"},new string[]{"MAN_A15FANSHE","1"},new string[]{"MAN_DACIA","1"},
            new string[]{"MAN_DACIF","1"},new string[]{"MAN_DACIZ","1"},new string[]{"MAN_TUXIANG","1"},
            new string[]{"MAN_CIS","1"},new string[]{"MAN_FANGAI","1"},new string[]{"MAN_B2HONGWAI","1"},
            new string[]{"MAN_A2HONGWAI","1"},new string[]{"MAN_B5HONGWAI","0"},new string[]{"MAN_B6HONGWAI","0"},
            new string[]{"MAN_B7HONGWAI","0"},new string[]{"MAN_A5HONGWAI","0"},new string[]{"MAN_A6HONGWAI","0"},
            new string[]{"MAN_A7HONGWAI","0"},new string[]{"MAN_C1HONGWAI","0"},new string[]{"MAN_D1HONGWAI","0"},
            new string[]{"MAN_SHANGTUXIANG","1"},new string[]{"MAN_XIATUXIANG","1"},new string[]{"MAN_DONGTAI","0"},
            new string[]{"MAN_JINGTAI","0"},new string[]{"MAN_ASHANG","1"},new string[]{"MAN_AXIA","1"},
            new string[]{"MAN_BSHANG","1"},new string[]{"MAN_BXIA","1"},new string[]{"MAN_ZIGUANGAZ","0"},
            new string[]{"MAN_ZIGUANGBZ","0"},new string[]{"MAN_AC3CI","0"},new string[]{"MAN_BC3CI","0"},
            new string[]{"MAN_HONGWAIJIESHOU","0"}
        };
        /// <summary>
        /// Has the same 51 rows and row-by-row the same flags as MAINTENANCE_SELFCHECK_NORMAL. The
        /// only difference is that every name after SPACEBACK carries the UNMAN_ prefix instead of
        /// MAN_.
        /// </summary>
        public static string[][] MAINTENANCE_SELFCHECK_UNNORMAL = new string[][]{//退全视机器自检模式下各部件不正常时状态设定数组
            new string[]{"SPACEBACK","1"},
            new string[]{"UNMAN_ZIGUANG","1"},
            new string[]{"UNMAN_MAPAN","1"},new string[]{"UNMAN_ZUOJISHU","1"},new string[]{"UNMAN_YOUJISHU","1"},
            new string[]{"UNMAN_JINCHAO","1"},new string[]{"UNMAN_CHANGCITOU","1"},new string[]{"UNMAN_ZUOBIANCI","1"},
            new string[]{"UNMAN_JIECHAO","1"},new string[]{"UNMAN_YOUBIANCI","1"},new string[]{"UNMAN_ANJIAN","1"},
            new string[]{"UNMAN_B1HONGWAI","1"},new string[]{"UNMAN_A1HONGWAI","1"},new string[]{"UNMAN_CHANGDU","0"},
            new string[]{"UNMAN_SHUANGJISHU","0"},new string[]{"UNMAN_JIGUANG","0"},new string[]{"UNMAN_ZUOZHONGBIANCI","1"},
            new string[]{"UNMAN_YOUZHONGBIANCI","1"},new string[]{"UNMAN_B3HONGWAI","1"},new string[]{"UNMAN_A3HONGWAI","1"},
            new string[]{"UNMAN_B15FANSHE","1"},new string[]{"UNMAN_A15FANSHE","1"},new string[]{"UNMAN_DACIA","1"},
            new string[]{"UNMAN_DACIF","1"},new string[]{"UNMAN_DACIZ","1"},new string[]{"UNMAN_TUXIANG","1"},
            new string[]{"UNMAN_CIS","1"},new string[]{"UNMAN_FANGAI","1"},new string[]{"UNMAN_B2HONGWAI","1"},
            new string[]{"UNMAN_A2HONGWAI","1"},new string[]{"UNMAN_B5HONGWAI","0"},new string[]{"UNMAN_B6HONGWAI","0"},
            new string[]{"UNMAN_B7HONGWAI","0"},new string[]{"UNMAN_A5HONGWAI","0"},new string[]{"UNMAN_A6HONGWAI","0"},
            new string[]{"UNMAN_A7HONGWAI","0"},new string[]{"UNMAN_C1HONGWAI","0"},new string[]{"UNMAN_D1HONGWAI","0"},
            new string[]{"UNMAN_SHANGTUXIANG","1"},new string[]{"UNMAN_XIATUXIANG","1"},new string[]{"UNMAN_DONGTAI","0"},
            new string[]{"UNMAN_JINGTAI","0"},new string[]{"UNMAN_ASHANG","1"},new string[]{"UNMAN_AXIA","1"},
            new string[]{"UNMAN_BSHANG","1"},new string[]{"UNMAN_BXIA","1"},new string[]{"UNMAN_ZIGUANGAZ","0"},
            new string[]{"UNMAN_ZIGUANGBZ","0"},new string[]{"UNMAN_AC3CI","0"},new string[]{"UNMAN_BC3CI","0"},
            new string[]{"UNMAN_HONGWAIJIESHOU","0"}
        };
        /// <summary>
        /// Has 51 entries, the same count as each self-check table, so one index addresses a row in
        /// either table and its entry here. Index 0 pairs with SPACEBACK. Indices 13 and 15 hold
        /// empty strings, so a caller that treats this entry as a resource key gets an empty key
        /// for those positions.
        /// </summary>
        public static string[] MAINTENANCE_INFO = {//维护子画面内容信息(与退全视机器对应)
            "MAINTENANCE_NORMAL", "MAINTENANCE_ZIGUANG", "MAINTENANCE_MAPAN", "MAINTENANCE_ZUOJISHUGUAN",
            "MAINTENANCE_ZUOJISHUGUAN", "MANITENANCE_JINCHAOGUAN", "MAINTENANCE_CHANGCITOU", "MAINTENANCE_ZUOBIANCI",
            "MAINTENANCE_JIECHAOGUAN", "MAINTENANCE_ZUOBIANCI", "MAINTENANCE_ANJIAN", "MAINTENANCE_HONGWAI", 
            "MAINTENANCE_HONGWAI", "", "MAINTENANCE_ZUOJISHUGUAN", "",
            "MAINTENANCE_ZUOBIANCI", "MAINTENANCE_ZUOBIANCI", "MAINTENANCE_HONGWAI", "MAINTENANCE_HONGWAI",
            "MAINTENANCE_FANSHE", "MAINTENANCE_FANSHE", "MAINTENANCE_CHANGCITOU", "MAINTENANCE_CHANGCITOU",
            "MAINTENANCE_CHANGCITOU", "MAINTENANCE_TUXIANGBAN", "MAINTENANCE_CIS", "MAINTENANCE_FANGAI",
            "MAINTENANCE_HONGWAI", "MAINTENANCE_HONGWAI", "MAINTENANCE_HONGWAI", "MAINTENANCE_HONGWAI",
            "MAINTENANCE_HONGWAI", "MAINTENANCE_HONGWAI", "MAINTENANCE_HONGWAI", "MAINTENANCE_HONGWAI",
            "MAINTENANCE_HONGWAI", "MAINTENANCE_HONGWAI", "MAINTENANCE_CIS", "MAINTENANCE_CIS", 
            "MAINTENANCE_CHUSHIHUA", "MAINTENANCE_CHUSHIHUA", "MAINTENANCE_YINGGUANG", "MAINTENANCE_YINGGUANG", 
            "MAINTENANCE_YINGGUANG", "MAINTENANCE_YINGGUANG", "MAINTENANCE_ZIGUANG", "MAINTENANCE_ZIGUANG", 
            "MAINTENANCE_ZUOBIANCI", "MAINTENANCE_ZUOBIANCI", "MAINTENANCE_HONGWAI"
        };
        /// <summary>
        /// Seven names here, while WAVEFORM_INDEX has eight. The two arrays differ in length, so
        /// one index cannot address both in every case.
        /// </summary>
        public static string[] WAVEFORM_NAME = new string[]{ // 波形名称
             "SAVENAME_ANQUANXIAN","SAVENAME_XUNICI","SAVENAME_DINGXING","SAVENAME_HONGWAI",
             "SAVENAME_FANSHE","SAVENAME_ZIGUANG","SAVENAME_YINGGUANG"};
        public static string[] WAVEFORM_INDEX = new string[]{//波形索引
            "SAVENAME_SUOYIN1","SAVENAME_SUOYIN2","SAVENAME_SUOYIN3","SAVENAME_SUOYIN4",
            "SAVENAME_SUOYIN5","SAVENAME_SUOYIN6","SAVENAME_SUOYIN7","SAVENAME_SUOYIN8" };
        /// <summary>
        /// Four entries, the same length as FAKENOT_IMAGECODE, so the two can be walked with one
        /// index from 0 to 3.
        /// </summary>
        public static string[] FAKENOTENAME = new string[]{//点钞假币模式子画面中标签名称数值
            "SAVENAME_SHANGBAI","SAVENAME_SHANGHONG","SAVENAME_XIABAI","SAVENAME_XIAHONG"
        };
        /// <summary>
        /// Resolves once at type initialization to the Images folder under currentDir. ADVERTVIEW_
        /// and FUNCTIONBOARD_ paths below share that folder and differ only by file name prefix.
        /// </summary>
        public static string UPDOWNFILE_DIRECTORY = currentDir + "Images\\";//软件升级途程储存路径
        public static int[] FAKENOT_IMAGECODE = new int[]{//点钞假币图片编号
            264,268,520,524
        };
        /// <summary>
        /// Ordered as in the column header above the values, matching currency codes "1" to "11".
        /// The same "￥" string appears at indices 0 and 5, so the symbol alone does not identify
        /// the currency.
        /// </summary>
        public static string[] COMMON_CURRENCY_SYMBOL = new string[]{ // 币种符号
            /* CNY  USD   EUR    GBP   HKD  JPY  CAD   KRW  AUD   YTL   RUB    */
            "￥", "＄", "€", "￡", "HK＄", "￥", "C＄", "₩", "A＄", "￡T", "Rbs"
        };
        public static string[] MAINWINDOW_TABITEM_NAME = new string[]{ // 头标签名称
            "REALTIMEVIEW_HEADER",
            "DATASEARCH_HEADER",
            "STATISTICALREPORTS_HEADER",
            "EXCHANGERATE_HEADER",
            "FAKENOTEMANAGER_HEADER",
            "FAKENOTEUPDATE_HEADER",
            "MACHINEMAINTAIN_HEADER",
            "SOFTWAREUPGRADE_HEADER",
        };
        /// <summary>
        /// The index equals the digit shown: entry 7 is "ico_number_7.PNG". A multi-digit number is
        /// drawn by looking up each digit separately.
        /// </summary>
        public static string[] REALTIMEVIEW_NUMBER_PICTURE = new string[]{ // 数字图片名称
            "ico_number_0.PNG", "ico_number_1.PNG","ico_number_2.PNG","ico_number_3.PNG","ico_number_4.PNG",
            "ico_number_5.PNG","ico_number_6.PNG","ico_number_7.PNG","ico_number_8.PNG","ico_number_9.PNG"
        };
        /// <summary>
        /// Eleven file names in currency code order, so code "11" maps to index 10,
        /// "ico_money_RUB.png".
        /// </summary>
        public static string[] REALTIMEVIEW_MONEYMARK = new string[]{ // 人民币币值标记
            "ico_money_CNY.png","ico_money_USD.png","ico_money_EUR.png","ico_money_GBP.png","ico_money_HKD.png",
            "ico_money_JPY.png","ico_money_CAD.png","ico_money_KRW.png","ico_money_AUD.png","ico_money_YTL.png",
            "ico_money_RUB.png"
        };
        /// <summary>
        /// Five entries, numbered 1 to 5 in order, so index i holds the parameter for link i+1.
        /// </summary>
        public static Enums.SysParametersType[] ADVERTVIEW_OPENURLLIST = new Enums.SysParametersType[]{ // 广告的五个打开链接
            Enums.SysParametersType.ADVERTVIEW_OPENUR1,Enums.SysParametersType.ADVERTVIEW_OPENUR2,
            Enums.SysParametersType.ADVERTVIEW_OPENUR3,Enums.SysParametersType.ADVERTVIEW_OPENUR4,
            Enums.SysParametersType.ADVERTVIEW_OPENUR5
        };
        /// <summary>
        /// Index 0 is the selected icon and index 1 the unselected one. Each is a WPF pack URI with
        /// a {0} placeholder filled by string.Format.
        /// </summary>
        public static string[] ADVERTVIEW_SELECTICONLIST = new string[]{ // 广告选定的选择图标
            "/syririo;component/Resources/Images/AdvertView/ico_advert_select_{0}.png",
            "/syririo;component/Resources/Images/AdvertView/ico_advert_noselect_{0}.png"
        };
        /// <summary>
        /// These four paths contain {0} and must be passed through string.Format before use. Only
        /// the blacklist path carries a file extension; the other three take the rest of the name
        /// from the formatted argument.
        /// </summary>
        public static string ADVERTVIEW_DOWNLOADBILLCOUNTPIC = currentDir + "Images\\BillCountAdvert_{0}"; // banner广告存放路径
        public static string ADVERTVIEW_DOWNLOADADVERTPICTURE = currentDir + "Images\\advert_{0}"; // 广告存放的目录
        public static string ADVERTVIEW_DOWNLOADBLACKLISTPICTURE = currentDir + "Images\\blacklist_{0}.png"; // 黑名单图片下载目录
        public static string FUNCTIONBOARD_DOWNLOADPICTURE = currentDir + "Images\\funboard_{0}"; // 功能版存放的目录

        // 增值功能（版本管理）保存的下载文件存放的目录
        public static string SPECIFICFUNCTION_SAVEDIRECTORY = currentDir + "isupdate\\"; 

        // 增值功能资源路径
        public const string SPECIFICFUNCTION_VERSION = "C0009"; // 增值功能的版本文件

        /// <summary>
        /// 版本管理指令ID列表
        /// </summary>
        public static string[] VERSIONCONTROL_COMMANDIDLIST = new string[]{ // 版本指令软件升级命令ID单;
            SOFTUPGRADE_CLIENT,SOFTUPGRADE_VISION,SOFTUPGRADE_MASTERCONTROL,SOFTUPGRADE_IMAGE,
            SOFTUPGRADE_GETIMAGE,FAKENOTEUPDATE_CLIENTBLACK
        };

        /// <summary>
        /// A static float rather than a const, so it can be changed at runtime, and it carries
        /// float precision.
        /// </summary>
        public static float EXCHANGERATE_RATEBASE = 1000; //汇率基准
        /// <summary>
        /// 银行字典数据
        /// </summary>
        public static ArrayList dicDISTRICT_2_CITY = new ArrayList(){ "北京", "上海", "天津", "重庆", "香港", "澳门" };

        /// <summary>
        /// 虚拟面板部分
        /// </summary>
        public static string[] VIRTUALPANEL_MONEYMARK = new string[] { // 人民币币值标记
            "ico_bizhong_cny.png","ico_bizhong_usd.png","ico_bizhong_eur.png","ico_bizhong_gbp.png","ico_bizhong_hkd.png",
            "ico_bizhong_jpy.png","ico_bizhong_cad.png","ico_bizhong_krw.png","ico_bizhong_aud.png","ico_bizhong_ytl.png",
            "ico_bizhong_rub.png"
        };
        /// <summary>
        /// Each row is an image pair for one mode and is indexed by the MACHINE_MODE_ value. Row 2
        /// pairs ico_qingfen with ico_taobie, row 5 with ico_banbie and row 6 with ico_canbi. Row 3
        /// holds two empty strings because no mode equals 3.
        /// </summary>
        public static string[][] VIRTUALPANEL_MODE = new string[][]{ // 模式设计数组
            new string[] {"ico_zhineng.png","ico_qingfeng_noselected.png"},new string[] {"ico_hundian.png","ico_qingfeng_noselected.png"},new string[] {"ico_qingfen.png","ico_taobie.png"},
            new string[] {"",""},new string[] {"ico_jishu.png","ico_qingfeng_noselected.png"},
            new string[] {"ico_qingfen.png","ico_banbie.png"},new string[] {"ico_qingfen.png","ico_canbi.png"}
        };
        /// <summary>
        /// Index 0 is empty. Indices 1 to 4 run low, middle, high and custom, matching
        /// VIRTUALPANEL_TEXT_INFRARED positions 1 to 4, so one sensitivity index can pick both the
        /// image and the text key.
        /// </summary>
        public static string[] VIRTUALPANEL_SEN = new string[]{//灵敏度参照数组
            "","ico_linmingdu_low.png","ico_linmingdu_middle.png","ico_linmingdu_high.png","ico_linmingdu_custom.png"
        };
        /// <summary>
        /// Four keys; indices 0 and 3 hold the same key.
        /// </summary>
        public static string[] VIRTUALPANEL_IMGAGE_INFRARED = new string[]{//红外,贴字,贴图,贴实 波段
            "VIRTUALPANEL_TXHW","VIRTUALPANEL_TX","VIRTUALPANEL_HW","VIRTUALPANEL_TXHW"
        };
        /// <summary>
        /// A 0/1 state picks the image directly: 0 gives the unselected image and 1 the selected
        /// one.
        /// </summary>
        public static string[] VIRTUALPANEL_ACCUMULATE = new string[]{//累加数组
            "ico_leijia_noselected.png","ico_leijia.png"
        };
        public static string[] VIRTUALPANEL_BEFOREVIEW = new string[]{//面额复合
            "ico_hejijine.png","ico_zhangshu.png","ico_miane.png"
        };
        /// <summary>
        /// Eight menu keys in a fixed order, so a menu position maps straight to its key.
        /// </summary>
        public static string[] VIRTUALPANEL_MENU = new string[]{//虚拟面板菜单数组
            "ico_menu_version_text","ico_menu_setting_text","ico_menu_search_text",
            "ico_menu_currencyno_text","ico_menu_support_text","ico_menu_manual_text",
            "ico_menu_upgrade_text","ico_menu_timesetting_text"
        };
        /// <summary>
        /// Index 0 and index 4 hold the same custom key, so a sensitivity of 0 shows the same text
        /// as the custom setting.
        /// </summary>
        public static string[] VIRTUALPANEL_TEXT_INFRARED = new string[]{//灵敏度文字内容
            "VIRTUALPANEL_CUSTORM","VIRTUALPANEL_NORMARL","VIRTUALPANEL_MIDDLE","VIRTUALPANEL_HIGH",
            "VIRTUALPANEL_CUSTORM"
        };
        /// <summary>
        /// Index 0 is an empty name, and names run from index 1 to 4.
        /// </summary>
        public static string[] VIRTUALPANEL_SKIN_NAME = new string[] { //皮肤名称
            "","new", "blue", "gray", "black"
        };
        public const int VIRTUALPANEL_SKIN_MAX = 3; // 皮肤选择的最大数量
        /// <summary>
        /// Three rows of two images each; row 1 repeats the same file in both columns.
        /// </summary>
        public static string[][] VIRTUALPANEL_WARINGPIC = new string[][]{//警示图片
            new string[] {"ico_doubt_1.png","ico_doubt_2.png"},new string[] {"ico_coin_1.png","ico_coin_1.png"},
            new string[]{"ico_exclamatory_1.png","ico_exclamatory_2.png"}
        };
        /// <summary>
        /// Twenty-four codes, each 0, 1 or 2. Those are exactly the row indices of
        /// VIRTUALPANEL_WARINGPIC, so any code here can index that array without going out of
        /// range.
        /// </summary>
        public static int[] VIRTUALPANEL_WARINGCODE = new int[]{//警示结果
        /* 错钞 BA  BA  BA  BA  超金额 冠字号  冠字号  超张数银行版  超张数分币  超张数  超张数退
           假币 缺钞 紫外  0  无卷钞  分枚不同 混点    异币种    清0        */
            0,0,0,1,0,2,0,2,2,0,0,0,0,0,2,0,0,1,1,0,0,1,1,1
        };

        public const int TELLER_MAX_COUNT = 16;

        #region 新增

        #region 软件升级指令ID列表
        /// <summary>
        /// The values run C0002 to C0006, then C000B and C000D. Only the first five, together with
        /// FAKENOTEUPDATE_CLIENTBLACK, appear in VERSIONCONTROL_COMMANDIDLIST. That list can refer
        /// to them before their declaration because const values are fixed at compile time.
        /// </summary>
        public const string SOFTUPGRADE_CLIENT = "C0002";
        public const string SOFTUPGRADE_VISION = "C0003";
        public const string SOFTUPGRADE_MASTERCONTROL = "C0004";
        public const string SOFTUPGRADE_IMAGE = "C0005";
        public const string SOFTUPGRADE_GETIMAGE = "C0006";
        public const string SOFTUPGRADE_BTYPE = "C000B";
        public const string SOFTUPGRADE_ZRBTYPE = "C000D";
        #endregion

        #region 更新假币信息指令ID
        public const string FAKENOTEUPDATE_CLIENTBLACK = "C0008";
        #endregion

        #region 增值功能指令ID
        /// <summary>
        /// These three values equal SPECIFICFUNCTION_LANGUAGE, _VOICE and _CURRENCY below, so a
        /// comparison against either set gives the same result.
        /// </summary>
        public const string SPECIFIC_FUNCTION_TYPE_CURRENCY = "currency";
        public const string SPECIFIC_FUNCTION_TYPE_VOICE = "voice";        
        public const string SPECIFIC_FUNCTION_TYPE_LANGUAGE = "language";
        #endregion

        #region 增值功能状态
        /// <summary>
        /// Status codes run "1" to "4", from not bought, through ordered and paid, to bought.
        /// </summary>
        public const string SPECIFIC_FUNCTION_STATUS_NOT_BUY = "1"; // 未购买
        public const string SPECIFIC_FUNCTION_STATUS_WAIT_PAY = "2"; // 已下订单待支付 
        public const string SPECIFIC_FUNCTION_STATUS_WAIT_DOWN = "3"; // 已支付待下载
        public const string SPECIFIC_FUNCTION_STATUS_BOUGHT = "4"; // 已购买
        #endregion

        #region 黑名单级别标识
        /// <summary>
        /// Level codes run "1" to "4" from country down to single machine.
        /// </summary>
        public const string BLACKLIST_LEVEL_COUNTRY = "1"; // 国家
        public const string BLACKLIST_LEVEL_COMPANY = "2"; // 运营商
        public const string BLACKLIST_LEVEL_CUSTOM = "3"; // 客户
        public const string BLACKLIST_LEVEL_MACHINE = "4"; // 机器

        #endregion

        #region 黑名单类型标识
        /// <summary>
        /// Type markers are words, not the numeric codes used for blacklist levels.
        /// </summary>
        public const string BLACKLIST_COUNTRY = "first"; // 国家
        public const string BLACKLIST_COMPANY = "second"; // 机构
        #endregion
        public const string YES = "Y";
        public const string NO = "N";

        /// <summary>
        /// Collect is "2" and pay is "1", the reverse of their declaration order.
        /// </summary>
        public const string COLLECT_MONEY = "2";
        public const string PAY_MONEY = "1";

        public const int BILL_COUNTER_BLACKLIST_NUMBER = 50;

        /// <summary>
        /// The value is in milliseconds: 240000 / 1000 = 240 seconds, and 240 / 60 = 4 minutes.
        /// </summary>
        public const int SLEEPABUNDON_TIME_ELAPSE = 240000; // 4分钟自动休眠

        /// <summary>
        /// A semantic-style "major.minor.patch" string, used as the version when no other is known.
        /// </summary>
        public const string CLIENT_DEFAULT_VERSIONNO = "1.0.0"; // 上位机软件默认的版本号

        /// <summary>
        /// Ends with "/", so a bare file name from the VIRTUALPANEL_ image arrays can be appended
        /// directly to form a pack URI.
        /// </summary>
        public const string VIRTUALPANEL_RESOURCE_DIRECTORY = "/syririo;component/resources/images/VirtualPanel/";
        #endregion

        /// <summary>
        /// The {0} placeholder must be filled by string.Format to yield a full pack URI.
        /// </summary>
        public const string ADVERTVIEW_DEFAULTPICTURE = "/syririo;component/Resources/Images/AdvertView/default_{0}.png";

        #region 增值功能类型
        public const string SPECIFICFUNCTION_LANGUAGE = "language";
        public const string SPECIFICFUNCTION_VOICE = "voice";
        public const string SPECIFICFUNCTION_CURRENCY = "currency";
        #endregion

        /// <summary>
        /// Command result words are lowercase, so an ordinal comparison fails against "Accepted" or
        /// "FAILED".
        /// </summary>
        public const string COMMAND_ACCPETED = "accepted";
        public const string COMMAND_FAILED = "failed";
        public const string COMMAND_COMPLETED = "completed";

        /// <summary>
        /// Ends with "/", so a file name such as "ico_number_7.PNG" can be appended directly.
        /// </summary>
        public const string RESOURCE_DIRECTORY = "/syririo;component/resources/images/realtimeview/";

        public const string UPDATE_CONTENT_TITLE = "《更新内容》";
    }
}
