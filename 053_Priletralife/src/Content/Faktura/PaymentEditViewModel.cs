/*
 * Wraps a given PaymentViewModel for editing and makes it read-only whenever its KontoumsatzID
 * holds a value.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Content.Faktura
{
    public class PaymentEditViewModel : Raldero.Components.UI.ContentViewModel
    {
        public PaymentEditViewModel(PaymentViewModel Item)
        {
            Payment = Item;
        }

        public PaymentViewModel Payment { get; private set; }

        public bool IsReadOnly => Payment.KontoumsatzID.HasValue;

    }
}
