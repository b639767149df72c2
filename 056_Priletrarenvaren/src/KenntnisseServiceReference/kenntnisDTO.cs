using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Priletra.renvaren.KenntnisseServiceReference
{
    [Serializable()]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "4.7.3190.0")]
    [XmlType(Namespace = "http://kenntnisse.webservice.lola.renvaren.de/")]
    public class kenntnisDTO : INotifyPropertyChanged
    {
        private string bewerberFremdsystemIdField;

        private string interneIDField;

        private string[] ignorierteFelderField;

        private string kenntnisField;

        private string valueField;

        [XmlElement(Form = XmlSchemaForm.Unqualified, Order = 0)]
        public string bewerberFremdsystemId
        {
            get
            {
                return this.bewerberFremdsystemIdField;
            }
            set
            {
                this.bewerberFremdsystemIdField = value;
                this.RaisePropertyChanged("bewerberFremdsystemId");
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified, Order = 1)]
        public string interneID
        {
            get
            {
                return this.interneIDField;
            }
            set
            {
                this.interneIDField = value;
                this.RaisePropertyChanged("interneID");
            }
        }

        [XmlElement("ignorierteFelder", Form = XmlSchemaForm.Unqualified, IsNullable = true, Order = 2)]
        public string[] ignorierteFelder
        {
            get
            {
                return this.ignorierteFelderField;
            }
            set
            {
                this.ignorierteFelderField = value;
                this.RaisePropertyChanged("ignorierteFelder");
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified, Order = 3)]
        public string kenntnis
        {
            get
            {
                return this.kenntnisField;
            }
            set
            {
                this.kenntnisField = value;
                this.RaisePropertyChanged("kenntnis");
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified, Order = 4)]
        public string value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
                this.RaisePropertyChanged("value");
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
