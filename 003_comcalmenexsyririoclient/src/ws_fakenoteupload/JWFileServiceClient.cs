namespace com.calmenex.syririo.client.ws_fakenoteupload {
    using System.Diagnostics;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class JWFileServiceClient : System.ServiceModel.ClientBase<JWFileService>, JWFileService {
        
        public JWFileServiceClient() {
        }
        
        public JWFileServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public JWFileServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
            this.Endpoint.Behaviors.Add(new com.calmenex.syririo.client.ws.AuthenticationToken());
        }
        
        public JWFileServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public JWFileServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        canUploadFakeResponse JWFileService.canUploadFake(canUploadFake request) {
            return base.Channel.canUploadFake(request);
        }
        
        public canUploadFakeResult canUploadFake(string arg0, string arg1) {
            canUploadFake inValue = new canUploadFake();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            canUploadFakeResponse retVal = ((JWFileService)(this)).canUploadFake(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        uploadFakeMoneyWithImageResponse JWFileService.uploadFakeMoneyWithImage(uploadFakeMoneyWithImage request) {
            return base.Channel.uploadFakeMoneyWithImage(request);
        }
        
        public baseResult uploadFakeMoneyWithImage(string arg0, string arg1, string arg2, string arg3, string arg4, string arg5, string arg6, string arg7, byte[] arg8) {
            uploadFakeMoneyWithImage inValue = new uploadFakeMoneyWithImage();
            inValue.arg0 = arg0;
            inValue.arg1 = arg1;
            inValue.arg2 = arg2;
            inValue.arg3 = arg3;
            inValue.arg4 = arg4;
            inValue.arg5 = arg5;
            inValue.arg6 = arg6;
            inValue.arg7 = arg7;
            inValue.arg8 = arg8;
            uploadFakeMoneyWithImageResponse retVal = ((JWFileService)(this)).uploadFakeMoneyWithImage(inValue);
            return retVal.@return;
        }
    }
}
