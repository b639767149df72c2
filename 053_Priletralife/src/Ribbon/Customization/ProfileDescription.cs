/*
 * Data holder for a ribbon profile, pairing its category tree with per-category default visibility
 * flags.
 */
using Raldero.Components.Ribbon.Customization;
using System.Collections.ObjectModel;

namespace Priletra.life.Ribbon.Customization;
public class ProfileDescription
{
    public Collection<RibbonCategory> Categories { get; set; }

    public DefaultCategory[] DefaultCategoryVisibilities { get; set; }
}
