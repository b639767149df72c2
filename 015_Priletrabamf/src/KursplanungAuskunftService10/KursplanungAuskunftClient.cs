namespace Raldero.bamf.inge.KursplanungAuskunftService10 {
    using System.Threading.Tasks;
    using System.Diagnostics;
    using System.ServiceModel.Channels;
    using System.ServiceModel;
    using System.ComponentModel;
    using System.CodeDom.Compiler;

    [DebuggerStepThrough()]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public class KursplanungAuskunftClient : ClientBase<KursplanungAuskunft>, KursplanungAuskunft {
        
        public KursplanungAuskunftClient() {
        }
        
        public KursplanungAuskunftClient(Binding binding, EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        kursplanungAuskunftAnfordernResponse KursplanungAuskunft.kursplanungAuskunftAnfordern(kursplanungAuskunftAnfordernRequest request) {
            return base.Channel.kursplanungAuskunftAnfordern(request);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public kursplanungAuskunftAnfordernResponse KursplanungAuskunftService10_KursplanungAuskunft_kursplanungAuskunftAnfordern(kursplanungAuskunftAnfordernRequest request) {
            return ((KursplanungAuskunft)(this)).kursplanungAuskunftAnfordern(request);
        }
        
        public KursplanungAuskunftOutputMessage kursplanungAuskunftAnfordern(KursplanungAuskunftInputMessage kursplanung) {
            kursplanungAuskunftAnfordernRequest inValue = new kursplanungAuskunftAnfordernRequest();
            inValue.kursplanung = kursplanung;
            kursplanungAuskunftAnfordernResponse retVal = ((KursplanungAuskunft)(this)).kursplanungAuskunftAnfordern(inValue);
            return retVal.result;
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        Task<kursplanungAuskunftAnfordernResponse> KursplanungAuskunft.kursplanungAuskunftAnfordernAsync(kursplanungAuskunftAnfordernRequest request) {
            return base.Channel.kursplanungAuskunftAnfordernAsync(request);
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public Task<kursplanungAuskunftAnfordernResponse> KursplanungAuskunftService10_KursplanungAuskunft_kursplanungAuskunftAnfordernAsync(kursplanungAuskunftAnfordernRequest request) {
            return ((KursplanungAuskunft)(this)).kursplanungAuskunftAnfordernAsync(request);
        }
        
        public Task<kursplanungAuskunftAnfordernResponse> kursplanungAuskunftAnfordernAsync(KursplanungAuskunftInputMessage kursplanung) {
            kursplanungAuskunftAnfordernRequest inValue = new kursplanungAuskunftAnfordernRequest();
            inValue.kursplanung = kursplanung;
            return ((KursplanungAuskunft)(this)).kursplanungAuskunftAnfordernAsync(inValue);
        }
    }
}
