/*
 * A participant row for the monthly evaluation. It holds total hours, the Ausbildungsbegleitung
 * and SozPäd hours with their employer-contact shares, unprovided hours with reasons, intersected
 * hours and grouped entries. Both constructors create six group buckets for sizes 1 to 6, and
 * SetGroupCount writes an hours count into the bucket with the matching size.
 */
using Priletra.life.Content.Doku.Leistungserfassung;
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Linq;

namespace Priletra.life.Content.Auftrag.AsAflex.Kontingent
{
    public class TnModel : EvaluationTnModelBase
    {
        public TnModel() => InitializeGroups();

        public TnModel(Guid AbrechnungId, int TeilnahmeverlaufId, NameType Name, ZeitraumType Zeitraum, DateTime? Birthday, string ClientNumber) : base(AbrechnungId, TeilnahmeverlaufId, Name, Zeitraum, Birthday, ClientNumber) => InitializeGroups();


        public decimal Hours { get; set; }

        public decimal AusbildungsbegleitungHours { get; set; }

        public decimal AusbildungsbegleitungAgKontaktHours { get; set; }

        public decimal SozPädHours { get; set; }

        public decimal SozPädAgKontaktHours { get; set; }

        /// <summary>
        /// Each entry pairs hours with a reason; no constructor sets the array, so it stays null
        /// until assigned.
        /// </summary>
        public UnprovidedHoursModel[] UnprovidedHours { get; set; }

        public string Comment { get; set; }
        public bool IsAdditionalSozPädEntry { get; set; }

        public decimal IntersectedHours { get; set; }

        public decimal IntersectedAgKontaktHours { get; set; }

        public int IntersectedSozPädEntryCount { get; set; }

        /// <summary>
        /// Each grouping is keyed by a double; the constructors leave this and the array below
        /// null.
        /// </summary>
        public IGrouping<double, LeistungBaseViewModel>[] SozPädGruppenbetreuung { get; set; }

        public IGrouping<double, LeistungBaseViewModel>[] AusbBglGruppenbetreuung { get; set; }

        private void InitializeGroups()
            => Groups = new[]
            {
                new TnGroupModel(1),
                new TnGroupModel(2),
                new TnGroupModel(3),
                new TnGroupModel(4),
                new TnGroupModel(5),
                new TnGroupModel(6),
            };


        /// <summary>
        /// Single throws an InvalidOperationException for a size outside 1 to 6, so a size of 7
        /// fails here even though SufTnModel accepts it.
        /// </summary>
        public void SetGroupCount(int Size, decimal Value)
            => Groups.Single(x => x.Size == Size).HoursCount = Value;

        public TnGroupModel[] Groups { get; set; }
    }
}
