/*
 * Edits the main profile row. ReadValues copies the scalar fields from Teilnehmerprofil and splits
 * the stored NachfrageTyp and the participant's Fuehrerscheinklassen strings into lists for the
 * multi-select editors. WriteValues joins those lists back with ", " and assigns only the fields
 * that differ. Fuehrerscheinklassen is reached through Teilnahmeverlauf, Teilnehmer and Infos
 * rather than the profile row, so both directions go through a null-conditional chain. Assigning
 * HasFuehrerschein updates HasFuehrerscheinVisibility, and both methods end by resetting the
 * change tracker.
 */
using Raldero.Components.Extensions;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Types;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Raldero.Infrastructure.Extensions;

namespace Priletra.life.Content.Bewerberprofil.ViewModels.Items
{
    /// <summary>
    /// DataItem des Teilnehmerprofils im Bewerberprofil
    /// </summary>
    public class TeilnehmerprofilViewModel : SingleDbDataItemViewModel<Teilnehmerprofil>
    {
        /// <summary>
        /// std-ctor
        /// </summary>
        public TeilnehmerprofilViewModel() { }

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="item">db-entity <see cref="Teilnehmerprofil"/></param>
        public TeilnehmerprofilViewModel(Teilnehmerprofil item) => ReadValues(item);


        /// <inheritdoc/>
        public override bool SupportsTechDaten { get { return true; }  }

        /// <summary>
        /// Maximale Entfernung vom Wohnort
        /// </summary>
        public int? Entfernung { get => GetValue<int?>(); set => SetValue(value); }

        /// <summary>
        /// Abschlüsse/Bildungsstand
        /// </summary>
        public string Bildungsabschluss { get => GetValue<string>(); set => SetValue(value); }
       
       
        /// <summary>
        /// Ob Teilnehmer ein Führerschein besitzt
        /// </summary>
        public bool HasFuehrerschein { get => GetValue<bool>(); set => SetValue(value, OnHasFuehrerscheinChanged); }
      
        /// <summary>
        /// Ob Teilnehmer ein Fahrzeug besitzt
        /// </summary>
        public bool HasFahrzeug { get => GetValue<bool>(); set => SetValue(value); }
       
        /// <summary>
        /// Eintrittstermin in eine Beschäftigung
        /// </summary>
        public DateTime? Eintrittstermin { get => GetValue<DateTime?>(); set => SetValue(value); }
        

        /// <summary>
        /// Zusätzliche Informationen/anfertigungsart von Online-Bewerbungen.
        /// </summary>
        public TechDatenType TechDaten { get => GetValue<TechDatenType>(); set => SetValue(value); }
     

        /// <summary>
        /// Ob ein Eingliederungsvereinbarung (EGL) des Teilnehmers existiert
        /// </summary>
        public bool EveLiegtVor { get => GetValue<bool>(); set => SetValue(value); }

        /// <summary>
        /// Text der Hinweise auf die Belehrung der Eingliederungsvereinbarung
        /// </summary>
        public string EveBelehrung { get => GetValue<string>(); set => SetValue(value); }
        /// <summary>
        /// Datum der Belehrung der Eingliederungsvereinbarung
        /// </summary>
        public DateTime? EveBelehrungDatum { get => GetValue<DateTime?>(); set => SetValue(value); }
        /// <summary>
        /// Nachfragetypen des anfragenden Unternehmens
        /// </summary>
        public object NachfrageTypEditValue { get => GetValue<object>(); set => SetValue(value); }

        /// <summary>
        /// Mögliche Führerscheinklassen
        /// </summary>
        public object FuehrerscheinklassenEditValue { get => GetValue<object>(); set => SetValue(value); }

        /// <summary>
        /// Visibility vom Editor der Führerscheinklassen
        /// </summary>
        public Visibility HasFuehrerscheinVisibility { get => GetValue<Visibility>(); set => SetValue(value); }

