/*
 * Declares the SOAP contract the client uses with the server: a service interface whose operations
 * each take one request message and return one response message, plus the XML types those messages
 * carry. Every operation uses XmlSerializer instead of the data-contract serializer, so
 * XmlElement, XmlType and XmlInclude decide how each class maps to XML. Every request and response
 * is a message contract whose class name is its wrapper element. Request parts are positional,
 * named arg0, arg1 and so on, and every response except updateSoftwareVersionResponse has a single
 * part named return.
 */
namespace com.calmenex.syririo.client.ws {
    using System.ServiceModel;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    /// <summary>
    /// This namespace is the target namespace of every message and type below. It and each Action
    /// string are sent with the requests, so changing either breaks the match with the server.
    /// </summary>
    [ServiceContract(Namespace="http://ws.server.syririo.calmenex.com/")]
    public interface SyriRioService {
        /// <summary>
        /// Sends eight string parts plus an image as arg8. The reply is a bare baseResult, so only
        /// errorCode and errorMsg report the outcome.
        /// </summary>
        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/uploadFakeMoneyWithImageRequest")]
        [XmlSerializerFormat]
        uploadFakeMoneyWithImageResponse uploadFakeMoneyWithImage(uploadFakeMoneyWithImage request);

        /// <summary>
        /// Two string parts go in. The reply lists wsClientLink entries, each with a name, url,
        /// image url and order text.
        /// </summary>
        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/getClientLinkRequest")]
        [XmlSerializerFormat]
        getClientLinkResponse getClientLink(getClientLink request);

        /// <summary>
        /// Three string parts in, baseResult out.
        /// </summary>
        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/uploadClientLogRequest")]
        [XmlSerializerFormat]
        uploadClientLogResponse uploadClientLog(uploadClientLog request);

        /// <summary>
        /// Four string parts go in. updateSoftwareVersionResponse has no body member, so returning
        /// without an exception is all the caller learns.
        /// </summary>
        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/updateSoftwareVersionRequest")]
        [XmlSerializerFormat]
        updateSoftwareVersionResponse updateSoftwareVersion(updateSoftwareVersion request);

        /// <summary>
        /// Two string parts plus arg2, a string array sent as repeated arg2 elements; baseResult
        /// out.
        /// </summary>
        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/uploadFakeRecordRequest")]
        [XmlSerializerFormat]
        uploadFakeRecordResponse uploadFakeRecord(uploadFakeRecord request);

        /// <summary>
        /// Four string parts in, baseResult out.
        /// </summary>
        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/sendVerificationCodeRequest")]
        [XmlSerializerFormat]
        sendVerificationCodeResponse sendVerificationCode(sendVerificationCode request);

        /// <summary>
        /// One string part goes in. The reply is areaResult, the same item-list type that the city,
        /// province, country and getIndividual calls return.
        /// </summary>
        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/getDistrictsRequest")]
        [XmlSerializerFormat]
        getDistrictsResponse getDistricts(getDistricts request);

        /// <summary>
        /// Five string parts go in. The reply holds one wsSoftwareUpgrade with a url and md5 text.
        /// </summary>
        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/getSoftwareUpgradeRequest")]
        [XmlSerializerFormat]
        getSoftwareUpgradeResponse getSoftwareUpgrade(getSoftwareUpgrade request);

        /// <summary>
        /// The only request part is a string array, sent as repeated arg0 elements; the reply is a
        /// list of wsExchangeRate entries.
        /// </summary>
        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/getExchangeRateRequest")]
        [XmlSerializerFormat]
        getExchangeRateResponse getExchangeRate(getExchangeRate request);

        /// <summary>
        /// Sends one wsUser and gets back a registerAccountResult whose clientId is a string.
        /// </summary>
        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/registerAccountRequest")]
        [XmlSerializerFormat]
        registerAccountResponse registerAccount(registerAccount request);

        /// <summary>
        /// One string part in, areaResult out.
        /// </summary>
        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/getCitiesRequest")]
        [XmlSerializerFormat]
        getCitiesResponse getCities(getCities request);

        /// <summary>
        /// Five string parts go in. loginResult adds nothing to baseResult, so the outcome rests on
        /// errorCode and errorMsg alone.
        /// </summary>
        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/loginRequest")]
        [XmlSerializerFormat]
        loginResponse login(login request);

        /// <summary>
        /// Two string parts plus wsSumRecord rows, sent as repeated arg2 elements; baseResult out.
        /// </summary>
        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/uploadSumRecordRequest")]
        [XmlSerializerFormat]
        uploadSumRecordResponse uploadSumRecord(uploadSumRecord request);

        /// <summary>
        /// One string part plus a string array. uploadCounterRecord sends wsCounterRecord objects
        /// instead.
        /// </summary>
        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/uploadCounterRecordV2Request")]
        [XmlSerializerFormat]
        uploadCounterRecordV2Response uploadCounterRecordV2(uploadCounterRecordV2 request);

