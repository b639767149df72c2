using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Raldero.Components;
using Raldero.Types.Enums;


namespace Priletra.life
{
    /// <summary>
    /// Carries the texts of the final goal agreement into the outcome fields and marks each
    /// carried-over text as deleted.
    /// </summary>
    public class ZvErgebnisSyncManager 
    {
        /// <summary>
        /// Works on its own data context, so the view model fields change in memory while only the
        /// content flags are saved here.
        /// </summary>
        internal async Task CheckAndSyncFieldsAsync(ErgebnisViewModelBase ErgebnisViewModel, int TeilnahmeverlaufID)
        {
            await using (QlDataContext db = new QlDataContext())
            {
                var AbschlussZVs = await db.Zielvereinbarungen
                    .Where(x => x.TeilnahmeverlaufID == TeilnahmeverlaufID 
                        && x.TechDaten.Geloescht == false && x.TechDaten.Archiviert == false
                        && x.LuVTyp == (int)LuvTypen.Abschluss)
                    .OrderBy(x => x.TechDaten.GeaendertDatum ?? x.TechDaten.ErstelltDatum).ToArrayAsync();
                // With several final agreements the last one after sorting wins; none means
                // nothing is changed or saved.
                Priletra.life.data.EntityClasses.Zielvereinbarungen AbschlussZV = AbschlussZVs.LastOrDefault();

                if (AbschlussZV != null)
                {
                    var ZielvereinbarungInhaltQuery = db.ZielvereinbarungenInhalte.Where(x => x.ZielvereinbarungID == AbschlussZV.ID);

                    // Collects whether any content was taken over, so the database is written only
                    // when something changed.
                    bool syncNeeded = false;
                    if (ErgebnisViewModel is ErgebnisAbhViewModel)
                    {
                        // Zielvereinbarung Inhalt "Abschließende Aussagen zum Verbleib sowie zur Eingliederung (insbesondere zu vereinbarten Zielen, erreichten Zielen und weiterführenden Maßnahmen)" (LuvInhaltTypen.AussagenVerbleib_Vermerk)
                        // soll in Ergebnis "Verbleib / Arbeitsmarktintegration" - "Allgemeine Aussagen" evtl. Inhalte in Feld String1 übernommen werden, wenn dieser Inhalt im ZV angegeben wurde.
                        var target = ((ErgebnisAbhViewModel)ErgebnisViewModel).AussagenVerbleib;
                        // The target is passed by ref and written back, because properties cannot
                        // be passed by ref.
                        syncNeeded |= AssignZvInhaltToTargetField(LuvInhaltTypen.AussagenVerbleib_Vermerk, ZielvereinbarungInhaltQuery, ref target, nameof(ErgebnisAbhViewModel.AussagenVerbleib));
                        ((ErgebnisAbhViewModel)ErgebnisViewModel).AussagenVerbleib = target;
                    }
                    else if (ErgebnisViewModel is ErgebnisAhjViewModel)
                    {
                        // Zielvereinbarung Inhalt "Ziele für die abschließende Sozialpädagogische Beratung (SpB) im aktuellen Kalenderjahr und möglicher Übergang in Angebote aus SHT 3.2 „Sozialpädagogische Stabilisierung“." (LuvInhaltTypen.Ziel_Vereinbarung)
                        // soll in Ergebnis "AHJ" - "Abschlussgespräch" - "Abschließende SpB im aktuellen Kalenderjahr" - "Ziele" evtl. Inhalte in Feld String1 übernommen werden, wenn dieser Inhalt im ZV angegeben wurde.
                        var target = ((ErgebnisAhjViewModel)ErgebnisViewModel).String1;
                        syncNeeded |= AssignZvInhaltToTargetField(LuvInhaltTypen.Ziel_Vereinbarung, ZielvereinbarungInhaltQuery, ref target, nameof(ErgebnisAhjViewModel.String1));
                        ((ErgebnisAhjViewModel)ErgebnisViewModel).String1 = target;

                        // Zielvereinbarung Inhalt "Ausblick für das neue Jahr: Hier werden nach der Durchführung des Präsentation-Moduls verabredeten Maßnahmen benannt. Dabei sind bereits solche zu nennen, die erst im neuen Jahr stattfinden werden." (LuvInhaltTypen.AbschlussZV_AusblickNeuesJahr)
                        // soll in Ergebnis "AHJ" - "Abschlussgespräch" - "SpB im neuen Kalenderjahr vorgesehen" - "Präsentation, Verlauf und Teilnehmendenorientierung" evtl. Inhalte in Feld String2 übernommen werden, wenn dieser Inhalt im ZV angegeben wurde.
                        target = ((ErgebnisAhjViewModel)ErgebnisViewModel).String2;
                        syncNeeded |= AssignZvInhaltToTargetField(LuvInhaltTypen.AbschlussZV_AusblickNeuesJahr, ZielvereinbarungInhaltQuery, ref target, nameof(ErgebnisAhjViewModel.String2));
                        ((ErgebnisAhjViewModel)ErgebnisViewModel).String2 = target;
                        
                        // Zielvereinbarung Inhalt (LuvInhaltTypen.Beratungsinhalte), evtl. Inhalte in Feld String3 übernommen werden, wenn dieser Inhalt im ZV angegeben wurde.
                        target = ((ErgebnisAhjViewModel)ErgebnisViewModel).String3;
                        syncNeeded |= AssignZvInhaltToTargetField(LuvInhaltTypen.Beratungsinhalte, ZielvereinbarungInhaltQuery, ref target, nameof(ErgebnisAhjViewModel.String3));
                        ((ErgebnisAhjViewModel)ErgebnisViewModel).String3 = target;
                    }
                    else if (ErgebnisViewModel is ErgebnisAsaflexvViewModel)
                    {
                        // Zielvereinbarung Inhalt "Abschließende Aussagen zum Verbleib sowie zur Eingliederung (insbesondere zu vereinbarten Zielen, erreichten Zielen und weiterführenden Maßnahmen)" (LuvInhaltTypen.AussagenVerbleib_Vermerk)
                        // soll in Ergebnis "Verbleib / Arbeitsmarktintegration" - "Allgemeine Aussagen" evtl. Inhalte in Feld String1 übernommen werden, wenn dieser Inhalt im ZV angegeben wurde.
                        var target = ((ErgebnisAsaflexvViewModel)ErgebnisViewModel).String1;
                        syncNeeded |= AssignZvInhaltToTargetField(LuvInhaltTypen.AussagenVerbleib_Vermerk, ZielvereinbarungInhaltQuery, ref target, nameof(ErgebnisAsaflexvViewModel.String1));
                        ((ErgebnisAsaflexvViewModel)ErgebnisViewModel).String1 = target;
                    }
                    else if (ErgebnisViewModel is ErgebnisAsaViewModel)
                    {
                        // Zielvereinbarung Inhalt "Abschließende Aussagen zum Verbleib sowie zur Eingliederung (insbesondere zu vereinbarten Zielen, erreichten Zielen und weiterführenden Maßnahmen)" (LuvInhaltTypen.AussagenVerbleib_Vermerk)
                        // soll in Ergebnis "Verbleib / Arbeitsmarktintegration" - "Allgemeine Aussagen" evtl. Inhalte in Feld String3 übernommen werden, wenn dieser Inhalt im ZV angegeben wurde.
                        var target = ((ErgebnisAsaViewModel)ErgebnisViewModel).String3;
                        syncNeeded |= AssignZvInhaltToTargetField(LuvInhaltTypen.AussagenVerbleib_Vermerk, ZielvereinbarungInhaltQuery, ref target, nameof(ErgebnisAsaViewModel.String3));
                        ((ErgebnisAsaViewModel)ErgebnisViewModel).String3 = target;

                        // Zielvereinbarung Inhalt (LuvInhaltTypen.AussagenVerbleib_Fix), evtl. Inhalte in Feld AussagenVerbleib übernommen werden, wenn dieser Inhalt im ZV angegeben wurde.
                        target = ((ErgebnisAsaViewModel)ErgebnisViewModel).AussagenVerbleib;
                        syncNeeded |= AssignZvInhaltToTargetField(LuvInhaltTypen.AussagenVerbleib_Fix, ZielvereinbarungInhaltQuery, ref target, nameof(ErgebnisAsaViewModel.AussagenVerbleib));
                        ((ErgebnisAsaViewModel)ErgebnisViewModel).AussagenVerbleib = target;
                    }
                    else if (ErgebnisViewModel is ErgebnisAusbBBWViewModel)
                    {
                        // Zielvereinbarung Inhalt (LuvInhaltTypen.Taetigkeit), evtl. Inhalte in Feld Taetigkeit übernommen werden, wenn dieser Inhalt im ZV angegeben wurde.
                        var target = ((ErgebnisAusbBBWViewModel)ErgebnisViewModel).Taetigkeit;
                        syncNeeded |= AssignZvInhaltToTargetField(LuvInhaltTypen.Taetigkeit, ZielvereinbarungInhaltQuery, ref target, nameof(ErgebnisAusbBBWViewModel.Taetigkeit));
                        ((ErgebnisAusbBBWViewModel)ErgebnisViewModel).Taetigkeit = target;

                        // Zielvereinbarung Inhalt (LuvInhaltTypen.AussagenVerbleib_Fix), evtl. Inhalte in Feld AussagenVerbleib übernommen werden, wenn dieser Inhalt im ZV angegeben wurde.
                        target = ((ErgebnisAusbBBWViewModel)ErgebnisViewModel).AussagenVerbleib;
                        syncNeeded |= AssignZvInhaltToTargetField(LuvInhaltTypen.AussagenVerbleib_Fix, ZielvereinbarungInhaltQuery, ref target, nameof(ErgebnisAusbBBWViewModel.AussagenVerbleib));
                        ((ErgebnisAusbBBWViewModel)ErgebnisViewModel).AussagenVerbleib = target;
                    }
                    else if (ErgebnisViewModel is ErgebnisBbaViewModel)
                    {
                        // Zielvereinbarung Inhalt "Abschließende Aussagen zum Verbleib sowie zur Eingliederung (insbesondere zu vereinbarten Zielen, erreichten Zielen und weiterführenden Maßnahmen)" (LuvInhaltTypen.AussagenVerbleib_Vermerk)
                        // soll in Ergebnis "Verbleib / Arbeitsmarktintegration" - "Allgemeine Aussagen" evtl. Inhalte in Feld String1 übernommen werden, wenn dieser Inhalt im ZV angegeben wurde.
                        var target = ((ErgebnisBbaViewModel)ErgebnisViewModel).String1;
                        syncNeeded |= AssignZvInhaltToTargetField(LuvInhaltTypen.AussagenVerbleib_Vermerk, ZielvereinbarungInhaltQuery, ref target, nameof(ErgebnisBbaViewModel.String1));
                        ((ErgebnisBbaViewModel)ErgebnisViewModel).String1 = target;
                    }
                    else if (ErgebnisViewModel is ErgebnisBaeViewModel)
                    {
                        // ZV-Inhalt (22) "Zusammenfassung des Ergebnisses im Bereich..."
                        // wird in Ergebnis (123) "Tätigkeitsbereich" - "Zusammenfassung des Ergebnisses im Bereich..." mit der Vermittlungsart "AsA verlängert" übernommen!
                        var target = ((ErgebnisBaeViewModel)ErgebnisViewModel).Tätigkeitsbereich;
                        syncNeeded |= AssignZvInhaltToTargetField(LuvInhaltTypen.AbschlussZusammenfassungErgebnis, ZielvereinbarungInhaltQuery, ref target, nameof(ErgebnisBaeViewModel.Tätigkeitsbereich));
                        ((ErgebnisBaeViewModel)ErgebnisViewModel).Tätigkeitsbereich = target;
                    }
                    else if (ErgebnisViewModel is EntwicklungPerjufViewModel)
                    {
                        // ZV-Inhalt (13) "Tätigkeit"
                        // wird in Ergebnis / Entwicklung (13) "Personalbezogene Empfehlungen" Bemerkungen hinzugefügt
                        var target = ((EntwicklungPerjufViewModel)ErgebnisViewModel).PersBemerkungen;
                        syncNeeded |= AssignZvInhaltToTargetField(LuvInhaltTypen.Taetigkeit, ZielvereinbarungInhaltQuery, ref target, nameof(EntwicklungPerjufViewModel.PersBemerkungen));
                        ((EntwicklungPerjufViewModel)ErgebnisViewModel).PersBemerkungen = target;
                    }

                    // Saving writes the deleted flags; without it the same texts would be appended
                    // again on the next run.
                    if (syncNeeded)
                        await db.SaveChangesAsync();
                }
            }
        }

