/*
 * Single-record view model for one ledger account entry, built on SingleDataItemViewModel with an
 * untyped object as its item.
 */
using Raldero.Components.BaseClasses;

namespace Priletra.life.Content.Finanzen
{
    /// <summary>
    /// Die AccountEntryViewModel-Klasse für den einzelnen Sachkontensatz.
    /// </summary>
    public class AccountEntryViewModel : SingleDataItemViewModel<object>
    {
        public override void ReadValues(object Item)
        {
        }

        public override void WriteValues(object Item)
        {
        }
        public AccountEntryViewModel()
        {

        }
    }
}
