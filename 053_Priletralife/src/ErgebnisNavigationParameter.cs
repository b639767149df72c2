/*
 * Bundles the values passed along with an Ergebnis navigation: the section, the active
 * registration IDs, the Teilnahmeverlauf and a permission service, plus fields visible only inside
 * this assembly.
 */
using System;
using System.Collections.Generic;
using Priletra.life.data.EntityClasses;
using Raldero.Types.Enums;
using Priletra.life.Aw;
namespace Priletra.life
{
    /// <summary>
    /// As a struct it is copied on assignment, yet the references inside still point at the same
    /// section, Teilnahmeverlauf and service objects.
    /// </summary>
    public struct ErgebnisNavigationParameter
  {
    /// <summary>
    /// A default instance holds Guid.Empty here and null in every reference field.
    /// </summary>
    internal Guid Guid;
        public AuftragsabschnittModel AssociatedAbschnitt;
        public IEnumerable<int> ActiveRegistrationIDs;
        public Teilnahmeverlauf AssociatedTeilnahmeverlauf;
        public IRightsguardResolverService PermissionService;
        internal int AssociatedWeitereEntwicklungID;
        internal Auftragstyp AuftragTyp;
        internal bool LabelIsVerticalAligned;
    }
}
