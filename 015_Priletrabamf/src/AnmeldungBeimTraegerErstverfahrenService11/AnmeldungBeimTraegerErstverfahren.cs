namespace Priletra.bamf.AnmeldungBeimTraegerErstverfahrenService11 {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://bamf.bund.de/InGeOnline/AnmeldungBeimTraegerErstverfahren/1.1", ConfigurationName="AnmeldungBeimTraegerErstverfahrenService11.AnmeldungBeimTraegerErstverfahren")]
    public interface AnmeldungBeimTraegerErstverfahren {
        
        [System.ServiceModel.OperationContractAttribute(Action="teilnehmerAnmelden", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        teilnehmerAnmeldenResponse teilnehmerAnmelden(teilnehmerAnmeldenRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="teilnehmerAnmelden", ReplyAction="*")]
        System.Threading.Tasks.Task<teilnehmerAnmeldenResponse> teilnehmerAnmeldenAsync(teilnehmerAnmeldenRequest request);
    }
}
