/*
 * Wraps a saved case filter so it can be shown and picked in the cases pages. ReadValues copies
 * the filter's ID, name, colours, standard flag, raw condition string and extended properties into
 * SetValue-backed properties. WriteValues is empty, so changes made here never reach the entity.
 * ShowAllProcesses is read through from the extended properties.
 */
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.EntityClasses;
using Raldero.Types.ValueTypeClasses;
using System;

namespace Priletra.life.Content.Seltania.Vorgänge.ViewModels
{
    internal class VorgangsFilterViewModel : SingleDbDataItemViewModel<Vorgangsfilter>
    {
        #region Ctor/Fields

        public VorgangsFilterViewModel()
        {
        }

        /// <summary>
        /// Passes the stored filter entity on to the base class.
        /// </summary>
        public VorgangsFilterViewModel(Vorgangsfilter filter)
            : base(filter) { }

        #endregion

        #region Properties

        /// <remarks>
        /// Evtl. benannt IstStandardfilter, damit WPF nicht durcheinander kommt...
        /// </remarks>
        public Boolean IstStandard { get => GetValue<Boolean>(); set => SetValue(value); }
        public Int32 Id { get => GetValue<Int32>(); set => SetValue(value); }
        public String Bezeichnung { get => GetValue<String>(); set => SetValue(value); }
        public String Schriftfarbe { get => GetValue<String>(); set => SetValue(value); }
        public String Farbe { get => GetValue<String>(); set => SetValue(value); }
        public VorgangsFilterEnhancedProperties Eigenschaften { get => GetValue<VorgangsFilterEnhancedProperties>(); set => SetValue(value); }
        /// <summary>
        /// The conditions stay an unparsed string here.
        /// </summary>
        public String Filterbedingungen { get => GetValue<String>(); set => SetValue(value); }
        /// <summary>
        /// Throws a NullReferenceException while Eigenschaften is null, for example on an instance
        /// made with the parameterless constructor before ReadValues has run.
        /// </summary>
        public bool ShowAllProcesses => Eigenschaften.ShowAllProcesses;
        #endregion

        public override void ReadValues(Vorgangsfilter Item)
        {
            this.IstStandard = Item.IstStandard;
            this.Filterbedingungen = Item.Filterbedingungen;
            this.Id = Item.ID;
            this.Bezeichnung = Item.Bezeichnung;
            this.Schriftfarbe = Item.Schriftfarbe;
            this.Farbe = Item.Farbe;
            this.Eigenschaften = Item.EnhancedProps;
        }

        public override void WriteValues(Vorgangsfilter Item)
        {
        }
        /// <summary>
        /// Reports tech-data support as true, unlike the case row view model.
        /// </summary>
        public override Boolean SupportsTechDaten
        {
            get { return true; }
        }
    }
}