        /// <summary>
        /// Sends a wsUser, the same type registerAccount uses; baseResult out.
        /// </summary>
        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/updateAccountRequest")]
        [XmlSerializerFormat]
        updateAccountResponse updateAccount(updateAccount request);

        /// <summary>
        /// One string part goes in. accountUniqueResult returns the answer as the text isUnique.
        /// </summary>
        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/isAccountUniqueRequest")]
        [XmlSerializerFormat]
        isAccountUniqueResponse isAccountUnique(isAccountUnique request);

        /// <summary>
        /// Three string parts go in. The reply carries a wsIndividualSoftware with url and md5.
        /// </summary>
        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/queryIndividualOrderRequest")]
        [XmlSerializerFormat]
        queryIndividualOrderResponse queryIndividualOrder(queryIndividualOrder request);

        /// <summary>
        /// Has no request parts; areaResult out.
        /// </summary>
        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/getCountrysRequest")]
        [XmlSerializerFormat]
        getCountrysResponse getCountrys(getCountrys request);

        /// <summary>
        /// Four string parts in, baseResult out.
        /// </summary>
        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/resetPwdRequest")]
        [XmlSerializerFormat]
        resetPwdResponse resetPwd(resetPwd request);

        /// <summary>
        /// Seven string parts go in. loginResultV2 returns a userToClientV2 record.
        /// </summary>
        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/loginV3Request")]
        [XmlSerializerFormat]
        loginV3Response loginV3(loginV3 request);

        /// <summary>
        /// One string part goes in. It replies with getSoftwareBCResult, the same type
        /// getSoftwareBC uses, not the result that carries isOld.
        /// </summary>
        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/getZRSoftwareBCRequest")]
        [XmlSerializerFormat]
        getZRSoftwareBCResponse getZRSoftwareBC(getZRSoftwareBC request);

        /// <summary>
        /// Five string parts go in. individualOrderResult returns an order number and state.
        /// </summary>
        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/sendIndividualOrderRequest")]
        [XmlSerializerFormat]
        sendIndividualOrderResponse sendIndividualOrder(sendIndividualOrder request);

        /// <summary>
        /// Two string parts plus wsBlackPackageClient entries as arg2. The reply lists full
        /// wsBlackPackage records.
        /// </summary>
        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/getClientBlackPackageRequest")]
        [XmlSerializerFormat]
        getClientBlackPackageResponse getClientBlackPackage(getClientBlackPackage request);

        /// <summary>
        /// Three string parts plus a string array as repeated arg3 elements; baseResult out.
        /// </summary>
        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/uploadClientQueryResultRequest")]
        [XmlSerializerFormat]
        uploadClientQueryResultResponse uploadClientQueryResult(uploadClientQueryResult request);

        /// <summary>
        /// Two string parts plus wsCounterRecord entries. That type declares no fields, so each
        /// entry is written as an empty element.
        /// </summary>
        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/uploadCounterRecordRequest")]
        [XmlSerializerFormat]
        uploadCounterRecordResponse uploadCounterRecord(uploadCounterRecord request);

        /// <summary>
        /// Two string parts in, baseResult out.
        /// </summary>
        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/uploadMachineRepairParamRequest")]
        [XmlSerializerFormat]
        uploadMachineRepairParamResponse uploadMachineRepairParam(uploadMachineRepairParam request);

        /// <summary>
        /// One string goes in and a plain string comes back. It is the only operation whose reply
        /// part is not a result object, so there is no errorCode to read.
        /// </summary>
        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/processActionV2Request")]
        [XmlSerializerFormat]
        processActionV2Response processActionV2(processActionV2 request);

        /// <summary>
        /// Two string parts plus a string array as repeated arg2 elements; baseResult out.
        /// </summary>
        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/uploadClientParameterRequest")]
        [XmlSerializerFormat]
        uploadClientParameterResponse uploadClientParameter(uploadClientParameter request);

        /// <summary>
        /// Five string parts in, baseResult out.
        /// </summary>
        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/cmdFeedbackRequest")]
        [XmlSerializerFormat]
        cmdFeedbackResponse cmdFeedback(cmdFeedback request);

        /// <summary>
        /// One string part in, areaResult out.
        /// </summary>
        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/getProvincesRequest")]
        [XmlSerializerFormat]
        getProvincesResponse getProvinces(getProvinces request);

        /// <summary>
        /// Nine string parts, arg0 to arg8. It replies with getIndividualOrderResult, which
        /// declares nothing beyond baseResult.
        /// </summary>
        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/uploadMachineErrorsRequest")]
        [XmlSerializerFormat]
        uploadMachineErrorsResponse uploadMachineErrors(uploadMachineErrors request);

        /// <summary>
        /// Sends a wsUserV2, which adds factory to wsUser; the reply type is the same as
        /// registerAccount's.
        /// </summary>
        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/registerAccountV2Request")]
        [XmlSerializerFormat]
        registerAccountV2Response registerAccountV2(registerAccountV2 request);

