/*
 * Chooses what happens to form fields after template processing: Default leaves it to the field
 * type, Remove drops them and Keep retains them. The values 0 to 2 match their Display Order.
 */
using System.ComponentModel.DataAnnotations;

namespace Priletra.life.Content.Library.Vorlagenverwaltung;

public enum FormFieldProcessType
{
  [Display(Name = "Standard", ShortName = "Standard", Description = "Das Standardverhalten hängt vom Typ des Feldes ab. I.d.R. werden die Felder beibehalten.", Order = 0)]
  Default = 0,
  [Display(Name = "Entfernen", ShortName = "Entfernen", Description = "Nach der Verarbeitung der Vorlage werden die Formularfelder entfernt.", Order = 1)]
  Remove = 1,
  [Display(Name = "Beibehalten", ShortName = "Entfernen", Description = "Nach der Verarbeitung der Vorlage werden die Formularfelder nicht entfernt.", Order = 2)]
  Keep = 2
}
