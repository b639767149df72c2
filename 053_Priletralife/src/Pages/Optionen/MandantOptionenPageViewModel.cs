/*
 * Exposes client-wide options to the options page. The similarity check mode is read from and
 * written straight to App.ClientDbSettings, and choosing AbsoluteSetMandant is refused unless the
 * current user is a global admin.
 */
using System;
using Priletra.life.Identity;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Raldero.Infrastructure.Extensions;
using Raldero.Types.Enums;

namespace Priletra.life.Pages.Optionen;

public class MandantOptionenPageViewModel : ViewModelBase
{
    public PersonSimilarityCheckScope PersonSimilarityCheckMode
    {
        get => App.ClientDbSettings.PersonSimilarityCheckMode;
        set
        {
            if (value == PersonSimilarityCheckScope.AbsoluteSetMandant && !IdentityManager.User.IsGlobalAdmin)
            {
                Msg.Show("Mandantenweite Einstellungen", "Änderung nicht möglich", "Die Ähnlichkeitsprüfung kann nicht auf \"Datenbestandsweite Prüfung\" geändert werden.<br/><br/>Sie verfügen nicht über die benötigte Berechtigung.<br/><br/>Die Änderung wurde nicht durchgeführt.", MsgButtons.Ok, MsgIcons.Warning);
                // The change is raised even when the choice is refused, so a bound control reads
                // the unchanged setting back and drops the rejected choice.
                Changed(nameof(PersonSimilarityCheckMode));
                return;
            }

            App.ClientDbSettings.PersonSimilarityCheckMode = value;

            // Trigger updated in UI
            Changed(nameof(PersonSimilarityCheckMode));
        }
    }

    public string DefaultSmtpHostName => Environment.MachineName.ToSmtpHostName();

    protected override bool ChangeTrackingEnabled => false;
}
