/*
 * Event record whose ID, Datum and Erledigt fields all start as null.
 */
using System;

namespace Priletra.sdk.DataAccess.Models.Priletra.life.Types
{
    public class EreignisType
    {
        public Guid? ID = null;
        public DateTime? Datum = null;
        public bool? Erledigt = null;
    }
}
