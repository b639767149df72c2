using Priletra.emaw.Core.emaw212;
namespace Priletra.emaw.Core.emaw211 {
	using System.Xml.Serialization;
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(KalendertagPlanungTyp))]
	public class KalenderTagBasisTyp {
		
		private string tagField;

		private string typField;
		
		private KalendertagAnwesenheitZusatzTyp zusatzField;
		
		[System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=0)]
		public string tag {
			get {
				return this.tagField;
			}
			set {
				this.tagField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=1)]
		public string typ {
			get {
				return this.typField;
			}
			set {
				this.typField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=2)]
		public KalendertagAnwesenheitZusatzTyp zusatz {
			get {
				return this.zusatzField;
			}
			set {
				this.zusatzField = value;
			}
		}
	}
}
