using System.Collections.Generic;
using System;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Types.Enums;

namespace Priletra.life
{
    public partial class AIDAInterface
    {
        /// <summary>
        /// Herkunft of the attendance rows this interface writes.
        /// </summary>
        protected virtual Aw.AwHerkunft Herkunft => Aw.AwHerkunft.ZeiterfassungAIDA;

        /// <summary>
        /// The participations that overlap the period, with the participant's BA customer number
        /// and the order's number at its debtor as the assignment. A customer number held by more
        /// than one of them goes to FehlerKdnr, and nothing is loaded then.
        /// </summary>
        private void LoadPersonen(object zr)
        {
            var Zeitraum = (ZeitraumType)zr;
            using var db = new QlDataContext();
            var Tnv = db.Teilnahmeverlauf.Include(x => x.Teilnehmer.Referenznummern).Include(x => x.Auftrag)
                .Where(x => x.Teilnehmer != null && !x.TechDaten.Geloescht && x.Zeitraum.Von <= Zeitraum.Bis &&
                            (x.Zeitraum.Bis == null || x.Zeitraum.Bis >= Zeitraum.Von))
                .ToArray();
            var Doppelt = Tnv.Select(x => MainModule.GetReferenzNr(RefNrArten.BAKundenNr, x.Teilnehmer))
                .Where(x => x != null).GroupBy(x => x).Where(x => x.Count() > 1).SelectMany(x => x).ToArray();
            if (Doppelt.Any())
            {
                FehlerKdnr = Doppelt;
                return;
            }
            _Personen.AddRange(Tnv.Select(x => new AidaTn
            {
                Parent = this,
                TvID = x.ID,
                KdNr = MainModule.GetReferenzNr(RefNrArten.BAKundenNr, x.Teilnehmer),
                Nachname = x.Teilnehmer.Name?.Nachname,
                Vorname = x.Teilnehmer.Name?.Vorname,
                AIDAZuordnung = x.Auftrag?.AuftragsNrDebitor
            }));
            UpdatePersonen.Start();
        }

        /// <summary>
        /// Reads one file of times: each line is an exported person line
        /// (KdNr;Nachname;Vorname;Name;TvID;AIDAZuordnung) followed by Datum;Anwesenheit;Stunden,
        /// the attendance given by the key's symbol or name and the hours as a decimal number.
        /// </summary>
        private bool ImportZeiten(string Filename)
        {
            using var db = new QlDataContext();
            var Schluessel = db.Anwesenheitsschluessel.ToArray();
            var Nr = 0;
            foreach (var Zeile in System.IO.File.ReadAllLines(Filename))
            {
                Nr++;
                if (string.IsNullOrWhiteSpace(Zeile))
                    continue;
                var f = Zeile.Split(';');
                if (f.Length < 9 || !int.TryParse(f[4], out var TvID) || !DateTime.TryParse(f[6], out var Datum) ||
                    !decimal.TryParse(f[8], out var Stunden))
                    throw new ExceptionHandledException($"Zeile {Nr} hat nicht das erwartete Format.");
                var Tnv = db.Teilnahmeverlauf.Find(TvID) ??
                          throw new ExceptionHandledException($"Zeile {Nr}: Die Teilnahme {TvID} gibt es nicht.");
                var Key = Schluessel.FirstOrDefault(x => x.Symbol == f[7].Trim() || x.Bezeichnung == f[7].Trim()) ??
                          throw new ExceptionHandledException($"Zeile {Nr}: Die Anwesenheit \"{f[7]}\" gibt es nicht.");
                _Zeiten.Add(new AIDATime
                {
                    TnID = Tnv.TeilnehmerID, TvID = TvID, KdNr = f[0], Nachname = f[1], Vorname = f[2],
                    AIDAZuordnung = f[5], AuftragID = Tnv.AuftragID, AnwesenheitsID = Key.ID, Datum = Datum.Date,
                    Anwesenheit = f[7], Stunden = f[8], Minuten = (int)Math.Round(Stunden * 60)
                });
            }
            UpdateZeiten.Start();
            return true;
        }

        /// <summary>
        /// Writes each imported time as the attendance of its participation on its day (origin ID
        /// is the participation, so a new import of the day replaces it) and saves them together.
        /// </summary>
        private void SetAnwesenheiten()
        {
            using var db = new QlDataContext();
            foreach (var Zeit in Zeiten)
            {
                var AwError = Aw.Anwesenheiten.SetAnwesenheit(db, Zeit.TvID, Zeit.Datum, Zeit.Datum, Herkunft, Zeit.TvID,
                    new Aw.AwData { AWKey = db.Anwesenheitsschluessel.Find(Zeit.AnwesenheitsID), AwMinuten = Zeit.Minuten },
                    AuftragId: Zeit.AuftragID);
                if (AwError.Exception != null)
                    throw new ExceptionHandledException(AwError.Exception);
                if (AwError.FrozenSetDates.Any())
                    throw new ExceptionHandledException(AwError.MsgFrozenSetDetails(null));
            }
            db.SaveChanges();
        }
    }
}
