/*
 * Turns labelled documentation entries and their labels into print models that point at each
 * other. Each LabelPrintModel is built from a LabelViewModel first. Each LabelledEntryPrintModel
 * then copies its entry's display values and appends itself to the Einträge list of every label
 * whose Id the entry carries. The result is a two-way graph: an entry lists its labels, and each
 * label lists its entries.
 */
using Microsoft.EntityFrameworkCore;
using Raldero.Components.Media;
using Raldero.Enums;
using Raldero.Infrastructure;
using Raldero.Types.Enums;
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;

namespace Priletra.life.Content.Doku.Markierungen
{
    public class LabelledEntryPrintModel
    {
        public LabelledEntryPrintModel(LabelingEntryViewModel Model, IEnumerable<LabelPrintModel> Categories)
        {
            Bezeichnung = Model.Bezeichnung;
            AuftragId = Model.AuftragId;
            Auftrag = Model.AuftragName;
            MarkierungenText = String.Join(", ", Model.CategoryNames); ;
            Von = Model.DatumVon;
            Bis = Model.DatumBis;
            Zeitraum = new ZeitraumType(Von, Bis).ToString();
            Inhaltsauszug = Model.Eintrag;
            Herkunft = EnumHelper<HandlungsbedarfArten>.GetDisplayName(Model.Herkunft);
            HerkunftBeschreibung = EnumHelper<HandlungsbedarfArten>.GetDescription(Model.Herkunft)?.Replace("Handlungsbedarfe und Markierungen", "markierte Einträge");
            // Markierungen follows the order of Categories, not of CategoryIds, and skips ids that
            // match no label. The loop below instead needs exactly one label per id, because
            // Single throws otherwise. Categories is enumerated several times, so it must yield
            // the same LabelPrintModel instances each time, or the Einträge additions land on
            // objects the caller does not keep.
            Markierungen = Categories.Where(x => Model.CategoryIds.Contains(x.Id)).ToArray();
            foreach (var Id in Model.CategoryIds)
            {
                var Category = Categories.Single(x => x.Id == Id);
                Category.Einträge.Add(this);

            }
        }

        public string Bezeichnung { get; set; }

        public int AuftragId { get; set; }
        public string Auftrag { get; set; }
        public LabelPrintModel[] Markierungen { get; set; }
        public string MarkierungenText { get; set; }

        public DateTime? Von { get; set; }
        public DateTime? Bis { get; set; }
        public string Zeitraum { get; set; }
        public string Inhaltsauszug { get; set; }
        public string Herkunft { get; set; }
        public string HerkunftBeschreibung { get; set; }
    }

    public class LabelPrintModel
    {
        public List<LabelledEntryPrintModel> Einträge { get; set; } = [];

        public LabelPrintModel(LabelViewModel Model)
        {

            Bezeichnung = Model.Bezeichnung;
            Beschreibung = Model.Beschreibung;
            var color = ColorHelper.ConvertFromString(Model.Farbe);
            Farbe = ColorHelper.ToListLabelRgb(color.R, color.G, color.B);
            Id = Model.ID;
        }
        public string Bezeichnung { get; set; }
        public string Beschreibung { get; set; }
        public int Farbe { get; set; }
        public int Id { get; set; }
    }
}
