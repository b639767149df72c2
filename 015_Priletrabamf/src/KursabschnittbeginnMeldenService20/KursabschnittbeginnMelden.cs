using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;
using System.Threading.Tasks;

namespace Raldero.bamf.inge.KursabschnittbeginnMeldenService20;

[DebuggerStepThrough]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
[EditorBrowsable(EditorBrowsableState.Advanced)]
[MessageContract(IsWrapped = true, WrapperName = "KursabschnittbeginnMelden_kursabschnittbeginnMeldenElement", WrapperNamespace = "http://bamf.bund.de/InGeOnline/KursabschnittbeginnMeldenSchema/2.0")]
public class kursabschnittbeginnMeldenRequest
{
    [MessageBodyMember(Order = 0, Namespace = "http://bamf.bund.de/InGeOnline/KursabschnittbeginnMeldenSchema/2.0")]
    public KursabschnittInputMessage kursabschnitt;

    public kursabschnittbeginnMeldenRequest()
    {
    }

    public kursabschnittbeginnMeldenRequest(KursabschnittInputMessage kursabschnitt)
    {
        this.kursabschnitt = kursabschnitt;
    }
}

[DebuggerStepThrough]
[GeneratedCode("System.ServiceModel", "4.0.0.0")]
[EditorBrowsable(EditorBrowsableState.Advanced)]
[MessageContract(IsWrapped = true, WrapperName = "KursabschnittbeginnMelden_kursabschnittbeginnMeldenResponseElement", WrapperNamespace = "http://bamf.bund.de/InGeOnline/KursabschnittbeginnMeldenSchema/2.0")]
public class kursabschnittbeginnMeldenResponse
{
    [MessageBodyMember(Order = 0, Namespace = "http://bamf.bund.de/InGeOnline/KursabschnittbeginnMeldenSchema/2.0")]
    public KursabschnittOutputMessage result;

    public kursabschnittbeginnMeldenResponse()
    {
    }

    public kursabschnittbeginnMeldenResponse(KursabschnittOutputMessage result)
    {
        this.result = result;
    }
}

[GeneratedCode("System.ServiceModel", "4.0.0.0")]
[DebuggerStepThrough]
public class KursabschnittbeginnMeldenClient : ClientBase<KursabschnittbeginnMelden>, KursabschnittbeginnMelden
{
    public KursabschnittbeginnMeldenClient()
    {
    }

    public KursabschnittbeginnMeldenClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress)
        : base(binding, remoteAddress)
    {
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    kursabschnittbeginnMeldenResponse KursabschnittbeginnMelden.kursabschnittbeginnMelden(kursabschnittbeginnMeldenRequest request)
    {
        return base.Channel.kursabschnittbeginnMelden(request);
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public kursabschnittbeginnMeldenResponse KursabschnittbeginnMeldenService20_KursabschnittbeginnMelden_kursabschnittbeginnMelden(kursabschnittbeginnMeldenRequest request)
    {
        return ((KursabschnittbeginnMelden)this).kursabschnittbeginnMelden(request);
    }

    public KursabschnittOutputMessage kursabschnittbeginnMelden(KursabschnittInputMessage kursabschnitt)
    {
        kursabschnittbeginnMeldenRequest kursabschnittbeginnMeldenRequest2 = new kursabschnittbeginnMeldenRequest();
        kursabschnittbeginnMeldenRequest2.kursabschnitt = kursabschnitt;
        return ((KursabschnittbeginnMelden)this).kursabschnittbeginnMelden(kursabschnittbeginnMeldenRequest2).result;
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    Task<kursabschnittbeginnMeldenResponse> KursabschnittbeginnMelden.kursabschnittbeginnMeldenAsync(kursabschnittbeginnMeldenRequest request)
    {
        return base.Channel.kursabschnittbeginnMeldenAsync(request);
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public Task<kursabschnittbeginnMeldenResponse> KursabschnittbeginnMeldenService20_KursabschnittbeginnMelden_kursabschnittbeginnMeldenAsync(kursabschnittbeginnMeldenRequest request)
    {
        return ((KursabschnittbeginnMelden)this).kursabschnittbeginnMeldenAsync(request);
    }

    public Task<kursabschnittbeginnMeldenResponse> kursabschnittbeginnMeldenAsync(KursabschnittInputMessage kursabschnitt)
    {
        kursabschnittbeginnMeldenRequest kursabschnittbeginnMeldenRequest2 = new kursabschnittbeginnMeldenRequest();
        kursabschnittbeginnMeldenRequest2.kursabschnitt = kursabschnitt;
        return ((KursabschnittbeginnMelden)this).kursabschnittbeginnMeldenAsync(kursabschnittbeginnMeldenRequest2);
    }
}
