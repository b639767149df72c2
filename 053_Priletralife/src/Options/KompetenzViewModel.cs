/*
 * Maps a Kompetenzen entity to bindable properties for the competency list and its dialog.
 * ReadValues copies the entity fields in, converting the stored integer Art to Kompetenzart.
 * WriteValues copies them back, converting Art to int, and assigns only the properties whose
 * values differ. RestoreOriginalValues reverts edits through the base class and then rebuilds the
 * client display name, which ReadValues does not set. MandantID and IsClientIndependent stay
 * linked in both directions, and IsObsolete drives ObsoleteVisibility.
 */
using Raldero.Infrastructure.Extensions;
using System.ComponentModel.DataAnnotations;
using System.Windows;
using Raldero.Components.Commands;
using Raldero.Components.Extensions;
using Raldero.Types.Enums;
using Priletra.life.Identity;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Resources;

namespace Priletra.life.Options
{
   /// <summary>
   /// Mapper von Kompetenz Entity zur Kompetenz ViewModel für das UI.
   /// </summary>
   public class KompetenzViewModel : SingleDbDataItemViewModel<Kompetenzen>
   {

      public override bool SupportsTechDaten { get; } = true;

      #region Container

      public KompetenzViewModel()
       : base()
      {
      }

      public KompetenzViewModel(Kompetenzen Item)
         : this()
      {
         OriginalItem = Item;
         ReadValues(Item);
      }
      #endregion
      #region Felder lesen und schreiben
      /// <summary>
      /// Übernimmt die Daten aus einer Datenbank-Entität in dieses ViewModel
      /// </summary>
      /// <param name="Item">Die Entität aus der Datenbank</param>
      public override void ReadValues(Kompetenzen Item)
      {
         // A null entity leaves all properties unchanged.
         if (Item == null)
            return;

         Bezeichnung = Item.Bezeichnung;
         Beschreibung = Item.Beschreibung;
         // The cast does not check that the integer is a defined Kompetenzart member; other
         // numbers pass through unchanged.
         Art = (Kompetenzart)Item.Art;
         MandantID = Item.MandantID;
         ID = Item.ID;
         TechDaten = Item.TechDaten;
      }

      /// <summary>
      /// Überträgt die Daten aus  diesem ViewModel in eine Datenbank-Entität
      /// </summary>
      /// <param name="Item">Die Entität, in die der Inhalt übertragen werden soll</param>
      public override void WriteValues(Kompetenzen Item)
      {
         // Each field is assigned only when the static Equals finds the two values different; null
         // on both sides counts as equal, and Art is compared as the int the entity stores.
         if (!Equals(Item.Bezeichnung, Bezeichnung))
            Item.Bezeichnung = Bezeichnung;

         if (!Equals(Item.Beschreibung, Beschreibung))
            Item.Beschreibung = Beschreibung;

         if (!Equals(Item.Art, (int)Art))
            Item.Art = (int)Art;

         if (!Equals(Item.ID, ID))
            Item.ID = ID;

         if (!Equals(Item.MandantID, MandantID))
            Item.MandantID = MandantID;
         
         WriteTechDaten(Item.TechDaten, TechDaten);
      }

      /// <summary>
      /// Macht alle Änderungen am MOdell rückgängig
      /// </summary>
      public override void RestoreOriginalValues()
      {
         base.RestoreOriginalValues();
         // Mandant is null for a global competency, otherwise the active client's display name
         // rather than a name looked up for the restored MandantID.
         if (MandantID == null)
            Mandant = null;
         else
            Mandant = MainModule.ActMandant.Anzeigename;
      }

      #endregion
      #region Felder
      public int ID
      {
         get => GetValue<int>();
         set => SetValue(value);
      }

      public bool IsObsolete
      {
         get => GetValue<bool>();
         // ObsoleteVisibility has no storage, so its change notification is raised here.
         set => SetValue(value, () => RaisePropertyChanged(nameof(ObsoleteVisibility)));
      }

      public Visibility ObsoleteVisibility => IsObsolete.ToVisibility();

      public string ObsoleteNote
      {
         get => GetValue<string>();
         set => SetValue(value);
      }

      /// <summary>
      /// Bezeichnung must be non-blank and at most 150 characters long.
      /// </summary>
      [Required(ErrorMessage = "Geben Sie eine Bezeichnung ein, bevor Sie fortfahren.")]
      [MaxLength(150, ErrorMessage = "Das Feld Bezeichnung hat eine maximale Länge von 150 Zeichen. Kürzen Sie den eingegebenen Text.")]
      public string Bezeichnung
      {
         get => GetValue<string>();
         set => SetValue(value);
      }

      public string Beschreibung
      {
         get => GetValue<string>();
         set => SetValue(value);
      }

      public int? MandantID
      {
         get => GetValue<int?>();
         // IsClientIndependent is derived from MandantID, so bindings to it are notified here.
         set => SetValue(value, () => RaisePropertyChanged(nameof(IsClientIndependent)));
      }

      public bool IsClientIndependent
      {
         get => MandantID == null;
         set
         {
            // Setting true makes the competency global. Setting false assigns it to the signed-in
            // client, replacing any other client ID it had.
            if (value)
            {
               MandantID = (int?)null;
               Mandant = null;
            }
            else
            {
               MandantID = IdentityManager.ClientId;
               Mandant = MainModule.ActMandant.Anzeigename;
            }
         }
      }

      public string Mandant
      {
         get => GetValue<string>();
         set => SetValue(value);
      }

      [Required(ErrorMessage = "Geben Sie an, ob es sich hier um eine Kompetenz oder eine Qualifizierungssequenz handelt.")]
      public Kompetenzart Art
      {
         get => GetValue<Kompetenzart>();
         set => SetValue(value);
      }

      public TechDatenType TechDaten
      {
         get => GetValue<TechDatenType>();
         set => SetValue(value);
      }

      #endregion
   }
}
