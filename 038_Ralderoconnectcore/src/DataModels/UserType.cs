/*
 * Account kinds, each given a German display name and short name through the Display attribute.
 */
using System.ComponentModel.DataAnnotations;

namespace Raldero.connect.core.DataModels;

public enum UserType
{
	/// <summary>
	/// Values run from 0 to 6; User is 0, so an unset UserType reads as User.
	/// </summary>
	[Display(Name="Benutzer", ShortName = "Benutzer")]
	User = 0,
    [Display(Name="Mitarbeiter", ShortName = "MA")]
    Employee = 1,
	[Display(Name="Teilnehmer", ShortName = "Tn")]
    Participant = 2,
	[Display(Name="Mitglied", ShortName = "Mgl")]
	Member = 3,
	[Display(Name="Kontakt", ShortName = "Kt")]
    Contact = 4,
	// the accounts that may sign documents (Signature.AllowSign)
	[Display(Name="Trust-Center", ShortName = "TC")]
    TrustCenter = 5,
	[Display(Name="Partner", ShortName = "P")]
    Partner = 6
}
