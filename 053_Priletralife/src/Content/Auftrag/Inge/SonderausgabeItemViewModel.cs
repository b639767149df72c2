/*
 * Stores the kind of a special expense as a marker token inside the cost entry's booking text and
 * reads it back with a regular expression. The reason text reuses the entry's remarks field.
 * Choosing a section sets the stored section ID, and ApplyAbschnittLookup maps a stored ID back to
 * a section entry. The edit view model wraps such an item for the dialog; it preselects the first
 * section when none is set and offers a choice only when there is more than one.
 */
using Raldero.bamf.inge;
using Priletra.life.Content.Auftrag.Kosten.ViewModels;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows;

namespace Priletra.life.Content.Auftrag.Inge
{
    public class SonderausgabeItemEditViewModel : AuftragKostenItemEditViewModel
    {
        public SonderausgabeItemEditViewModel( SonderausgabeItemViewModel item, IReadOnlyList<AuftraegeStufenEntryViewModel> abschnitte )
            : base( item )
        {
            this.Abschnitte = abschnitte;

            // Preselects the first section so that, with a single section and the selector hidden,
            // the item still gets a section.
            if (this.Abschnitte?.Count > 0 && this.Sonderausgabe.AbschnittEntry == null)
                this.Sonderausgabe.AbschnittEntry = this.Abschnitte[0];
        }

        public IReadOnlyList<AuftraegeStufenEntryViewModel> Abschnitte { get; }
        public Visibility AbschnittSelectionVisibility => this.Abschnitte?.Count > 1 ? Visibility.Visible : Visibility.Collapsed;
        public SonderausgabeItemViewModel Sonderausgabe => (SonderausgabeItemViewModel)this.Origin;
    }

    public class SonderausgabeItemViewModel : AuftragKostenItemViewModel
    {
        private const int ArtMarkerId = 821;
        /// <summary>
        /// The 821 in the pattern must stay equal to ArtMarkerId, or written tokens would no longer
        /// parse. Only the first token in the text is read.
        /// </summary>
        private static readonly Regex ArtRegex = new Regex( @"\{821:(\d+)\}", RegexOptions.Compiled | RegexOptions.CultureInvariant );

        public SonderausgabeItemViewModel() { }

        public SonderausgabeItemViewModel( AufträgeKosten dbItem ) : base( dbItem ) { }

        public BamfSonderausgaben? Art
        {
            get => this.GetValue<BamfSonderausgaben?>();
            // Every change of the kind notifies the display text and the two properties that
            // depend on Sonstiges.
            set => this.SetValue( value, _ => { this.RaisePropertiesChanged( nameof( this.ArtDisplayText ), nameof( this.IsBegründungNullable ), nameof( this.SonstigesDetailsVisibility ) ); } );
        }

        /// <summary>
        /// A reason is required only for Sonstiges; with no kind chosen it stays optional.
        /// </summary>
        public bool IsBegründungNullable => this.Art != BamfSonderausgaben.Sonstiges;
        public Visibility SonstigesDetailsVisibility => this.Art == BamfSonderausgaben.Sonstiges ? Visibility.Visible : Visibility.Collapsed;

        public string Begründung
        {
            get => this.Bemerkungen; // Backing store reuse
            set
            {
                this.Bemerkungen = value;
                // Changed is called after the write so the edit counts as a change of this item.
                this.Changed();
            }
        }

        public AuftraegeStufenEntryViewModel AbschnittEntry
        {
            get => this.GetValue<AuftraegeStufenEntryViewModel>();
            set => this.SetValue(
                value,
                _ =>
                {
                    // Keeps AbschnittId in step with the chosen entry; clearing the entry clears
                    // the ID.
                    this.AbschnittId = value?.ID ?? null;
                    this.RaisePropertiesChanged( nameof( this.AbschnittDisplayText ) );

                } );
        }

        public string AbschnittDisplayText => this.AbschnittEntry?.BezeichnungKürzel ?? string.Empty;

        public string ArtDisplayText
        {
            get
            {
                if (!this.Art.HasValue)
                    return string.Empty;

                // Shows the Name from the kind's display attribute through the shared converter.
                return seltania.controlsWPF.ValueConverter.EnumToDisplayAttributeConverter.Instance.Convert( this.Art.Value ).Name;
            }
        }

        internal void ApplyAbschnittLookup( IReadOnlyDictionary<Int32, AuftraegeStufenEntryViewModel> abschnitte )
        {
            if (!this.AbschnittId.HasValue || abschnitte == null)
                return;

            // An ID that is missing from the lookup leaves the current entry untouched.
            if (abschnitte.TryGetValue( this.AbschnittId.Value, out var entry ))
                this.AbschnittEntry = entry;
        }

        public override void ReadValues( AufträgeKosten item )
        {
            if (item == null)
                return;

            base.ReadValues( item );
            this.Art = ParseArt( item.Buchungstext );
            // Reset after Art is set, so loading a record does not count as an edit.
            this.ResetChangeTracker();
        }

        public override void WriteValues( AufträgeKosten item )
        {
            base.WriteValues( item );
            // The booking text is replaced by the token alone, so any other text in it is not
            // kept; with no kind, null is written.
            this.WriteValue( BuildArtToken( this.Art ), item.Buchungstext, v => { item.Buchungstext = v; } );
        }

        public static BamfSonderausgaben? ParseArt( string buchungstext )
        {
            if (string.IsNullOrWhiteSpace( buchungstext ))
                return null;

            var match = ArtRegex.Match( buchungstext );

            if (!match.Success)
                return null;

            // TryParse rejects digit runs too large for an int.
            if (!int.TryParse( match.Groups[1].Value, out var numeric ))
                return null;

            // Numbers that are not members of the enum also give null.
            if (!Enum.IsDefined( typeof( BamfSonderausgaben ), numeric ))
                return null;

            return (BamfSonderausgaben)numeric;
        }

        private static string BuildArtToken( BamfSonderausgaben? art )
        {
            if (!art.HasValue)
                return null;

            // The doubled braces produce literal braces: kind value 2 gives "{821:2}".
            return $"{{{ArtMarkerId}:{(int)art.Value}}}";
        }
    }
}
