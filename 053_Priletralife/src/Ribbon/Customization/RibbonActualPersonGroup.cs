/*
 * Ribbon group that reuses the current person info pane's AuftragAuswahlCommand as its caption
 * command and marks itself as ActualPersonPane. Both constructors run InitCommand after the
 * caption is set.
 */
using Raldero.Components.Ribbon.Customization;

namespace Priletra.life.Ribbon.Customization;
public class RibbonActualPersonGroup : RibbonGroup
{
    public RibbonActualPersonGroup()
    {
        Caption = "Personeninfo";
        InitCommand();
    }

    public RibbonActualPersonGroup(bool IsDefault, RibbonItemBase RibbonItem) 
        : base("Personeninfo", IsDefault, "button-info", RibbonItem)
    {
        InitCommand();
    }

    private void InitCommand()
    {
        // The command instance is read once here, so a later replacement on that view model is not
        // picked up by this group.
        CaptionCommand = Priletra.life.CurrentPersonInfoPane.ViewModel.AuftragAuswahlCommand;
        SpecialFunction = RibbonSpecialGroupFunction.ActualPersonPane;
    }
}
