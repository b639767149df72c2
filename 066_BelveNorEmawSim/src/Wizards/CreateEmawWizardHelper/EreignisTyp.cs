/*
 * Represents one selectable event kind in a wizard, built from a base kind, an optional corrected
 * kind and a list of candidate referenced events, each with a Senden flag. When the base kind is
 * Korrektur, the name and the Bezug and TN flags come from the corrected kind, unless the
 * constructor supplies overrides. SendAll presents the items' flags as one three-state value for
 * binding, and RaiseSendenChange reports changes to listeners.
 */
using BelveNor.EmawSim.Enumerationen;
using BelveNor.EmawSim.HelperClasses;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace BelveNor.EmawSim.Wizards.CreateEmawWizardHelper
{
    public class EreignisTyp : INotifyPropertyChanged
    {

        private readonly string _OverwriteBeschreibung;
        private readonly string _OverwriteBezeichnung;
        /// <summary>
        /// Set only while the SendAll setter loops over the items, so that RaiseSendenChange stays
        /// silent until the loop has finished.
        /// </summary>
        private bool _AllChanging = false;

        internal readonly bool? FixedBezug = null;
        private readonly bool? FixedTnBezug = null;

        public readonly BAEreignisse? KorrekturTyp;
        public readonly BAEreignisse? BasisTyp;
        /// <summary>
        /// For example, base Korrektur with corrected kind X gives "Korrektur von " followed by X's
        /// name.
        /// </summary>
        public string Bezeichnung => _OverwriteBezeichnung ?? ((BasisTyp == BAEreignisse.Korrektur ? "Korrektur von " : "") + (BasisTyp == BAEreignisse.Korrektur ? KorrekturTyp : BasisTyp).GetEmawBezeichnung());
        public bool HatBezug => FixedBezug ??
            (BasisTyp == BAEreignisse.Korrektur ? KorrekturTyp : BasisTyp).IsBezugEreignis();
        /// <summary>
        /// For Zustimmung or Ablehnung, the result depends on the data: it is true if any
        /// referenced event has a non-blank TnCoSachId, so Bezüge must be set.
        /// </summary>
        public bool HatTnBezug => FixedTnBezug ??
            (BasisTyp == BAEreignisse.Zustimmung || BasisTyp == BAEreignisse.Ablehnung ? Bezüge.Any(b => !string.IsNullOrWhiteSpace(b.BezugEreignis.TnCoSachId)) : (BasisTyp == BAEreignisse.Korrektur ? KorrekturTyp : BasisTyp).IsTnEreignis());
        public string Beschreibung => _OverwriteBeschreibung ?? BasisTyp.GetDescription();

        public IEnumerable<PossibleEreignis> Bezüge { get; set; }
        public bool HatMnBezug => !HatTnBezug && !HatBezug;
        public int AnzahlSend => Bezüge.Count(d => d.Senden == true);

        public bool? SendAll
        {
            get
            {
                // No item sending gives false, and so does an empty list. All items sending gives
                // true, and a mix gives null.
                return !Bezüge.Any(d => d.Senden == true) ? false
                    : Bezüge.All(d => d.Senden == true) ? true : null;
            }
            set
            {
                _AllChanging = true;
                foreach (var item in Bezüge)
                    item.Senden = value == true;
                _AllChanging = false;
                RaiseSendenChange();
            }
        }


        public EreignisTyp(BAEreignisse? basisTyp = null, BAEreignisse? korrekturTyp = null, string Bezeichnung = null, string Beschreibung = null, bool ForceIstBezugEreignis = false)
        {
            BasisTyp = basisTyp;
            KorrekturTyp = korrekturTyp;
            _OverwriteBezeichnung = Bezeichnung;
            _OverwriteBeschreibung = Beschreibung;
            if (ForceIstBezugEreignis) FixedBezug = true;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        internal void RaiseSendenChange()
        {
            if (_AllChanging) return;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SendAll)));
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(AnzahlSend)));
        }

        public override bool Equals(object obj)
        {
            // Names compare with null treated as empty.
            return (obj is EreignisTyp e && BasisTyp.Equals(e.BasisTyp) && ((KorrekturTyp == null && e.KorrekturTyp == null) || (KorrekturTyp != null && e.KorrekturTyp != null && KorrekturTyp == e.KorrekturTyp)) && (Bezeichnung ?? string.Empty) == (e.Bezeichnung ?? string.Empty));
        }

        public override int GetHashCode()
        {
            return (BasisTyp?.GetHashCode() ?? 0) + (KorrekturTyp?.GetHashCode() ?? 0) + (Bezeichnung?.GetHashCode() ?? 0);
        }

        public override string ToString()
        {
            return KorrekturTyp == null ? BasisTyp.ToString() : $"{BasisTyp} - {KorrekturTyp}";
        }

    }
}
