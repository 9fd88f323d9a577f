namespace com.calmenex.syririo.client.ws {
    using System.Diagnostics;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class SyriRioServiceClient : System.ServiceModel.ClientBase<com.calmenex.syririo.client.ws.SyriRioService>, com.calmenex.syririo.client.ws.SyriRioService {
        
        public SyriRioServiceClient() {
        }
        
        public SyriRioServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public SyriRioServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
			this.Endpoint.Behaviors.Add(new AuthenticationToken());
        }
        
        public SyriRioServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SyriRioServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        com.calmenex.syririo.client.ws.uploadFakeMoneyWithImageResponse com.calmenex.syririo.client.ws.SyriRioService.uploadFakeMoneyWithImage(com.calmenex.syririo.client.ws.uploadFakeMoneyWithImage request) {
            return base.Channel.uploadFakeMoneyWithImage(request);
        }
        
        public baseResult uploadFakeMoneyWithImage(string arg0, string arg1, string arg2, string arg3, string arg4, string arg5, string arg6, string arg7, byte[] arg8) {
            com.calmenex.syririo.client.ws.uploadFakeMoneyWithImage inValue = new com.calmenex.syririo.client.ws.uploadFakeMoneyWithImage();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            inValue.arg3 = arg3;
            inValue.arg4 = arg4;
            inValue.arg5 = arg5;
            inValue.arg6 = arg6;
            inValue.arg7 = arg7;
            inValue.arg8 = arg8;
            com.calmenex.syririo.client.ws.uploadFakeMoneyWithImageResponse retVal = ((com.calmenex.syririo.client.ws.SyriRioService)(this)).uploadFakeMoneyWithImage(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        com.calmenex.syririo.client.ws.getClientLinkResponse com.calmenex.syririo.client.ws.SyriRioService.getClientLink(com.calmenex.syririo.client.ws.getClientLink request) {
            return base.Channel.getClientLink(request);
        }
        
        public getClientLinkResult getClientLink(string arg0, string arg1) {
            com.calmenex.syririo.client.ws.getClientLink inValue = new com.calmenex.syririo.client.ws.getClientLink();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            com.calmenex.syririo.client.ws.getClientLinkResponse retVal = ((com.calmenex.syririo.client.ws.SyriRioService)(this)).getClientLink(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        com.calmenex.syririo.client.ws.uploadClientLogResponse com.calmenex.syririo.client.ws.SyriRioService.uploadClientLog(com.calmenex.syririo.client.ws.uploadClientLog request) {
            return base.Channel.uploadClientLog(request);
        }
        
        public baseResult uploadClientLog(string arg0, string arg1, string arg2) {
            com.calmenex.syririo.client.ws.uploadClientLog inValue = new com.calmenex.syririo.client.ws.uploadClientLog();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            com.calmenex.syririo.client.ws.uploadClientLogResponse retVal = ((com.calmenex.syririo.client.ws.SyriRioService)(this)).uploadClientLog(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        com.calmenex.syririo.client.ws.updateSoftwareVersionResponse com.calmenex.syririo.client.ws.SyriRioService.updateSoftwareVersion(com.calmenex.syririo.client.ws.updateSoftwareVersion request) {
            return base.Channel.updateSoftwareVersion(request);
        }
        
        public void updateSoftwareVersion(string arg0, string arg1, string arg2, string arg3) {
            com.calmenex.syririo.client.ws.updateSoftwareVersion inValue = new com.calmenex.syririo.client.ws.updateSoftwareVersion();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            inValue.arg3 = arg3;
            ((com.calmenex.syririo.client.ws.SyriRioService)(this)).updateSoftwareVersion(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        com.calmenex.syririo.client.ws.uploadFakeRecordResponse com.calmenex.syririo.client.ws.SyriRioService.uploadFakeRecord(com.calmenex.syririo.client.ws.uploadFakeRecord request) {
            return base.Channel.uploadFakeRecord(request);
        }
        
        public baseResult uploadFakeRecord(string arg0, string arg1, string[] arg2) {
            com.calmenex.syririo.client.ws.uploadFakeRecord inValue = new com.calmenex.syririo.client.ws.uploadFakeRecord();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            com.calmenex.syririo.client.ws.uploadFakeRecordResponse retVal = ((com.calmenex.syririo.client.ws.SyriRioService)(this)).uploadFakeRecord(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        com.calmenex.syririo.client.ws.sendVerificationCodeResponse com.calmenex.syririo.client.ws.SyriRioService.sendVerificationCode(com.calmenex.syririo.client.ws.sendVerificationCode request) {
            return base.Channel.sendVerificationCode(request);
        }
        
        public baseResult sendVerificationCode(string arg0, string arg1, string arg2, string arg3) {
            com.calmenex.syririo.client.ws.sendVerificationCode inValue = new com.calmenex.syririo.client.ws.sendVerificationCode();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            inValue.arg3 = arg3;
            com.calmenex.syririo.client.ws.sendVerificationCodeResponse retVal = ((com.calmenex.syririo.client.ws.SyriRioService)(this)).sendVerificationCode(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        com.calmenex.syririo.client.ws.getDistrictsResponse com.calmenex.syririo.client.ws.SyriRioService.getDistricts(com.calmenex.syririo.client.ws.getDistricts request) {
            return base.Channel.getDistricts(request);
        }
        
        public areaResult getDistricts(string arg0) {
            com.calmenex.syririo.client.ws.getDistricts inValue = new com.calmenex.syririo.client.ws.getDistricts();
            inValue.arg0 = arg0;
            com.calmenex.syririo.client.ws.getDistrictsResponse retVal = ((com.calmenex.syririo.client.ws.SyriRioService)(this)).getDistricts(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        com.calmenex.syririo.client.ws.getSoftwareUpgradeResponse com.calmenex.syririo.client.ws.SyriRioService.getSoftwareUpgrade(com.calmenex.syririo.client.ws.getSoftwareUpgrade request) {
            return base.Channel.getSoftwareUpgrade(request);
        }
        
        public getSoftwareUpgradeResult getSoftwareUpgrade(string arg0, string arg1, string arg2, string arg3, string arg4) {
            com.calmenex.syririo.client.ws.getSoftwareUpgrade inValue = new com.calmenex.syririo.client.ws.getSoftwareUpgrade();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            inValue.arg3 = arg3;
            inValue.arg4 = arg4;
            com.calmenex.syririo.client.ws.getSoftwareUpgradeResponse retVal = ((com.calmenex.syririo.client.ws.SyriRioService)(this)).getSoftwareUpgrade(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        com.calmenex.syririo.client.ws.getExchangeRateResponse com.calmenex.syririo.client.ws.SyriRioService.getExchangeRate(com.calmenex.syririo.client.ws.getExchangeRate request) {
            return base.Channel.getExchangeRate(request);
        }
        
        public exchangeRateResult getExchangeRate(string[] arg0) {
            com.calmenex.syririo.client.ws.getExchangeRate inValue = new com.calmenex.syririo.client.ws.getExchangeRate();
            inValue.arg0 = arg0;
            com.calmenex.syririo.client.ws.getExchangeRateResponse retVal = ((com.calmenex.syririo.client.ws.SyriRioService)(this)).getExchangeRate(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        com.calmenex.syririo.client.ws.registerAccountResponse com.calmenex.syririo.client.ws.SyriRioService.registerAccount(com.calmenex.syririo.client.ws.registerAccount request) {
            return base.Channel.registerAccount(request);
        }
        
        public registerAccountResult registerAccount(wsUser arg0) {
            com.calmenex.syririo.client.ws.registerAccount inValue = new com.calmenex.syririo.client.ws.registerAccount();
            inValue.arg0 = arg0;
            com.calmenex.syririo.client.ws.registerAccountResponse retVal = ((com.calmenex.syririo.client.ws.SyriRioService)(this)).registerAccount(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        com.calmenex.syririo.client.ws.getCitiesResponse com.calmenex.syririo.client.ws.SyriRioService.getCities(com.calmenex.syririo.client.ws.getCities request) {
            return base.Channel.getCities(request);
        }
        
        public areaResult getCities(string arg0) {
            com.calmenex.syririo.client.ws.getCities inValue = new com.calmenex.syririo.client.ws.getCities();
            inValue.arg0 = arg0;
            com.calmenex.syririo.client.ws.getCitiesResponse retVal = ((com.calmenex.syririo.client.ws.SyriRioService)(this)).getCities(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        com.calmenex.syririo.client.ws.loginResponse com.calmenex.syririo.client.ws.SyriRioService.login(com.calmenex.syririo.client.ws.login request) {
            return base.Channel.login(request);
        }
        
        public loginResult login(string arg0, string arg1, string arg2, string arg3, string arg4) {
            com.calmenex.syririo.client.ws.login inValue = new com.calmenex.syririo.client.ws.login();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            inValue.arg3 = arg3;
            inValue.arg4 = arg4;
            com.calmenex.syririo.client.ws.loginResponse retVal = ((com.calmenex.syririo.client.ws.SyriRioService)(this)).login(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        com.calmenex.syririo.client.ws.uploadSumRecordResponse com.calmenex.syririo.client.ws.SyriRioService.uploadSumRecord(com.calmenex.syririo.client.ws.uploadSumRecord request) {
            return base.Channel.uploadSumRecord(request);
        }
        
        public baseResult uploadSumRecord(string arg0, string arg1, wsSumRecord[] arg2) {
            com.calmenex.syririo.client.ws.uploadSumRecord inValue = new com.calmenex.syririo.client.ws.uploadSumRecord();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            com.calmenex.syririo.client.ws.uploadSumRecordResponse retVal = ((com.calmenex.syririo.client.ws.SyriRioService)(this)).uploadSumRecord(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        com.calmenex.syririo.client.ws.uploadCounterRecordV2Response com.calmenex.syririo.client.ws.SyriRioService.uploadCounterRecordV2(com.calmenex.syririo.client.ws.uploadCounterRecordV2 request) {
            return base.Channel.uploadCounterRecordV2(request);
        }
        
        public baseResult uploadCounterRecordV2(string arg0, string[] arg1) {
            com.calmenex.syririo.client.ws.uploadCounterRecordV2 inValue = new com.calmenex.syririo.client.ws.uploadCounterRecordV2();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            com.calmenex.syririo.client.ws.uploadCounterRecordV2Response retVal = ((com.calmenex.syririo.client.ws.SyriRioService)(this)).uploadCounterRecordV2(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        com.calmenex.syririo.client.ws.updateAccountResponse com.calmenex.syririo.client.ws.SyriRioService.updateAccount(com.calmenex.syririo.client.ws.updateAccount request) {
            return base.Channel.updateAccount(request);
        }
        
        public baseResult updateAccount(wsUser arg0) {
            com.calmenex.syririo.client.ws.updateAccount inValue = new com.calmenex.syririo.client.ws.updateAccount();
            inValue.arg0 = arg0;
            com.calmenex.syririo.client.ws.updateAccountResponse retVal = ((com.calmenex.syririo.client.ws.SyriRioService)(this)).updateAccount(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        com.calmenex.syririo.client.ws.isAccountUniqueResponse com.calmenex.syririo.client.ws.SyriRioService.isAccountUnique(com.calmenex.syririo.client.ws.isAccountUnique request) {
            return base.Channel.isAccountUnique(request);
        }
        
        public accountUniqueResult isAccountUnique(string arg0) {
            com.calmenex.syririo.client.ws.isAccountUnique inValue = new com.calmenex.syririo.client.ws.isAccountUnique();
            inValue.arg0 = arg0;
            com.calmenex.syririo.client.ws.isAccountUniqueResponse retVal = ((com.calmenex.syririo.client.ws.SyriRioService)(this)).isAccountUnique(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        com.calmenex.syririo.client.ws.queryIndividualOrderResponse com.calmenex.syririo.client.ws.SyriRioService.queryIndividualOrder(com.calmenex.syririo.client.ws.queryIndividualOrder request) {
            return base.Channel.queryIndividualOrder(request);
        }
        
        public queryIndividualOrderResult queryIndividualOrder(string arg0, string arg1, string arg2) {
            com.calmenex.syririo.client.ws.queryIndividualOrder inValue = new com.calmenex.syririo.client.ws.queryIndividualOrder();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            com.calmenex.syririo.client.ws.queryIndividualOrderResponse retVal = ((com.calmenex.syririo.client.ws.SyriRioService)(this)).queryIndividualOrder(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        com.calmenex.syririo.client.ws.getCountrysResponse com.calmenex.syririo.client.ws.SyriRioService.getCountrys(com.calmenex.syririo.client.ws.getCountrys request) {
            return base.Channel.getCountrys(request);
        }
        
        public areaResult getCountrys() {
            com.calmenex.syririo.client.ws.getCountrys inValue = new com.calmenex.syririo.client.ws.getCountrys();
            com.calmenex.syririo.client.ws.getCountrysResponse retVal = ((com.calmenex.syririo.client.ws.SyriRioService)(this)).getCountrys(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        com.calmenex.syririo.client.ws.resetPwdResponse com.calmenex.syririo.client.ws.SyriRioService.resetPwd(com.calmenex.syririo.client.ws.resetPwd request) {
            return base.Channel.resetPwd(request);
        }
        
        public baseResult resetPwd(string arg0, string arg1, string arg2, string arg3) {
            com.calmenex.syririo.client.ws.resetPwd inValue = new com.calmenex.syririo.client.ws.resetPwd();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            inValue.arg3 = arg3;
            com.calmenex.syririo.client.ws.resetPwdResponse retVal = ((com.calmenex.syririo.client.ws.SyriRioService)(this)).resetPwd(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        com.calmenex.syririo.client.ws.loginV3Response com.calmenex.syririo.client.ws.SyriRioService.loginV3(com.calmenex.syririo.client.ws.loginV3 request) {
            return base.Channel.loginV3(request);
        }
        
        public loginResultV2 loginV3(string arg0, string arg1, string arg2, string arg3, string arg4, string arg5, string arg6) {
            com.calmenex.syririo.client.ws.loginV3 inValue = new com.calmenex.syririo.client.ws.loginV3();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            inValue.arg3 = arg3;
            inValue.arg4 = arg4;
            inValue.arg5 = arg5;
            inValue.arg6 = arg6;
            com.calmenex.syririo.client.ws.loginV3Response retVal = ((com.calmenex.syririo.client.ws.SyriRioService)(this)).loginV3(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        com.calmenex.syririo.client.ws.getZRSoftwareBCResponse com.calmenex.syririo.client.ws.SyriRioService.getZRSoftwareBC(com.calmenex.syririo.client.ws.getZRSoftwareBC request) {
            return base.Channel.getZRSoftwareBC(request);
        }
        
        public getSoftwareBCResult getZRSoftwareBC(string arg0) {
            com.calmenex.syririo.client.ws.getZRSoftwareBC inValue = new com.calmenex.syririo.client.ws.getZRSoftwareBC();
            inValue.arg0 = arg0;
            com.calmenex.syririo.client.ws.getZRSoftwareBCResponse retVal = ((com.calmenex.syririo.client.ws.SyriRioService)(this)).getZRSoftwareBC(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        com.calmenex.syririo.client.ws.sendIndividualOrderResponse com.calmenex.syririo.client.ws.SyriRioService.sendIndividualOrder(com.calmenex.syririo.client.ws.sendIndividualOrder request) {
            return base.Channel.sendIndividualOrder(request);
        }
        
        public individualOrderResult sendIndividualOrder(string arg0, string arg1, string arg2, string arg3, string arg4) {
            com.calmenex.syririo.client.ws.sendIndividualOrder inValue = new com.calmenex.syririo.client.ws.sendIndividualOrder();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            inValue.arg3 = arg3;
            inValue.arg4 = arg4;
            com.calmenex.syririo.client.ws.sendIndividualOrderResponse retVal = ((com.calmenex.syririo.client.ws.SyriRioService)(this)).sendIndividualOrder(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        com.calmenex.syririo.client.ws.getClientBlackPackageResponse com.calmenex.syririo.client.ws.SyriRioService.getClientBlackPackage(com.calmenex.syririo.client.ws.getClientBlackPackage request) {
            return base.Channel.getClientBlackPackage(request);
        }
        
        public getClientBlackPackageResult getClientBlackPackage(string arg0, string arg1, wsBlackPackageClient[] arg2) {
            com.calmenex.syririo.client.ws.getClientBlackPackage inValue = new com.calmenex.syririo.client.ws.getClientBlackPackage();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            com.calmenex.syririo.client.ws.getClientBlackPackageResponse retVal = ((com.calmenex.syririo.client.ws.SyriRioService)(this)).getClientBlackPackage(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        com.calmenex.syririo.client.ws.uploadClientQueryResultResponse com.calmenex.syririo.client.ws.SyriRioService.uploadClientQueryResult(com.calmenex.syririo.client.ws.uploadClientQueryResult request) {
            return base.Channel.uploadClientQueryResult(request);
        }
        
        public baseResult uploadClientQueryResult(string arg0, string arg1, string arg2, string[] arg3) {
            com.calmenex.syririo.client.ws.uploadClientQueryResult inValue = new com.calmenex.syririo.client.ws.uploadClientQueryResult();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            inValue.arg3 = arg3;
            com.calmenex.syririo.client.ws.uploadClientQueryResultResponse retVal = ((com.calmenex.syririo.client.ws.SyriRioService)(this)).uploadClientQueryResult(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        com.calmenex.syririo.client.ws.uploadCounterRecordResponse com.calmenex.syririo.client.ws.SyriRioService.uploadCounterRecord(com.calmenex.syririo.client.ws.uploadCounterRecord request) {
            return base.Channel.uploadCounterRecord(request);
        }
        
        public baseResult uploadCounterRecord(string arg0, string arg1, wsCounterRecord[] arg2) {
            com.calmenex.syririo.client.ws.uploadCounterRecord inValue = new com.calmenex.syririo.client.ws.uploadCounterRecord();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            com.calmenex.syririo.client.ws.uploadCounterRecordResponse retVal = ((com.calmenex.syririo.client.ws.SyriRioService)(this)).uploadCounterRecord(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        com.calmenex.syririo.client.ws.uploadMachineRepairParamResponse com.calmenex.syririo.client.ws.SyriRioService.uploadMachineRepairParam(com.calmenex.syririo.client.ws.uploadMachineRepairParam request) {
            return base.Channel.uploadMachineRepairParam(request);
        }
        
        public baseResult uploadMachineRepairParam(string arg0, string arg1) {
            com.calmenex.syririo.client.ws.uploadMachineRepairParam inValue = new com.calmenex.syririo.client.ws.uploadMachineRepairParam();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            com.calmenex.syririo.client.ws.uploadMachineRepairParamResponse retVal = ((com.calmenex.syririo.client.ws.SyriRioService)(this)).uploadMachineRepairParam(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        com.calmenex.syririo.client.ws.processActionV2Response com.calmenex.syririo.client.ws.SyriRioService.processActionV2(com.calmenex.syririo.client.ws.processActionV2 request) {
            return base.Channel.processActionV2(request);
        }
        
        public string processActionV2(string arg0) {
            com.calmenex.syririo.client.ws.processActionV2 inValue = new com.calmenex.syririo.client.ws.processActionV2();
            inValue.arg0 = arg0;
            com.calmenex.syririo.client.ws.processActionV2Response retVal = ((com.calmenex.syririo.client.ws.SyriRioService)(this)).processActionV2(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        com.calmenex.syririo.client.ws.uploadClientParameterResponse com.calmenex.syririo.client.ws.SyriRioService.uploadClientParameter(com.calmenex.syririo.client.ws.uploadClientParameter request) {
            return base.Channel.uploadClientParameter(request);
        }
        
        public baseResult uploadClientParameter(string arg0, string arg1, string[] arg2) {
            com.calmenex.syririo.client.ws.uploadClientParameter inValue = new com.calmenex.syririo.client.ws.uploadClientParameter();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            com.calmenex.syririo.client.ws.uploadClientParameterResponse retVal = ((com.calmenex.syririo.client.ws.SyriRioService)(this)).uploadClientParameter(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        com.calmenex.syririo.client.ws.cmdFeedbackResponse com.calmenex.syririo.client.ws.SyriRioService.cmdFeedback(com.calmenex.syririo.client.ws.cmdFeedback request) {
            return base.Channel.cmdFeedback(request);
        }
        
        public baseResult cmdFeedback(string arg0, string arg1, string arg2, string arg3, string arg4) {
            com.calmenex.syririo.client.ws.cmdFeedback inValue = new com.calmenex.syririo.client.ws.cmdFeedback();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            inValue.arg3 = arg3;
            inValue.arg4 = arg4;
            com.calmenex.syririo.client.ws.cmdFeedbackResponse retVal = ((com.calmenex.syririo.client.ws.SyriRioService)(this)).cmdFeedback(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        com.calmenex.syririo.client.ws.getProvincesResponse com.calmenex.syririo.client.ws.SyriRioService.getProvinces(com.calmenex.syririo.client.ws.getProvinces request) {
            return base.Channel.getProvinces(request);
        }
        
        public areaResult getProvinces(string arg0) {
            com.calmenex.syririo.client.ws.getProvinces inValue = new com.calmenex.syririo.client.ws.getProvinces();
            inValue.arg0 = arg0;
            com.calmenex.syririo.client.ws.getProvincesResponse retVal = ((com.calmenex.syririo.client.ws.SyriRioService)(this)).getProvinces(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        com.calmenex.syririo.client.ws.uploadMachineErrorsResponse com.calmenex.syririo.client.ws.SyriRioService.uploadMachineErrors(com.calmenex.syririo.client.ws.uploadMachineErrors request) {
            return base.Channel.uploadMachineErrors(request);
        }
        
        public getIndividualOrderResult uploadMachineErrors(string arg0, string arg1, string arg2, string arg3, string arg4, string arg5, string arg6, string arg7, string arg8) {
            com.calmenex.syririo.client.ws.uploadMachineErrors inValue = new com.calmenex.syririo.client.ws.uploadMachineErrors();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            inValue.arg3 = arg3;
            inValue.arg4 = arg4;
            inValue.arg5 = arg5;
            inValue.arg6 = arg6;
            inValue.arg7 = arg7;
            inValue.arg8 = arg8;
            com.calmenex.syririo.client.ws.uploadMachineErrorsResponse retVal = ((com.calmenex.syririo.client.ws.SyriRioService)(this)).uploadMachineErrors(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        com.calmenex.syririo.client.ws.registerAccountV2Response com.calmenex.syririo.client.ws.SyriRioService.registerAccountV2(com.calmenex.syririo.client.ws.registerAccountV2 request) {
            return base.Channel.registerAccountV2(request);
        }
        
        public registerAccountResult registerAccountV2(wsUserV2 arg0) {
            com.calmenex.syririo.client.ws.registerAccountV2 inValue = new com.calmenex.syririo.client.ws.registerAccountV2();
            inValue.arg0 = arg0;
            com.calmenex.syririo.client.ws.registerAccountV2Response retVal = ((com.calmenex.syririo.client.ws.SyriRioService)(this)).registerAccountV2(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        com.calmenex.syririo.client.ws.reportMachineRepairResponse com.calmenex.syririo.client.ws.SyriRioService.reportMachineRepair(com.calmenex.syririo.client.ws.reportMachineRepair request) {
            return base.Channel.reportMachineRepair(request);
        }
        
        public baseResult reportMachineRepair(string arg0, string arg1, string arg2, string arg3) {
            com.calmenex.syririo.client.ws.reportMachineRepair inValue = new com.calmenex.syririo.client.ws.reportMachineRepair();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            inValue.arg3 = arg3;
            com.calmenex.syririo.client.ws.reportMachineRepairResponse retVal = ((com.calmenex.syririo.client.ws.SyriRioService)(this)).reportMachineRepair(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        com.calmenex.syririo.client.ws.getWRSoftwareBCResponse com.calmenex.syririo.client.ws.SyriRioService.getWRSoftwareBC(com.calmenex.syririo.client.ws.getWRSoftwareBC request) {
            return base.Channel.getWRSoftwareBC(request);
        }
        
        public getSoftwareBCResultV2 getWRSoftwareBC(string arg0) {
            com.calmenex.syririo.client.ws.getWRSoftwareBC inValue = new com.calmenex.syririo.client.ws.getWRSoftwareBC();
            inValue.arg0 = arg0;
            com.calmenex.syririo.client.ws.getWRSoftwareBCResponse retVal = ((com.calmenex.syririo.client.ws.SyriRioService)(this)).getWRSoftwareBC(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        com.calmenex.syririo.client.ws.getIndividualOrderResponse com.calmenex.syririo.client.ws.SyriRioService.getIndividualOrder(com.calmenex.syririo.client.ws.getIndividualOrder request) {
            return base.Channel.getIndividualOrder(request);
        }
        
        public getIndividualOrderVOResult getIndividualOrder(string arg0, string arg1, string arg2) {
            com.calmenex.syririo.client.ws.getIndividualOrder inValue = new com.calmenex.syririo.client.ws.getIndividualOrder();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            com.calmenex.syririo.client.ws.getIndividualOrderResponse retVal = ((com.calmenex.syririo.client.ws.SyriRioService)(this)).getIndividualOrder(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        com.calmenex.syririo.client.ws.getSoftwareBCResponse com.calmenex.syririo.client.ws.SyriRioService.getSoftwareBC(com.calmenex.syririo.client.ws.getSoftwareBC request) {
            return base.Channel.getSoftwareBC(request);
        }
        
        public getSoftwareBCResult getSoftwareBC(string arg0) {
            com.calmenex.syririo.client.ws.getSoftwareBC inValue = new com.calmenex.syririo.client.ws.getSoftwareBC();
            inValue.arg0 = arg0;
            com.calmenex.syririo.client.ws.getSoftwareBCResponse retVal = ((com.calmenex.syririo.client.ws.SyriRioService)(this)).getSoftwareBC(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        com.calmenex.syririo.client.ws.isAccountCheckResponse com.calmenex.syririo.client.ws.SyriRioService.isAccountCheck(com.calmenex.syririo.client.ws.isAccountCheck request) {
            return base.Channel.isAccountCheck(request);
        }
        
        public accountUniqueResult isAccountCheck(string arg0, string arg1) {
            com.calmenex.syririo.client.ws.isAccountCheck inValue = new com.calmenex.syririo.client.ws.isAccountCheck();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            com.calmenex.syririo.client.ws.isAccountCheckResponse retVal = ((com.calmenex.syririo.client.ws.SyriRioService)(this)).isAccountCheck(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        com.calmenex.syririo.client.ws.heartbeatResponse com.calmenex.syririo.client.ws.SyriRioService.heartbeat(com.calmenex.syririo.client.ws.heartbeat request) {
            return base.Channel.heartbeat(request);
        }
        
        public heartBeatResult heartbeat(string arg0, string arg1, string arg2, string arg3) {
            com.calmenex.syririo.client.ws.heartbeat inValue = new com.calmenex.syririo.client.ws.heartbeat();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            inValue.arg3 = arg3;
            com.calmenex.syririo.client.ws.heartbeatResponse retVal = ((com.calmenex.syririo.client.ws.SyriRioService)(this)).heartbeat(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        com.calmenex.syririo.client.ws.uploadSelfBlackListResponse com.calmenex.syririo.client.ws.SyriRioService.uploadSelfBlackList(com.calmenex.syririo.client.ws.uploadSelfBlackList request) {
            return base.Channel.uploadSelfBlackList(request);
        }
        
        public baseResult uploadSelfBlackList(string arg0, string arg1, wsBlackPackage[] arg2) {
            com.calmenex.syririo.client.ws.uploadSelfBlackList inValue = new com.calmenex.syririo.client.ws.uploadSelfBlackList();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            com.calmenex.syririo.client.ws.uploadSelfBlackListResponse retVal = ((com.calmenex.syririo.client.ws.SyriRioService)(this)).uploadSelfBlackList(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        com.calmenex.syririo.client.ws.sendMessageResponse com.calmenex.syririo.client.ws.SyriRioService.sendMessage(com.calmenex.syririo.client.ws.sendMessage request) {
            return base.Channel.sendMessage(request);
        }
        
        public getMessageResult sendMessage(string arg0, string arg1, string arg2, string arg3, string arg4) {
            com.calmenex.syririo.client.ws.sendMessage inValue = new com.calmenex.syririo.client.ws.sendMessage();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            inValue.arg3 = arg3;
            inValue.arg4 = arg4;
            com.calmenex.syririo.client.ws.sendMessageResponse retVal = ((com.calmenex.syririo.client.ws.SyriRioService)(this)).sendMessage(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        com.calmenex.syririo.client.ws.getClientBlackPackageV2Response com.calmenex.syririo.client.ws.SyriRioService.getClientBlackPackageV2(com.calmenex.syririo.client.ws.getClientBlackPackageV2 request) {
            return base.Channel.getClientBlackPackageV2(request);
        }
        
        public getClientBlackPackageResultV2 getClientBlackPackageV2(string arg0, string arg1, wsBlackPackageClient[] arg2) {
            com.calmenex.syririo.client.ws.getClientBlackPackageV2 inValue = new com.calmenex.syririo.client.ws.getClientBlackPackageV2();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            com.calmenex.syririo.client.ws.getClientBlackPackageV2Response retVal = ((com.calmenex.syririo.client.ws.SyriRioService)(this)).getClientBlackPackageV2(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        com.calmenex.syririo.client.ws.updateUseStateResponse com.calmenex.syririo.client.ws.SyriRioService.updateUseState(com.calmenex.syririo.client.ws.updateUseState request) {
            return base.Channel.updateUseState(request);
        }
        
        public baseResult updateUseState(string arg0, string arg1, string arg2, string arg3, string arg4) {
            com.calmenex.syririo.client.ws.updateUseState inValue = new com.calmenex.syririo.client.ws.updateUseState();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            inValue.arg3 = arg3;
            inValue.arg4 = arg4;
            com.calmenex.syririo.client.ws.updateUseStateResponse retVal = ((com.calmenex.syririo.client.ws.SyriRioService)(this)).updateUseState(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        com.calmenex.syririo.client.ws.getIndividualResponse com.calmenex.syririo.client.ws.SyriRioService.getIndividual(com.calmenex.syririo.client.ws.getIndividual request) {
            return base.Channel.getIndividual(request);
        }
        
        public areaResult getIndividual() {
            com.calmenex.syririo.client.ws.getIndividual inValue = new com.calmenex.syririo.client.ws.getIndividual();
            com.calmenex.syririo.client.ws.getIndividualResponse retVal = ((com.calmenex.syririo.client.ws.SyriRioService)(this)).getIndividual(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        com.calmenex.syririo.client.ws.loginV2Response com.calmenex.syririo.client.ws.SyriRioService.loginV2(com.calmenex.syririo.client.ws.loginV2 request) {
            return base.Channel.loginV2(request);
        }
        
        public loginResultV2 loginV2(string arg0, string arg1, string arg2, string arg3, string arg4) {
            com.calmenex.syririo.client.ws.loginV2 inValue = new com.calmenex.syririo.client.ws.loginV2();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            inValue.arg3 = arg3;
            inValue.arg4 = arg4;
            com.calmenex.syririo.client.ws.loginV2Response retVal = ((com.calmenex.syririo.client.ws.SyriRioService)(this)).loginV2(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        com.calmenex.syririo.client.ws.queryIndividualOrderCNResponse com.calmenex.syririo.client.ws.SyriRioService.queryIndividualOrderCN(com.calmenex.syririo.client.ws.queryIndividualOrderCN request) {
            return base.Channel.queryIndividualOrderCN(request);
        }
        
        public queryIndividualOrderResult queryIndividualOrderCN(string arg0, string arg1) {
            com.calmenex.syririo.client.ws.queryIndividualOrderCN inValue = new com.calmenex.syririo.client.ws.queryIndividualOrderCN();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            com.calmenex.syririo.client.ws.queryIndividualOrderCNResponse retVal = ((com.calmenex.syririo.client.ws.SyriRioService)(this)).queryIndividualOrderCN(inValue);
            return retVal.@return;
        }
    }
}
