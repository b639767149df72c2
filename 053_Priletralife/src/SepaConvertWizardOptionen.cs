/*
 * Holds the wizard options AlleRechnungen, RechnungenMitZahlungsziel and ZahlungszielTage, each
 * calling Changed with its own name after the value is stored. AlleRechnungen starts true and
 * ZahlungszielTage starts at 2. The two flags are separate fields, so setting one does not clear
 * the other.
 */
using Raldero.Components.UI;

namespace Priletra.life
{
    class SepaConvertWizardOptionen : ViewModelBase
    {
        protected override bool ChangeTrackingEnabled
        {
            get { return false; }
        }

        public bool AlleRechnungen
        {
            get { return _AlleRechnungen; }
            set
            {
                _AlleRechnungen = value;
                Changed("AlleRechnungen");
            }
        }
        private bool _AlleRechnungen = true;

        public bool RechnungenMitZahlungsziel
        {
            get { return _RechnungenMitZahlungsziel; }
            set
            {
                _RechnungenMitZahlungsziel = value;
                Changed("RechnungenMitZahlungsziel");
            }
        }
        private bool _RechnungenMitZahlungsziel;

        public int ZahlungszielTage
        {
            get { return _ZahlungszielTage; }
            set
            {
                _ZahlungszielTage = value;
                Changed("ZahlungszielTage");
            }
        }
        private int _ZahlungszielTage = 2;
    }
}
