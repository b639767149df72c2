/*
 * Maps order types to the target phrases users can pick from. Each concrete view model names the
 * Auftragstyp values it covers and fills SelectableTargetItems from its constructor through
 * EvaluateTargetSelectionOptions. AsaFlex and Startklar go to AsaFlexViewModel, AsaFlexVorphase to
 * AsaFlexVorphaseViewModel, and StartklarPlus to StartklarViewModel. SonstigeViewModel takes every
 * remaining value, so each value has exactly one owner.
 */
using Raldero.Types.Enums;


namespace Priletra.life.Content.Ziele
{
    public class AsaFlexViewModel : OrderTypeViewModelBase
    {
        public AsaFlexViewModel()
        {
            EvaluateTargetSelectionOptions();
        }

        /// <summary>
        /// Startklar is grouped here with AsaFlex, while StartklarPlus belongs to
        /// StartklarViewModel.
        /// </summary>
        public override IEnumerable<Auftragstyp> Auftragstypen => [Auftragstyp.AsaFlex, Auftragstyp.Startklar];

        /// <summary>
        /// Called from the constructor, so the list is set before the view model is used.
        /// </summary>
        public override void EvaluateTargetSelectionOptions()
        {
            SelectableTargetItems =
            [

               "Stabilisierung der Ausbildung zum/ zur",
               "Abschluss der Ausbildung zum/ zur",
               "Stabilisierung der Einstiegsqualifizierung",
               "Abschluss der Einstiegsqualifizierung",
            ];
        }
    }

    public class AsaFlexVorphaseViewModel : OrderTypeViewModelBase
    {
        public AsaFlexVorphaseViewModel()
        {
            EvaluateTargetSelectionOptions();
        }

        public override IEnumerable<Auftragstyp> Auftragstypen => [Auftragstyp.AsaFlexVorphase];

        public override void EvaluateTargetSelectionOptions()
        {
            SelectableTargetItems =
            [
                "Aufnahme einer Ausbildung zum/ zur"
            ];
        }
    }

    public class SonstigeViewModel : OrderTypeViewModelBase
    {
        public SonstigeViewModel()
        {
            // Catch-all for every order type not claimed by AsaFlexViewModel,
            // AsaFlexVorphaseViewModel or StartklarViewModel.
            var orderTypes = Enum.GetValues(typeof(Auftragstyp)).OfType<Auftragstyp>().ToList();

            // StartklarPlus is removed as well, since StartklarViewModel claims it.
            orderTypes.Remove(Auftragstyp.StartklarPlus);
            // List.Remove works by value and does nothing for a value that is absent; the
            // resulting set is fixed when the constructor runs.
            orderTypes.Remove(Auftragstyp.AsaFlexVorphase);
            orderTypes.Remove(Auftragstyp.AsaFlex);
            orderTypes.Remove(Auftragstyp.Startklar);

            // Stored as an array; e.g. AsaFlexNeu and StartklarNeu are not removed above, so they
            // fall into this catch-all.
            _OrderTypes = orderTypes.ToArray();

            EvaluateTargetSelectionOptions();
        }

        private IEnumerable<Auftragstyp> _OrderTypes;

        public override IEnumerable<Auftragstyp> Auftragstypen { get => _OrderTypes; }

        public override void EvaluateTargetSelectionOptions()
        {
            SelectableTargetItems =
            [
                "Unterbringung in Arbeit",
                "Aufnahme einer Ausbildung",
                "Integration in Arbeit",
                "Integration in Ausbildung"
            ];
        }
    }

    public class StartklarViewModel : OrderTypeViewModelBase
    {
        public StartklarViewModel()
        {
            EvaluateTargetSelectionOptions();
        }

        public override IEnumerable<Auftragstyp> Auftragstypen => [Auftragstyp.StartklarPlus];

        public override void EvaluateTargetSelectionOptions()
        {
            SelectableTargetItems =
            [
                 "Berufsausbildung",
                 "Sozialversicherungspflichtige Beschäftigung",
                 "Weiterführende berufliche Qualifizierung"
            ];
        }
    }

    /// <summary>
    /// Base for the order-type view models; subclasses supply the types they cover and the list of
    /// selectable targets.
    /// </summary>
    public abstract class OrderTypeViewModelBase : Raldero.Components.UI.ViewModelBase, IAuftragstypAbhängig
    {
        public abstract IEnumerable<Auftragstyp> Auftragstypen { get; }

        public abstract void EvaluateTargetSelectionOptions();

        /// <summary>
        /// Change tracking is disabled for every order-type view model.
        /// </summary>
        protected override bool ChangeTrackingEnabled => false;

        public IEnumerable<string> SelectableTargetItems { get => GetValue<IEnumerable<string>>(); set => SetValue(value); }
    }
}
