/*
 * Manages the special-expense list of one order together with its sections. Each row is built
 * through the base cost list, using a factory for SonderausgabeItemViewModel. The section entries
 * are built once and indexed by ID. Every item's stored section ID is resolved to an entry after
 * construction and again after each confirmed dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priletra.life.data.EntityClasses;
using Priletra.life.Content.Auftrag.Kosten.ViewModels;

namespace Priletra.life.Content.Auftrag.Inge
{
    public class SonderausgabenViewModel : AuftragKostenViewModel<SonderausgabeItemViewModel>
    {
        private readonly IReadOnlyDictionary<Int32, AuftraegeStufenEntryViewModel> abschnittLookup;

        public SonderausgabenViewModel( IEnumerable<AufträgeKosten> originalItems, IEnumerable<AuftraegeStufen> abschnitte, int auftragId, int debitorId )
            : base( originalItems, item => new SonderausgabeItemViewModel( item ), auftragId, debitorId )
        {
            // A null section list gives an empty one.
            this.Abschnitte = abschnitte?.Select( x => new AuftraegeStufenEntryViewModel( x ) ).ToList() ?? [];
            // ToDictionary throws if two sections share an ID.
            this.abschnittLookup = this.Abschnitte.ToDictionary( x => x.ID, x => x );
            this.ApplyAbschnittLookup();
        }

        public IReadOnlyList<AuftraegeStufenEntryViewModel> Abschnitte { get; }
        protected override String ItemDisplayNameSingular => "Sonderausgabe";
        protected override String ItemDisplayNamePlural => "Sonderausgaben";
        protected override String AddDialogTitle => "Sonderausgabe hinzufügen";
        protected override String EditDialogTitle => "Sonderausgabe bearbeiten";
        protected override String DuplicateDialogTitle => "Sonderausgabe duplizieren";

        protected override SonderausgabeItemViewModel CreateNewItem()
        {
            // The next number is one above the highest in the list, e.g. 1 and 4 give 5; an empty
            // list starts at 1.
            int nextLfdNr = this.Items.Any() ? this.Items.Max( x => x.LfdNr ) + 1 : 1;
            // New entries start with the current date and time and a quantity of 1.
            return new SonderausgabeItemViewModel( new AufträgeKosten { AuftraegeID = this.AuftragId, DebitorID = this.DebitorId, Datum = DateTime.Now, LfdNr = nextLfdNr, Anzahl = 1, } );
        }

        protected override void CopyItem( SonderausgabeItemViewModel source, SonderausgabeItemViewModel target )
        {
            target.Art = source.Art;
            target.Begründung = source.Begründung;
            target.Anzahl = source.Anzahl;
            target.Betrag = source.Betrag;
            target.Datum = source.Datum;
            // Only the ID is copied; AfterDialogConfirmed resolves it to a section entry.
            target.AbschnittId = source.AbschnittId;
        }

        protected override Object CreateEditViewModel( SonderausgabeItemViewModel item )
        {
            return new SonderausgabeItemEditViewModel( item, this.Abschnitte );
        }

        protected override void AfterDialogConfirmed( SonderausgabeItemViewModel item, Boolean isAdding )
        {
            base.AfterDialogConfirmed( item, isAdding );
            // Resolves every item again after the base handling, so an item whose section ID was
            // set without its entry, such as a copy, shows its section.
            this.ApplyAbschnittLookup();
        }

        private void ApplyAbschnittLookup()
        {
            foreach (var item in this.Items)
            {
                item.ApplyAbschnittLookup( this.abschnittLookup );
            }
        }
    }
}
