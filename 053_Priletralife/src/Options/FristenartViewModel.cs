/*
 * Maps a Fristenart entity to bindable properties for editing, and maps them back. ReadValues
 * copies the entity into the property store and then resets the change tracker. WriteValues pushes
 * each property back through WriteValue and the two offset view models. RestoreOriginalValues
 * reverts edits through the base class and then rebuilds the client display name. Properties keep
 * each other consistent: hiding the deadline date hides both pre-deadlines, MandantID drives
 * IsClientIndependent, and Bemerkungen drives HasBemerkungen.
 */
using System.ComponentModel.DataAnnotations;
using Priletra.life.Content.ViewModels;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Options
{
   public class FristenartViewModel : SingleDbDataItemViewModel<Fristenart>
   {
      public override void ReadValues(Fristenart Item)
      {
         // A null entity leaves every property at its current value, and the change tracker is not
         // reset either.
         if (Item == null)
            return;

         ID = Item.ID;
         MandantID = Item.MandantID;
         Bezeichnung = Item.Bezeichnung;
         Bemerkungen = Item.Bemerkungen;
         AbstandVorfrist1 = new RelativerZeitraumTypeViewModel(Item.AbstandVorfrist1);
         AbstandVorfrist2 = new RelativerZeitraumTypeViewModel(Item.AbstandVorfrist2);
         FristdatumSichtbar = Item.FristdatumSichtbar;
         Verschiebung = Item.Verschiebung;
         Vorfrist1Sichtbar = Item.Vorfrist1Sichtbar;
         Vorfrist2Sichtbar = Item.Vorfrist2Sichtbar;
         TechDaten = Item.TechDaten;
         // Resetting after all assignments makes the values just read count as the unchanged
         // baseline rather than as edits.
         ResetChangeTracker();
      }

      public override void WriteValues(Fristenart Item)
      {
         // Each field passes the view model value, the entity's current value and a setter that
         // assigns the entity property to WriteValue.
         WriteValue(ID, Item.ID, v => Item.ID = v);
         WriteValue(MandantID, Item.MandantID, v => Item.MandantID = v);
         WriteValue(Bezeichnung, Item.Bezeichnung, v => Item.Bezeichnung = v);
         WriteValue(Bemerkungen, Item.Bemerkungen, v => Item.Bemerkungen = v);

         WriteValue(FristdatumSichtbar, Item.FristdatumSichtbar, v => Item.FristdatumSichtbar = v);
         WriteValue(Verschiebung, Item.Verschiebung, v => Item.Verschiebung = v);
         WriteValue(Vorfrist1Sichtbar, Item.Vorfrist1Sichtbar, v => Item.Vorfrist1Sichtbar = v);
         WriteValue(Vorfrist2Sichtbar, Item.Vorfrist2Sichtbar, v => Item.Vorfrist2Sichtbar = v);
         // A NaN offset value is written to the entity as null: the offset is written first and
         // a NaN value cleared after it.
         AbstandVorfrist1.WriteValues(Item.AbstandVorfrist1);
         // The type test also fails for a null Wert, so the cast only runs on an actual double.
         if (AbstandVorfrist1?.Wert is double && double.IsNaN((double)AbstandVorfrist1.Wert))
            Item.AbstandVorfrist1.Wert = null;

         AbstandVorfrist2.WriteValues(Item.AbstandVorfrist2);
         if (AbstandVorfrist2?.Wert is double && double.IsNaN((double)AbstandVorfrist2.Wert))
            Item.AbstandVorfrist2.Wert = null;

         WriteTechDaten(Item.TechDaten, TechDaten);
      }

      public override void RestoreOriginalValues()
      {
         base.RestoreOriginalValues();
         // ReadValues does not fill Mandant, so after the base restore it is rebuilt here. It is
         // null when the restored MandantID is null, otherwise the active client's display name
         // rather than a name looked up for that ID.
         Mandant = MandantID == null ? null : MainModule.ActMandant.Anzeigename;
      }

      #region Felder
      public bool Vorfrist2Sichtbar
      {
         get => GetValue<bool>();
         set => SetValue(value);
      }

      public bool Vorfrist1Sichtbar
      {
         get => GetValue<bool>();
         set => SetValue(value);
      }

      public FristVerschiebungsarten Verschiebung
      {
         get => GetValue<FristVerschiebungsarten>();
         set => SetValue(value);
      }

      public bool FristdatumSichtbar
      {
         get => GetValue<bool>();
         set => SetValue(value, FristdatumSichtbarChanged);
      }
      /// <summary>
      /// When FristdatumSichtbar becomes false, both pre-deadline flags are cleared as well;
      /// setting it back to true does not turn them on again.
      /// </summary>
      private void FristdatumSichtbarChanged()
      {
         if (!FristdatumSichtbar)
            Vorfrist1Sichtbar = Vorfrist2Sichtbar = false;
      }

      public RelativerZeitraumTypeViewModel AbstandVorfrist1
      {
         get => GetValue<RelativerZeitraumTypeViewModel>();
         set => SetValue(value);
      }

      public RelativerZeitraumTypeViewModel AbstandVorfrist2
      {
         get => GetValue<RelativerZeitraumTypeViewModel>();
         set => SetValue(value);
      }

      public int ID
      {
         get => GetValue<int>();
         set => SetValue(value);
      }

      /// <summary>
      /// Validation requires a non-blank Bezeichnung of at most 255 characters.
      /// </summary>
      [Required(ErrorMessage = "Eine Bezeichnung muss eingegeben werden."), MaxLength(255)]
      public string Bezeichnung
      {
         get => GetValue<string>();
         set => SetValue(value);
      }

      public string Bemerkungen
      {
         get => GetValue<string>();
         // HasBemerkungen has no storage of its own, so its change notification is raised whenever
         // Bemerkungen is set.
         set => SetValue(value, () => RaisePropertyChanged(nameof(HasBemerkungen)));
      }

      /// <summary>
      /// Remarks that are only whitespace count as none.
      /// </summary>
      public bool HasBemerkungen => !string.IsNullOrWhiteSpace(Bemerkungen);

      public int? MandantID
      {
         get => GetValue<int?>();
         // IsClientIndependent is derived from MandantID, so bindings to it are notified here.
         set => SetValue(value, () => RaisePropertyChanged(nameof(IsClientIndependent)));
      }

      public string Mandant
      {
         get => GetValue<string>();
         set => SetValue(value);
      }

      public bool IsClientIndependent
      {
         get => MandantID == null;
         // Setting true clears the client ID and name. Setting false binds the item to the
         // signed-in client from IdentityManager and the active client's display name, replacing
         // any client ID it had before.
         set
         {
            if (value)
            {
               MandantID = null;
               Mandant = null;
            }
            else
            {
               MandantID = Identity.IdentityManager.ClientId;
               Mandant = MainModule.ActMandant.Anzeigename;
            }
         }
      }

      public TechDatenType TechDaten
      {
         get => GetValue<TechDatenType>();
         set => SetValue(value);
      }
      #endregion

      #region Virtuals
      public override bool SupportsTechDaten { get; } = true;
      #endregion

      #region Container
      /// <summary>
      /// A null Bezeichnung shows as an empty string.
      /// </summary>
      public override string ToString()
         => Bezeichnung ?? "";
      
      public FristenartViewModel() : base()
      {
      }

      public FristenartViewModel(Fristenart Item) : this()
      {
         // The entity is kept as OriginalItem and then read in; a null entity leaves all
         // properties at their defaults.
         OriginalItem = Item;
         ReadValues(Item);
      }
      #endregion
   }
}
