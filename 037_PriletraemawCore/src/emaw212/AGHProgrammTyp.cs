namespace Priletra.emaw.Core.emaw212
{
    using System;
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public enum AGHProgrammTyp {
        
        /// <remarks/>
        [XmlEnumAttribute("0")]
        Item0,
        
        /// <remarks/>
        [XmlEnumAttribute("1")]
        Item1,
        
        /// <remarks/>
        [XmlEnumAttribute("2")]
        Item2,
        
        /// <remarks/>
        [XmlEnumAttribute("3")]
        Item3,
        
        /// <remarks/>
        [XmlEnumAttribute("4")]
        Item4,
        
        /// <remarks/>
        [XmlEnumAttribute("5")]
        Item5,
        
        /// <remarks/>
        [XmlEnumAttribute("6")]
        Item6,
        
        /// <remarks/>
        [XmlEnumAttribute("7")]
        Item7,
        
        /// <remarks/>
        [XmlEnumAttribute("8")]
        Item8,
        
        /// <remarks/>
        [XmlEnumAttribute("9")]
        Item9,
        
        /// <remarks/>
        [XmlEnumAttribute("10")]
        Item10,
        
        /// <remarks/>
        [XmlEnumAttribute("11")]
        Item11,
        
        /// <remarks/>
        [XmlEnumAttribute("12")]
        Item12,
    }
}
