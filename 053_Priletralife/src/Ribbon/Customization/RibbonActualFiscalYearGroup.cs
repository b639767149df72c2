/*
 * Ribbon group whose caption command reflects whether a current fiscal year exists in the booking
 * manager. Both constructors end in InitCommand, so every instance gets the same command and
 * special-function marker; only the second constructor also passes the default flag, icon key and
 * item to the base.
 */
using Raldero.Components.Ribbon.Customization;
using Priletra.life.Content.Finanzen;

namespace Priletra.life.Ribbon.Customization;

public class RibbonActualFiscalYearGroup : RibbonGroup
{
    public RibbonActualFiscalYearGroup()
    {
        Caption = "Aktuelles Wirtschaftsjahr";
        InitCommand();
    }

    public RibbonActualFiscalYearGroup(bool IsDefault, RibbonItemBase RibbonItem)
        : base("Aktuelles Wirtschaftsjahr", IsDefault, "account-statement-filled-money-banknotes", RibbonItem)
    {
        InitCommand();
    }

    private void InitCommand()
    {
        // Execute does nothing; CanExecute is false when either the booking manager instance or
        // its current fiscal year is null.
        CaptionCommand = new Raldero.Components.Commands.RelayCommand((o) => { }, (o) => { return BookingManager.GetInstance()?.CurrentFiscalYear != null; });
        SpecialFunction = RibbonSpecialGroupFunction.ActualFiscalYearPane;
    }
}
