/*
 * Wraps one stored competence row (TeilnehmerprofilEigenschaften) for editing. ReadValues copies
 * Teilkompetenz, Gruppe and ID from the entity, and WriteValues copies the first two back; both
 * then reset the change tracker. Teilkompetenz holds the umlaut-free key. TeilkompetenzDisplayText
 * is looked up in the same per-group catalogue the add dialog uses and is recomputed whenever
 * Teilkompetenz is assigned. ID is never written back, and the two-argument constructor leaves it
 * at 0, which EigenschaftenGroupViewModel treats as not yet stored.
 */
using DevExpress.Mvvm.POCO;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using System.Collections.Generic;
using System.Linq;

namespace Priletra.life.Content.Bewerberprofil.ViewModels.Items
{
    /// <summary>
    /// DataItem der Kompetenzen/Eigenschaften im Bewerberprofil
    /// </summary>
    public class EigenschaftViewModel : SingleDbDataItemViewModel<TeilnehmerprofilEigenschaften>
    {
        /// <summary>
        /// std-ctor
        /// </summary>
        public EigenschaftViewModel() { }

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="item">db-entity <see cref="TeilnehmerprofilEigenschaften"/></param>
        public EigenschaftViewModel(TeilnehmerprofilEigenschaften item) => ReadValues(item);

        /// <inheritdoc/>
        public EigenschaftViewModel(KompetenzGruppen gruppe, string teilkompetenz)
        {
            // Gruppe is set before Teilkompetenz because the Teilkompetenz setter triggers the
            // display-text lookup. In the reverse order, that lookup would run against whatever
            // group was set before.
            Gruppe = gruppe;
            Teilkompetenz = teilkompetenz;
        }

        /// <inheritdoc/>
        public override bool SupportsTechDaten { get { return false; }  }

        /// <summary>
        /// Teilkompetenz
        /// </summary>
        public string Teilkompetenz { get => GetValue<string>(); set => SetValue(value, OnTeilkompetenzChanged); }

        /// <summary>
        /// Text der zum Teilkompetenz gehört
        /// </summary>
        public string TeilkompetenzDisplayText { get => GetValue<string>(); set => SetValue(value); }

        /// <summary>
        /// Gruppe (Kompetenzart) der Teilkompetenz if:
        /// SozialeKompetenz = 0,
        /// MethodischeKompetenz = 1,
        /// Fachkompetenz = 2,
        /// Persönlichkeitsmerkmal = 3
        /// </summary>
        public KompetenzGruppen Gruppe { get => GetValue<KompetenzGruppen>(); set => SetValue(value); }

        /// <summary>
        /// ID des Listenitems
        /// </summary>
        public int ID { get => GetValue<int>(); set => SetValue(value); }

        /// <inheritdoc/>
        public override void ReadValues(TeilnehmerprofilEigenschaften Item)
        {
            // Here Teilkompetenz is assigned before Gruppe, so the change callback may compute the
            // display text against the previous group. The explicit update below corrects this
            // once Gruppe is set.
            Teilkompetenz = Item.Teilkompetenz;
            // The entity stores the group as an int. A number with no case in
            // UpdateTeilkompetenzDisplayText leaves an empty display text.
            Gruppe = (KompetenzGruppen)Item.Gruppe;
            ID = Item.ID;
            UpdateTeilkompetenzDisplayText();
            // Resetting after every assignment makes the freshly read values count as unchanged.
            ResetChangeTracker();
        }

        /// <inheritdoc/>
        public override void WriteValues(TeilnehmerprofilEigenschaften Item)
        {
            // Each field is assigned only when it differs, so an unchanged field on the entity is
            // not touched.
            if (!Equals(Item.Teilkompetenz, Teilkompetenz)) Item.Teilkompetenz = Teilkompetenz;
            if (!Equals(Item.Gruppe, Gruppe)) Item.Gruppe = (int)Gruppe;
            ResetChangeTracker();
        }

        /// <summary>
        /// Resolves the display text for the current Gruppe and Teilkompetenz. For example,
        /// Persönlichkeitsmerkmal with "Zuverlaessigkeit" gives "Zuverlässigkeit". A key that is
        /// not in that group's catalogue, or null, gives "".
        /// </summary>
        private void UpdateTeilkompetenzDisplayText()
        {
            // Stays empty for group values without a case, which makes the lookup below return "".
            var items = new List<KompetenzEditorItem>();

            switch (Gruppe)
            {
                case KompetenzGruppen.SozialeKompetenz:
                    items = new List<KompetenzEditorItem>()
                    {
                        new KompetenzEditorItem("Analyse- und Problemlösefähigkeit", "Analyse- und Problemloesefaehigkeit"),
                        new KompetenzEditorItem("Auffassungsfähigkeit/-gabe", "Auffassungsfaehigkeit/-gabe"),
                        new KompetenzEditorItem("Entscheidungsfähigkeit", "Entscheidungsfaehigkeit"),
                        new KompetenzEditorItem("Ganzheitliches Denken", "Ganzheitliches Denken"),
                        new KompetenzEditorItem("Organisationsfähigkeit", "Organisationsfaehigkeit")
                    };
                    break;
                case KompetenzGruppen.Fachkompetenz:
                    items = new List<KompetenzEditorItem>()
                    {
                        new KompetenzEditorItem("Einfühlungsvermögen", "Einfuehlungsvermoegen"),
                        new KompetenzEditorItem("Führungsfähigkeit", "Fuehrungsfaehigkeit"),
                        new KompetenzEditorItem("Kommunikationsfähigkeit", "Kommunikationsfaehigkeit"),
                        new KompetenzEditorItem("Kundenorientierung", "Kundenorientierung"),
                        new KompetenzEditorItem("Teamfähigkeit", "Teamfaehigkeit")
                    };
                    break;
                case KompetenzGruppen.Persönlichkeitsmerkmal:
                    items = new List<KompetenzEditorItem>()
                    {
                        new KompetenzEditorItem("Flexibilität", "Flexibilitaet"),
                        new KompetenzEditorItem("Kreativität", "Kreativitaet"),
                        new KompetenzEditorItem("Lernbereitschaft", "Lernbereitschaft"),
                        new KompetenzEditorItem("Sorgfalt/Genauigkeit", "Sorgfalt/Genauigkeit"),
                        new KompetenzEditorItem("Zuverlässigkeit", "Zuverlaessigkeit")
                    };
                    break;
                case KompetenzGruppen.MethodischeKompetenz:
                    items = new List<KompetenzEditorItem>()
                    {
                        new KompetenzEditorItem("Belastbarkeit", "Belastbarkeit"),
                        new KompetenzEditorItem("Eigeninitiative", "Eigeninitiative"),
                        new KompetenzEditorItem("Motivation/Leistungsbereitschaft", "Motivation/Leistungsbereitschaft"),
                        new KompetenzEditorItem("Selbständiges Arbeiten", "Selbstaendiges Arbeiten"),
                        new KompetenzEditorItem("Zielstrebigkeit/Ergebnisorientierung", "Zielstrebigkeit/Ergebnisorientierung")
                    };
                    break;
            }
            // The match compares against Value, the stored key, with ordinal string equality.
            var element = items.FirstOrDefault(x => x.Value == Teilkompetenz);
            TeilkompetenzDisplayText = element is null ? "" : element.DisplayText;
        }

        /// <summary>
        /// Runs from the Teilkompetenz setter, so both the two-argument constructor and ReadValues
        /// refresh the display text through this path.
        /// </summary>
        private void OnTeilkompetenzChanged(string oldValue)
        {
            UpdateTeilkompetenzDisplayText();
        }
    }
}
