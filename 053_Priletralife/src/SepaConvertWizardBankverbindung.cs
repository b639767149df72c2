/*
 * Holds one Bankverbindungen entity for a SEPA conversion wizard together with its selection
 * state, owner, owner kind, error and warning flags, and an info text. Each setter stores the
 * value and then calls Changed with the property name, even when the value has not changed.
 * ChangeTrackingEnabled returns false for this view model.
 */
using Priletra.life.data.EntityClasses;

using Raldero.Components.UI;

namespace Priletra.life
{
    class SepaConvertWizardBankverbindung : ViewModelBase
    {
        protected override bool ChangeTrackingEnabled
        {
            get { return false; }
        }

        public Bankverbindungen Bankverbindung
        {
            get { return _Bankverbindung; }
            set
            {
                _Bankverbindung = value;
                // The name is a hand-written string, so it must be kept in step if the property is
                // renamed.
                Changed("Bankverbindung");
            }
        }
        private Bankverbindungen _Bankverbindung;

        public bool IsSelected
        {
            get { return _IsSelected; }
            set
            {
                _IsSelected = value;
                Changed("IsSelected");
            }
        }
        private bool _IsSelected;

        public string Owner
        {
            get { return _Owner; }
            set
            {
                _Owner = value;
                Changed("Owner");
            }
        }
        private string _Owner;

        public string OwnerKind
        {
            get { return _OwnerKind; }
            set
            {
                _OwnerKind = value;
                Changed("OwnerKind");
            }
        }
        private string _OwnerKind;

        /// <summary>
        /// HasError and HasWarning are separate fields, and nothing here prevents both from being
        /// true at once.
        /// </summary>
        public bool HasError
        {
            get { return _HasError; }
            set
            {
                _HasError = value;
                Changed("HasError");
            }
        }
        private bool _HasError;

        public bool HasWarning
        {
            get { return _HasWarning; }
            set
            {
                _HasWarning = value;
                Changed("HasWarning");
            }
        }
        private bool _HasWarning;

        public string InfoText
        { 
            get { return _InfoText; }
            set
            {
                _InfoText = value;
                Changed("InfoText");
            }
        }
        private string _InfoText;
    }
}
