#pragma warning disable 1591

namespace com.calmenex.syririo.client.ws_fakenoteupload {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Xml.Schema;
    using System.ComponentModel;
    using System.ServiceModel;
    

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(canUploadFakeResult))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class baseResult : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string errorCodeField;
        
        private string errorMsgField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public string errorCode {
            get {
                return this.errorCodeField;
            }
            set {
                this.errorCodeField = value;
                this.RaisePropertyChanged("errorCode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=1)]
        public string errorMsg {
            get {
                return this.errorMsgField;
            }
            set {
                this.errorMsgField = value;
                this.RaisePropertyChanged("errorMsg");
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.server.syririo.calmenex.com/")]
    public class canUploadFakeResult : baseResult {
        
        private bool canUploadField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, Order=0)]
        public bool canUpload {
            get {
                return this.canUploadField;
            }
            set {
                this.canUploadField = value;
                this.RaisePropertyChanged("canUpload");
            }
        }
    }



[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(WrapperName="canUploadFake", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
public class canUploadFake {

    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string arg0;

    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.server.syririo.calmenex.com/", Order=1)]
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string arg1;

    public canUploadFake() {
    }

    public canUploadFake(string arg0, string arg1) {
        this.arg0 = arg0;
        this.arg1 = arg1;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(WrapperName="canUploadFakeResponse", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
public class canUploadFakeResponse {

    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public canUploadFakeResult @return;

    public canUploadFakeResponse() {
    }

    public canUploadFakeResponse(canUploadFakeResult @return) {
        this.@return = @return;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(WrapperName="uploadFakeMoneyWithImage", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
public class uploadFakeMoneyWithImage {

    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string arg0;

    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.server.syririo.calmenex.com/", Order=1)]
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string arg1;

    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.server.syririo.calmenex.com/", Order=2)]
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string arg2;

    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.server.syririo.calmenex.com/", Order=3)]
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string arg3;

    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.server.syririo.calmenex.com/", Order=4)]
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string arg4;

    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.server.syririo.calmenex.com/", Order=5)]
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string arg5;

    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.server.syririo.calmenex.com/", Order=6)]
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string arg6;

    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.server.syririo.calmenex.com/", Order=7)]
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public string arg7;

    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.server.syririo.calmenex.com/", Order=8)]
    [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public byte[] arg8;

    public uploadFakeMoneyWithImage() {
    }

    public uploadFakeMoneyWithImage(string arg0, string arg1, string arg2, string arg3, string arg4, string arg5, string arg6, string arg7, byte[] arg8) {
        this.arg0 = arg0;
        this.arg1 = arg1;
        this.arg2 = arg2;
        this.arg3 = arg3;
        this.arg4 = arg4;
        this.arg5 = arg5;
        this.arg6 = arg6;
        this.arg7 = arg7;
        this.arg8 = arg8;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.ServiceModel.MessageContractAttribute(WrapperName="uploadFakeMoneyWithImageResponse", WrapperNamespace="http://ws.server.syririo.calmenex.com/", IsWrapped=true)]
public class uploadFakeMoneyWithImageResponse {

    [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ws.server.syririo.calmenex.com/", Order=0)]
    [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public baseResult @return;

    public uploadFakeMoneyWithImageResponse() {
    }

    public uploadFakeMoneyWithImageResponse(baseResult @return) {
        this.@return = @return;
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
[System.ServiceModel.ServiceContractAttribute(Namespace="http://ws.server.syririo.calmenex.com/", ConfigurationName="com.calmenex.syririo.client.ws_fakenoteupload.JWFileService")]
public interface JWFileService {
    
    // CODEGEN: Generating message contract since member canUploadFake is not marked with MessageContractAttribute.
    [System.ServiceModel.OperationContractAttribute(Action="http://ws.server.syririo.calmenex.com/JWFileService/canUploadFakeRequest", ReplyAction="http://ws.server.syririo.calmenex.com/JWFileService/canUploadFakeResponse")]
    [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
    canUploadFakeResponse canUploadFake(canUploadFake request);
    
    // CODEGEN: Generating message contract since member uploadFakeMoneyWithImage is not marked with MessageContractAttribute.
    [System.ServiceModel.OperationContractAttribute(Action="http://ws.server.syririo.calmenex.com/JWFileService/uploadFakeMoneyWithImageReque" +
        "st", ReplyAction="http://ws.server.syririo.calmenex.com/JWFileService/uploadFakeMoneyWithImageRespon" +
        "se")]
    [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
    uploadFakeMoneyWithImageResponse uploadFakeMoneyWithImage(uploadFakeMoneyWithImage request);
}
}

#pragma warning restore 1591
