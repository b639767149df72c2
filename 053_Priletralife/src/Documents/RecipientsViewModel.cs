/*
 * Carries one recipient's IDs, reference type, name and type for UI binding. Only the Name and Typ
 * setters call the base class's Changed with their property name; the rest are plain
 * auto-properties.
 */
using Raldero.Components.UI;
using System.Runtime.CompilerServices;
using Raldero.Tokens;

namespace Priletra.life.Documents
{
    public class RecipientsViewModel: ViewModelBase
    {
        private string _Name;

        public int RecipientID { get; set; }
        public int? RecipientAddressID { get; set; }
            public int RecipientAddressHolderId { get; set; }

            public long? TätigkeitID { get; set; }
            public ReferenceType RecipientReferenceType { get; set; }
            public string Name
            {
                get { return _Name; }
                set
                {
                    _Name = value;
                    // The property name is passed as a literal string, so renaming Name means
                    // updating it here too.
                    Changed("Name");
                }
            }

            private string _Typ;



            public string Typ
            {
                get { return _Typ; }
                set
                {
                    _Typ = value;

                    Changed("Typ");
                }
            }

        public int? RessourcenzuweisungID { get; set; }

        public int? TnvAuftragId { get; set; }

        /// <summary>
        /// Returning false turns off the base class's change tracking for every instance.
        /// </summary>
        protected override bool ChangeTrackingEnabled
        {
            get
            {
                return false;
            }
        }
    }

}
