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
	public class mobilitaetDTO : INotifyPropertyChanged
	{
		private string bewerberFremdsystemIdField;

		private string[] ignorierteFelderField;

		private bool fuehrerscheinKlasseA1Field;

		private bool fuehrerscheinKlasseAbField;

		private bool fuehrerscheinKlasseAuField;

		private bool fuehrerscheinKlasseBField;

		private bool fuehrerscheinKlasseBEField;

		private bool fuehrerscheinKlasseC1Field;

		private bool fuehrerscheinKlasseC1EField;

		private bool fuehrerscheinKlasseCField;

		private bool fuehrerscheinKlasseCEField;

		private bool fuehrerscheinKlasseD1Field;

		private bool fuehrerscheinKlasseD1EField;

		private bool fuehrerscheinKlasseDField;

		private bool fuehrerscheinKlasseDEField;

		private bool fuehrerscheinKlasseMField;

		private bool fuehrerscheinKlasseLField;

		private bool fuehrerscheinKlasseTField;

		private bool fuehrerscheinKlasseSField;

		private bewertung nutzungsMoeglichkeitenField;

		private bool nutzungsMoeglichkeitenFieldSpecified;

		private string bemerkungenField;

		private string weitereMoeglichkeitenField;

		private bool fahrzeugVorhandenField;

		[XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 0)]
		public string bewerberFremdsystemId
		{
			get
			{
				return bewerberFremdsystemIdField;
			}
			set
			{
				bewerberFremdsystemIdField = value;
				RaisePropertyChanged("bewerberFremdsystemId");
			}
		}

		[XmlElement("ignorierteFelder", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true, Order = 1)]
		public string[] ignorierteFelder
		{
			get
			{
				return ignorierteFelderField;
			}
			set
			{
				ignorierteFelderField = value;
				RaisePropertyChanged("ignorierteFelder");
			}
		}

		[XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 2)]
		public bool fuehrerscheinKlasseA1
		{
			get
			{
				return fuehrerscheinKlasseA1Field;
			}
			set
			{
				fuehrerscheinKlasseA1Field = value;
				RaisePropertyChanged("fuehrerscheinKlasseA1");
			}
		}

		[XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 3)]
		public bool fuehrerscheinKlasseAb
		{
			get
			{
				return fuehrerscheinKlasseAbField;
			}
			set
			{
				fuehrerscheinKlasseAbField = value;
				RaisePropertyChanged("fuehrerscheinKlasseAb");
			}
		}

		[XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 4)]
		public bool fuehrerscheinKlasseAu
		{
			get
			{
				return fuehrerscheinKlasseAuField;
			}
			set
			{
				fuehrerscheinKlasseAuField = value;
				RaisePropertyChanged("fuehrerscheinKlasseAu");
			}
		}

		[XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 5)]
		public bool fuehrerscheinKlasseB
		{
			get
			{
				return fuehrerscheinKlasseBField;
			}
			set
			{
				fuehrerscheinKlasseBField = value;
				RaisePropertyChanged("fuehrerscheinKlasseB");
			}
		}

		[XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 6)]
		public bool fuehrerscheinKlasseBE
		{
			get
			{
				return fuehrerscheinKlasseBEField;
			}
			set
			{
				fuehrerscheinKlasseBEField = value;
				RaisePropertyChanged("fuehrerscheinKlasseBE");
			}
		}

		[XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 7)]
		public bool fuehrerscheinKlasseC1
		{
			get
			{
				return fuehrerscheinKlasseC1Field;
			}
			set
			{
				fuehrerscheinKlasseC1Field = value;
				RaisePropertyChanged("fuehrerscheinKlasseC1");
			}
		}

		[XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 8)]
		public bool fuehrerscheinKlasseC1E
		{
			get
			{
				return fuehrerscheinKlasseC1EField;
			}
			set
			{
				fuehrerscheinKlasseC1EField = value;
				RaisePropertyChanged("fuehrerscheinKlasseC1E");
			}
		}

		[XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 9)]
		public bool fuehrerscheinKlasseC
		{
			get
			{
				return fuehrerscheinKlasseCField;
			}
			set
			{
				fuehrerscheinKlasseCField = value;
				RaisePropertyChanged("fuehrerscheinKlasseC");
			}
		}

		[XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 10)]
		public bool fuehrerscheinKlasseCE
		{
			get
			{
				return fuehrerscheinKlasseCEField;
			}
			set
			{
				fuehrerscheinKlasseCEField = value;
				RaisePropertyChanged("fuehrerscheinKlasseCE");
			}
		}

		[XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 11)]
		public bool fuehrerscheinKlasseD1
		{
			get
			{
				return fuehrerscheinKlasseD1Field;
			}
			set
			{
				fuehrerscheinKlasseD1Field = value;
				RaisePropertyChanged("fuehrerscheinKlasseD1");
			}
		}

		[XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 12)]
		public bool fuehrerscheinKlasseD1E
		{
			get
			{
				return fuehrerscheinKlasseD1EField;
			}
			set
			{
				fuehrerscheinKlasseD1EField = value;
				RaisePropertyChanged("fuehrerscheinKlasseD1E");
			}
		}

		[XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 13)]
		public bool fuehrerscheinKlasseD
		{
			get
			{
				return fuehrerscheinKlasseDField;
			}
			set
			{
				fuehrerscheinKlasseDField = value;
				RaisePropertyChanged("fuehrerscheinKlasseD");
			}
		}

		[XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 14)]
		public bool fuehrerscheinKlasseDE
		{
			get
			{
				return fuehrerscheinKlasseDEField;
			}
			set
			{
				fuehrerscheinKlasseDEField = value;
				RaisePropertyChanged("fuehrerscheinKlasseDE");
			}
		}

		[XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 15)]
		public bool fuehrerscheinKlasseM
		{
			get
			{
				return fuehrerscheinKlasseMField;
			}
			set
			{
				fuehrerscheinKlasseMField = value;
				RaisePropertyChanged("fuehrerscheinKlasseM");
			}
		}

		[XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 16)]
		public bool fuehrerscheinKlasseL
		{
			get
			{
				return fuehrerscheinKlasseLField;
			}
			set
			{
				fuehrerscheinKlasseLField = value;
				RaisePropertyChanged("fuehrerscheinKlasseL");
			}
		}

		[XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 17)]
		public bool fuehrerscheinKlasseT
		{
			get
			{
				return fuehrerscheinKlasseTField;
			}
			set
			{
				fuehrerscheinKlasseTField = value;
				RaisePropertyChanged("fuehrerscheinKlasseT");
			}
		}

		[XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 18)]
		public bool fuehrerscheinKlasseS
		{
			get
			{
				return fuehrerscheinKlasseSField;
			}
			set
			{
				fuehrerscheinKlasseSField = value;
				RaisePropertyChanged("fuehrerscheinKlasseS");
			}
		}

		[XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 19)]
		public bewertung nutzungsMoeglichkeiten
		{
			get
			{
				return nutzungsMoeglichkeitenField;
			}
			set
			{
				nutzungsMoeglichkeitenField = value;
				RaisePropertyChanged("nutzungsMoeglichkeiten");
			}
		}

		[XmlIgnore]
		public bool nutzungsMoeglichkeitenSpecified
		{
			get
			{
				return nutzungsMoeglichkeitenFieldSpecified;
			}
			set
			{
				nutzungsMoeglichkeitenFieldSpecified = value;
				RaisePropertyChanged("nutzungsMoeglichkeitenSpecified");
			}
		}

		[XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 20)]
		public string bemerkungen
		{
			get
			{
				return bemerkungenField;
			}
			set
			{
				bemerkungenField = value;
				RaisePropertyChanged("bemerkungen");
			}
		}

		[XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 21)]
		public string weitereMoeglichkeiten
		{
			get
			{
				return weitereMoeglichkeitenField;
			}
			set
			{
				weitereMoeglichkeitenField = value;
				RaisePropertyChanged("weitereMoeglichkeiten");
			}
		}

		[XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 22)]
		public bool fahrzeugVorhanden
		{
			get
			{
				return fahrzeugVorhandenField;
			}
			set
			{
				fahrzeugVorhandenField = value;
				RaisePropertyChanged("fahrzeugVorhanden");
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
