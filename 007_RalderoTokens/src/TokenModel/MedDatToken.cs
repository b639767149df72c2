/*
 * Loads a person's medical master record with its vaccinations, diagnoses, medication and
 * examinations in one query and republishes the parts as child tokens for reports. LoadData must
 * run first: it fills Data and every derived token property, and the Zust getter reads
 * Data.PersonId and the stored PrimaryKey. Zust instead loads responsibility assignments on demand
 * through its own data context and caches the last result.
 */
using System;
using System.Linq;
using Raldero.Types;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;
using Microsoft.EntityFrameworkCore;
using System.Threading.Tasks;
using System.ComponentModel;

namespace Raldero.Tokens.TokenModel
{
    [DataType("Medizinische Daten")]
    [Description("Daten aus den \"Medizinischen Daten\".")]
    public class MedDatToken : TokenBase
    {
        [Raldero.Types.Attributes.DontShowInReport()]
        public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.Person;

        /// <summary>
        /// Master record from LoadData; null before loading or when the person has none, and the
        /// value properties then wrap null.
        /// </summary>
        private MedDat Data;
        /// <summary>
        /// Every responsibility assignment of the person from the last Zust load, before the
        /// reference-date filter.
        /// </summary>
        private MedDatZuständigkeiten[] Zuständigkeiten;
        /// <summary>
        /// Cached Zust result, reused while its key matches the current person.
        /// </summary>
        private ZuständigkeitToken<MedDatZuständigkeiten> xk;

        public MedDatToken(Tokenizer tokenizer)
            : base(tokenizer)
        { }


        [Raldero.Types.Attributes.DontShowInReport()]
        public override string PrimaryTokenname => "MedDat";
        [Raldero.Types.Attributes.DontShowInReport()]
        public override bool SupportsLoadData => true;
        [Raldero.Types.Attributes.DontShowInReport()]
        public override bool IsRootToken => false;

        [Description("Das Gewicht in Kilogramm.")]
        public ZahlToken<double> Gewicht => new ZahlToken<double>(Data?.Gewicht);
        [Description("Die Größe in Zentimetern.")]
        public ZahlToken<double> Größe => new ZahlToken<double>(Data?.Größe);
        [Description("Die Blutgruppe.")]
        public TextToken Blutgruppe => new TextToken(Data?.Blutgruppe);
        [Description("Der Blutgruppe i.d.R. in mmHg.")]
        public TextToken Blutdruck => new TextToken(Data?.Blutdruck);
        [Description("Eine Einschätzung zur Belastbarkeit.")]
        public TextToken Belastbarkeit => new TextToken(Data?.Belastbarkeit);
        [Description("Erfasste Besonderheiten.")]
        public TextToken Besonderheiten => new TextToken(Data?.Besonderheiten);
        [Description("Bemerkungen, Notizen")]
        public TextToken Bemerkungen => new TextToken(Data?.Bemerkungen);
        [Description("Die Erstuntersuchung.")]
        [Raldero.Types.Attributes.DontShowInReport()]
        public MedDatUntersuchungToken ErstU { get; private set; }
        [Description("Die letzte Untersuchung.")]
        [Raldero.Types.Attributes.DontShowInReport()]
        public MedDatUntersuchungToken LetzteU { get; private set; }
        [Description("Die Abschlussuntersuchung.")]
        [Raldero.Types.Attributes.DontShowInReport()]
        public MedDatUntersuchungToken AbschlussU { get; private set; }
        [Description("Eine Liste aller Untersuchungen.")]
        public ListToken<MedDatUntersuchungToken> Untersuchungen { get; private set; }
        [Description("Anamnese: Primäre Behinderung(en).")]
        public ListToken<MedDatDiagnoseToken> BehPrimär { get; set; }
        [Description("Anamnese: Sekundäre Behinderung(en).")]
        public ListToken<MedDatDiagnoseToken> BehSekundär { get; set; }
        [Description("Anamnese: ChronischeErkrankung(en).")]
        public ListToken<MedDatDiagnoseToken> Chronisch { get; set; }
        [Description("Anamnese: Weitere Diagnose(n).")]
        public ListToken<MedDatDiagnoseToken> Diagnose { get; set; }
        [Description("Alle erfassten Impfungen.")]
        public ListToken<MedDatImpfungToken> Impfungen { get; set; }
        [Description("Angaben zu einer bestimmten Impfung. Der Name der Impfung (Feld Bezeichnung) oder das Verabreichungsdatum müssen als Parameter angegeben werden.")]
        public MedDatImpfungErwToken Impfung { get; set; }
        [Description("Ruft eine medizinische Zuständigkeit ab. Verwenden Sie als Parameter die Zuständigkeitsbezeichnung wie z.B. Bezugsperson.")]
        [Raldero.Types.Attributes.DontShowInReport()]
        public ZuständigkeitToken<MedDatZuständigkeiten> Zust
        {
            get
            {
                // Cache hit when the token was built for the same person; after LoadData for
                // another person the assignments are queried again.
                if (xk != null && xk.PrimaryKeyInt == Data.PersonId) return xk;
                // The async queries run on a pool thread and the getter blocks on Wait, since a
                // property getter cannot await; the context is disposed inside the task.
                Task.Run(async () =>
                {
                    await using var db = Tokenizer.NewDataContext();
                    Zuständigkeiten = await db.MedDatZuständigkeiten.Where(x =>
                        x.PersonID == Data.PersonId).ToArrayAsync();
                    var ZustArtIds = Zuständigkeiten.Select(x => x.ZustaendigkeitID).ToArray();
                    // This and the next two query results are not stored; they only make the
                    // context track the referenced Zustaendigkeiten, Mitarbeiter and Kontakte, so
                    // EF Core can fill matching navigation properties of the tracked assignments.
                    await db.Zustaendigkeiten.Where(x => ZustArtIds.Contains(x.ID)).ToArrayAsync();
                    // Only assignments that name an employee contribute IDs here; the next step
                    // does the same for contacts.
                    var ZustIds = Zuständigkeiten.Where(x => x.MitarbeiterID != null).Select(x => x.MitarbeiterID.Value).ToArray();
                    await db.Mitarbeiter.Where(x => ZustIds.Contains(x.ID)).ToArrayAsync();
                    ZustIds = Zuständigkeiten.Where(x => x.KontaktID != null).Select(x => x.KontaktID.Value).ToArray();
                    await db.Kontakte.Where(x => ZustIds.Contains(x.ID)).ToArrayAsync();
                }).Wait();
                // Only assignments whose Zeitraum contains the reference date reach the token,
                // while Zuständigkeiten keeps all of them.
                xk = new ZuständigkeitToken<MedDatZuständigkeiten>(Tokenizer, [.. (from x in Zuständigkeiten
                                                                                   where x.Zeitraum.Contains(Tokenizer.ReferenceDate)
                                                                                   select x)])
                { PrimaryKey = PrimaryKey };
                return xk;
            }
        }

