/*
 * Turns goal view models into print objects. FeinzielPrintModel copies a goal's fields, resolves
 * its competency from a passed array and wraps each target link. FeinzielAufgabenPrintModel copies
 * a task group and keeps only tasks that have text, each as a FeinzielAufgabePrintModel. The
 * constructor never sets Aufgaben on FeinzielPrintModel, so it stays null until a caller assigns
 * it.
 */
using NLog.Targets.Wrappers;
using Priletra.life.Content.Doku.Zielzuordnung.ViewModels;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Managers;
using Priletra.life.Printing.Models;
using System.Linq;
using Priletra.life.Content.Doku.Feinziele.ViewModels;

namespace Priletra.life.Content.Doku.Feinziele.Models
{
    public class FeinzielAufgabenPrintModel
    {
        public FeinzielAufgabenPrintModel(AufgabenGroupViewModel item)
        {
            DisplayText = item.DisplayText;
            Art = item.Art;
            // Tasks with null or empty text are dropped: a group of three tasks with one blank
            // task prints two.
            Items = item.Items.Where(x => !string.IsNullOrEmpty(x.Aufgabe)).Select(x => new FeinzielAufgabePrintModel(x)).ToArray();
        }

        public string DisplayText { get; set; }

        public Raldero.Types.Enums.AufgabenArten Art { get; set; }

        /// <summary>
        /// Items is never null after construction, so this is false only when every task was
        /// filtered out.
        /// </summary>
        public bool HasItems => Items.Any();

        public FeinzielAufgabePrintModel[] Items { get; set; }
    }

    public class FeinzielAufgabePrintModel
    {
        public FeinzielAufgabePrintModel(AufgabeViewModel item)
        {
            Id = item.Id;
            FeinzielId = item.FeinzielId;
            Art = item.Art;
            Status = item.Status;
            Aufgabe = item.Aufgabe;
        }

        public int Id { get; set; }

        public long FeinzielId { get; set; }

        public Raldero.Types.Enums.AufgabenArten Art { get; set; }

        public Raldero.Types.Enums.AufgabenStatus Status { get; set; }

        public string Aufgabe { get; set; }

    }

    public class FeinzielPrintModel
    {
        public FeinzielPrintModel(
            FeinzielViewModel item,
            KompetenzModel[] kompetenzen
            ,EntryLinkDataViewModel[] zuordnungnen
            )
        {
            Id = item.Id;
            Bezeichnung = item.Name;
            Sichtbarkeit = item.Sichtbarkeit;
            Fortschritt = item.ErledigungProzent;
            TeilnahmeverlaufId = item.TeilnahmeverlaufId;
            // Gives null when no competency matches and throws when several share the id. The
            // kompetenzen array must not be null.
            Kompetenz = kompetenzen.SingleOrDefault(x => x.Id == item.KompetenzId);
            Zeitraum = item.Zeitraum;
            Status = item.Status;
            StatusGrund = item.StatusGrund;
            Ziel = item.Ziel;
            Kontrolle = item.Kontrolle;
            Ergebnis = item.Ergebnis;
            Bemerkungen = item.Bemerkungen;

            // One print model per link, in the given order. A null array throws here.
            ZielZuordnungen = zuordnungnen.Select(x => new ZielZuordnungPrintModel(x)).ToArray();
        }

        public long Id { get; set; }

        public string Bezeichnung { get; set; }

        public Raldero.Types.Enums.Sichtbarkeit Sichtbarkeit { get; set; }

        /// <summary>
        /// Takes the completion percentage unchanged as a decimal.
        /// </summary>
        public decimal Fortschritt { get; set; }

        public int TeilnahmeverlaufId { get; set; }

        public KompetenzModel Kompetenz { get; set; }

        public ZeitraumType Zeitraum { get; set; }

        public Raldero.Types.Enums.FeinzielStatus Status { get; set; }

        public string StatusGrund { get; set; }

        public string Ziel { get; set; }

        public string Kontrolle { get; set; }

        public string Ergebnis { get; set; }

        public string Bemerkungen { get; set; }

        /// <summary>
        /// Not filled by the constructor; it must be assigned separately before printing tasks.
        /// </summary>
        public FeinzielAufgabenPrintModel[] Aufgaben { get; set; }

        public ZielZuordnungPrintModel[] ZielZuordnungen { get; set; }


    }
}
