namespace DORVEZO.Server.Services.EMDR.Callback {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class emdrClientCallbackPortClient : CoreWCF.ClientBase<emdrClientCallbackPort>, emdrClientCallbackPort {
        
        public emdrClientCallbackPortClient() {
        }
        
        public emdrClientCallbackPortClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public emdrClientCallbackPortClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public emdrClientCallbackPortClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public emdrClientCallbackPortClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        sendDocumentFileResponse emdrClientCallbackPort.sendDocumentFile(sendDocumentFile request) {
            return base.Channel.sendDocumentFile(request);
        }
        
        public callbackResponse sendDocumentFile(transportHeader transportHeader, sendDocumentFileRequest sendDocumentFileRequest) {
            sendDocumentFile inValue = new sendDocumentFile();
            inValue.transportHeader = transportHeader;
            inValue.sendDocumentFileRequest = sendDocumentFileRequest;
            sendDocumentFileResponse retVal = ((emdrClientCallbackPort)(this)).sendDocumentFile(inValue);
            return retVal.callbackResponse;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        sendRegisterDocumentResultResponse emdrClientCallbackPort.sendRegisterDocumentResult(sendRegisterDocumentResult request) {
            return base.Channel.sendRegisterDocumentResult(request);
        }
        
        public callbackResponse sendRegisterDocumentResult(transportHeader transportHeader, registerDocumentResult registerDocumentResult) {
            sendRegisterDocumentResult inValue = new sendRegisterDocumentResult();
            inValue.transportHeader = transportHeader;
            inValue.registerDocumentResult = registerDocumentResult;
            sendRegisterDocumentResultResponse retVal = ((emdrClientCallbackPort)(this)).sendRegisterDocumentResult(inValue);
            return retVal.callbackResponse;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        sendNoticeResponse emdrClientCallbackPort.sendNotice(sendNotice request) {
            return base.Channel.sendNotice(request);
        }
        
        public callbackResponse sendNotice(transportHeader transportHeader, sendNoticeRequest sendNoticeRequest) {
            sendNotice inValue = new sendNotice();
            inValue.transportHeader = transportHeader;
            inValue.sendNoticeRequest = sendNoticeRequest;
            sendNoticeResponse retVal = ((emdrClientCallbackPort)(this)).sendNotice(inValue);
            return retVal.callbackResponse;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getDocumentFileResponse1 emdrClientCallbackPort.getDocumentFile(getDocumentFile request) {
            return base.Channel.getDocumentFile(request);
        }
        
        public getDocumentFileResponse getDocumentFile(transportHeader transportHeader, getDocumentFileRequest getDocumentFileRequest) {
            getDocumentFile inValue = new getDocumentFile();
            inValue.transportHeader = transportHeader;
            inValue.getDocumentFileRequest = getDocumentFileRequest;
            getDocumentFileResponse1 retVal = ((emdrClientCallbackPort)(this)).getDocumentFile(inValue);
            return retVal.getDocumentFileResponse;
        }
    }
}
