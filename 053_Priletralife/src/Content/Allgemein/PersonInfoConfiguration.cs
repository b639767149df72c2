/*
 * Describes one person-info layout: a name, its groups of rows and an optional Auftragstyp, with
 * constructors that chain so each adds one more field.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Raldero.Types.Enums;

namespace Priletra.life.Content.Allgemein
{
    public class PersonInfoConfiguration
    {
        public string Name;
        public IEnumerable<PersonInfoGroupModel> Items;
        public Auftragstyp? Auftragstyp;

        public PersonInfoConfiguration() { }
        public PersonInfoConfiguration(string Name)
        {
            this.Name = Name;
        }

        public PersonInfoConfiguration(string Name, List<PersonInfoGroupModel> Items) : this(Name)
        {
            this.Items = Items;
        }

        public PersonInfoConfiguration(string Name, Auftragstyp Auftragstyp, List<PersonInfoGroupModel> Items) : this(Name, Items)
        {
            this.Auftragstyp = Auftragstyp;
        }

        /// <summary>
        /// Flattens the rows of all groups, keeps only sources that are PersonenInfoSourceColumn
        /// and returns their TnListDaten properties as an array, so other source kinds are skipped.
        /// </summary>
        internal IEnumerable<PropertyInfo> GetSourceColumnInfos()
        {
            return Items
                .SelectMany(x => x.Rows)
                .Select(x => x.SourceColumn)
                .OfType<PersonenInfoSourceColumn>()
                .Select(sc => sc.PropertyInfo)
                .ToArray();
        }
    }
}
