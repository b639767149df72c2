/*
 * Offers the save targets for a printed PDF and runs the ones the user selected. The report option
 * exists only when a participation id is given, while the document option is always offered; both
 * are named after the print definition. ProcessAsync and GetValidationErrors go through the
 * options in that order.
 */
using Raldero.Components.UI;
using Priletra.life.Content.Doku.Berichte;
using Priletra.life.Managers.Permissions;
using Priletra.life.Types.Interfaces;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;
using Raldero.Components.Commands;
using DevExpress.Mvvm.UI.ModuleInjection;

namespace Priletra.life.Printing
{
    public class PrintSaveSettingsViewModel : ViewModelBase
    {
        PrintDefinitionViewModelBase PrintDefinition;

        public PrintSaveSettingsViewModel(PrintDefinitionViewModelBase printDefinition, int? tnvId)
        {
            PrintDefinition = printDefinition;
            InitializeOptions(tnvId);
        }

        public SaveOptionBase[] Options { get => GetValue<SaveOptionBase[]>(); set => SetValue(value); }

        public bool HasSelectedOptions => Options.Any(x => x.IsSelected);

        private void InitializeOptions(int? tnvId) => Options = EvaluateOptions(tnvId).ToArray();

        private IEnumerable<SaveOptionBase> EvaluateOptions(int? tnvId)
        {
            if (tnvId is not null)
                yield return new BerichtSaveOption(PrintDefinition.Name, tnvId.Value);

            yield return new DocumentSaveOption(PrintDefinition.Name);
        }

        /// <summary>
        /// A null stream returns false without touching any option. Selected options run one after
        /// another, and the first false stops the rest while leaving earlier saves in place. With
        /// nothing selected the result is true.
        /// </summary>
        internal async Task<bool> ProcessAsync(MemoryStream pdfStream)
        {
            if (pdfStream is null)
                return false;

            var c = Options.Where(x => x.IsSelected).ToArray();

            foreach (var SaveOption in c)
            {
                if (!await SaveOption.ProcessAsync(pdfStream))
                    return false;
            }

            return true;
        }

        internal ValidationResult[] GetValidationErrors()
            => Options.SelectMany(x => x.Validate()).Where(x => !x.IsValid).ToArray();

        protected override bool ChangeTrackingEnabled => false;
    }
}
