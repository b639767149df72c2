/*
 * Presents one participant's SuF record as a read-only row mapped to spreadsheet cells. ReadValues
 * copies the identity fields from a SufTnModel. For each group size from 1 to 8 it then pulls the
 * matching group's count and per-participant minute share into a pair of properties, and it
 * derives TotalHours and TotalUE from all groups. The ExcelCell attributes place the values in row
 * 18 of sheet SuF_I for template versions up to 2, and in row 19 of sheet SuF from version 3,
 * where only the counts are mapped. WriteValues throws, so edits never flow back into the model.
 */
using Raldero.Components.Attributes;
using Raldero.Components.BaseClasses;
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Priletra.life.Content.Auftrag.AsAflex.Kontingent
{
    public class SufTnViewModel : SingleDataItemViewModel<SufTnModel>
    {
        public SufTnViewModel(SufTnModel OriginalItem) : base(OriginalItem) { }

        /// <summary>
        /// Diese Property wird ueber den Abrechnungs-Tn-View in der Form gesetzt.
        /// </summary>
        public bool ShowInReport 
        { 
            // Within this document, SufViewModel.UpdateVisibleTn copies this flag from the
            // matching Sbb participant and uses it to decide whether this row belongs to
            // VisibleTn.
            get => GetValue<bool>();
            set => SetValue(value);
        }

        /// <summary>
        /// Die TN wird nicht ueber die Form, sondern von Aussen in das Excel mit Formula einbetrag, wenn der Abrechnungsxml-Tn nicht im Teilnahmeverlaufsimport enthalten ist.
        /// </summary>
        public bool IsExtern
        {
            get
            {
                // True only when there is at least one AbrechnungTn id and no TeilnahmeverlaufId;
                // a null or empty id array makes this false even when no Teilnahmeverlauf is set.
                return HasAnforderung && TeilnahmeverlaufId == null;
            }
        }

        public bool HasAnforderung 
        {
            get
            {
                // A null array and an empty array both count as having no request.
                return AbrechnungTnIds != null && AbrechnungTnIds.Any(); 
            }
        }

        public Guid[] AbrechnungTnIds 
        { 
            // UpdateVisibleTn matches participants on the first element of this array, so the
            // order of the ids matters for that lookup.
            get => GetValue<Guid[]>();
            set => SetValue(value);
        }

        public Guid? AbrechnungId 
        {
            get => GetValue<Guid?>();
            set => SetValue(value);
        }

        public int? TeilnahmeverlaufId 
        { 
            get => GetValue<int?>(); 
            set => SetValue(value); 
        }

        public NameType Name 
        { 
            get => GetValue<NameType>();
            set => SetValue(value); 
        }

        public string NameDisplayText
        {
            get
            {
                // The text comes from NameType's own formatting of Name, not from Lastname and
                // Firstname below, which are copied separately in ReadValues.
                return Name.ToString(NameType.NameFormat.Nachname);
            }
        }

        /// <summary>
        /// The name parts and the customer number have cell mappings only up to template version 2;
        /// from version 3 on they are not exported.
        /// </summary>
        [ExcelCell("B18", "Nachname", "SuF_I", VersionTo = 2)]
        public string Lastname 
        {
            get => GetValue<string>(); 
            set => SetValue(value);
        }

        [ExcelCell("D18", "Vorname", "SuF_I", VersionTo = 2)]
        public string Firstname 
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public DateTime? Birthday 
        { 
            get => GetValue<DateTime?>();
            set => SetValue(value); 
        }

        [ExcelCell("F18", "Kd-Nr.", "SuF_I", VersionTo = 2)]
        public string ClientNumber 
        { 
            get => GetValue<string>();
            set => SetValue(value);
        }

        /// <summary>
        /// Each GroupCountN has two mappings: a count column on row 18 of SuF_I (G, I, K … U) for
        /// versions up to 2, and a single column on row 19 of SuF (G … N) from version 3.
        /// </summary>
        [ExcelCell("G18", "Anzahl SuF (Gruppengröße 8)", "SuF_I", VersionTo = 2)]
        [ExcelCell("G19", "Anzahl SuF 8 TN", "SuF", VersionFrom = 3)]
        public decimal GroupCount8
        {
            get => GetValue<decimal>();
            set => SetValue(value);
        }

        /// <summary>
        /// The formula attached for versions up to 2 evaluates to 0.75 × 60 / 8 = 5.625 minutes.
        /// The other ratio cells divide the same 45 minutes by their group size, for example 22.5
        /// for size 2 and 45 for size 1.
        /// </summary>
        [ExcelCell("H18", "maßnahmebezogener Anteil an SuF in Gruppen mit 8 TN in Minuten", "SuF_I", VersionTo = 2), ExcelCellFormula("(0,75*60)/8", VersionTo = 2)]
        public decimal GroupCount8Ratio
        {
            get => GetValue<decimal>();
            set => SetValue(value);
        }

        [ExcelCell("I18", "Anzahl SuF (Gruppengröße 7)", "SuF_I", VersionTo = 2)]
        [ExcelCell("H19", "Anzahl SuF 7 TN", "SuF", VersionFrom = 3)]
        public decimal GroupCount7
        {
            get => GetValue<decimal>();
            set => SetValue(value);
        }

        [ExcelCell("J18", "maßnahmebezogener Anteil an SuF in Gruppen mit 7 TN in Minuten", "SuF_I", VersionTo = 2), ExcelCellFormula("(0,75*60)/7", VersionTo = 2)]
        public decimal GroupCount7Ratio
        {
            get => GetValue<decimal>();
            set => SetValue(value);
        }

        [ExcelCell("K18", "Anzahl SuF (Gruppengröße 6)", "SuF_I", VersionTo = 2)]
        [ExcelCell("I19", "Anzahl SuF 6 TN", "SuF", VersionFrom = 3)]
        public decimal GroupCount6
        {
            get => GetValue<decimal>();
            set => SetValue(value);
        }

        [ExcelCell("L18", "maßnahmebezogener Anteil an SuF in Gruppen mit 6 TN in Minuten", "SuF_I", VersionTo = 2), ExcelCellFormula("(0,75*60)/6", VersionTo = 2)]
        public decimal GroupCount6Ratio
        {
            get => GetValue<decimal>();
            set => SetValue(value);
        }

        [ExcelCell("M18", "Anzahl SuF (Gruppengröße 5)", "SuF_I", VersionTo = 2)]
        [ExcelCell("J19", "Anzahl SuF 5 TN", "SuF", VersionFrom = 3)]
        public decimal GroupCount5
        {
            get => GetValue<decimal>();
            set => SetValue(value);
        }

        [ExcelCell("N18", "maßnahmebezogener Anteil an SuF in Gruppen mit 5 TN in Minuten", "SuF_I", VersionTo = 2), ExcelCellFormula("(0,75*60)/5", VersionTo = 2)]
        public decimal GroupCount5Ratio
        {
            get => GetValue<decimal>();
            set => SetValue(value);
        }

        [ExcelCell("O18", "Anzahl SuF (Gruppengröße 4)", "SuF_I", VersionTo = 2)]
        [ExcelCell("K19", "Anzahl SuF 4 TN", "SuF", VersionFrom = 3)]
        public decimal GroupCount4
        {
            get => GetValue<decimal>();
            set => SetValue(value);
        }

        [ExcelCell("P18", "maßnahmebezogener Anteil an SuF in Gruppen mit 4 TN in Minuten", "SuF_I", VersionTo = 2), ExcelCellFormula("(0,75*60)/4", VersionTo = 2)]
        public decimal GroupCount4Ratio
        {
            get => GetValue<decimal>();
            set => SetValue(value);
        }

        [ExcelCell("Q18", "Anzahl SuF (Gruppengröße 3)", "SuF_I", VersionTo = 2)]
        [ExcelCell("L19", "Anzahl SuF 3 TN", "SuF", VersionFrom = 3)]
        public decimal GroupCount3
        {
            get => GetValue<decimal>();
            set => SetValue(value);
        }

        [ExcelCell("R18", "maßnahmebezogener Anteil an SuF in Gruppen mit 3 TN in Minuten", "SuF_I", VersionTo = 2), ExcelCellFormula("(0,75*60)/3", VersionTo = 2)]
        public decimal GroupCount3Ratio
        {
            get => GetValue<decimal>();
            set => SetValue(value);
        }

        [ExcelCell("S18", "Anzahl SuF (Gruppengröße 2)", "SuF_I", VersionTo = 2)]
        [ExcelCell("M19", "Anzahl SuF 2 TN", "SuF", VersionFrom = 3)]
        public decimal GroupCount2
        {
            get => GetValue<decimal>();
            set => SetValue(value);
        }

        [ExcelCell("T18", "maßnahmebezogener Anteil an SuF in Gruppen mit 2 TN in Minuten", "SuF_I", VersionTo = 2), ExcelCellFormula("(0,75*60)/2", VersionTo = 2)]
        public decimal GroupCount2Ratio
        {
            get => GetValue<decimal>();
            set => SetValue(value);
        }

        [ExcelCell("U18", "Anzahl SuF (Gruppengröße 1)", "SuF_I", VersionTo = 2)]
        [ExcelCell("N19", "Anzahl SuF 1 TN", "SuF", VersionFrom = 3)]
        public decimal GroupCount1
        {
            get => GetValue<decimal>();
            set => SetValue(value);
        }

        [ExcelCell("V18", "maßnahmebezogener Anteil an SuF in Gruppen mit 1 TN in Minuten", "SuF_I", VersionTo = 2), ExcelCellFormula("(0,75*60)", VersionTo = 2)]
        public decimal GroupCount1Ratio
        {
            get => GetValue<decimal>();
            set => SetValue(value);
        }

        /// <summary>
        /// The sheet formula mirrors CalculateTotalHours. For 3 sessions in a group of 4 (3 × 11.25
        /// = 33.75 minutes) plus 1 session alone (45 minutes), it yields 78.75 / 60 = 1.3125 hours.
        /// </summary>
        [ExcelCell("W18", "∑ des vom Lehrenden realisierten SuF bezogen auf TN", "SuF_I", VersionTo = 2), ExcelCellFormula("(G18*H18+I18*J18+K18*L18+M18*N18+O18*P18+Q18*R18+S18*T18+U18*V18)/60", VersionTo = 2)]
        public decimal TotalHours
        {
            get => GetValue<decimal>();
            set => SetValue(value);
        }

        /// <summary>
        /// This uses the same minutes divided by 45 instead of 60 and has no cell mapping; in the
        /// example above, 78.75 / 45 = 1.75.
        /// </summary>
        public decimal TotalUE
        {
            get => GetValue<decimal>();
            set => SetValue(value);
        }

        /// <summary>
        /// Sums Count × Ratio over every group in the sequence, including any size outside 1 to 8
        /// that the eight property pairs do not show. It stores the minutes as 45-minute units and
        /// as hours, and an empty sequence gives zero for both.
        /// </summary>
        private void CalculateTotalHours(IEnumerable<SufTnGroupModel> Groups)
        {
            var minutes = Groups.Sum(x => x.Count * x.Ratio);
            TotalUE = minutes / 45;
            TotalHours = minutes / 60;
        }

        /// <summary>
        /// Takes the group whose Size equals the requested size. Single throws if Groups has none
        /// or several of that size, which stops ReadValues part-way with the earlier sizes already
        /// assigned. The results come back through ref parameters because properties cannot be
        /// passed by ref.
        /// </summary>
        private void SetGroupCount(int Size, IEnumerable<SufTnGroupModel> Groups, ref decimal GroupCountProperty, ref decimal GroupRatioProperty)
        {
            var item = Groups.Single(x => x.Size == Size);
            GroupCountProperty = item.Count;
            GroupRatioProperty = item.Ratio;
        }

        public override void ReadValues(SufTnModel Item)
        {
            // A null model leaves every property at its previous value.
            if (Item == null) return;

            AbrechnungTnIds = Item.AbrechnungTnIds;
            AbrechnungId = Item.AbrechnungId;
            TeilnahmeverlaufId = Item.TeilnahmeverlaufId;

            Name = Item.Name;
            Lastname = Item.Lastname;
            Firstname = Item.Firstname;
            Birthday = Item.Birthday;
            ClientNumber = Item.ClientNumber;

            // The temporaries are seeded from the current properties only because ref arguments
            // must be definitely assigned; SetGroupCount overwrites both values before they are
            // written back.
            var groupCount = GroupCount1;
            var groupRatio = GroupCount1Ratio;
            SetGroupCount(1, Item.Groups, ref groupCount, ref groupRatio);
            GroupCount1 = groupCount;
            GroupCount1Ratio = groupRatio;

            groupCount = GroupCount2;
            groupRatio = GroupCount2Ratio;
            SetGroupCount(2, Item.Groups, ref groupCount, ref groupRatio);
            GroupCount2 = groupCount;
            GroupCount2Ratio = groupRatio;

            groupCount = GroupCount3;
            groupRatio = GroupCount3Ratio;
            SetGroupCount(3, Item.Groups, ref groupCount, ref groupRatio);
            GroupCount3 = groupCount;
            GroupCount3Ratio = groupRatio;

            groupCount = GroupCount4;
            groupRatio = GroupCount4Ratio;
            SetGroupCount(4, Item.Groups, ref groupCount, ref groupRatio);
            GroupCount4 = groupCount;
            GroupCount4Ratio = groupRatio;

            groupCount = GroupCount5;
            groupRatio = GroupCount5Ratio;
            SetGroupCount(5, Item.Groups, ref groupCount, ref groupRatio);
            GroupCount5 = groupCount;
            GroupCount5Ratio = groupRatio;

            groupCount = GroupCount6;
            groupRatio = GroupCount6Ratio;
            SetGroupCount(6, Item.Groups, ref groupCount, ref groupRatio);
            GroupCount6 = groupCount;
            GroupCount6Ratio = groupRatio;

            groupCount = GroupCount7;
            groupRatio = GroupCount7Ratio;
            SetGroupCount(7, Item.Groups, ref groupCount, ref groupRatio);
            GroupCount7 = groupCount;
            GroupCount7Ratio = groupRatio;

            groupCount = GroupCount8;
            groupRatio = GroupCount8Ratio;
            SetGroupCount(8, Item.Groups, ref groupCount, ref groupRatio);
            GroupCount8 = groupCount;
            GroupCount8Ratio = groupRatio;

            // Totals are computed from the same Groups sequence just read, so they agree with the
            // eight count/ratio pairs as long as every group size lies between 1 and 8.
            CalculateTotalHours(Item.Groups);
        }

        public override void WriteValues(SufTnModel Item)
        {
            throw new NotSupportedException();
        }
    }
}
