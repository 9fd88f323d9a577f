namespace com.calmenex.syririo.client.ws {
    using System.ServiceModel;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    [ServiceContract(Namespace="http://ws.server.syririo.calmenex.com/", ConfigurationName="com.calmenex.syririo.client.ws.SyriRioService")]
    public interface SyriRioService {
        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/uploadFakeMoneyWithImageRequest", ReplyAction="http://ws.server.syririo.calmenex.com/SyriRioService/uploadFakeMoneyWithImageResponse")]
        [XmlSerializerFormat(SupportFaults=true)]
        uploadFakeMoneyWithImageResponse uploadFakeMoneyWithImage(uploadFakeMoneyWithImage request);

        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/getClientLinkRequest", ReplyAction="http://ws.server.syririo.calmenex.com/SyriRioService/getClientLinkResponse")]
        [XmlSerializerFormat(SupportFaults=true)]
        getClientLinkResponse getClientLink(getClientLink request);

        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/uploadClientLogRequest", ReplyAction="http://ws.server.syririo.calmenex.com/SyriRioService/uploadClientLogResponse")]
        [XmlSerializerFormat(SupportFaults=true)]
        uploadClientLogResponse uploadClientLog(uploadClientLog request);

        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/updateSoftwareVersionRequest", ReplyAction="http://ws.server.syririo.calmenex.com/SyriRioService/updateSoftwareVersionResponse")]
        [XmlSerializerFormat(SupportFaults=true)]
        updateSoftwareVersionResponse updateSoftwareVersion(updateSoftwareVersion request);

        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/uploadFakeRecordRequest", ReplyAction="http://ws.server.syririo.calmenex.com/SyriRioService/uploadFakeRecordResponse")]
        [XmlSerializerFormat(SupportFaults=true)]
        uploadFakeRecordResponse uploadFakeRecord(uploadFakeRecord request);

        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/sendVerificationCodeRequest", ReplyAction="http://ws.server.syririo.calmenex.com/SyriRioService/sendVerificationCodeResponse")]
        [XmlSerializerFormat(SupportFaults=true)]
        sendVerificationCodeResponse sendVerificationCode(sendVerificationCode request);

        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/getDistrictsRequest", ReplyAction="http://ws.server.syririo.calmenex.com/SyriRioService/getDistrictsResponse")]
        [XmlSerializerFormat(SupportFaults=true)]
        getDistrictsResponse getDistricts(getDistricts request);

        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/getSoftwareUpgradeRequest", ReplyAction="http://ws.server.syririo.calmenex.com/SyriRioService/getSoftwareUpgradeResponse")]
        [XmlSerializerFormat(SupportFaults=true)]
        getSoftwareUpgradeResponse getSoftwareUpgrade(getSoftwareUpgrade request);

        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/getExchangeRateRequest", ReplyAction="http://ws.server.syririo.calmenex.com/SyriRioService/getExchangeRateResponse")]
        [XmlSerializerFormat(SupportFaults=true)]
        getExchangeRateResponse getExchangeRate(getExchangeRate request);

        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/registerAccountRequest", ReplyAction="http://ws.server.syririo.calmenex.com/SyriRioService/registerAccountResponse")]
        [XmlSerializerFormat(SupportFaults=true)]
        registerAccountResponse registerAccount(registerAccount request);

        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/getCitiesRequest", ReplyAction="http://ws.server.syririo.calmenex.com/SyriRioService/getCitiesResponse")]
        [XmlSerializerFormat(SupportFaults=true)]
        getCitiesResponse getCities(getCities request);

        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/loginRequest", ReplyAction="http://ws.server.syririo.calmenex.com/SyriRioService/loginResponse")]
        [XmlSerializerFormat(SupportFaults=true)]
        loginResponse login(login request);

        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/uploadSumRecordRequest", ReplyAction="http://ws.server.syririo.calmenex.com/SyriRioService/uploadSumRecordResponse")]
        [XmlSerializerFormat(SupportFaults=true)]
        uploadSumRecordResponse uploadSumRecord(uploadSumRecord request);

        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/uploadCounterRecordV2Request", ReplyAction="http://ws.server.syririo.calmenex.com/SyriRioService/uploadCounterRecordV2Response")]
        [XmlSerializerFormat(SupportFaults=true)]
        uploadCounterRecordV2Response uploadCounterRecordV2(uploadCounterRecordV2 request);

        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/updateAccountRequest", ReplyAction="http://ws.server.syririo.calmenex.com/SyriRioService/updateAccountResponse")]
        [XmlSerializerFormat(SupportFaults=true)]
        updateAccountResponse updateAccount(updateAccount request);

        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/isAccountUniqueRequest", ReplyAction="http://ws.server.syririo.calmenex.com/SyriRioService/isAccountUniqueResponse")]
        [XmlSerializerFormat(SupportFaults=true)]
        isAccountUniqueResponse isAccountUnique(isAccountUnique request);

        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/queryIndividualOrderRequest", ReplyAction="http://ws.server.syririo.calmenex.com/SyriRioService/queryIndividualOrderResponse")]
        [XmlSerializerFormat(SupportFaults=true)]
        queryIndividualOrderResponse queryIndividualOrder(queryIndividualOrder request);

        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/getCountrysRequest", ReplyAction="http://ws.server.syririo.calmenex.com/SyriRioService/getCountrysResponse")]
        [XmlSerializerFormat(SupportFaults=true)]
        getCountrysResponse getCountrys(getCountrys request);

        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/resetPwdRequest", ReplyAction="http://ws.server.syririo.calmenex.com/SyriRioService/resetPwdResponse")]
        [XmlSerializerFormat(SupportFaults=true)]
        resetPwdResponse resetPwd(resetPwd request);

        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/loginV3Request", ReplyAction="http://ws.server.syririo.calmenex.com/SyriRioService/loginV3Response")]
        [XmlSerializerFormat(SupportFaults=true)]
        loginV3Response loginV3(loginV3 request);

        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/getZRSoftwareBCRequest", ReplyAction="http://ws.server.syririo.calmenex.com/SyriRioService/getZRSoftwareBCResponse")]
        [XmlSerializerFormat(SupportFaults=true)]
        getZRSoftwareBCResponse getZRSoftwareBC(getZRSoftwareBC request);

        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/sendIndividualOrderRequest", ReplyAction="http://ws.server.syririo.calmenex.com/SyriRioService/sendIndividualOrderResponse")]
        [XmlSerializerFormat(SupportFaults=true)]
        sendIndividualOrderResponse sendIndividualOrder(sendIndividualOrder request);

        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/getClientBlackPackageRequest", ReplyAction="http://ws.server.syririo.calmenex.com/SyriRioService/getClientBlackPackageResponse")]
        [XmlSerializerFormat(SupportFaults=true)]
        getClientBlackPackageResponse getClientBlackPackage(getClientBlackPackage request);

        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/uploadClientQueryResultRequest", ReplyAction="http://ws.server.syririo.calmenex.com/SyriRioService/uploadClientQueryResultResponse")]
        [XmlSerializerFormat(SupportFaults=true)]
        uploadClientQueryResultResponse uploadClientQueryResult(uploadClientQueryResult request);

        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/uploadCounterRecordRequest", ReplyAction="http://ws.server.syririo.calmenex.com/SyriRioService/uploadCounterRecordResponse")]
        [XmlSerializerFormat(SupportFaults=true)]
        uploadCounterRecordResponse uploadCounterRecord(uploadCounterRecord request);

        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/uploadMachineRepairParamRequest", ReplyAction="http://ws.server.syririo.calmenex.com/SyriRioService/uploadMachineRepairParamResponse")]
        [XmlSerializerFormat(SupportFaults=true)]
        uploadMachineRepairParamResponse uploadMachineRepairParam(uploadMachineRepairParam request);

        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/processActionV2Request", ReplyAction="http://ws.server.syririo.calmenex.com/SyriRioService/processActionV2Response")]
        [XmlSerializerFormat(SupportFaults=true)]
        processActionV2Response processActionV2(processActionV2 request);

        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/uploadClientParameterRequest", ReplyAction="http://ws.server.syririo.calmenex.com/SyriRioService/uploadClientParameterResponse")]
        [XmlSerializerFormat(SupportFaults=true)]
        uploadClientParameterResponse uploadClientParameter(uploadClientParameter request);

        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/cmdFeedbackRequest", ReplyAction="http://ws.server.syririo.calmenex.com/SyriRioService/cmdFeedbackResponse")]
        [XmlSerializerFormat(SupportFaults=true)]
        cmdFeedbackResponse cmdFeedback(cmdFeedback request);

        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/getProvincesRequest", ReplyAction="http://ws.server.syririo.calmenex.com/SyriRioService/getProvincesResponse")]
        [XmlSerializerFormat(SupportFaults=true)]
        getProvincesResponse getProvinces(getProvinces request);

        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/uploadMachineErrorsRequest", ReplyAction="http://ws.server.syririo.calmenex.com/SyriRioService/uploadMachineErrorsResponse")]
        [XmlSerializerFormat(SupportFaults=true)]
        uploadMachineErrorsResponse uploadMachineErrors(uploadMachineErrors request);

        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/registerAccountV2Request", ReplyAction="http://ws.server.syririo.calmenex.com/SyriRioService/registerAccountV2Response")]
        [XmlSerializerFormat(SupportFaults=true)]
        registerAccountV2Response registerAccountV2(registerAccountV2 request);

        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/reportMachineRepairRequest", ReplyAction="http://ws.server.syririo.calmenex.com/SyriRioService/reportMachineRepairResponse")]
        [XmlSerializerFormat(SupportFaults=true)]
        reportMachineRepairResponse reportMachineRepair(reportMachineRepair request);

        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/getWRSoftwareBCRequest", ReplyAction="http://ws.server.syririo.calmenex.com/SyriRioService/getWRSoftwareBCResponse")]
        [XmlSerializerFormat(SupportFaults=true)]
        getWRSoftwareBCResponse getWRSoftwareBC(getWRSoftwareBC request);

        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/getIndividualOrderRequest", ReplyAction="http://ws.server.syririo.calmenex.com/SyriRioService/getIndividualOrderResponse")]
        [XmlSerializerFormat(SupportFaults=true)]
        getIndividualOrderResponse getIndividualOrder(getIndividualOrder request);

        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/getSoftwareBCRequest", ReplyAction="http://ws.server.syririo.calmenex.com/SyriRioService/getSoftwareBCResponse")]
        [XmlSerializerFormat(SupportFaults=true)]
        getSoftwareBCResponse getSoftwareBC(getSoftwareBC request);

        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/isAccountCheckRequest", ReplyAction="http://ws.server.syririo.calmenex.com/SyriRioService/isAccountCheckResponse")]
        [XmlSerializerFormat(SupportFaults=true)]
        isAccountCheckResponse isAccountCheck(isAccountCheck request);

        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/heartbeatRequest", ReplyAction="http://ws.server.syririo.calmenex.com/SyriRioService/heartbeatResponse")]
        [XmlSerializerFormat(SupportFaults=true)]
        heartbeatResponse heartbeat(heartbeat request);

        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/uploadSelfBlackListRequest", ReplyAction="http://ws.server.syririo.calmenex.com/SyriRioService/uploadSelfBlackListResponse")]
        [XmlSerializerFormat(SupportFaults=true)]
        uploadSelfBlackListResponse uploadSelfBlackList(uploadSelfBlackList request);

        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/sendMessageRequest", ReplyAction="http://ws.server.syririo.calmenex.com/SyriRioService/sendMessageResponse")]
        [XmlSerializerFormat(SupportFaults=true)]
        sendMessageResponse sendMessage(sendMessage request);

        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/getClientBlackPackageV2Request", ReplyAction="http://ws.server.syririo.calmenex.com/SyriRioService/getClientBlackPackageV2Response")]
        [XmlSerializerFormat(SupportFaults=true)]
        getClientBlackPackageV2Response getClientBlackPackageV2(getClientBlackPackageV2 request);

        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/updateUseStateRequest", ReplyAction="http://ws.server.syririo.calmenex.com/SyriRioService/updateUseStateResponse")]
        [XmlSerializerFormat(SupportFaults=true)]
        updateUseStateResponse updateUseState(updateUseState request);

        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/getIndividualRequest", ReplyAction="http://ws.server.syririo.calmenex.com/SyriRioService/getIndividualResponse")]
        [XmlSerializerFormat(SupportFaults=true)]
        getIndividualResponse getIndividual(getIndividual request);

        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/loginV2Request", ReplyAction="http://ws.server.syririo.calmenex.com/SyriRioService/loginV2Response")]
        [XmlSerializerFormat(SupportFaults=true)]
        loginV2Response loginV2(loginV2 request);

        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/queryIndividualOrderCNRequest", ReplyAction="http://ws.server.syririo.calmenex.com/SyriRioService/queryIndividualOrderCNResponse")]
        [XmlSerializerFormat(SupportFaults=true)]
        queryIndividualOrderCNResponse queryIndividualOrderCN(queryIndividualOrderCN request);
    }

    [XmlInclude(typeof(areaResult))]
    [XmlInclude(typeof(getClientLinkResult))]
    [XmlInclude(typeof(getSoftwareUpgradeResult))]
    [XmlInclude(typeof(exchangeRateResult))]
    [XmlInclude(typeof(registerAccountResult))]
    [XmlInclude(typeof(loginResult))]
    [XmlInclude(typeof(loginResultV2))]
    [XmlInclude(typeof(accountUniqueResult))]
    [XmlInclude(typeof(queryIndividualOrderResult))]
    [XmlInclude(typeof(getSoftwareBCResult))]
    [XmlInclude(typeof(getSoftwareBCResultV2))]
    [XmlInclude(typeof(individualOrderResult))]
    [XmlInclude(typeof(getClientBlackPackageResult))]
    [XmlInclude(typeof(getClientBlackPackageResultV2))]
    [XmlInclude(typeof(getIndividualOrderResult))]
    [XmlInclude(typeof(getIndividualOrderVOResult))]
    [XmlInclude(typeof(heartBeatResult))]
    [XmlInclude(typeof(getMessageResult))]
    [XmlType(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class baseResult {
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string errorCode;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string errorMsg;
    }

    // Properties, not fields: the sign-up window binds its combo boxes to key and value.
    [XmlType(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class wsItem {
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string mapItem { get; set; }
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string key { get; set; }
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string value { get; set; }
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string itemDesc { get; set; }
    }

    [XmlType(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class areaResult : baseResult {
        [XmlElement("itemList", Form=XmlSchemaForm.Unqualified, IsNullable=true)]
        public wsItem[] itemList;
    }

    [XmlType(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class getClientLinkResult : baseResult {
        [XmlElement("wsClientLinkList", Form=XmlSchemaForm.Unqualified, IsNullable=true)]
        public wsClientLink[] wsClientLinkList;
    }

    [XmlType(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class getSoftwareUpgradeResult : baseResult {
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public wsSoftwareUpgrade wsSoftwareUpgrade;
    }

    [XmlType(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class exchangeRateResult : baseResult {
        [XmlElement("rateList", Form=XmlSchemaForm.Unqualified, IsNullable=true)]
        public wsExchangeRate[] rateList;
    }

    [XmlType(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class registerAccountResult : baseResult {
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string clientId;
    }

    [XmlType(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class loginResult : baseResult {
    }

    [XmlType(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class loginResultV2 : baseResult {
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public userToClientV2 user;
    }

    [XmlType(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class accountUniqueResult : baseResult {
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string isUnique;
    }

    [XmlType(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class queryIndividualOrderResult : baseResult {
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public wsIndividualSoftware individualSoftVo;
    }

    [XmlType(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class getSoftwareBCResult : baseResult {
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public wsSoftwareBC wsSoftwareBC;
    }

    [XmlType(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class getSoftwareBCResultV2 : baseResult {
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public wsSoftwareBCV2 wsSoftwareBCV2;
    }

    [XmlType(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class individualOrderResult : baseResult {
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public wsIndividualOrder wsIndividualOrder;
    }

    [XmlType(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class getClientBlackPackageResult : baseResult {
        [XmlElement("blackPkgList", Form=XmlSchemaForm.Unqualified, IsNullable=true)]
        public wsBlackPackage[] blackPkgList;
    }

    [XmlType(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class getClientBlackPackageResultV2 : baseResult {
    }

    [XmlType(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class getIndividualOrderResult : baseResult {
    }

    [XmlType(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class getIndividualOrderVOResult : baseResult {
        [XmlElement("individualOrderVo", Form=XmlSchemaForm.Unqualified, IsNullable=true)]
        public individualOrderVo[] individualOrderVo;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public currency currency;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public language language;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string voice;
    }

    [XmlType(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class heartBeatResult : baseResult {
        [XmlElement("cmdList", Form=XmlSchemaForm.Unqualified, IsNullable=true)]
        public command[] cmdList;
    }

    [XmlType(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class getMessageResult : baseResult {
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public wsMessage wsMessage;
    }

    [XmlType(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class wsClientLink {
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string linkName;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string url;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string imageUrl;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string linkOrder;
    }

    [XmlType(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class wsExchangeRate {
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string date;
        [XmlElement("rates", Form=XmlSchemaForm.Unqualified, IsNullable=true)]
        public wsRate[] rates;
    }

    [XmlType(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class wsRate {
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string local;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string fractional;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public double rate;
    }

    [XmlType(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class command {
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public long cmdId;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string cmdCode;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string cmdBody;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string machineCode;
    }

    [XmlType(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class wsSoftwareUpgrade {
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string url;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string md5;
    }

    [XmlInclude(typeof(wsSoftwareBCV2))]
    [XmlType(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class wsSoftwareBC {
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string ver;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string url;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string md5;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string remark;
    }

    [XmlType(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class wsSoftwareBCV2 : wsSoftwareBC {
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string isOld;
    }

    [XmlType(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class wsIndividualOrder {
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string orderNumber;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string orderState;
    }

    [XmlType(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class wsIndividualSoftware {
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string url;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string md5;
    }

    [XmlType(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class individualOrderVo {
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string orderNumber;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string orderState;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string machineCode;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string mainType;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string subType;
    }

    [XmlType(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class currency {
    }

    [XmlType(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class language {
    }

    [XmlType(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class wsMessage {
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string securityCode;
    }

    [XmlType(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class wsBlackPackage {
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public int packageId;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string packageName;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string hint;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string type;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string icon;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public int version;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string flag;
        [XmlElement("blacklist", Form=XmlSchemaForm.Unqualified, IsNullable=true)]
        public string[] blacklist;
    }

    [XmlType(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class wsBlackPackageClient {
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string category;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string packageId;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string version;
    }

    [XmlType(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class wsSumRecord {
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string countDate;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string machineCode;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string currency;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string amount;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string businessType;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string isFake;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string num;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string clientId;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string account;
    }

    [XmlType(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class wsCounterRecord {
    }

    [XmlInclude(typeof(wsUserV2))]
    [XmlType(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class wsUser {
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string account;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string nickName;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string pwd;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string pwdQuestion;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string pwdAnswer;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string telephone;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string mobilephone;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string email;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string companyName;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string country;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string province;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string district;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string city;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string address;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public int clientId;
        [XmlIgnore]
        public bool clientIdSpecified;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string machineCode;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string softVersion;
    }

    [XmlType(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class wsUserV2 : wsUser {
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string factory;
    }

    [XmlType(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class userToClientV2 {
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string account;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string nickName;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string pwd;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string pwdquestion;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string pwdanswer;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string telephone;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string mobilephone;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string email;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string companyname;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string country;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string province;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string provinceName;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string city;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string cityName;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string district;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string districtName;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string address;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string clientID;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string language;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public System.DateTime createdDate;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public System.DateTime updatedDate;
    }

    [MessageContract(WrapperName="uploadFakeMoneyWithImage", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class uploadFakeMoneyWithImage {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg0;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=1)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg1;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=2)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg2;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=3)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg3;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=4)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg4;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=5)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg5;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=6)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg6;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=7)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg7;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=8)]
        [XmlElement(DataType="base64Binary", Form=XmlSchemaForm.Unqualified)]
        public byte[] arg8;
    }

    [MessageContract(WrapperName="uploadFakeMoneyWithImageResponse", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class uploadFakeMoneyWithImageResponse {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public baseResult @return;
    }

    [MessageContract(WrapperName="getClientLink", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class getClientLink {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg0;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=1)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg1;
    }

    [MessageContract(WrapperName="getClientLinkResponse", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class getClientLinkResponse {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public getClientLinkResult @return;
    }

    [MessageContract(WrapperName="uploadClientLog", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class uploadClientLog {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg0;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=1)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg1;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=2)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg2;
    }

    [MessageContract(WrapperName="uploadClientLogResponse", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class uploadClientLogResponse {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public baseResult @return;
    }

    [MessageContract(WrapperName="updateSoftwareVersion", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class updateSoftwareVersion {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg0;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=1)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg1;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=2)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg2;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=3)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg3;
    }

    [MessageContract(WrapperName="updateSoftwareVersionResponse", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class updateSoftwareVersionResponse {
    }

    [MessageContract(WrapperName="uploadFakeRecord", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class uploadFakeRecord {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg0;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=1)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg1;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=2)]
        [XmlElement("arg2", Form=XmlSchemaForm.Unqualified)]
        public string[] arg2;
    }

    [MessageContract(WrapperName="uploadFakeRecordResponse", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class uploadFakeRecordResponse {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public baseResult @return;
    }

    [MessageContract(WrapperName="sendVerificationCode", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class sendVerificationCode {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg0;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=1)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg1;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=2)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg2;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=3)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg3;
    }

    [MessageContract(WrapperName="sendVerificationCodeResponse", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class sendVerificationCodeResponse {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public baseResult @return;
    }

    [MessageContract(WrapperName="getDistricts", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class getDistricts {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg0;
    }

    [MessageContract(WrapperName="getDistrictsResponse", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class getDistrictsResponse {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public areaResult @return;
    }

    [MessageContract(WrapperName="getSoftwareUpgrade", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class getSoftwareUpgrade {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg0;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=1)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg1;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=2)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg2;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=3)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg3;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=4)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg4;
    }

    [MessageContract(WrapperName="getSoftwareUpgradeResponse", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class getSoftwareUpgradeResponse {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public getSoftwareUpgradeResult @return;
    }

    [MessageContract(WrapperName="getExchangeRate", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class getExchangeRate {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement("arg0", Form=XmlSchemaForm.Unqualified)]
        public string[] arg0;
    }

    [MessageContract(WrapperName="getExchangeRateResponse", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class getExchangeRateResponse {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public exchangeRateResult @return;
    }

    [MessageContract(WrapperName="registerAccount", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class registerAccount {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public wsUser arg0;
    }

    [MessageContract(WrapperName="registerAccountResponse", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class registerAccountResponse {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public registerAccountResult @return;
    }

    [MessageContract(WrapperName="getCities", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class getCities {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg0;
    }

    [MessageContract(WrapperName="getCitiesResponse", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class getCitiesResponse {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public areaResult @return;
    }

    [MessageContract(WrapperName="login", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class login {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg0;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=1)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg1;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=2)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg2;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=3)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg3;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=4)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg4;
    }

    [MessageContract(WrapperName="loginResponse", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class loginResponse {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public loginResult @return;
    }

    [MessageContract(WrapperName="uploadSumRecord", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class uploadSumRecord {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg0;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=1)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg1;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=2)]
        [XmlElement("arg2", Form=XmlSchemaForm.Unqualified)]
        public wsSumRecord[] arg2;
    }

    [MessageContract(WrapperName="uploadSumRecordResponse", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class uploadSumRecordResponse {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public baseResult @return;
    }

    [MessageContract(WrapperName="uploadCounterRecordV2", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class uploadCounterRecordV2 {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg0;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=1)]
        [XmlElement("arg1", Form=XmlSchemaForm.Unqualified)]
        public string[] arg1;
    }

    [MessageContract(WrapperName="uploadCounterRecordV2Response", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class uploadCounterRecordV2Response {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public baseResult @return;
    }

    [MessageContract(WrapperName="updateAccount", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class updateAccount {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public wsUser arg0;
    }

    [MessageContract(WrapperName="updateAccountResponse", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class updateAccountResponse {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public baseResult @return;
    }

    [MessageContract(WrapperName="isAccountUnique", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class isAccountUnique {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg0;
    }

    [MessageContract(WrapperName="isAccountUniqueResponse", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class isAccountUniqueResponse {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public accountUniqueResult @return;
    }

    [MessageContract(WrapperName="queryIndividualOrder", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class queryIndividualOrder {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg0;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=1)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg1;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=2)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg2;
    }

    [MessageContract(WrapperName="queryIndividualOrderResponse", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class queryIndividualOrderResponse {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public queryIndividualOrderResult @return;
    }

    [MessageContract(WrapperName="getCountrys", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class getCountrys {
    }

    [MessageContract(WrapperName="getCountrysResponse", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class getCountrysResponse {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public areaResult @return;
    }

    [MessageContract(WrapperName="resetPwd", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class resetPwd {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg0;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=1)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg1;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=2)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg2;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=3)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg3;
    }

    [MessageContract(WrapperName="resetPwdResponse", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class resetPwdResponse {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public baseResult @return;
    }

    [MessageContract(WrapperName="loginV3", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class loginV3 {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg0;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=1)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg1;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=2)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg2;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=3)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg3;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=4)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg4;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=5)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg5;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=6)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg6;
    }

    [MessageContract(WrapperName="loginV3Response", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class loginV3Response {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public loginResultV2 @return;
    }

    [MessageContract(WrapperName="getZRSoftwareBC", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class getZRSoftwareBC {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg0;
    }

    [MessageContract(WrapperName="getZRSoftwareBCResponse", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class getZRSoftwareBCResponse {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public getSoftwareBCResult @return;
    }

    [MessageContract(WrapperName="sendIndividualOrder", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class sendIndividualOrder {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg0;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=1)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg1;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=2)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg2;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=3)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg3;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=4)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg4;
    }

    [MessageContract(WrapperName="sendIndividualOrderResponse", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class sendIndividualOrderResponse {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public individualOrderResult @return;
    }

    [MessageContract(WrapperName="getClientBlackPackage", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class getClientBlackPackage {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg0;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=1)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg1;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=2)]
        [XmlElement("arg2", Form=XmlSchemaForm.Unqualified)]
        public wsBlackPackageClient[] arg2;
    }

    [MessageContract(WrapperName="getClientBlackPackageResponse", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class getClientBlackPackageResponse {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public getClientBlackPackageResult @return;
    }

    [MessageContract(WrapperName="uploadClientQueryResult", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class uploadClientQueryResult {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg0;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=1)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg1;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=2)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg2;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=3)]
        [XmlElement("arg3", Form=XmlSchemaForm.Unqualified)]
        public string[] arg3;
    }

    [MessageContract(WrapperName="uploadClientQueryResultResponse", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class uploadClientQueryResultResponse {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public baseResult @return;
    }

    [MessageContract(WrapperName="uploadCounterRecord", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class uploadCounterRecord {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg0;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=1)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg1;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=2)]
        [XmlElement("arg2", Form=XmlSchemaForm.Unqualified)]
        public wsCounterRecord[] arg2;
    }

    [MessageContract(WrapperName="uploadCounterRecordResponse", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class uploadCounterRecordResponse {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public baseResult @return;
    }

    [MessageContract(WrapperName="uploadMachineRepairParam", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class uploadMachineRepairParam {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg0;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=1)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg1;
    }

    [MessageContract(WrapperName="uploadMachineRepairParamResponse", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class uploadMachineRepairParamResponse {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public baseResult @return;
    }

    [MessageContract(WrapperName="processActionV2", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class processActionV2 {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg0;
    }

    [MessageContract(WrapperName="processActionV2Response", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class processActionV2Response {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string @return;
    }

    [MessageContract(WrapperName="uploadClientParameter", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class uploadClientParameter {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg0;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=1)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg1;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=2)]
        [XmlElement("arg2", Form=XmlSchemaForm.Unqualified)]
        public string[] arg2;
    }

    [MessageContract(WrapperName="uploadClientParameterResponse", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class uploadClientParameterResponse {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public baseResult @return;
    }

    [MessageContract(WrapperName="cmdFeedback", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class cmdFeedback {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg0;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=1)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg1;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=2)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg2;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=3)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg3;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=4)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg4;
    }

    [MessageContract(WrapperName="cmdFeedbackResponse", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class cmdFeedbackResponse {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public baseResult @return;
    }

    [MessageContract(WrapperName="getProvinces", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class getProvinces {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg0;
    }

    [MessageContract(WrapperName="getProvincesResponse", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class getProvincesResponse {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public areaResult @return;
    }

    [MessageContract(WrapperName="uploadMachineErrors", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class uploadMachineErrors {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg0;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=1)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg1;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=2)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg2;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=3)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg3;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=4)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg4;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=5)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg5;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=6)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg6;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=7)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg7;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=8)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg8;
    }

    [MessageContract(WrapperName="uploadMachineErrorsResponse", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class uploadMachineErrorsResponse {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public getIndividualOrderResult @return;
    }

    [MessageContract(WrapperName="registerAccountV2", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class registerAccountV2 {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public wsUserV2 arg0;
    }

    [MessageContract(WrapperName="registerAccountV2Response", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class registerAccountV2Response {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public registerAccountResult @return;
    }

    [MessageContract(WrapperName="reportMachineRepair", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class reportMachineRepair {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg0;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=1)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg1;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=2)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg2;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=3)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg3;
    }

    [MessageContract(WrapperName="reportMachineRepairResponse", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class reportMachineRepairResponse {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public baseResult @return;
    }

    [MessageContract(WrapperName="getWRSoftwareBC", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class getWRSoftwareBC {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg0;
    }

    [MessageContract(WrapperName="getWRSoftwareBCResponse", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class getWRSoftwareBCResponse {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public getSoftwareBCResultV2 @return;
    }

    [MessageContract(WrapperName="getIndividualOrder", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class getIndividualOrder {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg0;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=1)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg1;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=2)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg2;
    }

    [MessageContract(WrapperName="getIndividualOrderResponse", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class getIndividualOrderResponse {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public getIndividualOrderVOResult @return;
    }

    [MessageContract(WrapperName="getSoftwareBC", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class getSoftwareBC {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg0;
    }

    [MessageContract(WrapperName="getSoftwareBCResponse", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class getSoftwareBCResponse {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public getSoftwareBCResult @return;
    }

    [MessageContract(WrapperName="isAccountCheck", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class isAccountCheck {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg0;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=1)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg1;
    }

    [MessageContract(WrapperName="isAccountCheckResponse", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class isAccountCheckResponse {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public accountUniqueResult @return;
    }

    [MessageContract(WrapperName="heartbeat", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class heartbeat {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg0;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=1)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg1;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=2)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg2;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=3)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg3;
    }

    [MessageContract(WrapperName="heartbeatResponse", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class heartbeatResponse {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public heartBeatResult @return;
    }

    [MessageContract(WrapperName="uploadSelfBlackList", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class uploadSelfBlackList {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg0;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=1)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg1;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=2)]
        [XmlElement("arg2", Form=XmlSchemaForm.Unqualified)]
        public wsBlackPackage[] arg2;
    }

    [MessageContract(WrapperName="uploadSelfBlackListResponse", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class uploadSelfBlackListResponse {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public baseResult @return;
    }

    [MessageContract(WrapperName="sendMessage", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class sendMessage {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg0;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=1)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg1;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=2)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg2;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=3)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg3;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=4)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg4;
    }

    [MessageContract(WrapperName="sendMessageResponse", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class sendMessageResponse {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public getMessageResult @return;
    }

    [MessageContract(WrapperName="getClientBlackPackageV2", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class getClientBlackPackageV2 {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg0;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=1)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg1;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=2)]
        [XmlElement("arg2", Form=XmlSchemaForm.Unqualified)]
        public wsBlackPackageClient[] arg2;
    }

    [MessageContract(WrapperName="getClientBlackPackageV2Response", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class getClientBlackPackageV2Response {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public getClientBlackPackageResultV2 @return;
    }

    [MessageContract(WrapperName="updateUseState", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class updateUseState {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg0;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=1)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg1;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=2)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg2;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=3)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg3;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=4)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg4;
    }

    [MessageContract(WrapperName="updateUseStateResponse", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class updateUseStateResponse {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public baseResult @return;
    }

    [MessageContract(WrapperName="getIndividual", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class getIndividual {
    }

    [MessageContract(WrapperName="getIndividualResponse", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class getIndividualResponse {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public areaResult @return;
    }

    [MessageContract(WrapperName="loginV2", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class loginV2 {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg0;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=1)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg1;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=2)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg2;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=3)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg3;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=4)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg4;
    }

    [MessageContract(WrapperName="loginV2Response", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class loginV2Response {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public loginResultV2 @return;
    }

    [MessageContract(WrapperName="queryIndividualOrderCN", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class queryIndividualOrderCN {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg0;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=1)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg1;
    }

    [MessageContract(WrapperName="queryIndividualOrderCNResponse", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
    public class queryIndividualOrderCNResponse {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public queryIndividualOrderResult @return;
    }
}
