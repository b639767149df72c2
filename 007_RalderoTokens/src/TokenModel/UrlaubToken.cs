/*
 * Exposes one participation's vacation balance as a report placeholder: the days granted and the
 * days taken, both within the entitlement period that contains a reference date and in total up to
 * that date. LoadData runs a single SQL query and keeps its one result row in the Urlaub field,
 * and every reporting property reads that row. When no row comes back, each property gets null. A
 * token loaded through the base LoadData uses today as its reference date. GetValue with a year
 * argument builds a separate token whose reference date is 31 December of that year. The token
 * itself has no printable value, so it must be expanded with a member such as .Erworben.
 */
using Raldero.Types;
using Raldero.Types.Attributes;
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;

namespace Raldero.Tokens.TokenModel
{
    /// <summary>
    /// IStringParameter0 and IStringParameter1 let the placeholder be used with no argument or with
    /// one string argument; both paths end in GetValue(string).
    /// </summary>
    [DataType("Urlaub")]
    public class UrlaubToken : TokenBase, IStringParameter1<UrlaubToken>, IStringParameter0
    {
        /// <summary>
        /// Holds the result row of the most recent LoadData call. It is null before loading and
        /// also when the query returns no row, and then every property below builds its token from
        /// null values.
        /// </summary>
        private UrlaubSummen Urlaub;

        /// <summary>
        /// The key read back through PrimaryKeyInt is matched against tv.ID, the participation row,
        /// in the query's final WHERE clause.
        /// </summary>
        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.Teilnahme;

        /// <summary>
        /// Nothing is loaded here; the figures only exist after one of the LoadData overloads has
        /// run.
        /// </summary>
        public UrlaubToken(Tokenizer Tokenizer) : base(Tokenizer)
        {

        }

        [DontShowInReport]
        public override string PrimaryTokenname { get => "Urlaub"; }

        [DontShowInReport]
        public override bool IsRootToken
        {
            get { return false; }
        }
        [DontShowInReport]
        public override bool SupportsLoadData
        {
            get { return false; }
        }

