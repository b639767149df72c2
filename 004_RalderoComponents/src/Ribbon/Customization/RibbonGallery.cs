/*
 * Gallery ribbon entry with a numeric Identifier kept in XML layouts, plus runtime-only items and
 * a template key. After XML deserialization, Items and ItemTemplateKey stay null until code
 * assigns them.
 */
using System.Xml.Serialization;

namespace Raldero.Components.Ribbon.Customization
{
    public class RibbonGallery : RibbonItemBase, IRibbonItemIdentifier
    {
        public RibbonGallery()
        {
            IconKey = "library-db";
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the library-db icon is set before the
        /// other fields.
        /// </summary>
        public RibbonGallery(string Caption, string Description, object[] Items, string ItemTemplateKey) : this()
        {
            this.Caption = Caption;
            this.Description = Description;
            this.Items = Items;
            this.ItemTemplateKey = ItemTemplateKey;
        }

        public int Identifier { get => GetProperty(() => Identifier); set => SetProperty(() => Identifier, value); }

        [XmlIgnore]
        public object[] Items { get => GetValue<object[]>(nameof(Items)); set => SetValue(value, nameof(Items)); }

        [XmlIgnore]
        public string ItemTemplateKey { get => GetValue<string>(nameof(ItemTemplateKey)); set => SetValue(value, nameof(ItemTemplateKey)); }
    }
}
