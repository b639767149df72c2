/*
 * Model of a single Textbaustein with its hotkey, categories and ids. Each property notification
 * also starts, unless one is already waiting, a delayed run-once FireChanged call on the owning
 * TextbausteineCollection, so a burst of changes reaches the collection as one Move event.
 * Validation attributes require Kategorien to exist and be non-empty.
 */
namespace Priletra.text.common.Models
{
    using Microsoft.Win32;
    using Raldero.Components.Threading;
    using Priletra.text.common.Collections;
    using System;
    using System.ComponentModel.DataAnnotations;

    public class TextBaustein : BaseModel
    {
        TextbausteineCollection _Container;
        int? _DBID;
        int? _ContextID;
        ObservableCollectionSlave<KategorieModel> _Kategorien;
        public DateTime? LastUpdate;
        /// <summary>
        /// Counts as loaded as soon as LastUpdate has any value.
        /// </summary>
        public bool IsLoaded => LastUpdate.HasValue;

        /// <summary>
        /// Required rejects a null list and the custom attribute rejects an empty one; both carry
        /// the message also kept in de_DE.
        /// </summary>
        [Required(ErrorMessage = "Jeder Textbaustein muss mindestens einer Kategorie zugeordnet sein.")]
        [CollectionsHasElementsValidation(ErrorMessage = "Jeder Textbaustein muss mindestens einer Kategorie zugeordnet sein.")]
        public ObservableCollectionSlave<KategorieModel> Kategorien => this._Kategorien;

        public TextbausteineCollection Container
        {
            get => _Container;
            set { }
        }

        /// <summary>
        /// A missing id reads as -1.
        /// </summary>
        public int DbID => (_DBID ?? -1);
        public int ContextID => (_ContextID ?? -1);

        private string _Hotkey { get; set; } = "";
        public string Hotkey
        {
            get { return _Hotkey; }
            set
            {
                // Notifies on every assignment, even of an equal value.
                _Hotkey = value;
                FirePropertyChanged("Hotkey");
            }
        }

        public Raldero.connect.core.Clients.Textbausteine Textbaustein { get; set; }

        public int ClientId { get; set; }

        public int? FilterId { get; set; }

        private DelayedSubProcess propertychangednotifier;
        private DelayedProcess<object> propertychangednotifierBase;

        public TextBaustein()
        {
            this.propertychangednotifier = new DelayedSubProcess(ProcessExecutionMode.RunOnce, () =>
            {
                (Container)?.FireChanged(this);
            });
            this.propertychangednotifierBase = new DelayedProcess<object>(ProcessExecutionMode.HaltUntilIdel, (e) =>
            {
                base.FirePropertyChanged(e?.ToString());
            });
        }

        /// <summary>
        /// The collection notification is scheduled only when none is waiting, and the normal
        /// property notification follows.
        /// </summary>
        protected override void FirePropertyChanged(string propertyName)
        {
            if (!propertychangednotifier.IsWaiting)
                propertychangednotifier.Start(100);
            base.FirePropertyChanged(propertyName);
        }
    }
}
