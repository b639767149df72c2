namespace Raldero.bamf.inge.TeilnehmerAuskunftService20 {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="TeilnehmerAuskunft_teilnehmerAuskunftAnfordernElement", WrapperNamespace="http://bamf.bund.de/InGeOnline/TeilnehmerAuskunftSchema/2.0", IsWrapped=true)]
    public class teilnehmerAuskunftAnfordernRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bamf.bund.de/InGeOnline/TeilnehmerAuskunftSchema/2.0", Order=0)]
        public TeilnehmerAuskunftInputMessage teilnehmerAuskunftInput;
        
        public teilnehmerAuskunftAnfordernRequest() {
        }
        
        public teilnehmerAuskunftAnfordernRequest(TeilnehmerAuskunftInputMessage teilnehmerAuskunftInput) {
            this.teilnehmerAuskunftInput = teilnehmerAuskunftInput;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="TeilnehmerAuskunft_teilnehmerAuskunftAnfordernResponseElement", WrapperNamespace="http://bamf.bund.de/InGeOnline/TeilnehmerAuskunftSchema/2.0", IsWrapped=true)]
    public class teilnehmerAuskunftAnfordernResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://bamf.bund.de/InGeOnline/TeilnehmerAuskunftSchema/2.0", Order=0)]
        public TeilnehmerAuskunftOutputMessage result;
        
        public teilnehmerAuskunftAnfordernResponse() {
        }
        
        public teilnehmerAuskunftAnfordernResponse(TeilnehmerAuskunftOutputMessage result) {
            this.result = result;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class TeilnehmerAuskunftClient : System.ServiceModel.ClientBase<TeilnehmerAuskunft>, TeilnehmerAuskunft {
        
        public TeilnehmerAuskunftClient() {
        }
        
        public TeilnehmerAuskunftClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TeilnehmerAuskunftService20.teilnehmerAuskunftAnfordernResponse TeilnehmerAuskunftService20.TeilnehmerAuskunft.teilnehmerAuskunftAnfordern(TeilnehmerAuskunftService20.teilnehmerAuskunftAnfordernRequest request) {
            return base.Channel.teilnehmerAuskunftAnfordern(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public teilnehmerAuskunftAnfordernResponse TeilnehmerAuskunftService20_TeilnehmerAuskunft_teilnehmerAuskunftAnfordern(teilnehmerAuskunftAnfordernRequest request) {
            return ((TeilnehmerAuskunft)(this)).teilnehmerAuskunftAnfordern(request);
        }
        
        public TeilnehmerAuskunftOutputMessage teilnehmerAuskunftAnfordern(TeilnehmerAuskunftInputMessage teilnehmerAuskunftInput) {
            teilnehmerAuskunftAnfordernRequest inValue = new teilnehmerAuskunftAnfordernRequest();
            inValue.teilnehmerAuskunftInput = teilnehmerAuskunftInput;
            teilnehmerAuskunftAnfordernResponse retVal = ((TeilnehmerAuskunft)(this)).teilnehmerAuskunftAnfordern(inValue);
            return retVal.result;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<teilnehmerAuskunftAnfordernResponse> TeilnehmerAuskunftService20.TeilnehmerAuskunft.teilnehmerAuskunftAnfordernAsync(teilnehmerAuskunftAnfordernRequest request) {
            return base.Channel.teilnehmerAuskunftAnfordernAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.Threading.Tasks.Task<teilnehmerAuskunftAnfordernResponse> TeilnehmerAuskunftService20_TeilnehmerAuskunft_teilnehmerAuskunftAnfordernAsync(teilnehmerAuskunftAnfordernRequest request) {
            return ((TeilnehmerAuskunft)(this)).teilnehmerAuskunftAnfordernAsync(request);
        }
        
        public System.Threading.Tasks.Task<teilnehmerAuskunftAnfordernResponse> teilnehmerAuskunftAnfordernAsync(TeilnehmerAuskunftInputMessage teilnehmerAuskunftInput) {
            teilnehmerAuskunftAnfordernRequest inValue = new teilnehmerAuskunftAnfordernRequest();
            inValue.teilnehmerAuskunftInput = teilnehmerAuskunftInput;
            return ((TeilnehmerAuskunft)(this)).teilnehmerAuskunftAnfordernAsync(inValue);
        }
    }
}
