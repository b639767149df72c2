using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Model;
using System.Linq;
using static Priletra.life.MainModule;

namespace Priletra.life.Pages.Teilnehmer.TnVerlauf
{
    internal partial class WizardOperations
    {
        /// <summary>
        /// Returns an array of anonymous objects (id, beschreibung, mt), so callers can only bind
        /// to it or read it by reflection; IncludeSelf and ExceptCourses do not affect the result.
        /// </summary>
        internal static System.Array GetVorMaßnahmen(Teilnahmeverlauf[] TnVerläufe, Teilnahmeverlauf AktiveMaßnahme, bool IncludeSelf, bool ExceptCourses = false)
        {
            if (AktiveMaßnahme is not null)
            {
                var r = (from x in MainModule.TeilnehmerOperations.GetActive().Registrierungen select x.ID).ToArray();

                // The filter uses <=, so the active measure and any ending on the same date are
                // included; mt is true when the measure is active.
                var mtrxLookUps = (from x in TnVerläufe where x.Zeitraum.Bis <= AktiveMaßnahme.Zeitraum.Bis select new { id = x.ID, beschreibung = x.Auftrag?.Anzeigename, mt = x.Status == (int)Raldero.Types.Enums.Teilnahmestatus.Aktiv });
                return mtrxLookUps.ToArray();
            }

            // Callers must handle null when no active measure is given.
            return null;
        }
    }
}