        /// <inheritdoc/>
        public override void ReadValues(Teilnehmerprofil Item)
        {
            // A stored value of "B, C" becomes the list ["B", "C"], and null becomes an empty
            // list.
            NachfrageTypEditValue = ConvertStringToList(Item.NachfrageTyp);
            Entfernung = Item.Entfernung;
            Bildungsabschluss = Item.Bildungsabschluss;
            HasFuehrerschein = Item.Fuehrerschein;
            HasFahrzeug = Item.Fahrzeug;
            Eintrittstermin = Item.Eintrittstermin;
            EveLiegtVor = Item.EveLiegtVor;
            EveBelehrung = Item.EveBelehrung;
            EveBelehrungDatum = Item.EveBelehrungDatum;
            // If any link in the chain is null, the editor gets an empty list.
            FuehrerscheinklassenEditValue = ConvertStringToList(Item.Teilnahmeverlauf?.Teilnehmer?.Infos?.Fuehrerscheinklassen);

            // A fresh TechDatenType is created and handed to WriteTechDaten together with the
            // entity's TechDaten. WriteValues calls WriteTechDaten with the arguments in the
            // opposite order.
            TechDaten = new TechDatenType();
            WriteTechDaten(TechDaten, Item.TechDaten);
            // Called last so that the assignments above do not count as user edits.
            ResetChangeTracker();
        }

        /// <inheritdoc/>
        public override void WriteValues(Teilnehmerprofil Item)
        {
            // The editor value is typed object. The as-cast yields null when it is not an
            // IEnumerable<object>, and ConvertListToString turns null into "". A List<string>
            // passes through covariance, so ["A", "B"] becomes "A, B".
            var temp = ConvertListToString(NachfrageTypEditValue as IEnumerable<object>);
            if (!Equals(Item.NachfrageTyp, temp)) Item.NachfrageTyp = temp;
            if (!Equals(Item.Entfernung, Entfernung)) Item.Entfernung = Entfernung;
            if (!Equals(Item.Bildungsabschluss, Bildungsabschluss)) Item.Bildungsabschluss = Bildungsabschluss;
            if (!Equals(Item.Fuehrerschein, HasFuehrerschein)) Item.Fuehrerschein = HasFuehrerschein;
            if (!Equals(Item.Fahrzeug, HasFahrzeug)) Item.Fahrzeug = HasFahrzeug;
            if (!Equals(Item.Eintrittstermin, Eintrittstermin)) Item.Eintrittstermin = Eintrittstermin;
            if (!Equals(Item.EveLiegtVor, EveLiegtVor)) Item.EveLiegtVor = EveLiegtVor;
            if (!Equals(Item.EveBelehrung, EveBelehrung)) Item.EveBelehrung = EveBelehrung;
            if (!Equals(Item.EveBelehrungDatum, EveBelehrungDatum)) Item.EveBelehrungDatum = EveBelehrungDatum;

            // Comparing the stored and the new string avoids needless writes. For example, a
            // stored null with an empty selection compares null with "", which differs, so "" is
            // written whenever Infos exists.
            var infoE = Item.Teilnahmeverlauf?.Teilnehmer?.Infos?.Fuehrerscheinklassen;
            var temp2 = ConvertListToString(FuehrerscheinklassenEditValue as IEnumerable<object>);
            // Every link up to Infos is null-checked here before the value is written.
            if (!Equals(infoE, temp2) && Item.Teilnahmeverlauf?.Teilnehmer?.Infos != null) Item.Teilnahmeverlauf.Teilnehmer.Infos.Fuehrerscheinklassen = temp2;
            WriteTechDaten(Item.TechDaten, TechDaten);
            ResetChangeTracker();
        }

        /// <summary>
        /// Split receives the characters ',' and ' ' separately, so every comma and every space is
        /// a separator and empty pieces are dropped. "B, BE" gives ["B", "BE"], but an entry that
        /// contains a space would come back as two entries.
        /// </summary>
        private List<string> ConvertStringToList(string value)
        {
            if (value is null) return new List<string>();
            return value.Split(", ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries).ToList();
        }

        /// <summary>
        /// Joins the items' ToString results with ", ". A null list gives "" rather than null.
        /// </summary>
        private string ConvertListToString(IEnumerable<object> list)
        {
            if (list is null) return "";
            return string.Join(", ", list);
        }

        /// <summary>
        /// Runs through the HasFuehrerschein setter and derives the visibility of the licence-class
        /// editor with the ToVisibility extension.
        /// </summary>
        private void OnHasFuehrerscheinChanged(bool oldValue)
        {
            HasFuehrerscheinVisibility = HasFuehrerschein.ToVisibility();
        }
    }
}
