namespace Raldero.bamf.inge.KursplanungAktualisierenService23 {
	using System.Xml.Serialization;

	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/Transaktionssteuerung/2.0")]
	public class Transaktionssteuerung : object, System.ComponentModel.INotifyPropertyChanged {
		private string herstellerField;

		private string produktField;

		private string versionField;

		private string benutzerField;

		private string mandantField;

		private string fortzusetzendeTransaktionField;

		private bool nurSynchronField;

		private bool nurSynchronFieldSpecified;

		private bool nurValidierenField;

		private bool nurValidierenFieldSpecified;

		[System.Xml.Serialization.XmlElementAttribute(Order=0)]
		public string hersteller {
			get {
				return this.herstellerField;
			}
			set {
				this.herstellerField = value;
				this.RaisePropertyChanged("hersteller");
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(Order=1)]
		public string produkt {
			get {
				return this.produktField;
			}
			set {
				this.produktField = value;
				this.RaisePropertyChanged("produkt");
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(Order=2)]
		public string version {
			get {
				return this.versionField;
			}
			set {
				this.versionField = value;
				this.RaisePropertyChanged("version");
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(Order=3)]
		public string benutzer {
			get {
				return this.benutzerField;
			}
			set {
				this.benutzerField = value;
				this.RaisePropertyChanged("benutzer");
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(Order=4)]
		public string mandant {
			get {
				return this.mandantField;
			}
			set {
				this.mandantField = value;
				this.RaisePropertyChanged("mandant");
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(Order=5)]
		public string fortzusetzendeTransaktion {
			get {
				return this.fortzusetzendeTransaktionField;
			}
			set {
				this.fortzusetzendeTransaktionField = value;
				this.RaisePropertyChanged("fortzusetzendeTransaktion");
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(Order=6)]
		public bool nurSynchron {
			get {
				return this.nurSynchronField;
			}
			set {
				this.nurSynchronField = value;
				this.RaisePropertyChanged("nurSynchron");
			}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool nurSynchronSpecified {
			get {
				return this.nurSynchronFieldSpecified;
			}
			set {
				this.nurSynchronFieldSpecified = value;
				this.RaisePropertyChanged("nurSynchronSpecified");
			}
		}

		[System.Xml.Serialization.XmlElementAttribute(Order=7)]
		public bool nurValidieren {
			get {
				return this.nurValidierenField;
			}
			set {
				this.nurValidierenField = value;
				this.RaisePropertyChanged("nurValidieren");
			}
		}

		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool nurValidierenSpecified {
			get {
				return this.nurValidierenFieldSpecified;
			}
			set {
				this.nurValidierenFieldSpecified = value;
				this.RaisePropertyChanged("nurValidierenSpecified");
			}
		}

		public event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged;

		protected void RaisePropertyChanged(string propertyName) {
			System.ComponentModel.PropertyChangedEventHandler? propertyChanged = this.PropertyChanged;
			if ((propertyChanged != null)) {
				propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
