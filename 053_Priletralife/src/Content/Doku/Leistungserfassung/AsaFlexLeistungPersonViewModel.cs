/*
 * View model for one person's service entry. It derives an automatic duration from minutes, a time
 * unit and LbrAnzahl, and tracks the kontingent groups it has been added to. It classifies its
 * product as Sbb, Suf or None against the project settings. On a group-size change it sets
 * LbrAnzahlAbs to the person's share of the group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Raldero.Types.Enums;
using Priletra.life.Content.Auftrag.AsA;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.EntityClasses;
using Priletra.life.Managers;

namespace Priletra.life.Content.Doku.Leistungserfassung
{
    public class AsaFlexLeistungPersonViewModel : LeistungBaseViewModel
    {
        public AsaFlexLeistungPersonViewModel() { }

        public AsaFlexLeistungPersonViewModel(Leistungen OriginalItem, LeistungParameters Parameters) : base(OriginalItem, Parameters)
        {
        }

        public TnEnhancedProperties TnEnhancedProperties { get; set; }

        public override bool IsEmaw
           => EreignisIdInitial.HasValue;

        public override bool IsNotEmaw => !IsEmaw;

        public virtual bool IsSbb { get; set; }

        public virtual bool IsSuf { get; set; }

        public UbProductType ProductType { get => GetValue<UbProductType>(); internal set => SetValue(value); }

        public virtual AsaTimeUnitViewModel Unit { get => GetValue<AsaTimeUnitViewModel>(); internal set => SetValue(value); }

        /// <summary>
        /// Minutes divided by the unit's minutes, times LbrAnzahl; e.g. 90 minutes with a 45-minute
        /// unit and LbrAnzahl 2 gives 4, and a null LbrAnzahl gives 0.
        /// </summary>
        public override double? DauerAuto
           => (DauerMinuten / Unit.Minutes) * (LbrAnzahl ?? 0d);

        public bool HasKontGroup => KontingentGroups.Any();

        public List<AsaFlexTnKontingentGroupViewModel> KontingentGroups = new();

        /// <summary>
        /// Adds without a duplicate check, so the same group can be listed twice, and
        /// RemoveGroupParent then removes only one occurrence.
        /// </summary>
        internal void SetGroupParent(AsaFlexTnKontingentGroupViewModel group)
        {
            KontingentGroups.Add(group);

            RaisePropertiesChanged(nameof(DauerAuto), nameof(HasKontGroup));
        }

        internal void RemoveGroupParent(AsaFlexTnKontingentGroupViewModel group)
        {
            KontingentGroups.Remove(group);

            RaisePropertiesChanged(nameof(DauerAuto), nameof(HasKontGroup));
        }
        public void ApplyProductType(AuftraegeEnhancedProperties projectProperties)
        {
            var prodId = ProduktId;

            if (!prodId.HasValue)
            {
                ProductType = UbProductType.None;
                return;
            }

            // A product id matching neither project product leaves ProductType at its previous
            // value instead of resetting it to None.
            if (prodId == projectProperties.AsaProductSbb)
            {
                ProductType = UbProductType.Sbb;
            }
            else if (prodId == projectProperties.AsaProductSuf)
            {
                ProductType = UbProductType.Suf;
            }
        }

        internal override async void OnGruppengrößeChanged()
        {
            base.OnGruppengrößeChanged();

            if (Teilnahme is null)
                return;
           // Because the method is async void, callers do not wait for this lookup, so
           // LbrAnzahlAbs may change after control has returned to them.
           var typ = await TeilnahmeManager.GetAuftragstypAsync(Teilnahme.ID);

            if (typ == Auftragstyp.EuJb)
                return;

            if (IsSbb && Gruppengröße > 0d)
               {
                 // Gruppe hat genau 1 SbB-TN => SbB ist 100% für den TN
                  var sbbQuote = 1d / Gruppengröße;
                  // One person's share of the group, rounded to 8 decimals; e.g. a group size of 3
                  // gives 0.33333333, and the size > 0 check keeps this division from running on
                  // zero.
                  LbrAnzahlAbs = Math.Round(sbbQuote, 8, MidpointRounding.AwayFromZero);
                }

        }
    }
}
