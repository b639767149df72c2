/*
 * Reads mailbox users from the user table, left-joined with person, photo and address data, into
 * LoadPostfachBenutzer objects whose columns and filters are all declared as attributes for
 * LoadClassBase.Load. Nested subclasses inherit that mapping and add TOP(1) and a WHERE on @p0, so
 * the single-user loaders pass one argument and take FirstOrDefault. The Safe variants pass the
 * same calls through QlDataContext.ExecuteFunction. Instances compare, hash and test equality by
 * ID alone, so two rows with the same ID count as equal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priletra.life.data;
using Priletra.life.data;

namespace Priletra.life
{
    /// <summary>
    /// Every join is left outer, so a user with no person, photo or address row is still returned,
    /// with nulls in those columns; the first WHERE keeps rows with no address at all or whose
    /// address is an undeleted correspondence address.
    /// </summary>
    [FROM(SEC.User)]
    [JOIN(SEC.User, QBASE.PersonenBase, "[User].ID = PersonenBase.ID AND PersonenBase.TechDatenGeloescht = 0", JOIN.Jointype.LeftOuter)]
    [JOIN(SEC.User, QBASE.TeilnehmerFotos, "[User].ID = TeilnehmerFotos.TeilnehmerID AND TeilnehmerFotos.TechDatenGeloescht = 0", JOIN.Jointype.LeftOuter)]
    [JOIN(QBASE.PersonenBase, QBASE.PersonenAdressen, "PersonenAdressen.PersonID = PersonenBase.ID", JOIN.Jointype.LeftOuter)]
    [JOIN(QBASE.PersonenAdressen, QBASE.AdressenBase, "AdressenBase.ID = PersonenAdressen.ID", JOIN.Jointype.LeftOuter)]
    [WHERE(QBASE.PersonenAdressen, "ID", " IS NULL ", " OR ", "(", QBASE.AdressenBase, "TechDatenGeloescht", " = 0 ", " AND ", QBASE.AdressenBase, "IstKorrespondenzanschrift", " = 1 ", ")"
        )]
    [WHERE(SEC.User, @"Kürzel NOT IN (N'####', N'NSUP')")]
    public class LoadPostfachBenutzer : LoadClassBase, IComparable, IComparable<LoadPostfachBenutzer>
    {
        [COLUMN("[User].ID")]
        public int ID { get; set; }
        public string Kürzel { get; set; }
        /// <summary>
        /// Falls back to the user's Kürzel when no person row joined; otherwise it gives first
        /// name, a space, then last name.
        /// </summary>
        [COLUMN("CASE WHEN PersonenBase.ID IS NULL THEN [User].Kürzel ELSE PersonenBase.NameVorname + ' ' + PersonenBase.NameNachname END")]
        public string Name { get; set; }

        [COLUMN("PersonenBase.Geschlecht")]
        public int? Geschlecht { get; set; }
        [COLUMN("PersonenBase.Geburtsdatum")]
        public DateTime? Geburtsdatum { get; set; }
        [COLUMN("TeilnehmerFotos.PictureData")]
        public byte[] FotoData { get; set; }

        /// <summary>
        /// LTRIM turns a value of only spaces into '', so a null, empty or blank Telefon1 switches
        /// to Telefon2.
        /// </summary>
        [COLUMN("CASE WHEN AdressenBase.KommunikationTelefon1 IS NULL OR LTRIM(AdressenBase.KommunikationTelefon1) = '' THEN AdressenBase.KommunikationTelefon2 ELSE AdressenBase.KommunikationTelefon1 END")]
        public string Telefon { get; set; }
        /// <summary>
        /// Same fallback as Telefon: EMail2 is used only when EMail1 is null or blank.
        /// </summary>
        [COLUMN("CASE WHEN AdressenBase.KommunikationEMail1 IS NULL OR LTRIM(AdressenBase.KommunikationEMail1) = '' THEN AdressenBase.KommunikationEMail2 ELSE AdressenBase.KommunikationEMail1 END")]
        public string Email { get; set; }

        [TOP(1)]
        [WHERE("[User].Kürzel =", " @p0 ")]
        public class LoadPostfachBenutzerByKürzel : LoadPostfachBenutzer { }
        /// <summary>
        /// Returns null when no user passing the class filters has that Kürzel.
        /// </summary>
        public static LoadPostfachBenutzer LoadByKürzel(QlDataContext db, string Kürzel)
        {
            return LoadClassBase.Load<LoadPostfachBenutzerByKürzel>(db, [Kürzel]).FirstOrDefault();
        }

        [TOP(1)]
        [WHERE("[User].ID =", " @p0 ")]
        public class LoadPostfachBenutzerByID : LoadPostfachBenutzer { }
        /// <summary>
        /// Returns null when no user passing the class filters has that ID.
        /// </summary>
        public static LoadPostfachBenutzer LoadByID(QlDataContext db, int ID)
        {
            return LoadClassBase.Load<LoadPostfachBenutzerByID>(db, [ID]).FirstOrDefault();
        }

        public static IEnumerable<LoadPostfachBenutzer> Load(QlDataContext db)
        {
            // No parameters, so the result is every user the class-level joins and filters admit.
            return LoadClassBase.Load<LoadPostfachBenutzer>(db, Array.Empty<object>());
        }


        /// <summary>
        /// The lambda reads db and ID from the tuple rather than from the method's parameters.
        /// </summary>
        public static LoadPostfachBenutzer LoadByIDSafe(QlDataContext db, int ID)
        {
            return QlDataContext.ExecuteFunction(new Tuple<QlDataContext, int>(db, ID), x => { return LoadPostfachBenutzer.LoadByID(x.Item1, x.Item2); });
        }

        public static LoadPostfachBenutzer LoadByKürzelSafe(QlDataContext db, string Kürzel)
        {
            return QlDataContext.ExecuteFunction(new Tuple<QlDataContext, string>(db, Kürzel), x => { return LoadPostfachBenutzer.LoadByKürzel(x.Item1, x.Item2); });
        }

        public static IEnumerable<LoadPostfachBenutzer> LoadSafe(QlDataContext db)
        {
            return QlDataContext.ExecuteFunction(db, x => { return LoadPostfachBenutzer.Load(x); });
        }

        public int CompareTo(object obj)
        {
            // Null or any other type makes this instance compare as greater.
            if (!(obj is LoadPostfachBenutzer))
            {
                return 1;
            }
            return ID.CompareTo(((LoadPostfachBenutzer)obj).ID);
        }
        public int CompareTo(LoadPostfachBenutzer other)
        {
            // A null other makes other?.ID null, and int.CompareTo(object) returns 1 for null,
            // matching the object overload.
            return ID.CompareTo(other?.ID);
        }
        /// <summary>
        /// Hash and equality both rest on ID only, so they stay consistent; objects with equal IDs
        /// but different names are equal.
        /// </summary>
        public override int GetHashCode()
        {
            return ID;
        }
        public override bool Equals(object obj)
        {
            return CompareTo(obj) == 0;
        }

        public override string ToString()
        {
            return Name + " (" + Kürzel + ")";
        }
    }
}
