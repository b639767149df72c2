/*
 * Holds one person's service entry for a flexible AsA offering, building on the shared base view
 * model. The person keeps a list of contingent groups; adding or removing a group notifies
 * bindings that DauerAuto and HasKontGroup have changed. DauerAuto gives the recorded minutes in
 * the selected time unit. ApplyProductType sets the product type from the project's configured
 * product IDs. A change in group size can reset LbrAnzahlAbs to the person's share of the group.
 */
using Priletra.life.Content.Doku.Leistungserfassung;
using Raldero.Types.Enums;
using Priletra.life.Content.Auftrag.AsA;
using Priletra.life.Managers;
using DevExpress.Mvvm;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.Types.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Priletra.life.Content.Doku
{
    public class AsaFlexLeistungPersonViewModel : LeistungPersonBaseViewModel
    {
        
        int? MaxGroupSize;

        /// <summary>
        /// Contingent groups this person belongs to; a group added twice is listed twice.
        /// </summary>
        public List<AsaFlexTnKontingentGroupViewModel> KontingentGroups = new List<AsaFlexTnKontingentGroupViewModel>();

        public AsaFlexLeistungPersonViewModel()
        {
        }

        public AsaFlexLeistungPersonViewModel(Leistungen OrignialItem, LeistungParameters Parameters) : base(OrignialItem, Parameters)
        {
        }

        public override bool IsEmaw => EreignisIdInitial != null;
        public override bool IsNotEmaw => !IsEmaw;

        public bool IsSbb { get; set; }
        public bool IsSuf { get; set; }
        public UbProductType ProductType
        {
            get => GetValue<UbProductType>();
            internal set => SetValue(value);
        }
        public AsaTimeUnitViewModel Unit
        {
            get => GetValue<AsaTimeUnitViewModel>();
            internal set => SetValue(value);
        }
        /// <summary>
        /// A DauerMinuten of 90 with a 45-minute unit gives 1.5; a null DauerMinuten gives null.
        /// </summary>
        public override double? DauerAuto => DauerMinuten / Unit.Minutes;

        public bool HasKontGroup => KontingentGroups.Any();

        internal void SetGroupParent(AsaFlexTnKontingentGroupViewModel group)
        {
            KontingentGroups.Add(group);
            // Both properties are raised so bound views refresh the duration and the group flag
            // together.
            this.RaisePropertiesChanged(nameof(DauerAuto), nameof(HasKontGroup));
        }
        internal void RemoveGroupParent(AsaFlexTnKontingentGroupViewModel group)
        {
            KontingentGroups.Remove(group);
            this.RaisePropertiesChanged(nameof(DauerAuto), nameof(HasKontGroup));
        }

        public void ApplyProductType(AuftraegeEnhancedProperties projectProperties)
        {
            // The SBB ID is checked before the SUF ID; a product matching neither keeps the
            // previous ProductType.
            if (ProduktId == null)
                ProductType = UbProductType.None;
            else if (ProduktId == projectProperties.AsaProductSbb)
                ProductType = UbProductType.UB_SBB;
            else if (ProduktId == projectProperties.AsaProductSuf)
                ProductType = UbProductType.UB_SUF;
        }

        internal override async void OnGruppengrößeChanged()
        {
            base.OnGruppengrößeChanged();

            // Without a Teilnahmeverlauf the order type cannot be looked up, so nothing more is
            // done.
            if (!TeilnahmeverlaufId.HasValue)
                return;

            // Bei Einzelberatungen muss der Wert für die Gruppengröße nicht ermittelt werden.
            if (await TeilnahmeManager.GetAuftragstypAsync(TeilnahmeverlaufId.Value) == Auftragstyp.EBER)
                return;

            // IsSbb is a separately set flag, not derived from ProductType; the size check
            // prevents division by zero.
            if (IsSbb && Gruppengröße > 0)
            {
                var result = 1.0 / (double)Gruppengröße;

                // A group size of 3 gives 0.33333333.
                LbrAnzahlAbs = Math.Round(result, 8, MidpointRounding.AwayFromZero);
            }
        }
    }
}
