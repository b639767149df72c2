using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Priletra.renvaren.KenntnisseServiceReference
{
	[DebuggerStepThrough]
	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	[MessageContract(WrapperName = "constraintsResponse", WrapperNamespace = "http://kenntnisse.webservice.lola.renvaren.de/", IsWrapped = true)]
	public class constraintsResponse
	{
		[MessageBodyMember(Namespace = "http://kenntnisse.webservice.lola.renvaren.de/", Order = 0)]
		[System.Xml.Serialization.XmlElement("return", Form = XmlSchemaForm.Unqualified)]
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
