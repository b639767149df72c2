/*
 * Ribbon group whose caption command opens the order choice through
 * AuftragContainer.ChooseAuftrag. Both constructors run InitCommand, so the command and
 * ActualOrderPane marker are set however the group is created; only the second constructor passes
 * the default flag, icon key and item to the base.
 */
using Raldero.Components.Ribbon.Customization;

namespace Priletra.life.Ribbon.Customization;

public class RibbonActualOrderGroup : RibbonGroup
{
    public RibbonActualOrderGroup()
    {
        Caption = "Auftragsinfo";
        InitCommand();

    }
    public RibbonActualOrderGroup(bool IsDefault, RibbonItemBase RibbonItem)
        : base("Auftragsinfo", IsDefault, "contract-list", RibbonItem)
    {
        InitCommand();
    }

    private void InitCommand()
    {
        CaptionCommand = new Raldero.Components.Commands.RelayCommand((o) =>
        {
            Priletra.life.AuftragContainer.ChooseAuftrag();
        });
        SpecialFunction = RibbonSpecialGroupFunction.ActualOrderPane;
    }
}
