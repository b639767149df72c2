/*
 * A person-info source bound by its Name to a property of TnListDaten; the display name and the
 * CustomDataAttribute are read from that property by reflection on every access.
 */
using System.Reflection;
using Raldero.Types;
using System.Linq;
using System.Collections.Generic;

namespace Priletra.life.Content.Allgemein
{
    public class PersonenInfoSourceColumn : PersonenInfoSourceBase
    {
        public PersonenInfoSourceColumn(string Name) : base(Name)
        {

        }

        public PersonenInfoSourceColumn(string Name, SourceColumnTypes Type) : base(Name)
        {
            this.Type = Type;
        }

        public PersonenInfoSourceColumn(string Name, string NameAlias) : base(Name, NameAlias)
        {

        }

        public PersonenInfoSourceColumn(string Name, string NameAlias, SourceColumnTypes Type) : base(Name, NameAlias)
        {
            this.Type = Type;
        }

        public PersonenInfoSourceColumn(string Name, SourceColumnTypes Type, IEnumerable<object> AdditionalValues) : this(Name, Type)
        {
            this.AdditionalValues = AdditionalValues;
        }

        public PersonenInfoSourceColumn(string Name, string NameAlias, SourceColumnTypes Type, IEnumerable<object> AdditionalValues) : this(Name, NameAlias, Type)
        {
            this.AdditionalValues = AdditionalValues;
        }

        public override string DisplayName
        {
            get
            {
                // Order of choice is the non-empty alias, then the attribute's Name when the
                // property carries one, then Name itself.
                if (!string.IsNullOrEmpty(NameAlias))
                {
                    return NameAlias;
                }
                if (Attribute != null && Attribute.Name != null)
                {
                    return Attribute.Name;
                }
                return Name;
            }
        }

        public PropertyInfo PropertyInfo
        {
            get
            {
                // Looked up on each read; GetProperty returns null when TnListDaten has no public
                // property with this Name.
                return typeof(TnListDaten).GetProperty(Name);
            }
        }

        public CustomDataAttribute Attribute
        {
            get
            {
                // Uses only attributes declared directly (inherit false) and yields null when none
                // is present; it dereferences PropertyInfo, so Name must match a property.
                return (CustomDataAttribute) PropertyInfo.GetCustomAttributes(typeof(CustomDataAttribute), false).FirstOrDefault<object>();
            }
        }

        /// <summary>
        /// Left at the enum's default value by the constructors that take no Type.
        /// </summary>
        public SourceColumnTypes Type { get; set; }
    }
}
