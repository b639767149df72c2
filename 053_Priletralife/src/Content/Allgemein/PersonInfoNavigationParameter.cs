/*
 * Carries the person and optional participation to a person-info view, plus flags and a runtime
 * type describing which kind of person it is.
 */
using Raldero.Types.Enums;
using System;

namespace Priletra.life.Content.Allgemein
{
    public class PersonInfoNavigationParameter
    {
        public int PersonID;
        public int? TeilnahmeverlaufID;
        public Auftragstyp? Auftragstyp;
        public bool IsTeilnehmer;
        public bool IsMitarbeiter;
        public bool IsFall;
        public bool IsMitglied;
        public Type PersonType;

        public bool IsEmawAktiv;
    }
}
