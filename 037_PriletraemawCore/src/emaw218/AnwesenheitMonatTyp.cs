using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Priletra.emaw.Core.emaw218 {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class AnwesenheitMonatTyp : EreignisOhneReaktionTyp {
        
        private string jahrField;
        
        private object itemField;
        
        private ItemChoiceType itemElementNameField;

        [XmlIgnore]
        internal static List<ItemChoiceType> monthlist = new ItemChoiceType[] { ItemChoiceType.januar
                                                         , ItemChoiceType.februar
                                                         , ItemChoiceType.maerz
                                                         , ItemChoiceType.april
                                                         , ItemChoiceType.mai
                                                         , ItemChoiceType.juni
                                                         , ItemChoiceType.juli
                                                         , ItemChoiceType.august
                                                         , ItemChoiceType.september
                                                         , ItemChoiceType.oktober
                                                         , ItemChoiceType.november
                                                         , ItemChoiceType.dezember }.ToList();
        [XmlIgnore]
        public int Monat { get => (monthlist.IndexOf(this.ItemElementName) + 1);
            set {
                if (value < 1 | value > 12) throw new ArgumentOutOfRangeException();
                else
                    ItemElementName = monthlist[value - 1];
            } }
        public override EreignisArtTyp Art => EreignisArtTyp.AnwesenheitMonat;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string jahr {
            get {
                return this.jahrField;
            }
            set {
                this.jahrField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("april", typeof(AnwesenheitMonat30Typ))]
        [System.Xml.Serialization.XmlElementAttribute("august", typeof(AnwesenheitMonat31Typ))]
        [System.Xml.Serialization.XmlElementAttribute("dezember", typeof(AnwesenheitMonat31Typ))]
        [System.Xml.Serialization.XmlElementAttribute("februar", typeof(AnwesenheitMonat28Oder29Typ))]
        [System.Xml.Serialization.XmlElementAttribute("januar", typeof(AnwesenheitMonat31Typ))]
        [System.Xml.Serialization.XmlElementAttribute("juli", typeof(AnwesenheitMonat31Typ))]
        [System.Xml.Serialization.XmlElementAttribute("juni", typeof(AnwesenheitMonat30Typ))]
        [System.Xml.Serialization.XmlElementAttribute("maerz", typeof(AnwesenheitMonat31Typ))]
        [System.Xml.Serialization.XmlElementAttribute("mai", typeof(AnwesenheitMonat31Typ))]
        [System.Xml.Serialization.XmlElementAttribute("november", typeof(AnwesenheitMonat30Typ))]
        [System.Xml.Serialization.XmlElementAttribute("oktober", typeof(AnwesenheitMonat31Typ))]
        [System.Xml.Serialization.XmlElementAttribute("september", typeof(AnwesenheitMonat30Typ))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemChoiceType ItemElementName {
            get {
                return this.itemElementNameField;
            }
            set {
                this.itemElementNameField = value;
            }
        }
    }
   
}
