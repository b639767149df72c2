/*
 * Wraps one AnwesenheitsschluesselSummen record as a grid row. ReadValues copies the ID,
 * description, sum symbol and the distinct symbols of its keys, and WriteValues writes back only
 * the description and the symbol when they differ. Symbol is checked by attributes: it is
 * required, and a database lookup rejects a symbol used by another record.
 */
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Raldero.Components.UI;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Priletra.life.Content.Auftrag.Stammdaten
{
    public class AwSummeViewModel : SingleDbDataItemViewModel<AnwesenheitsschluesselSummen>
    {
        public AwSummeViewModel(AwSummeListViewModel ParentViewModel, AnwesenheitsschluesselSummen DbItem) : base(DbItem)
        {
            Parent = ParentViewModel;
        }

        /// <summary>
        /// Each call opens a new context and runs a synchronous query. It returns success without
        /// querying while the parent list is busy, which covers loading and merging.
        /// </summary>
        public static ValidationResult? IsSymbolUnique(string NewSymbol, ValidationContext Context)
        {
            var Item = (AwSummeViewModel)Context.ObjectInstance;
            if (Item.Parent.IsBusy)
            {
                return ValidationResult.Success;
            }
            else
            {
                using (var db = ConnectionManager.NewDataContext())
                {
                    // Unlike the list's row validation, this compares the symbol untrimmed.
                    if (!db.AnwesenheitsschluesselSummen.Any(x => x.ID != Item.Id && x.Summe == NewSymbol))
                    {
                        return ValidationResult.Success;
                    }
                    else
                    {
                        // The member name "Symbol" attaches the message to the Symbol property.
                        return new ValidationResult("Das Symbol \"" + NewSymbol + "\" wird bereits als Summen-Symbol verwendet.", new string[] { "Symbol" });
                    }
                }
            }
        }

        public AwSummeListViewModel Parent { get; }

        public int Id { get => GetValue<int>(); set => SetValue(value); }

        public string Bezeichnung { get => GetValue<string>(); set => SetValue(value); }

        [Required(AllowEmptyStrings = false, ErrorMessage = "Eine Summen-Symbol ist erforderlich.")]
        [CustomValidation(typeof(AwSummeViewModel), nameof(IsSymbolUnique))]
        public string Symbol { get => GetValue<string>(); set => SetValue(value); }

        /// <summary>
        /// Setting the keys also raises change notification for SchlüsselText, which is derived
        /// from them.
        /// </summary>
        public string[] Schlüssel { get => GetValue<string[]>(); private set => SetValue(value, () => RaisePropertyChanged(nameof(SchlüsselText))); }
        /// <summary>
        /// For keys ["U", "K"] this yields "U, K".
        /// </summary>
        public string SchlüsselText => string.Join(", ",Schlüssel);

        public override void ReadValues(AnwesenheitsschluesselSummen Item)
        {
            // The key collection must be loaded, so the query that supplies Item has to include
            // Anwesenheitsschluessel.
            if (Item?.Anwesenheitsschluessel == null)
            {
                throw new ArgumentNullException();
            }
            Id = Item.ID;
            Bezeichnung = Item.Bezeichnung;
            Symbol = Item.Summe;
            // Distinct means two keys sharing a symbol are listed once.
            Schlüssel = Item.Anwesenheitsschluessel.Select(x => x.Symbol).Distinct().ToArray();
        }

        public override void WriteValues(AnwesenheitsschluesselSummen Item)
        {
            if (Item == null)
            {
                throw new ArgumentNullException();
            }

            // The value is assigned only when string.Compare reports a difference; null and an
            // empty string count as different. Id and the keys are never written back.
            if (string.Compare(Bezeichnung, Item.Bezeichnung) != 0)
            {
                Item.Bezeichnung = Bezeichnung;
            }

            if (string.Compare(Symbol, Item.Summe) != 0)
            {
                Item.Summe = Symbol;
            }
        }

        public override bool SupportsTechDaten => false;
    }
}
