/*
 * Defines the row view models for a hierarchical systematics. The base type carries an ID, a code
 * and a parent code, six short or long labels (neutral, masculine and feminine), two kind labels
 * and a state. Its Bezeichnung chooses one of these according to the Bezeichnungsmodus of the page
 * view model passed in as Parent. SystematikPosition adds a sequence of child Tätigkeiten.
 * SystematikTätigkeit adds a group number and a validity period. All three opt out of the base
 * class's change tracking.
 */
using System.Collections.Generic;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life
{
    public class SystematikPositionBase : Raldero.Components.UI.ViewModelBase
    {
        public enum SystematikZustand
        {
            S = 0,
            R = 1,
            E = 2,
            L = 3,
            M = 4,
            A = 5
        }

        /// <summary>
        /// Set by every constructor and read on each Bezeichnung access. A null Parent is allowed
        /// and leads to the fallback label.
        /// </summary>
        public TätigkeitenSystematikPageViewModel Parent;

        public SystematikPositionBase(TätigkeitenSystematikPageViewModel Parent)
        {
            this.Parent = Parent;
        }

        public int ID
        {
            get;
            set;
        }

        public string CodeNr
        {
            get;
            set;
        }

        public string ParentCodeNr
        {
            get;
            set;
        }

        // Bezeichnung je nach eingestelltem Bezeichnungsmodus der Seite
        public string Bezeichnung
        {
            // Computed on every read with no setter, so it reflects the parent's current mode only
            // when a binding reads it again.
            get
            {
                // A null Parent gives a null mode, which matches no case and falls through to
                // LangNeutral. In ID mode, for example, ID 42 yields "42".
                switch (Parent?.Bezeichnungsmodus)
                {
                    case TätigkeitenSystematikPageViewModel.B_SY_Enum.ID:
                        return ID.ToString();
                    case TätigkeitenSystematikPageViewModel.B_SY_Enum.codenr:
                        return CodeNr;
                    // Returns the parent's code, not this entry's own code.
                    case TätigkeitenSystematikPageViewModel.B_SY_Enum.obercodenr:
                        return ParentCodeNr;
                    case TätigkeitenSystematikPageViewModel.B_SY_Enum.kurz_neutral:
                        return KurzNeutral;
                    case TätigkeitenSystematikPageViewModel.B_SY_Enum.kurz_maskulin:
                        return KurzMaskulin;
                    case TätigkeitenSystematikPageViewModel.B_SY_Enum.kurz_feminin:
                        return KurzFeminin;
                    case TätigkeitenSystematikPageViewModel.B_SY_Enum.lang_neutral:
                        return LangNeutral;
                    case TätigkeitenSystematikPageViewModel.B_SY_Enum.lang_maskulin:
                        return LangMaskulin;
                    case TätigkeitenSystematikPageViewModel.B_SY_Enum.lang_feminin:
                        return LangFeminin;
                    case TätigkeitenSystematikPageViewModel.B_SY_Enum.kurz_art:
                        return KurzArt;
                    case TätigkeitenSystematikPageViewModel.B_SY_Enum.lang_art:
                        return LangArt;
                }
                // The fallback for a missing parent or for any mode not listed above.
                return LangNeutral;
            }
        }

        public string KurzNeutral
        {
            get;
            set;
        }

        public string KurzMaskulin
        {
            get;
            set;
        }

        public string KurzFeminin
        {
            get;
            set;
        }

        public string LangNeutral
        {
            get;
            set;
        }

        public string LangMaskulin
        {
            get;
            set;
        }

        public string LangFeminin
        {
            get;
            set;
        }

        public string KurzArt
        {
            get;
            set;
        }

        public string LangArt
        {
            get;
            set;
        }

        public SystematikZustand Zustand
        {
            get;
            set;
        }

        protected override bool ChangeTrackingEnabled => false;
    }

    public class SystematikPosition : SystematikPositionBase
    {
        public SystematikPosition(TätigkeitenSystematikPageViewModel Parent) : base(Parent)
        {
        }

        /// <summary>
        /// Child activities of this position. It is a plain settable sequence, so whoever sets it
        /// decides when it is filled.
        /// </summary>
        public IEnumerable<SystematikTätigkeit> Tätigkeiten
        {
            get;
            set;
        }
    }

    public class SystematikTätigkeit : SystematikPositionBase
    {
        public SystematikTätigkeit(TätigkeitenSystematikPageViewModel Parent) : base(Parent)
        {
        }

        /// <summary>
        /// Group number held as a plain int.
        /// </summary>
        public int BerufskundlicheGruppe
        {
            get;
            set;
        }

        /// <summary>
        /// Validity period of the activity.
        /// </summary>
        public ZeitraumType Gültig
        {
            get;
            set;
        }
    }
}
