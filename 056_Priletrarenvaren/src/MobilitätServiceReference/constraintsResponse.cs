using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;
using System.Xml.Serialization;

namespace Priletra.renvaren.MobilitätServiceReference
{
	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	[DebuggerStepThrough]
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	[MessageContract(WrapperName = "constraintsResponse", WrapperNamespace = "http://mobilitaet.webservice.lola.renvaren.de/", IsWrapped = true)]
	public class constraintsResponse
	{
		[XmlElement("return", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
		[MessageBodyMember(Namespace = "http://mobilitaet.webservice.lola.renvaren.de/", Order = 0)]
		public constraintDTO[] @return;

		public constraintsResponse()
		{
		}

		public constraintsResponse(constraintDTO[] @return)
		{
			this.@return = @return;
		}
	}
}