        /// <summary>
        /// Appends the first matching content to the field and marks it deleted, returning true
        /// only when it took something over.
        /// </summary>
        private bool AssignZvInhaltToTargetField(LuvInhaltTypen LuvInhaltTyp,
            IQueryable<Priletra.life.data.EntityClasses.ZielvereinbarungenInhalte> ZielvereinbarungInhaltQuery,
            ref string TargetField, string FieldName)
        {
            // Per content type only the lowest ID is taken; further contents of that type stay
            // untouched.
            ZielvereinbarungenInhalte ZielvereinbarungInhalt = ZielvereinbarungInhaltQuery.Where(x => x.Art == (int)LuvInhaltTyp).OrderBy(x => x.ID).FirstOrDefault();
            // A content that was already marked deleted counts as taken over and is never appended
            // twice.
            if (ZielvereinbarungInhalt != null && !ZielvereinbarungInhalt.TechDaten.Geloescht)
            {
                if (string.IsNullOrEmpty(TargetField))
                {
                    TargetField = ZielvereinbarungInhalt.Wert;
                }
                else
                {
                    // An existing text is kept and separated by a blank line, e.g. "A" and "B"
                    // become "A\r\n\r\nB" on Windows.
                    TargetField = TargetField + Environment.NewLine + Environment.NewLine + ZielvereinbarungInhalt.Wert;
                }

                var techDaten = ZielvereinbarungInhalt.TechDaten;
                // Marking as deleted instead of removing keeps the text in the agreement record
                // while preventing another takeover.
                techDaten.Geloescht = true;
                techDaten.GeloeschtDatum = DateTime.Now;
                techDaten.GeloeschtUser = "SYS";

                Log.Info($"{nameof(ZvErgebnisSyncManager)} - {nameof(AssignZvInhaltToTargetField)} {LuvInhaltTyp} in Ergebnis {FieldName} übernommen.");
                return true;
            }
            return false;
        }
    }
}
