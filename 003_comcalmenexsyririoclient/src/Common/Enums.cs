namespace com.calmenex.syririo.client.Common.Enums
{
    /// <summary>
    /// 系统参数：成员名即 M_PARAMETER 的 code（GlobalsVars.getSysParameter 以 ToString() 查找）
    /// </summary>
    public enum SysParametersType
    {
        ADVERTVIEW_OPENUR1,
        ADVERTVIEW_OPENUR2,
        ADVERTVIEW_OPENUR3,
        ADVERTVIEW_OPENUR4,
        ADVERTVIEW_OPENUR5,
        ADVERT_CHANGE_TIME,
        CURRENCYCOUNTINFO_REMOVE_DUPLICATE,
        CURRENCYUPLOAD_DETAIL_SWITCH,
        CURRENCYUPLOAD_DETAIL_SWITCH_DATE,
        CURRENCYUPLOAD_SUMMARY_SWITCH,
        CURRENT_COUNTRYCD,
        CURRENT_LANGCD,
        DATASEARCH_DATAEXPORT_EACHTIME,
        DATASEARCH_DATAEXPORT_MAX,
        DATASEARCH_PAGEQUERY_EACHPAGE,
        DELETE_CURRENCYCOUNTINFO_MAX,
        DELETE_EXCHANGERATE_MAXDAY,
        DEVICE_CHECKING_PARMS_NUM,
        FAKEMMANAGER_ALARMLIST_MAX,
        HEARTBEAT_URL,
        ISAUTORUN,
        LISTER_MESSAGE_TIME,
        LOCAL_CURRENCY,
        OPEN_ALARM_SOUND,
        SERVER_HEART_BEAT_MAX_IO_THREAD,
        SERVER_HEART_BEAT_MAX_THREAD,
        SERVER_HEART_BEAT_TIME,
        SPECIFICFUNCTION_BUYTYPE_BANK,
        SPECIFICFUNCTION_BUYTYPE_OTHER,
        SPECIFICFUNCTION_BUYTYPE_TAOBAO,
        SPECIFICFUNC_PAY_LINK,
        SYRIRIO_MSG_NOTIFY_TIME,
        TELLER_LASTCHANGE_TIME,
        UPDATE_EXCHANGEFUNCTION_TIME,
        UPLOAD_CURRENCY_MAX,
        UPLOAD_CURRENCY_TIME,
        UPLOAD_FAKENOTE_MAX,
        UPLOAD_SUMMARY_MAX,
        USB_CONNECT_AUTO_CLOSE_TIME,
        VENDER_CODE,
        WAVEFORM_PASSWORD,
        WEATHER_QUERY_360INTERFACE_GETINFO,
        WEATHER_QUERY_CHINA_ICON,
        WEATHER_QUERY_CHINA_URL,
        WEATHER_QUERY_FOREIGN_ICON,
        WEATHER_QUERY_FOREIGN_LOCATION,
        WEATHER_QUERY_FOREIGN_URL,
        WEATHER_QUERY_TIME,
        WEBSERVICE_FAKENOTEUPLOAD_URL,
        WEBSERVICE_URL
    }

    /// <summary>
    /// 服务调用结果：WebServiceUtils 只返回 success、failure、exception，其余写法都是 success 的别名
    /// </summary>
    public enum ResultType
    {
        success,
        failure,
        exception,
        sucess = success,
        successful = success,
        completed = success,
        COMPLETE = success
    }

    /// <summary>
    /// 向服务器请求数据的种类（WebServiceUtils.requestServiceData）
    /// </summary>
    public enum RequestType
    {
        btypeUpdateInfo,
        createOrder,
        getCities,
        getCountrys,
        getDistricts,
        getProvinces,
        individualGet,
        individualSoftware,
        individualSoftwareVoiceCN,
        individualStatus,
        isUpdate,
        updateExchangeRate,
        updateFakeInfo,
        updateFunctionBoard,
        updateSoftware,
        uploadFakeNote,
        zrbtypeUpdateInfo
    }

    /// <summary>
    /// 向服务器发送数据的种类（WebServiceUtils.sendData）
    /// </summary>
    public enum FeedBackCommandType
    {
        ExecuteSql,
        checkExistAccount,
        individualStatusChange,
        isAccountCheck,
        isAccountUnique,
        queryResult,
        registerAccount,
        reportmachinerepair,
        resetPassword,
        sendMessage,
        sendVerificationCode,
        updateAccount,
        uploadClientLog,
        uploadPersonalBlackList,
        uploadSelfCheckInfo,
        uploadSummaryInfo
    }

    /// <summary>
    /// 功能菜单：值即 TabItem 的 id，顺序与 Consts.MAINWINDOW_TABITEM_NAME 一致
    /// </summary>
    public enum MenuID
    {
        RealTimeView = 0,
        DataSearch = 1,
        StatisticalReports = 2,
        ExchangeRate = 3,
        FakeNoteManager = 4,
        FakeNoteUpdate = 5,
        Maintenance = 6,
        SoftwareUpgrade = 7,
        SpecificFunction = 8
    }

    /// <summary>
    /// 文件下载结果（FileDownload.DownloadFile）
    /// </summary>
    public enum DownloadEnum
    {
        Success,
        NetWorkException,
        ProtocolViolationException,
        IOException,
        OtherException
    }

    /// <summary>
    /// 密码强度（GlobalValuesManager.PasswordStrength）
    /// </summary>
    public enum PwdStrength
    {
        None,
        Very_Weak,
        Weak,
        Good,
        Strong,
        Very_Strong
    }

    /// <summary>
    /// 点钞功能等级（DeviceParameter.DIANCHAOGONGNENG_LEVEL）
    /// </summary>
    public enum DeviceLevelType
    {
        normal = 0,
        appointNumber = 1
    }

    /// <summary>
    /// 纸币报警码（Dmoney.CurrencyWaringCode）：0 为正常，黑名单（趋势黑）记为 255
    /// </summary>
    public enum WarningCodeType
    {
        Normal = 0,
        KuoYinDianChao = 1,
        Trend = 255
    }

    /// <summary>
    /// 真钞图像模式状态（GlobalsVars.IntRGBImageStatus）：0 为未进入
    /// </summary>
    public enum RGBImageStatusType
    {
        RGBMode = 1,
        RealTimeCountMode = 2
    }
}
