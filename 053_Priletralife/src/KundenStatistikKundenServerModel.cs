/*
 * Holds two data records for customer statistics. One describes a customer database, with fixed
 * name, server, connection and on/off dates plus settable status flags. The other gathers errors
 * of one date, kind and selection, and keeps a running total and a per-database count that can be
 * updated from several threads.
 */
namespace Priletra.life {

	using DevExpress.Data;
	using System;
	using System.Collections.Concurrent;

	public class KundenStatistikDatenbankDataModel {

		public readonly string Bezeichnung;
		public readonly string DBName;
		public readonly string ServerName;
		public readonly string Kunde;
		public readonly string Connectionstring;
		public readonly DateTime AnschaltDatum;
		public readonly DateTime? AbschaltDatum;

		public bool SnapshotKompatibel { get; set; }
		public bool IsDeaktivated { get; set; }

		public DateTime? LetzteAktivität { get; set; }

		/// <summary>
		/// The connection string comes before the customer argument here, unlike the field order,
		/// so positional string arguments must follow this order.
		/// </summary>
		public KundenStatistikDatenbankDataModel(string Bezeichnung,
												 string DBName,
												 string ServerName,
												 string Connectionstring,
												 string Kunde,
												 DateTime AnschaltDatum,
												 DateTime? AbschaltDatum) {
			this.Kunde = Kunde;
			this.DBName = DBName;
			this.ServerName = ServerName;
			this.Bezeichnung = Bezeichnung;
			this.Connectionstring = Connectionstring;
			this.AnschaltDatum = AnschaltDatum;
			this.AbschaltDatum = AbschaltDatum;
		}
	}

	public class KundenStatistikFehlerDataModel {

		public KundenStatistikFehlerDataModel(DateTime Datum, string Art, string Auswahl, string Fehlermeldung) {
			this.Datum = Datum;
			this.Art = Art;
			this.Auswahl = Auswahl;
			this.Fehlermeldung = Fehlermeldung;
			_Anzahl = 0;
		}

		public DateTime Datum { get; set; }
		public string Art { get; set; }
		public string Auswahl { get; set; }
		public string Fehlermeldung { get; set; }
		int _Anzahl;
		public int Anzahl => _Anzahl;

		public ConcurrentDictionary<string, int> AnzahlProDatenbank = new ConcurrentDictionary<string, int>();

		/// <summary>
		/// Adds to the total atomically, then inserts or adds to the database's entry; for example,
		/// ("A", 3) then ("A", 2) gives Anzahl 5 and AnzahlProDatenbank["A"] 5.
		/// </summary>
		public void AddAnzahl(string DbName, int NeueFehler) {
			System.Threading.Interlocked.Add(ref _Anzahl, NeueFehler);
			AnzahlProDatenbank.AddOrUpdate(DbName, NeueFehler, (_, Fehler) => NeueFehler + Fehler);
		}
	}
}