        /// <summary>
        /// Four string parts in, baseResult out.
        /// </summary>
        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/reportMachineRepairRequest")]
        [XmlSerializerFormat]
        reportMachineRepairResponse reportMachineRepair(reportMachineRepair request);

        /// <summary>
        /// One string part goes in. getSoftwareBCResultV2 carries a wsSoftwareBCV2, so isOld comes
        /// along with ver, url, md5 and remark.
        /// </summary>
        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/getWRSoftwareBCRequest")]
        [XmlSerializerFormat]
        getWRSoftwareBCResponse getWRSoftwareBC(getWRSoftwareBC request);

        /// <summary>
        /// Three string parts go in. The reply holds an array of individualOrderVo plus currency,
        /// language and voice.
        /// </summary>
        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/getIndividualOrderRequest")]
        [XmlSerializerFormat]
        getIndividualOrderResponse getIndividualOrder(getIndividualOrder request);

        /// <summary>
        /// One string part goes in. getSoftwareBCResult carries a single wsSoftwareBC.
        /// </summary>
        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/getSoftwareBCRequest")]
        [XmlSerializerFormat]
        getSoftwareBCResponse getSoftwareBC(getSoftwareBC request);

        /// <summary>
        /// Two string parts go in. It reuses accountUniqueResult, so this answer also comes back in
        /// isUnique.
        /// </summary>
        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/isAccountCheckRequest")]
        [XmlSerializerFormat]
        isAccountCheckResponse isAccountCheck(isAccountCheck request);

        /// <summary>
        /// Four string parts go in. heartBeatResult brings back a cmdList of command entries.
        /// </summary>
        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/heartbeatRequest")]
        [XmlSerializerFormat]
        heartbeatResponse heartbeat(heartbeat request);

        /// <summary>
        /// Two string parts plus wsBlackPackage records, the same type that getClientBlackPackage
        /// returns.
        /// </summary>
        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/uploadSelfBlackListRequest")]
        [XmlSerializerFormat]
        uploadSelfBlackListResponse uploadSelfBlackList(uploadSelfBlackList request);

        /// <summary>
        /// Five string parts go in. getMessageResult returns a wsMessage holding securityCode.
        /// </summary>
        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/sendMessageRequest")]
        [XmlSerializerFormat]
        sendMessageResponse sendMessage(sendMessage request);

        /// <summary>
        /// Same request shape as getClientBlackPackage. getClientBlackPackageResultV2 declares no
        /// field beyond baseResult, so no package list is read from this reply.
        /// </summary>
        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/getClientBlackPackageV2Request")]
        [XmlSerializerFormat]
        getClientBlackPackageV2Response getClientBlackPackageV2(getClientBlackPackageV2 request);

        /// <summary>
        /// Five string parts in, baseResult out.
        /// </summary>
        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/updateUseStateRequest")]
        [XmlSerializerFormat]
        updateUseStateResponse updateUseState(updateUseState request);

        /// <summary>
        /// Has no request parts, and the reply reuses areaResult.
        /// </summary>
        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/getIndividualRequest")]
        [XmlSerializerFormat]
        getIndividualResponse getIndividual(getIndividual request);

        /// <summary>
        /// Five string parts go in. Like loginV3, it returns loginResultV2, but with two request
        /// parts fewer.
        /// </summary>
        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/loginV2Request")]
        [XmlSerializerFormat]
        loginV2Response loginV2(loginV2 request);

        /// <summary>
        /// Two string parts go in. It returns queryIndividualOrderResult, as queryIndividualOrder
        /// does with three parts.
        /// </summary>
        [OperationContract(Action="http://ws.server.syririo.calmenex.com/SyriRioService/queryIndividualOrderCNRequest")]
        [XmlSerializerFormat]
        queryIndividualOrderCNResponse queryIndividualOrderCN(queryIndividualOrderCN request);
    }

