/*
 * Aggregates duration totals for a group entry over an array of child person entries. The Ist and
 * Soll totals in minutes, hours and UE are each computed through CalcSum from the group's own base
 * value and the matching child value. The three plain totals return the base value unchanged.
 * Children is replaced through SetChildren, which rejects a self-reference and then raises Changed
 * for every total.
 */
using System;
using System.Linq;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Doku.Leistungserfassung
{
    public class AsaFlexLeistungGroupViewModel : AsaFlexLeistungPersonViewModel, ILeistungsgruppe<AsaFlexLeistungPersonViewModel>
    {
        public AsaFlexLeistungGroupViewModel() { }

        public AsaFlexLeistungGroupViewModel(Leistungen OriginalItem, LeistungParameters Parameters) : base(OriginalItem, Parameters)
        {
        }

        /// <summary>
        /// Calls Changed for all ten computed totals; they have no setters, so in this class this
        /// is the only step that announces new values after Children changes.
        /// </summary>
        public void RefreshCalculatedProperties()
        {
            Changed(nameof(GesamtDauerMinuten));
            Changed(nameof(GesamtDauerMinutenIst));
            Changed(nameof(GesamtDauerMinutenSoll));
            Changed(nameof(GesamtDauerMinutenSollIst));
            Changed(nameof(GesamtDauerStunden));
            Changed(nameof(GesamtDauerStundenIst));
            Changed(nameof(GesamtDauerStundenSoll));
            Changed(nameof(GesamtDauerUE));
            Changed(nameof(GesamtDauerUEIst));
            Changed(nameof(GesamtDauerUESoll));
        }

        public AsaFlexLeistungPersonViewModel[] Children { get => GetValue<AsaFlexLeistungPersonViewModel[]>(); set => SetValue(value); }
        public override double? GesamtDauerMinuten => base.GesamtDauerMinuten ;

        /// <summary>
        /// Ist totals pass !IsSoll and false, and Soll totals pass IsSoll and true, so the two
        /// families differ only in these flags and in the child selector.
        /// </summary>
        public override double? GesamtDauerMinutenIst
           => CalcSum(!IsSoll, false, Children, base.GesamtDauerMinutenIst, x => x.GesamtDauerMinutenIst);

        public override double? GesamtDauerMinutenSoll
           => CalcSum(IsSoll, true, Children, base.GesamtDauerMinutenSoll, x => x.GesamtDauerMinutenSoll);
        public override double? GesamtDauerStunden => base.GesamtDauerStunden;

        public override double? GesamtDauerStundenIst
           => CalcSum(!IsSoll, false, Children, base.GesamtDauerStundenIst, x => x.GesamtDauerStundenIst);

        public override double? GesamtDauerStundenSoll
           => CalcSum(IsSoll, true, Children, base.GesamtDauerStundenSoll, x => x.GesamtDauerStundenSoll);
        public override double? GesamtDauerUE => base.GesamtDauerUE;

        public override double? GesamtDauerUEIst
           => CalcSum(!IsSoll, false, Children, base.GesamtDauerUEIst, x => x.GesamtDauerUEIst);

        public override double? GesamtDauerUESoll
           => CalcSum(IsSoll, true, Children, base.GesamtDauerUESoll, x => x.GesamtDauerUESoll);

        public void SetChildren(AsaFlexLeistungPersonViewModel[] children)
        {
            // Rejects an array that holds this group itself, so a group never lists itself among
            // its children; a null array makes Contains throw before anything is assigned.
            if (children.Contains(this))
            {
                throw new ArgumentException("Children should not contain myself!");
            }

            this.Children = children;
            RefreshCalculatedProperties();
        }
    }
}
