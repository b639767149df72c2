/*
 * Builds the choice list for a dialog that adds one competence to a group. The constructor picks
 * the fixed five-entry catalogue for the given KompetenzGruppen value and drops every entry whose
 * Value already appears as Teilkompetenz in the passed collection. The dialog's selection lands in
 * Teilkompetenz, which EigenschaftenGroupViewModel reads after an OK result. AvailableKompetenzen
 * is only set during construction, so later changes to the collection are not reflected.
 * ChangeTrackingEnabled returns false for this model.
 */
using Raldero.Components.Editors;
using Raldero.Components.UI;
using Raldero.Types.Enums;
using Priletra.life.Content.Bewerberprofil.ViewModels.Items;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Priletra.life.Content.Bewerberprofil.Editing
{
    public class AddSkillEditViewModel: ViewModelBase
    {
        /// <summary>
        /// ctor
        /// </summary>
        public AddSkillEditViewModel(KompetenzGruppen kompetenz, ObservableCollection<EigenschaftViewModel> teilkompetenzenListe)
        {
            SetAvailableKompetenzen(kompetenz, teilkompetenzenListe);
        }

        /// <summary>
        /// Teilkompetenz
        /// </summary>
        public string Teilkompetenz { get => GetValue<string>(); set => SetValue(value); }

        /// <summary>
        /// Liste aller auswählbaren Teilkompetenzen der in Kompetenz benannten Gruppe und welche noch nicht ausgewählt wurden
        /// </summary>
        public List<KompetenzEditorItem> AvailableKompetenzen { get => GetValue<List<KompetenzEditorItem>>(); set => SetValue(value); }

        /// <summary>
        /// Each KompetenzEditorItem pairs a display text with a stored Value in which umlauts are
        /// spelled out (for example "Zuverlässigkeit" and "Zuverlaessigkeit"). All matching against
        /// existing entries uses Value, never the display text.
        /// </summary>
        private void SetAvailableKompetenzen(KompetenzGruppen kompetenz, ObservableCollection<EigenschaftViewModel> teilkompetenzenListe)
        {
            // Starting with an empty list means a KompetenzGruppen value without a case below
            // yields an empty selection rather than null.
            var available = new List<KompetenzEditorItem>();
            switch (kompetenz)
            {
                case KompetenzGruppen.SozialeKompetenz:
                    available = new List<KompetenzEditorItem>()
                    {
                        new KompetenzEditorItem("Analyse- und Problemlösefähigkeit", "Analyse- und Problemloesefaehigkeit"),
                        new KompetenzEditorItem("Auffassungsfähigkeit/-gabe", "Auffassungsfaehigkeit/-gabe"),
                        new KompetenzEditorItem("Entscheidungsfähigkeit", "Entscheidungsfaehigkeit"),
                        new KompetenzEditorItem("Ganzheitliches Denken", "Ganzheitliches Denken"),
                        new KompetenzEditorItem("Organisationsfähigkeit", "Organisationsfaehigkeit")
                    };
                    break;
                case KompetenzGruppen.Fachkompetenz:
                    available = new List<KompetenzEditorItem>()
                    {
                        new KompetenzEditorItem("Einfühlungsvermögen", "Einfuehlungsvermoegen"),
                        new KompetenzEditorItem("Führungsfähigkeit", "Fuehrungsfaehigkeit"),
                        new KompetenzEditorItem("Kommunikationsfähigkeit", "Kommunikationsfaehigkeit"),
                        new KompetenzEditorItem("Kundenorientierung", "Kundenorientierung"),
                        new KompetenzEditorItem("Teamfähigkeit", "Teamfaehigkeit")
                    };
                    break;
                case KompetenzGruppen.Persönlichkeitsmerkmal:
                    available = new List<KompetenzEditorItem>()
                    {
                        new KompetenzEditorItem("Flexibilität", "Flexibilitaet"),
                        new KompetenzEditorItem("Kreativität", "Kreativitaet"),
                        new KompetenzEditorItem("Lernbereitschaft", "Lernbereitschaft"),
                        new KompetenzEditorItem("Sorgfalt/Genauigkeit", "Sorgfalt/Genauigkeit"),
                        new KompetenzEditorItem("Zuverlässigkeit", "Zuverlaessigkeit")
                    };
                    break;
                case KompetenzGruppen.MethodischeKompetenz:
                    available = new List<KompetenzEditorItem>()
                    {
                        new KompetenzEditorItem("Belastbarkeit", "Belastbarkeit"),
                        new KompetenzEditorItem("Eigeninitiative", "Eigeninitiative"),
                        new KompetenzEditorItem("Motivation/Leistungsbereitschaft", "Motivation/Leistungsbereitschaft"),
                        new KompetenzEditorItem("Selbständiges Arbeiten", "Selbstaendiges Arbeiten"),
                        new KompetenzEditorItem("Zielstrebigkeit/Ergebnisorientierung", "Zielstrebigkeit/Ergebnisorientierung")
                    };
                    break;
            }
            // For example, for SozialeKompetenz with an existing entry "Entscheidungsfaehigkeit",
            // four items remain. An existing "Teamfaehigkeit" matches nothing in that catalogue,
            // so all five stay.
            foreach (var item in teilkompetenzenListe)
            {
                // String == is an ordinal, case-sensitive comparison, so a stored key that differs
                // only in case or umlaut spelling is not treated as already chosen.
                var element = available.FirstOrDefault(x => x.Value == item.Teilkompetenz);
                if (!(element is null)) available.Remove(element);
            }
            // ToList produces a new list, so the view binds to a snapshot that is independent of
            // the source collection.
            AvailableKompetenzen = available.Where(x => !teilkompetenzenListe.Any(t => t.Teilkompetenz == x.Value)).ToList();
        }


        /// <inheritdoc/>
        protected override bool ChangeTrackingEnabled { get => false; }
    }
}
