/*
 * Event data pairing a booking view model with the Operation to run on it.
 */
using System;

namespace Priletra.life.Content.Finanzen
{
    public class OperationExecuteEventArgs : EventArgs
    {
        public BookingViewModel Booking { get; set; }

        public Operation Operation { get; set; }
    }
}
