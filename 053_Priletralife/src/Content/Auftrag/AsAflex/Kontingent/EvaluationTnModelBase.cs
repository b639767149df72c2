/*
 * Shared participant data for evaluation rows, filled by one of two constructors. One takes a
 * NameType and a period and copies the name's Nachname and Vorname into Lastname and Firstname.
 * The other takes separate names and builds a new NameType from them, but sets no
 * TeilnahmeverlaufId or Teilnahmezeitraum. Name and the split name fields agree only at
 * construction, because later setter calls don't sync them.
 */
using Priletra.life.data.ValueTypeClasses;
using System;

namespace Priletra.life.Content.Auftrag.AsAflex.Kontingent
{
    public class EvaluationTnModelBase
    {
        public EvaluationTnModelBase() { }

        public EvaluationTnModelBase(
            Guid? abrechnungId,
            int teilnahmeverlaufId,
            NameType name,
            ZeitraumType zeitraum,
            DateTime? birthday,
            string clientNumber,
            Guid[] abrechnungTnIds = null) : this()
        {
            AbrechnungId = abrechnungId;
            TeilnahmeverlaufId = teilnahmeverlaufId;
            Teilnahmezeitraum = zeitraum;
            Name = name;
            // Dereferences name, so passing a null NameType throws a NullReferenceException here.
            Lastname = name.Nachname;
            Firstname = name.Vorname;
            Birthday = birthday;
            ClientNumber = clientNumber;
            // Stays null when the caller omits the optional last argument.
            AbrechnungTnIds = abrechnungTnIds;
        }

        public EvaluationTnModelBase(
            Guid abrechnungId,
            Guid[] abrechnungTnIds,
            string lastname,
            string firstname,
            DateTime? birthday,
            string clientNumber) : this()
        {
            AbrechnungTnIds = abrechnungTnIds;
            AbrechnungId = abrechnungId;
            Lastname = lastname;
            Firstname = firstname;
            Name = new NameType
            {
                Nachname = lastname,
                Vorname = firstname
            };
            Birthday = birthday;
            ClientNumber = clientNumber;
        }

        public Guid[] AbrechnungTnIds { get; set; }

        public Guid? AbrechnungId { get; set; }

        /// <summary>
        /// Is nullable because the second constructor never assigns it, so it stays null on that
        /// path.
        /// </summary>
        public int? TeilnahmeverlaufId { get; set; }

        public ZeitraumType Teilnahmezeitraum { get; set; }
        public NameType Name { get; set; }
        public string Lastname { get; set; }
        public string Firstname { get; set; }
        public DateTime? Birthday { get; set; }

        public string ClientNumber { get; set; }

        /// <summary>
        /// No constructor sets this, so it starts false until assigned.
        /// </summary>
        public bool IsActiveOnceInPeriod { get; set; }
    }
}
