/*
 * Groups several target properties under one property and reports all their mappings as its own.
 * Zuordnungen flattens the children's mappings into an array, so the inherited BackgroundColor and
 * Save work on them. Properties must be assigned before Zuordnungen is read.
 */
namespace Priletra.life
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;

    public class ImportTargetPropertyGroup : ImportTargetProperty
    {
        public IEnumerable<ImportTargetProperty> Properties { get; set; }

        public override IEnumerable<ImportZuordnung> Zuordnungen
        {
            get
            {
                return this.Properties.SelectMany(x => x.Zuordnungen).ToArray();
            }
        }

        public ImportTargetPropertyGroup(ImportTarget parent, PropertyInfo PropertyInfo) : base(parent, PropertyInfo)
        {

        }
    }
}
