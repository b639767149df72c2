using DevExpress.Mvvm;
using Raldero.Components.UI;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.Types;
using System;
using Microsoft.EntityFrameworkCore;

namespace Priletra.life.Content.Orga.Ressourcen
{
    /// <summary>
    /// Stellt ein Object aller Parameter zur Verfügung, um eine RessourcenBuchung anzulegen
    /// </summary>
    public class BookingViewParameter(Raldero.Types.Enums.ResourceBookingPageMode pageMode)
    {
        /// <summary>
        /// Gibt an, um welchen Modus (neues Objekt, Rückgabe, Überblick) es sich handelt.
        /// </summary>
        public Raldero.Types.Enums.ResourceBookingPageMode Mode { get; } = pageMode;

        /// <summary>
        /// Always false here, since nothing in this class sets it; the overview case is shown only
        /// through Mode.
        /// </summary>
        public bool IsOverview { get; } = false;
    }
}
