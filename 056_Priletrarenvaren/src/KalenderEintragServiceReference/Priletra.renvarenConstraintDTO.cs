using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Priletra.renvaren.KalenderEintragServiceReference
{
    [Serializable()]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "4.7.3190.0")]
    [XmlType(Namespace = "http://kalendereintrag.webservice.lola.renvaren.de/")]
    public class constraintDTO : INotifyPropertyChanged
    {
        private string fieldNameField;

        private string[] constraintListField;

        [XmlElement(Form = XmlSchemaForm.Unqualified, Order = 0)]
        public string fieldName
        {
            get
            {
                return this.fieldNameField;
            }
            set
            {
                this.fieldNameField = value;
                this.RaisePropertyChanged("fieldName");
            }
        }

        [XmlElement("constraintList", Form = XmlSchemaForm.Unqualified, IsNullable = true, Order = 1)]
        public string[] constraintList
        {
            get
            {
                return this.constraintListField;
            }
            set
            {
                this.constraintListField = value;
                this.RaisePropertyChanged("constraintList");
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