        /// <summary>
        /// Parameterless access behaves like an empty argument and returns this token as already
        /// loaded.
        /// </summary>
        object IStringParameter0.GetValue()
        {
            return GetValue(null);
        }
        /// <summary>
        /// Resolves the optional year argument: null or empty returns this token unchanged, an
        /// integer Y returns a new token computed for 31 December of Y, and anything else returns
        /// null or throws, depending on SuppressExceptions.
        /// </summary>
        public UrlaubToken GetValue(string Param1)
        {
            if (string.IsNullOrEmpty(Param1))
            {
                return this;
            }
            // int.TryParse also accepts values such as "0" or "10000". These then make the
            // DateTime constructor inside the task throw, and that exception is not routed through
            // SuppressExceptions.
            if (int.TryParse(Param1, out int Year))
            {
                // A separate token is built so that the figures already loaded into this instance
                // stay unchanged.
                var NewToken = new UrlaubToken(Tokenizer);
                // GetValue is synchronous, so the async load runs on the thread pool and is
                // blocked on with Wait, and a failure there surfaces as an AggregateException. The
                // key is taken from this token's PrimaryKeyInt, so this token must already have
                // its primary key set.
                Task.Run(async () => { await NewToken.LoadData(PrimaryKeyInt, new DateTime(Year, 12, 31)); }).Wait();
                return NewToken;
            }
            // Only SuppressExceptions == true turns a non-numeric argument into null; false or a
            // missing Tokenizer leads to the throw.
            if (Tokenizer?.SuppressExceptions == true)
            {
                return null;
            }
            throw new ArgumentException("Der Parameterwert " + Param1 + " ist keine Jahreszahl.");
        }
        public override async Task LoadData(object PrimaryKey)
        {
            // The key is stored first because the next line reads it back through PrimaryKeyInt.
            this.PrimaryKey = PrimaryKey;
            // Today is the reference date, so the entitlement period reported is the one that is
            // running today.
            await LoadData(PrimaryKeyInt, DateTime.Today);
        }
        public async Task LoadData(int PrimaryKey, DateTime ReferenceDate)
        {
            // Attendance entries count as taken days as follows. Per date before @p0, only the
            // entry with the latest LetzteAenderung is used. It counts when its primary or
            // secondary key equals the vacation key from awk. It weighs 1.0 when the secondary key
            // is empty or equal to the primary key, otherwise 0.5. The date must also be a working
            // day: either DATEPART(dw) is 1 to 5, there is no AwAutomatik holiday and no
            // applicable HatRegelarbeitszeit = 0 schedule, or the first such schedule lists it.
            // Dates inside a booked Richtung = 1 row are skipped, so they are not counted twice.
            await using (var db = Tokenizer.NewDataContext())
            {
                // Urlaub rows with Richtung = 0 are granted days and rows with Richtung = 1 are
                // booked leave; each uses Tage2 when set, else Tage. In a schedule, Wochentag =
                // (dw+6)%7, so dw 1 maps to 0 and dw 7 to 6. A booked row is capped at the days
                // elapsed until @p0: a row that starts 6 days before @p0 with Tage 10 counts 6.
                // For the period figures, attendance starts at uzr.ZeitraumVon and booked rows are
                // also capped at the days from that start. When no granted row covers @p1, uzr
                // falls back to 1 January and 31 December of @p1's year, with Tage 0.
                Urlaub = (await db.ExecuteStoreQueryAsync<UrlaubSummen>(@"
SELECT ISNULL((SELECT SUM(CASE WHEN (Tage2 IS NULL) THEN (Tage+0.0) ELSE Tage2 END) as Tage
			   FROM QBASE.Urlaub
			   WHERE TechDatenGeloescht = 0 and Richtung = 0 AND PersonID = tv.ID AND ZeitraumVon < @p0
			   GROUP BY PersonID), 0) as GenemigtGesamt,
	   ISNULL((SELECT (CASE WHEN u.Urlaub IS NULL THEN 0.0 ELSE u.Urlaub END) + (CASE WHEN u2.Urlaub IS NULL THEN 0.0 ELSE u2.Urlaub END)
		FROM (SELECT awt.TeilnahmeverlaufID, SUM(CASE WHEN awt.AnwesenheitsschluesselSekundärID IS NULL OR awt.AnwesenheitsschluesselSekundärID = awt.AnwesenheitsschluesselID THEN 1.0 ELSE 0.5 END) as Urlaub
			  FROM (SELECT awt.Datum, MAX(awt.LetzteAenderung) as LetzteAenderung
					FROM ZALLELIO.AnwesenheitTn as awt
					JOIN (SELECT tv.ID, Auftraege.MandantenID AS MandantID
						  FROM QBASE.Auftraege
						  WHERE Auftraege.TechDatenGeloescht = 0 AND Auftraege.ID = tv.AuftragID
						  UNION ALL
						  SELECT tv.ID, MandantenMitarbeiter.MandantenId as MandantID
						  FROM QBASE.MandantenMitarbeiter
						  WHERE MandantenMitarbeiter.ID = tv.TeilnehmerID) as mid
					ON tv.ID = mid.ID
					LEFT OUTER JOIN QBASE.Feiertage as ft
					ON ft.Tag = awt.Datum AND ft.MandantID = mid.MandantID AND ft.TechDatenGeloescht = 0 AND ft.AwAutomatik = 1
					WHERE awt.TeilnahmeverlaufID = tv.ID AND (awt.AnwesenheitsschluesselID = awk.keyid or awt.AnwesenheitsschluesselSekundärID = awk.keyid) AND awt.Datum < @p0 AND
						  ((DATEPART(dw,awt.Datum) > 0 AND DATEPART(dw,awt.Datum) < 6 AND ft.ID IS NULL AND
							NOT EXISTS (SELECT 1
										FROM QBASE.Arbeitszeiten
										WHERE TechDatenGeloescht = 0 AND HatRegelarbeitszeit = 0 AND
											  (TeilnahmeverlaufID = tv.ID OR AuftragID = tv.AuftragID OR FirmaID = mid.MandantID) AND
											  ((GültigkeitszeitraumVon IS NULL OR GültigkeitszeitraumVon <= awt.Datum) AND
											   (GültigkeitszeitraumBis IS NULL OR GültigkeitszeitraumBis >= awt.Datum)))) OR
						   (EXISTS (SELECT 1
									FROM QBASE.ArbeitszeitenTage
									JOIN (SELECT TOP(1) *
										  FROM QBASE.Arbeitszeiten
										  WHERE TechDatenGeloescht = 0 AND HatRegelarbeitszeit = 0 AND
												(TeilnahmeverlaufID = tv.ID OR AuftragID = tv.AuftragID OR FirmaID = mid.MandantID) AND
												((GültigkeitszeitraumVon IS NULL OR GültigkeitszeitraumVon <= awt.Datum) AND
												 (GültigkeitszeitraumBis IS NULL OR GültigkeitszeitraumBis >= awt.Datum))
										  ORDER BY FirmaID, AuftragID, CASE WHEN GültigkeitszeitraumVon IS NULL THEN 2 ELSE 1 END, GültigkeitszeitraumVon) as z
									 ON ArbeitszeitenTage.ArbeitszeitID = z.ID
									 WHERE ArbeitszeitenTage.TechDatenGeloescht = 0 AND
										   ((IstAusnahme = 0 AND Wochentag = ((DATEPART(dw,awt.Datum)+6)%7) AND ft.ID IS NULL) OR
											(IstAusnahme = 1 AND Ausnahmedatum = awt.Datum AND NOT AusnahmeZeitVon = AusnahmeZeitBis))) AND
							NOT EXISTS (SELECT 1
										FROM QBASE.ArbeitszeitenTage
										JOIN (SELECT TOP(1) *
											  FROM QBASE.Arbeitszeiten
											  WHERE TechDatenGeloescht = 0 AND HatRegelarbeitszeit = 0 AND
													(TeilnahmeverlaufID = tv.ID OR AuftragID = tv.AuftragID OR FirmaID = mid.MandantID) AND
													((GültigkeitszeitraumVon IS NULL OR GültigkeitszeitraumVon <= awt.Datum) AND
													 (GültigkeitszeitraumBis IS NULL OR GültigkeitszeitraumBis >= awt.Datum))
											  ORDER BY FirmaID, AuftragID, CASE WHEN GültigkeitszeitraumVon IS NULL THEN 2 ELSE 1 END, GültigkeitszeitraumVon) as z
										ON ArbeitszeitenTage.ArbeitszeitID = z.ID
										WHERE ArbeitszeitenTage.TechDatenGeloescht = 0 AND
											  IstAusnahme = 1 AND Ausnahmedatum = awt.Datum AND AusnahmeZeitVon = AusnahmeZeitBis))) AND
						  NOT EXISTS (SELECT ID
									  FROM QBASE.Urlaub
									  WHERE TechDatenGeloescht = 0 AND PersonID = tv.ID AND Richtung = 1 AND ZeitraumVon <= awt.Datum AND ZeitraumBis >= awt.Datum)
					GROUP BY awt.TeilnahmeverlaufID, awt.Datum) as z
			  JOIN ZALLELIO.AnwesenheitTn as awt
			  ON awt.TeilnahmeverlaufID = tv.ID AND awt.Datum = z.Datum AND awt.LetzteAenderung = z.LetzteAenderung
			  GROUP BY awt.TeilnahmeverlaufID) as u
		FULL OUTER JOIN (SELECT PersonID, SUM(CASE WHEN (Tage2 IS NULL) THEN (CASE WHEN Tage > DATEDIFF(day, ZeitraumVon, @p0) THEN DATEDIFF(day, ZeitraumVon, @p0) ELSE (Tage+0.0) END) ELSE
																				 (CASE WHEN Tage2 > DATEDIFF(day, ZeitraumVon, @p0) THEN DATEDIFF(day, ZeitraumVon, @p0) ELSE Tage2 END) END) as Urlaub
						 FROM QBASE.Urlaub
						 WHERE TechDatenGeloescht = 0  AND Richtung = 1 AND PersonID = tv.ID AND ZeitraumVon < @p0
						 GROUP BY PersonID) as u2
		ON u.TeilnahmeverlaufID = u2.PersonID
		WHERE u.TeilnahmeverlaufID = tv.ID OR u2.PersonID = tv.ID), 0) as GenommenGesamt, ISNULL(uzr.Tage, 0) as GenemigtZeitraum,
	   ISNULL((SELECT (CASE WHEN u.Urlaub IS NULL THEN 0.0 ELSE u.Urlaub END) + (CASE WHEN u2.Urlaub IS NULL THEN 0.0 ELSE u2.Urlaub END)
		FROM (SELECT awt.TeilnahmeverlaufID, SUM(CASE WHEN awt.AnwesenheitsschluesselSekundärID IS NULL OR awt.AnwesenheitsschluesselSekundärID = awt.AnwesenheitsschluesselID THEN 1.0 ELSE 0.5 END) as Urlaub
			  FROM (SELECT awt.Datum, MAX(awt.LetzteAenderung) as LetzteAenderung
					FROM ZALLELIO.AnwesenheitTn as awt
					JOIN (SELECT tv.ID, Auftraege.MandantenID AS MandantID
						  FROM QBASE.Auftraege
						  WHERE Auftraege.TechDatenGeloescht = 0 AND Auftraege.ID = tv.AuftragID
						  UNION ALL
						  SELECT tv.ID, MandantenMitarbeiter.MandantenId as MandantID
						  FROM QBASE.MandantenMitarbeiter
						  WHERE MandantenMitarbeiter.ID = tv.TeilnehmerID) as mid
					ON tv.ID = mid.ID
					LEFT OUTER JOIN QBASE.Feiertage as ft
					ON ft.Tag = awt.Datum AND ft.MandantID = mid.MandantID AND ft.TechDatenGeloescht = 0 AND ft.AwAutomatik = 1
					WHERE awt.TeilnahmeverlaufID = tv.ID AND (awt.AnwesenheitsschluesselID = awk.keyid or awt.AnwesenheitsschluesselSekundärID = awk.keyid) AND awt.Datum >= uzr.ZeitraumVon AND awt.Datum < @p0 AND
						  ((DATEPART(dw,awt.Datum) > 0 AND DATEPART(dw,awt.Datum) < 6 AND ft.ID IS NULL AND
							NOT EXISTS (SELECT 1
										FROM QBASE.Arbeitszeiten
										WHERE TechDatenGeloescht = 0 AND HatRegelarbeitszeit = 0 AND
											  (TeilnahmeverlaufID = tv.ID OR AuftragID = tv.AuftragID OR FirmaID = mid.MandantID) AND
											  ((GültigkeitszeitraumVon IS NULL OR GültigkeitszeitraumVon <= awt.Datum) AND
											   (GültigkeitszeitraumBis IS NULL OR GültigkeitszeitraumBis >= awt.Datum)))) OR
						   (EXISTS (SELECT 1
									FROM QBASE.ArbeitszeitenTage
									JOIN (SELECT TOP(1) *
										  FROM QBASE.Arbeitszeiten
										  WHERE TechDatenGeloescht = 0 AND HatRegelarbeitszeit = 0 AND
												(TeilnahmeverlaufID = tv.ID OR AuftragID = tv.AuftragID OR FirmaID = mid.MandantID) AND
												((GültigkeitszeitraumVon IS NULL OR GültigkeitszeitraumVon <= awt.Datum) AND
												 (GültigkeitszeitraumBis IS NULL OR GültigkeitszeitraumBis >= awt.Datum))
										  ORDER BY FirmaID, AuftragID, CASE WHEN GültigkeitszeitraumVon IS NULL THEN 2 ELSE 1 END, GültigkeitszeitraumVon) as z
									 ON ArbeitszeitenTage.ArbeitszeitID = z.ID
									 WHERE ArbeitszeitenTage.TechDatenGeloescht = 0 AND
										   ((IstAusnahme = 0 AND Wochentag = ((DATEPART(dw,awt.Datum)+6)%7) AND ft.ID IS NULL) OR
											(IstAusnahme = 1 AND Ausnahmedatum = awt.Datum AND NOT AusnahmeZeitVon = AusnahmeZeitBis))) AND
							NOT EXISTS (SELECT 1
										FROM QBASE.ArbeitszeitenTage
										JOIN (SELECT TOP(1) *
											  FROM QBASE.Arbeitszeiten
											  WHERE TechDatenGeloescht = 0 AND HatRegelarbeitszeit = 0 AND
													(TeilnahmeverlaufID = tv.ID OR AuftragID = tv.AuftragID OR FirmaID = mid.MandantID) AND
													((GültigkeitszeitraumVon IS NULL OR GültigkeitszeitraumVon <= awt.Datum) AND
													 (GültigkeitszeitraumBis IS NULL OR GültigkeitszeitraumBis >= awt.Datum))
											  ORDER BY FirmaID, AuftragID, CASE WHEN GültigkeitszeitraumVon IS NULL THEN 2 ELSE 1 END, GültigkeitszeitraumVon) as z
										ON ArbeitszeitenTage.ArbeitszeitID = z.ID
										WHERE ArbeitszeitenTage.TechDatenGeloescht = 0 AND
											  IstAusnahme = 1 AND Ausnahmedatum = awt.Datum AND AusnahmeZeitVon = AusnahmeZeitBis))) AND
						  NOT EXISTS (SELECT ID
									  FROM QBASE.Urlaub
									  WHERE TechDatenGeloescht = 0 AND PersonID = tv.ID AND Richtung = 1 AND ZeitraumVon <= awt.Datum AND ZeitraumBis >= awt.Datum)
					GROUP BY awt.TeilnahmeverlaufID, awt.Datum) as z
			  JOIN ZALLELIO.AnwesenheitTn as awt
			  ON awt.TeilnahmeverlaufID = tv.ID AND awt.Datum = z.Datum AND awt.LetzteAenderung = z.LetzteAenderung
			  GROUP BY awt.TeilnahmeverlaufID) as u
		FULL OUTER JOIN (SELECT PersonID, SUM(Urlaub) as Urlaub
						 FROM (SELECT PersonID, (CASE WHEN (Tage2 IS NULL)
													  THEN (CASE WHEN Tage > DATEDIFF(day, ZeitraumVon, @p0)
																 THEN (CASE WHEN DATEDIFF(day, ZeitraumVon, @p0) > DATEDIFF(day, uzr.ZeitraumVon, @p0)
																			THEN DATEDIFF(day, uzr.ZeitraumVon, @p0)
																			ELSE DATEDIFF(day, ZeitraumVon, @p0)
																			END)
																  ELSE (CASE WHEN (Tage+0.0) > DATEDIFF(day, uzr.ZeitraumVon, ZeitraumBis)
																			 THEN DATEDIFF(day, uzr.ZeitraumVon, ZeitraumBis)
																			 ELSE (Tage+0.0)
																			 END)
																 END)
													  ELSE (CASE WHEN Tage2 > DATEDIFF(day, ZeitraumVon, @p0)
																 THEN (CASE WHEN DATEDIFF(day, ZeitraumVon, @p0) > DATEDIFF(day, uzr.ZeitraumVon, @p0)
																			THEN DATEDIFF(day, uzr.ZeitraumVon, @p0)
																			ELSE DATEDIFF(day, ZeitraumVon, @p0)
																			END)
																 ELSE (CASE WHEN Tage2 > DATEDIFF(day, uzr.ZeitraumVon, ZeitraumBis)
																			THEN DATEDIFF(day, uzr.ZeitraumVon, ZeitraumBis)
																			ELSE Tage2
																			END)
																 END)
													  END) as Urlaub
						 FROM QBASE.Urlaub
						 WHERE TechDatenGeloescht = 0  AND Richtung = 1 AND PersonID = tv.ID AND ZeitraumBis >= uzr.ZeitraumVon AND ZeitraumVon < @p0) as x
						 GROUP BY PersonID) as u2
		ON u.TeilnahmeverlaufID = u2.PersonID
		WHERE u.TeilnahmeverlaufID = tv.ID OR u2.PersonID = tv.ID), 0) as GenommenZeitraum, uzr.ZeitraumVon, uzr.ZeitraumBis
FROM QBASE.Teilnahmeverlauf as tv
LEFT OUTER JOIN (SELECT astv.ID, (SELECT TOP(1) ID
								  FROM ZALLELIO.AnwesenheitsschluesselMassnahmen as asm
								  WHERE asm.AuftragID = astv.AuftragID AND asm.IstUrlaubSchlüssel = 1
								  UNION ALL
								  SELECT TOP(1) asm.ID
								  FROM ZALLELIO.AnwesenheitsschluesselMandanten as asm
								  JOIN QBASE.MandantenMitarbeiter as mmi
								  ON mmi.MandantenId = asm.MandantID
								  WHERE mmi.ID = astv.TeilnehmerID AND asm.IstUrlaubSchlüssel = 1) as keyid
				 FROM QBASE.Teilnahmeverlauf as astv) as awk
ON tv.ID = awk.ID
LEFT OUTER JOIN (SELECT Teilnahmeverlauf.ID, MIN(ISNULL(Urlaub.ZeitraumVon, DATEFROMPARTS(YEAR(@p1), 1, 1))) as ZeitraumVon, MAX(ISNULL(Urlaub.ZeitraumBis, DATEFROMPARTS(YEAR(@p1), 12, 31))) as ZeitraumBis, SUM(CASE WHEN (Urlaub.ID IS NULL) THEN 0.0 WHEN (Tage2 IS NULL) THEN (Tage+0.0) ELSE Tage2 END) as Tage
				 FROM QBASE.Teilnahmeverlauf
				 LEFT OUTER JOIN QBASE.Urlaub
				 ON Urlaub.PersonID = Teilnahmeverlauf.ID AND Urlaub.TechDatenGeloescht = 0 AND Richtung = 0 AND Urlaub.ZeitraumVon < @p0 AND Urlaub.ZeitraumBis >= @p1
				 WHERE Teilnahmeverlauf.TechDatenGeloescht = 0
				 GROUP BY Teilnahmeverlauf.ID) as uzr
ON uzr.ID = tv.ID
WHERE tv.ID = @p2", ReferenceDate.AddDays(1), ReferenceDate, PrimaryKey)).FirstOrDefault();
            }
        }

        /// <summary>
        /// Reads GenemigtZeitraum: the granted days of all Richtung = 0 rows that start before the
        /// day after the reference date and end on or after the reference date.
        /// </summary>
        [Description("Der im Anspruchszeitraum erworbene Urlaubsanspruch in Tagen.")]
        public ZahlToken<double> Erworben => new ZahlToken<double>(Urlaub?.GenemigtZeitraum);

        /// <summary>
        /// Reads GenommenZeitraum: days taken from the period start up to and including the
        /// reference date, from attendance entries plus booked leave clipped to the period.
        /// </summary>
        [Description("Der im Anspruchszeitraum erworbene Urlaubsanspruch in Tagen.")]
        public ZahlToken<double> Genommen => new ZahlToken<double>(Urlaub?.GenommenZeitraum);

        /// <summary>
        /// Nullable subtraction: with no loaded row the result is null rather than zero; with 30
        /// granted and 12.5 taken it is 17.5.
        /// </summary>
        [Description("Der Resturlaub im Anspruchszeitraum in Tagen.")]
        public ZahlToken<double> Verbleibend => new ZahlToken<double>(Urlaub?.GenemigtZeitraum - Urlaub?.GenommenZeitraum);

        /// <summary>
        /// The bounds come from uzr and are formatted with "d"; they are the earliest start and
        /// latest end of the covering granted rows, or the calendar year of the reference date.
        /// </summary>
        [Description("Der im Anspruchszeitraum erworbene Urlaubsanspruch in Tagen.")]
        public ZeitraumToken Zeitraum => new ZeitraumToken(Tokenizer, Urlaub?.ZeitraumVon, Urlaub?.ZeitraumBis, "d");

        /// <summary>
        /// Unlike Erworben, this has no period filter: it sums every granted row starting on or
        /// before the reference date.
        /// </summary>
        [Description("Der gesamte erworbene Urlaubsanspruch in Tagen.", new string[] { "Gesamt.Erworben" })]
        public ZahlToken<double> GesamtErworben => new ZahlToken<double>(Urlaub?.GenemigtGesamt);

        /// <summary>
        /// All taken days up to and including the reference date, with no lower bound from the
        /// entitlement period.
        /// </summary>
        [Description("Der gesamte erworbene Urlaubsanspruch in Tagen.", new string[] { "Gesamt.Genommen" })]
        public ZahlToken<double> GesamtGenommen => new ZahlToken<double>(Urlaub?.GenommenGesamt);

        /// <summary>
        /// Total remainder across all granted and taken days; it is null when no row was loaded, as
        /// with Verbleibend.
        /// </summary>
        [Description("Der gesamte Resturlaub in Tagen.", new string[] { "Gesamt.Verbleibend" })]
        public ZahlToken<double> GesamtVerbleibend => new ZahlToken<double>(Urlaub?.GenemigtGesamt - Urlaub?.GenommenGesamt);

        /// <summary>
        /// A bare Urlaub placeholder has no printable value: it yields null when SuppressExceptions
        /// is true and throws otherwise, which tells the report author to pick a member.
        /// </summary>
        public override string ToString()
        {
            if (Tokenizer?.SuppressExceptions == true)
            {
                return null;
            }
            throw new ArgumentException("Der Urlaub-Platzhalter muss erweitert werden, z.B. mit .Erworben.");
        }
    }
}
