/*
 * Holds the document kinds an invoice-type document may be converted into, together with the
 * user's chosen kind. The constructor builds a fixed source-to-target table; Types exposes a
 * read-only list, and SelectedType holds the choice.
 */
using System.Collections.Generic;
using Priletra.life.data.EntityClasses;
using Priletra.life.Manager;
using Raldero.Types.Enums;
using Raldero.Components.UI;

namespace Priletra.life.Content.Faktura
{
    public class ChooseTransformDialogViewModel : ViewModelBase
    {
        private Dictionary<RechnungArten, IEnumerable<RechnungArten>> TransformTypeMapping;

        protected override bool ChangeTrackingEnabled => false;

        public ChooseTransformDialogViewModel()
        {
            Initialize();
        }

        private void Initialize()
        {
            InitializeTypeMapping();
            InitializeAvailableTypes();
        }

        private void InitializeTypeMapping()
        {
            // Maps a source kind to its allowed targets: an Angebot can become an Auftrag,
            // Auftragsbestaetigung or Rechnung, and a Rechnung can become a Gutschrift. Kinds
            // without a key have no entry.
            TransformTypeMapping = new Dictionary<RechnungArten, IEnumerable<RechnungArten>>();

            TransformTypeMapping.Add(RechnungArten.Angebot, new RechnungArten[]
            {
                RechnungArten.Auftrag, RechnungArten.Auftragsbestaetigung, RechnungArten.Rechnung
            });

            TransformTypeMapping.Add(RechnungArten.Rechnung, new RechnungArten[]
            {
                RechnungArten.Gutschrift
            });
        }

        private void InitializeAvailableTypes()
        {
        }

        #region Types

        public IEnumerable<RechnungArten> Types
        {
            get => GetValue<IEnumerable<RechnungArten>>();
        }

        #endregion

        #region SelectedType

        public RechnungArten SelectedType
        {
            get => GetValue<RechnungArten>();
            set => SetValue(value);
        }

        #endregion
    }
}
