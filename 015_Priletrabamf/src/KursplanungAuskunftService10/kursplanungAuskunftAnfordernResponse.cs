namespace Raldero.bamf.inge.KursplanungAuskunftService10 {
    using System.Diagnostics;
    using System.ComponentModel;
    using System.CodeDom.Compiler;
    using System.ServiceModel;

    [MessageContract(IsWrapped=true, WrapperName="KursplanungAuskunft_kursplanungAuskunftAnfordernResponseElement", WrapperNamespace="http://bamf.bund.de/InGeOnline/KursplanungAuskunftSchema/1.0")]
    [DebuggerStepThrough()]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public class kursplanungAuskunftAnfordernResponse {
        
        [MessageBodyMember(Namespace="http://bamf.bund.de/InGeOnline/KursplanungAuskunftSchema/1.0", Order=0)]
        public KursplanungAuskunftOutputMessage result;
        
        public kursplanungAuskunftAnfordernResponse() {
        }
        
        public kursplanungAuskunftAnfordernResponse(KursplanungAuskunftOutputMessage result) {
            this.result = result;
        }
    }
}
