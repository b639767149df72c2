/*
 * Names the special ribbon group functions, each labelled in German through Display2.
 */
namespace Raldero.Components.Ribbon.Customization
{
    public enum RibbonSpecialGroupFunction
    {
        [Raldero.Types.Attributes.Display2(Name = "Aktive Teilnahme wechseln")]
        ActualPersonPane,
    
        [Raldero.Types.Attributes.Display2(Name = "Aktiven Auftrag ändern")]
        ActualOrderPane,
    
        [Raldero.Types.Attributes.Display2(Name = "Online-Bibliotheken neu laden")]
        OnlineLibraries,
    
        /// <summary>
        /// ActualFiscalYearPane is 3, since the values follow declaration order.
        /// </summary>
        [Raldero.Types.Attributes.Display2(Name = "Aktives Wirtschaftsjahr ändern")]
        ActualFiscalYearPane
    }
}