        public override async Task LoadData(object PrimaryKey)
        {
            this.PrimaryKey = PrimaryKey;
            using var db = Tokenizer.NewDataContext();
            // Filtered includes drop soft-deleted child rows, AsNoTracking returns detached
            // entities, and FirstOrDefault gives null when the person has no record.
            MedDat? ddo = await (
                from t in db.MedDat.Include(x => x.Impfungen.Where(a => a.TechDaten.Geloescht == false))
                 .Include(x => x.Diagnosen.Where(a => a.TechDaten.Geloescht == false))
                 .Include(x => x.Impfungen.Where(a => a.TechDaten.Geloescht == false))
                 .Include(x => x.Medikation.Where(a => a.TechDaten.Geloescht == false))
                 .Include(x => x.Untersuchungen.Where(a => a.TechDaten.Geloescht == false))
                where t.PersonId == PrimaryKeyInt

                select t

                ).AsNoTracking().FirstOrDefaultAsync();
            Data = ddo;
            // ErstU and AbschlussU take the first examination of that type in loaded order; with
            // none, the token wraps a null entry.
            ErstU = GetUntersuchungToken(UntersuchungsartenEnum.EU);
            AbschlussU = GetUntersuchungToken(UntersuchungsartenEnum.ABU);
            // LetzteU is the examination with the latest Datum regardless of type, e.g. of three
            // examinations the newest one.
            LetzteU = new MedDatUntersuchungToken(Tokenizer, Data?.Untersuchungen?.OrderByDescending(x => x.Datum)?.FirstOrDefault());
            Untersuchungen = new ListToken<MedDatUntersuchungToken>(Tokenizer, Data?.Untersuchungen?.Select(x => new MedDatUntersuchungToken(Tokenizer, x)).ToArray());
            //Anamnese:
            BehPrimär = GetDiagnosen(ErkrankungsartenEnum.BehinderungPrimär);
            BehSekundär = GetDiagnosen(ErkrankungsartenEnum.BehinderungSekundär);
            Chronisch = GetDiagnosen(ErkrankungsartenEnum.ChronischeErkrankung);
            Diagnose = GetDiagnosen(ErkrankungsartenEnum.WeitereDiagnose);

            // The list is newest first by VerabreichtAm, while Impfung receives the unordered
            // collection for its parameter lookups.
            Impfungen = new ListToken<MedDatImpfungToken>(Tokenizer, Data?.Impfungen?.OrderByDescending(o => o.VerabreichtAm).Select(x => new MedDatImpfungToken(Tokenizer, x)).ToArray());
            Impfung = new MedDatImpfungErwToken(Tokenizer, Data?.Impfungen);
        }
        private MedDatUntersuchungToken GetUntersuchungToken(UntersuchungsartenEnum Art)
        => new MedDatUntersuchungToken(Tokenizer, Data?.Untersuchungen?.Where(x => x.Art == (int)Art)?.FirstOrDefault());

        /// <summary>
        /// Erkrankungsart is stored as an int and compared with the enum's numeric value; a null
        /// Data or Diagnosen passes a null array to ListToken.
        /// </summary>
        private ListToken<MedDatDiagnoseToken> GetDiagnosen(ErkrankungsartenEnum Art)
        => new ListToken<MedDatDiagnoseToken>(Tokenizer, Data?.Diagnosen?.Where(x => x.Erkrankungsart == (int)Art
        ).Select(x => new MedDatDiagnoseToken(Tokenizer, x)).ToArray()
        );

        /// <summary>
        /// Throws so that a bare placeholder without a member shows up as an error; with
        /// SuppressExceptions true it renders as null instead.
        /// </summary>
        public override string ToString()
            => Tokenizer?.SuppressExceptions == true ? null :
            throw new ArgumentException("Der Platzhalter 'Med' muss erweitert werden, z.B. mit .Blutgruppe oder .Impfung");
    }
}