    /// <summary>
    /// XmlInclude registers each listed subclass with the serializer, so a part declared as
    /// baseResult can arrive as any of them, tagged with xsi:type. A new result class that may
    /// appear where baseResult is declared must be added to this list.
    /// </summary>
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
        /// <summary>
        /// Inherited by every result type below, so each reply carries these next to its own
        /// fields; a missing element leaves the field null.
        /// </summary>
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string errorCode;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string errorMsg;
    }

    // Properties, not fields: the sign-up window binds its combo boxes to key and value.
    [XmlType(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class wsItem {
        /// <summary>
        /// XmlSerializer maps these auto-properties like fields because each has a public get and
        /// set. All four values arrive as strings.
        /// </summary>
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string mapItem { get; set; }
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string key { get; set; }
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string value { get; set; }
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string itemDesc { get; set; }
    }

    /// <summary>
    /// One reply type shared by getDistricts, getCities, getProvinces, getCountrys and
    /// getIndividual.
    /// </summary>
    [XmlType(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class areaResult : baseResult {
        /// <summary>
        /// Repeated itemList elements sit directly under the result with no wrapping element. If
        /// none arrive, the array stays null rather than empty, so readers must check for null.
        /// IsNullable lets a null entry travel as an xsi:nil element.
        /// </summary>
        [XmlElement("itemList", Form=XmlSchemaForm.Unqualified, IsNullable=true)]
        public wsItem[] itemList;
    }

    [XmlType(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class getClientLinkResult : baseResult {
        /// <summary>
        /// Same repeated, unwrapped layout as itemList; null when the reply has no links.
        /// </summary>
        [XmlElement("wsClientLinkList", Form=XmlSchemaForm.Unqualified, IsNullable=true)]
        public wsClientLink[] wsClientLinkList;
    }

    [XmlType(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class getSoftwareUpgradeResult : baseResult {
        /// <summary>
        /// A single element, not a list; null when the reply omits it.
        /// </summary>
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public wsSoftwareUpgrade wsSoftwareUpgrade;
    }

    [XmlType(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class exchangeRateResult : baseResult {
        /// <summary>
        /// Each rateList entry groups a set of rates under one date string.
        /// </summary>
        [XmlElement("rateList", Form=XmlSchemaForm.Unqualified, IsNullable=true)]
        public wsExchangeRate[] rateList;
    }

    [XmlType(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class registerAccountResult : baseResult {
        /// <summary>
        /// A string here, although wsUser.clientId is an int.
        /// </summary>
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string clientId;
    }

    /// <summary>
    /// Declares nothing, so a login reply carries errorCode and errorMsg only.
    /// </summary>
    [XmlType(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class loginResult : baseResult {
    }

    [XmlType(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class loginResultV2 : baseResult {
        /// <summary>
        /// The user comes back as userToClientV2, whose member names differ in case from wsUser's.
        /// </summary>
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public userToClientV2 user;
    }

    [XmlType(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class accountUniqueResult : baseResult {
        /// <summary>
        /// A string rather than a bool, so callers must compare its text.
        /// </summary>
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string isUnique;
    }

    [XmlType(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class queryIndividualOrderResult : baseResult {
        /// <summary>
        /// Carries a url and an md5 text.
        /// </summary>
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public wsIndividualSoftware individualSoftVo;
    }

    [XmlType(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class getSoftwareBCResult : baseResult {
        /// <summary>
        /// Declared as wsSoftwareBC. Because that type includes wsSoftwareBCV2, an element tagged
        /// with that type through xsi:type is read as well.
        /// </summary>
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public wsSoftwareBC wsSoftwareBC;
    }

    [XmlType(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class getSoftwareBCResultV2 : baseResult {
        /// <summary>
        /// Declared as the derived type directly, so isOld is always a member here.
        /// </summary>
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public wsSoftwareBCV2 wsSoftwareBCV2;
    }

    [XmlType(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class individualOrderResult : baseResult {
        /// <summary>
        /// Order number and state, both strings.
        /// </summary>
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public wsIndividualOrder wsIndividualOrder;
    }

    [XmlType(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class getClientBlackPackageResult : baseResult {
        /// <summary>
        /// Full package records, each with its own blacklist array; null when no package elements
        /// arrive.
        /// </summary>
        [XmlElement("blackPkgList", Form=XmlSchemaForm.Unqualified, IsNullable=true)]
        public wsBlackPackage[] blackPkgList;
    }

    /// <summary>
    /// Declares no fields of its own, so only errorCode and errorMsg are read.
    /// </summary>
    [XmlType(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class getClientBlackPackageResultV2 : baseResult {
    }

    /// <summary>
    /// Declares no fields of its own. uploadMachineErrors uses it as its reply.
    /// </summary>
    [XmlType(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class getIndividualOrderResult : baseResult {
    }

    [XmlType(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class getIndividualOrderVOResult : baseResult {
        /// <summary>
        /// Repeated individualOrderVo elements with no wrapper; null when none arrive.
        /// </summary>
        [XmlElement("individualOrderVo", Form=XmlSchemaForm.Unqualified, IsNullable=true)]
        public individualOrderVo[] individualOrderVo;
        /// <summary>
        /// The currency and language types declare no members, so only the presence of these
        /// elements can be read: present gives an object, absent gives null.
        /// </summary>
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public currency currency;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public language language;
        /// <summary>
        /// Plain text carried alongside the order list.
        /// </summary>
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string voice;
    }

    [XmlType(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class heartBeatResult : baseResult {
        /// <summary>
        /// Each command carries an id, code, body and machine code. A reply with no cmdList
        /// elements leaves the array null.
        /// </summary>
        [XmlElement("cmdList", Form=XmlSchemaForm.Unqualified, IsNullable=true)]
        public command[] cmdList;
    }

    [XmlType(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class getMessageResult : baseResult {
        /// <summary>
        /// wsMessage defines only securityCode.
        /// </summary>
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public wsMessage wsMessage;
    }

    [XmlType(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class wsClientLink {
        /// <summary>
        /// All four members are strings, linkOrder included, so sorting by it as text puts "10"
        /// before "2".
        /// </summary>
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
        /// <summary>
        /// Kept as the reply's text; it is not parsed into a DateTime.
        /// </summary>
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string date;
        /// <summary>
        /// The rates for that date, as repeated elements with no wrapper.
        /// </summary>
        [XmlElement("rates", Form=XmlSchemaForm.Unqualified, IsNullable=true)]
        public wsRate[] rates;
    }

    [XmlType(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class wsRate {
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string local;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string fractional;
        /// <summary>
        /// The only numeric member. double is a value type, so a missing rate element leaves it at
        /// 0.0.
        /// </summary>
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public double rate;
    }

    [XmlType(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class command {
        /// <summary>
        /// A long, so ids beyond int range survive; a missing element gives 0.
        /// </summary>
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public long cmdId;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string cmdCode;
        /// <summary>
        /// The body is kept as raw, unparsed text.
        /// </summary>
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string cmdBody;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string machineCode;
    }

    [XmlType(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class wsSoftwareUpgrade {
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string url;
        /// <summary>
        /// md5 travels as text next to url.
        /// </summary>
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string md5;
    }

    /// <summary>
    /// Lets a reply that declares wsSoftwareBC carry a wsSoftwareBCV2 tagged with xsi:type.
    /// </summary>
    [XmlInclude(typeof(wsSoftwareBCV2))]
    [XmlType(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class wsSoftwareBC {
        /// <summary>
        /// All four members are strings, the version included, so versions must be compared as text
        /// or parsed first.
        /// </summary>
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
        /// <summary>
        /// The only member wsSoftwareBCV2 adds; it is text as well, not a bool.
        /// </summary>
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string isOld;
    }

    [XmlType(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class wsIndividualOrder {
        /// <summary>
        /// Both members are strings.
        /// </summary>
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string orderNumber;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string orderState;
    }

    [XmlType(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class wsIndividualSoftware {
        /// <summary>
        /// Same two members as wsSoftwareUpgrade, but a separate XML type, so one cannot stand in
        /// for the other.
        /// </summary>
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string url;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string md5;
    }

    [XmlType(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class individualOrderVo {
        /// <summary>
        /// Adds machineCode, mainType and subType to the order number and state that
        /// wsIndividualOrder has.
        /// </summary>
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

    /// <summary>
    /// Declares no members.
    /// </summary>
    [XmlType(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class currency {
    }

    /// <summary>
    /// Declares no members.
    /// </summary>
    [XmlType(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class language {
    }

    [XmlType(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class wsMessage {
        /// <summary>
        /// The whole message payload is this one string.
        /// </summary>
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string securityCode;
    }

    [XmlType(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class wsBlackPackage {
        /// <summary>
        /// packageId and version are ints here but strings in wsBlackPackageClient, so values
        /// copied between the two types must be converted. A missing element leaves either one at
        /// 0.
        /// </summary>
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
        /// <summary>
        /// The blacklist entries, one element per string, with no wrapper.
        /// </summary>
        [XmlElement("blacklist", Form=XmlSchemaForm.Unqualified, IsNullable=true)]
        public string[] blacklist;
    }

    [XmlType(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class wsBlackPackageClient {
        /// <summary>
        /// category, packageId and version are all strings; both package download calls send these
        /// as arg2.
        /// </summary>
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string category;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string packageId;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string version;
    }

    [XmlType(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class wsSumRecord {
        /// <summary>
        /// Every member is a string, so the sender formats amount, num and isFake as text before
        /// upload.
        /// </summary>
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

    /// <summary>
    /// Declares no members; uploadCounterRecord sends arrays of it.
    /// </summary>
    [XmlType(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class wsCounterRecord {
    }

    /// <summary>
    /// Lets a wsUserV2 be sent where wsUser is declared, tagged with xsi:type.
    /// </summary>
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
        /// <summary>
        /// Written only when clientIdSpecified is true. Left false, the element is omitted, which
        /// is how an unset id differs from 0.
        /// </summary>
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public int clientId;
        /// <summary>
        /// XmlIgnore keeps the flag itself off the wire. XmlSerializer treats a bool named after a
        /// member plus Specified as that member's presence switch.
        /// </summary>
        [XmlIgnore]
        public bool clientIdSpecified;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string machineCode;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string softVersion;
    }

    [XmlType(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class wsUserV2 : wsUser {
        /// <summary>
        /// The only member wsUserV2 adds to wsUser.
        /// </summary>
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
        /// <summary>
        /// pwdquestion, pwdanswer and companyname are lower case, unlike wsUser's members. XML
        /// element names are case-sensitive, so the two types cannot share one mapping.
        /// </summary>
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
        /// <summary>
        /// Each of province, city and district also comes with a separate name text.
        /// </summary>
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
        /// <summary>
        /// A string, spelled with a capital ID, unlike the int clientId of wsUser.
        /// </summary>
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string clientID;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string language;
        /// <summary>
        /// Read from xs:dateTime text. An absent element leaves DateTime.MinValue, because DateTime
        /// is a value type.
        /// </summary>
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public System.DateTime createdDate;
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public System.DateTime updatedDate;
    }

    /// <summary>
    /// As with every message class here, the class name becomes the wrapper element in
    /// WrapperNamespace, and the parts follow inside it in their Order.
    /// </summary>
    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
    public class uploadFakeMoneyWithImage {
        /// <summary>
        /// A null string part is left out of the request rather than sent empty, since IsNullable
        /// is not set.
        /// </summary>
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
        /// <summary>
        /// base64Binary sends the bytes as base64 text of about four characters per three bytes, so
        /// a 30,000-byte image becomes 40,000 characters.
        /// </summary>
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=8)]
        [XmlElement(DataType="base64Binary", Form=XmlSchemaForm.Unqualified)]
        public byte[] arg8;
    }

    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
    public class uploadFakeMoneyWithImageResponse {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public baseResult @return;
    }

    /// <summary>
    /// Two string parts, arg0 then arg1.
    /// </summary>
    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
    public class getClientLink {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg0;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=1)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg1;
    }

    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
    public class getClientLinkResponse {
        /// <summary>
        /// Typed as getClientLinkResult directly, so the links are read without any xsi:type.
        /// </summary>
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public getClientLinkResult @return;
    }

    /// <summary>
    /// Three string parts, in Order 0 to 2.
    /// </summary>
    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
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

    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
    public class uploadClientLogResponse {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public baseResult @return;
    }

    /// <summary>
    /// Four string parts, arg0 to arg3.
    /// </summary>
    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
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

    /// <summary>
    /// Has no body member: the response wrapper is consumed and nothing is handed back to the
    /// caller.
    /// </summary>
    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
    public class updateSoftwareVersionResponse {
    }

    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
    public class uploadFakeRecord {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg0;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=1)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg1;
        /// <summary>
        /// XmlElement("arg2") on an array writes one arg2 element per entry with no outer element,
        /// and a null array sends none.
        /// </summary>
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=2)]
        [XmlElement("arg2", Form=XmlSchemaForm.Unqualified)]
        public string[] arg2;
    }

    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
    public class uploadFakeRecordResponse {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public baseResult @return;
    }

    /// <summary>
    /// Four string parts, in Order 0 to 3.
    /// </summary>
    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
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

    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
    public class sendVerificationCodeResponse {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public baseResult @return;
    }

    /// <summary>
    /// A single string part.
    /// </summary>
    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
    public class getDistricts {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg0;
    }

    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
    public class getDistrictsResponse {
        /// <summary>
        /// areaResult, shared with the other area lookups.
        /// </summary>
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public areaResult @return;
    }

    /// <summary>
    /// Five string parts, arg0 to arg4.
    /// </summary>
    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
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

    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
    public class getSoftwareUpgradeResponse {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public getSoftwareUpgradeResult @return;
    }

    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
    public class getExchangeRate {
        /// <summary>
        /// The whole request is this array, one arg0 element per entry; an empty or null array
        /// sends just the wrapper.
        /// </summary>
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement("arg0", Form=XmlSchemaForm.Unqualified)]
        public string[] arg0;
    }

    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
    public class getExchangeRateResponse {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public exchangeRateResult @return;
    }

    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
    public class registerAccount {
        /// <summary>
        /// Declared as wsUser. Through XmlInclude, a wsUserV2 instance would be sent with an
        /// xsi:type tag.
        /// </summary>
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public wsUser arg0;
    }

    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
    public class registerAccountResponse {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public registerAccountResult @return;
    }

    /// <summary>
    /// A single string part.
    /// </summary>
    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
    public class getCities {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg0;
    }

    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
    public class getCitiesResponse {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public areaResult @return;
    }

    /// <summary>
    /// Five string parts, arg0 to arg4.
    /// </summary>
    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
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

    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
    public class loginResponse {
        /// <summary>
        /// A loginResult carries no fields of its own.
        /// </summary>
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public loginResult @return;
    }

    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
    public class uploadSumRecord {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg0;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=1)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg1;
        /// <summary>
        /// wsSumRecord rows as repeated arg2 elements, each with its nine string members.
        /// </summary>
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=2)]
        [XmlElement("arg2", Form=XmlSchemaForm.Unqualified)]
        public wsSumRecord[] arg2;
    }

    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
    public class uploadSumRecordResponse {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public baseResult @return;
    }

    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
    public class uploadCounterRecordV2 {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg0;
        /// <summary>
        /// A string array as repeated arg1 elements, after the single arg0 part.
        /// </summary>
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=1)]
        [XmlElement("arg1", Form=XmlSchemaForm.Unqualified)]
        public string[] arg1;
    }

    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
    public class uploadCounterRecordV2Response {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public baseResult @return;
    }

    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
    public class updateAccount {
        /// <summary>
        /// The same wsUser type as registerAccount's request.
        /// </summary>
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public wsUser arg0;
    }

    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
    public class updateAccountResponse {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public baseResult @return;
    }

    /// <summary>
    /// A single string part.
    /// </summary>
    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
    public class isAccountUnique {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg0;
    }

    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
    public class isAccountUniqueResponse {
        /// <summary>
        /// Read the answer from isUnique as text.
        /// </summary>
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public accountUniqueResult @return;
    }

    /// <summary>
    /// Three string parts, arg0 to arg2.
    /// </summary>
    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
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

    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
    public class queryIndividualOrderResponse {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public queryIndividualOrderResult @return;
    }

    /// <summary>
    /// Has no body parts, so the request is just the empty wrapper element.
    /// </summary>
    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
    public class getCountrys {
    }

    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
    public class getCountrysResponse {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public areaResult @return;
    }

    /// <summary>
    /// Four string parts, arg0 to arg3.
    /// </summary>
    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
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

    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
    public class resetPwdResponse {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public baseResult @return;
    }

    /// <summary>
    /// Seven string parts, arg0 to arg6, two more than loginV2 sends.
    /// </summary>
    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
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

    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
    public class loginV3Response {
        /// <summary>
        /// loginResultV2, the same reply type as loginV2Response.
        /// </summary>
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public loginResultV2 @return;
    }

    /// <summary>
    /// A single string part.
    /// </summary>
    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
    public class getZRSoftwareBC {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg0;
    }

    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
    public class getZRSoftwareBCResponse {
        /// <summary>
        /// Typed getSoftwareBCResult, the same as getSoftwareBCResponse.
        /// </summary>
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public getSoftwareBCResult @return;
    }

    /// <summary>
    /// Five string parts, arg0 to arg4.
    /// </summary>
    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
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

    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
    public class sendIndividualOrderResponse {
        /// <summary>
        /// individualOrderResult, holding one wsIndividualOrder.
        /// </summary>
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public individualOrderResult @return;
    }

    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
    public class getClientBlackPackage {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg0;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=1)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg1;
        /// <summary>
        /// wsBlackPackageClient entries as repeated arg2 elements, after the two string parts.
        /// </summary>
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=2)]
        [XmlElement("arg2", Form=XmlSchemaForm.Unqualified)]
        public wsBlackPackageClient[] arg2;
    }

    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
    public class getClientBlackPackageResponse {
        /// <summary>
        /// getClientBlackPackageResult, whose blackPkgList holds full packages.
        /// </summary>
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public getClientBlackPackageResult @return;
    }

    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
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
        /// <summary>
        /// A string array as repeated arg3 elements, after three string parts.
        /// </summary>
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=3)]
        [XmlElement("arg3", Form=XmlSchemaForm.Unqualified)]
        public string[] arg3;
    }

    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
    public class uploadClientQueryResultResponse {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public baseResult @return;
    }

    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
    public class uploadCounterRecord {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg0;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=1)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg1;
        /// <summary>
        /// wsCounterRecord entries as repeated arg2 elements; each is empty because the type has no
        /// members.
        /// </summary>
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=2)]
        [XmlElement("arg2", Form=XmlSchemaForm.Unqualified)]
        public wsCounterRecord[] arg2;
    }

    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
    public class uploadCounterRecordResponse {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public baseResult @return;
    }

    /// <summary>
    /// Two string parts, arg0 and arg1.
    /// </summary>
    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
    public class uploadMachineRepairParam {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg0;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=1)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg1;
    }

    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
    public class uploadMachineRepairParamResponse {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public baseResult @return;
    }

    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
    public class processActionV2 {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg0;
    }

    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
    public class processActionV2Response {
        /// <summary>
        /// A plain string part, not a result object, so there is no errorCode or errorMsg to check.
        /// </summary>
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string @return;
    }

    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
    public class uploadClientParameter {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg0;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=1)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg1;
        /// <summary>
        /// A string array as repeated arg2 elements, after two string parts.
        /// </summary>
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=2)]
        [XmlElement("arg2", Form=XmlSchemaForm.Unqualified)]
        public string[] arg2;
    }

    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
    public class uploadClientParameterResponse {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public baseResult @return;
    }

    /// <summary>
    /// Five string parts, arg0 to arg4.
    /// </summary>
    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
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

    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
    public class cmdFeedbackResponse {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public baseResult @return;
    }

    /// <summary>
    /// A single string part.
    /// </summary>
    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
    public class getProvinces {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg0;
    }

    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
    public class getProvincesResponse {
        /// <summary>
        /// areaResult again, the same as for districts and cities.
        /// </summary>
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public areaResult @return;
    }

    /// <summary>
    /// Nine string parts, arg0 to arg8.
    /// </summary>
    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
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
        /// <summary>
        /// A string here, unlike arg8 in uploadFakeMoneyWithImage, which is a byte array.
        /// </summary>
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=8)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg8;
    }

    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
    public class uploadMachineErrorsResponse {
        /// <summary>
        /// getIndividualOrderResult, which declares nothing beyond baseResult.
        /// </summary>
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public getIndividualOrderResult @return;
    }

    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
    public class registerAccountV2 {
        /// <summary>
        /// Declared as wsUserV2 directly, so factory is always part of the request.
        /// </summary>
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public wsUserV2 arg0;
    }

    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
    public class registerAccountV2Response {
        /// <summary>
        /// registerAccountResult, the same as registerAccountResponse.
        /// </summary>
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public registerAccountResult @return;
    }

    /// <summary>
    /// Four string parts, arg0 to arg3.
    /// </summary>
    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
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

    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
    public class reportMachineRepairResponse {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public baseResult @return;
    }

    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
    public class getWRSoftwareBC {
        /// <summary>
        /// A single string part.
        /// </summary>
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg0;
    }

    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
    public class getWRSoftwareBCResponse {
        /// <summary>
        /// getSoftwareBCResultV2, the one software reply that carries isOld.
        /// </summary>
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public getSoftwareBCResultV2 @return;
    }

    /// <summary>
    /// Three string parts, arg0 to arg2.
    /// </summary>
    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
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

    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
    public class getIndividualOrderResponse {
        /// <summary>
        /// getIndividualOrderVOResult, which holds the order array plus currency, language and
        /// voice.
        /// </summary>
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public getIndividualOrderVOResult @return;
    }

    /// <summary>
    /// A single string part.
    /// </summary>
    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
    public class getSoftwareBC {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg0;
    }

    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
    public class getSoftwareBCResponse {
        /// <summary>
        /// getSoftwareBCResult, the same as getZRSoftwareBCResponse.
        /// </summary>
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public getSoftwareBCResult @return;
    }

    /// <summary>
    /// Two string parts, arg0 and arg1.
    /// </summary>
    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
    public class isAccountCheck {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg0;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=1)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg1;
    }

    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
    public class isAccountCheckResponse {
        /// <summary>
        /// accountUniqueResult, reused from isAccountUnique.
        /// </summary>
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public accountUniqueResult @return;
    }

    /// <summary>
    /// Four string parts, arg0 to arg3.
    /// </summary>
    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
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

    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
    public class heartbeatResponse {
        /// <summary>
        /// heartBeatResult, whose cmdList stays null when the reply has no commands.
        /// </summary>
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public heartBeatResult @return;
    }

    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
    public class uploadSelfBlackList {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg0;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=1)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg1;
        /// <summary>
        /// wsBlackPackage records as repeated arg2 elements, with their int packageId and version.
        /// </summary>
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=2)]
        [XmlElement("arg2", Form=XmlSchemaForm.Unqualified)]
        public wsBlackPackage[] arg2;
    }

    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
    public class uploadSelfBlackListResponse {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public baseResult @return;
    }

    /// <summary>
    /// Five string parts, arg0 to arg4.
    /// </summary>
    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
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

    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
    public class sendMessageResponse {
        /// <summary>
        /// getMessageResult, holding one wsMessage.
        /// </summary>
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public getMessageResult @return;
    }

    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
    public class getClientBlackPackageV2 {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg0;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=1)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg1;
        /// <summary>
        /// Same layout as getClientBlackPackage's arg2.
        /// </summary>
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=2)]
        [XmlElement("arg2", Form=XmlSchemaForm.Unqualified)]
        public wsBlackPackageClient[] arg2;
    }

    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
    public class getClientBlackPackageV2Response {
        /// <summary>
        /// getClientBlackPackageResultV2, which declares no fields of its own.
        /// </summary>
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public getClientBlackPackageResultV2 @return;
    }

    /// <summary>
    /// Five string parts, arg0 to arg4.
    /// </summary>
    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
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

    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
    public class updateUseStateResponse {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public baseResult @return;
    }

    /// <summary>
    /// Has no body parts, so the request is just the empty wrapper element.
    /// </summary>
    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
    public class getIndividual {
    }

    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
    public class getIndividualResponse {
        /// <summary>
        /// areaResult, the same item-list reply as the area lookups.
        /// </summary>
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public areaResult @return;
    }

    /// <summary>
    /// Five string parts, arg0 to arg4.
    /// </summary>
    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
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

    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
    public class loginV2Response {
        /// <summary>
        /// loginResultV2, carrying a userToClientV2 record.
        /// </summary>
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public loginResultV2 @return;
    }

    /// <summary>
    /// Two string parts, arg0 and arg1.
    /// </summary>
    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
    public class queryIndividualOrderCN {
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg0;
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=1)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public string arg1;
    }

    [MessageContract(WrapperNamespace="http://ws.server.syririo.calmenex.com/")]
    public class queryIndividualOrderCNResponse {
        /// <summary>
        /// queryIndividualOrderResult, the same as queryIndividualOrderResponse.
        /// </summary>
        [MessageBodyMember(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
        [XmlElement(Form=XmlSchemaForm.Unqualified)]
        public queryIndividualOrderResult @return;
    }
}
