using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Priletra.renvaren.MobilitätServiceReference
{
	[Serializable]
	[GeneratedCode("System.Xml", "4.7.3190.0")]
	[DebuggerStepThrough]
	[DesignerCategory("code")]
	[XmlType(Namespace = "http://mobilitaet.webservice.lola.renvaren.de/")]
	public class constraintDTO : INotifyPropertyChanged
	{
		private string fieldNameField;

		private string[] constraintListField;

		[XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 0)]
		public string fieldName
		{
			get
			{
				return fieldNameField;
			}
			set
			{
				fieldNameField = value;
				RaisePropertyChanged("fieldName");
			}
		}

		[XmlElement("constraintList", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true, Order = 1)]
		public string[] constraintList
		{
			get
			{
				return constraintListField;
			}
			set
			{
				constraintListField = value;
				RaisePropertyChanged("constraintList");
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		protected void RaisePropertyChanged(string propertyName)
		{
			PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if (propertyChanged != null)
			{
				propertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
