/*
 * A wizard page that lists the slots of the current security medium so the user can pick one for
 * the new bank contact. _FillListView asks the medium for each slot up to its capacity, writes the
 * slot number into the contact's "ContactIndex" property, and keeps the contact in the row's Tag.
 * Selection, Next and erase all read the contact back from the Tag and the index from that
 * property. Slots whose "Unavailable" property is true can't be chosen or erased. Activation
 * clears the wizard's contact and index but reselects the previously chosen slot, and Next commits
 * both. On smart cards that support erasing, a context menu can wipe a slot after confirmation.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Galvira.FinTS;
using Galvira.FinTS.Banks;

namespace Priletra.cash.FinTS.Forms
{
    public class FinWizardSelectContactIndex : FinWizardPanel
    {
        private Label m_aContactIndexLabel;
        private ListView m_aContactIndexListView;
        /// <summary>
        /// Attached to the list only for smart cards whose capabilities include EraseContact;
        /// otherwise the list has no context menu.
        /// </summary>
        private ContextMenuStrip m_aContextMenu;
        private ToolStripButton m_aEraseContactMenuItem;
        public FinWizardSelectContactIndex()
        : base("Speicherplatz auswählen", "Auf dem Sicherheitsmedium können mehrere Bankzugänge gespeichert werden. Wählen Sie jetzt einen Speicherplatz für den neuen Bankzugang.")
        {
            m_aContactIndexLabel = new Label();
            m_aContactIndexListView = new ListView();

            // Create context menu for erasing contact index items
            m_aContextMenu = new ContextMenuStrip();
            m_aEraseContactMenuItem = new ToolStripButton();

            m_aEraseContactMenuItem.Text = "Speicherplatz löschen";
            m_aContextMenu.Items.Add(m_aEraseContactMenuItem);

            m_aContactIndexLabel.Font = FinUI.SubHeadingTextFont;
            m_aContactIndexLabel.ForeColor = FinUI.SubHeadingTextColor;
            m_aContactIndexLabel.Bounds = new Rectangle(48, 80, 404, 24);
            m_aContactIndexLabel.Text = "Verfügbare Speicherplätze";

            m_aContactIndexListView.Font = FinUI.FormFont;
            m_aContactIndexListView.ForeColor = FinUI.ControlForeColor;
            m_aContactIndexListView.FullRowSelect = true;
            // Keeps the chosen slot highlighted while focus is on the wizard buttons.
            m_aContactIndexListView.HideSelection = false;
            m_aContactIndexListView.View = View.Details;
            m_aContactIndexListView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            // _GetSelectedContact accepts exactly one selected row, so single selection matches
            // it.
            m_aContactIndexListView.MultiSelect = false;
            m_aContactIndexListView.Bounds = new Rectangle(48, 104, 404, 112);
            m_aContactIndexListView.Columns.Add("#", 24, HorizontalAlignment.Left);
            m_aContactIndexListView.Columns.Add("Benutzer", 160, HorizontalAlignment.Left);
            m_aContactIndexListView.Columns.Add("BLZ", 60, HorizontalAlignment.Left);
            // Width -2 lets WinForms size the last column to fill the remaining list width.
            m_aContactIndexListView.Columns.Add("Internetadresse", -2, HorizontalAlignment.Left);

            m_aContactIndexLabel.Parent = this;
            m_aContactIndexListView.Parent = this;

            m_aContextMenu.Opened += new System.EventHandler(ContextMenu_Popup);
            m_aEraseContactMenuItem.Click += new System.EventHandler(EraseContactMenuItem_Click);

            m_aContactIndexListView.SelectedIndexChanged += new System.EventHandler(ContactIndexListView_SelectedIndexChanged);
            // Activating a row (double-click or Enter) advances the wizard directly.
            m_aContactIndexListView.ItemActivate += new System.EventHandler(ContactIndexListView_ItemActivate);
        }
        internal override void OnPanelActivate(FinWizardForm aWiz)
        {
            FinWizardNewContactForm theWizard = (FinWizardNewContactForm)aWiz;

            FinSecurityMediaType aSecurityMediaType = aWiz.SecMedia.SecurityMediaType;
            FinSecurityMediaCaps aCapabilities = aWiz.SecMedia.Capabilities;

            // Add context menu for erasing contact index on smart card security medium
            if (aSecurityMediaType == FinSecurityMediaType.SmartCard && 
                (aCapabilities & FinSecurityMediaCaps.EraseContact) != 0)
            {
                m_aContactIndexListView.ContextMenuStrip = m_aContextMenu;
            }
            else
            {
                m_aContactIndexListView.ContextMenuStrip = null;
            }

            // The list must be filled before _Select can pick a row in it.
            _FillListView(aWiz);

            // The previous choice is saved before the reset below, so returning to this page
            // reselects it. For example, a stored index of 2 reselects the third row, while a
            // first run with index 0 selects the first row.
            int nContactIndex = theWizard.ContactIndex;

            // Make sure new contact is not left over from previous runs of the wizard
            aWiz.Contact = null;

            theWizard.ContactIndex = 0;
            theWizard.ContactChanged = false;

            // Out-of-range indexes are ignored, leaving nothing selected and Next disabled.
            _Select(nContactIndex);
            _UpdateNextButton();
            m_aContactIndexListView.Select();
        }
        internal override bool OnPanelNext(FinWizardForm aWiz)
        {
            FinWizardNewContactForm theWizard = (FinWizardNewContactForm)aWiz;

            FinContact aContact = _GetSelectedContact();
            // Guards the same conditions as the Next button, since Next can also arrive through
            // ItemActivate.
            if (aContact == null || _Unavailable(aContact)) return false;

            // Set "enable secure pin entry on secure reader" flag for smart card contacts
            if (aContact.SecurityMediaType == FinSecurityMediaType.SmartCard)
            {
                // Copies the wizard's secure PIN entry choice onto smart card contacts before they
                // are handed to the wizard.
                aContact.EnableSecurePinEntry = theWizard.EnableSecurePinEntry;
            }
            // Recovers the slot number from the "ContactIndex" property that _FillListView stored
            // as a string.
            theWizard.ContactIndex = _ContactIndex(aContact);
            aWiz.Contact = aContact;

            // Choosing a slot starts from an unchanged contact; later pages such as the address
            // page set the flag when they edit it.
            theWizard.ContactChanged = false;
            return true;
        }
        private void ContextMenu_Popup(object sender, EventArgs e)
        {
            FinContact aContact = _GetSelectedContact();

            // Recomputed each time the menu opens, because the selection may have changed since
            // the last time.
            m_aEraseContactMenuItem.Enabled = (aContact != null && !_Unavailable(aContact));
        }
        private void EraseContactMenuItem_Click(object sender, EventArgs e)
        {
            FinWizardForm aWiz = WizardForm;
            if (aWiz == null) return;

            FinContact aContact = _GetSelectedContact();
            // Unavailable slots are refused here too, not only through the disabled menu item.
            if (aContact == null || _Unavailable(aContact)) return;
            int nContactIndex = _ContactIndex(aContact);

            // Any answer other than OK leaves the slot untouched.
            if (MessageBox.Show("Alle Zugangsdaten und Schlüssel des gewählten Speicherplatzes werden jetzt unwiderruflich gelöscht.", aWiz.Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) != DialogResult.OK)
            {
                return;
            }

            // Erase contact from index
            if ((aWiz.SecMedia.Capabilities & FinSecurityMediaCaps.EraseContact) != 0)
            {
                // The wait cursor is restored in finally even if EraseContact throws.
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    aWiz.SecMedia.EraseContact(nContactIndex);
                    // Refilling rebuilds every row and drops the selection, so the same slot
                    // number is selected again afterwards.
                    _FillListView(aWiz);
                    _Select(nContactIndex);
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }
            }
        }
        private void ContactIndexListView_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            _UpdateNextButton();
        }
        private void ContactIndexListView_ItemActivate(object sender, System.EventArgs e)
        {
            WizardForm.Next();
        }
        private void _FillListView(FinWizardForm aWiz)
        {
            // The capacity is only an upper bound for the loop; fewer rows appear if the medium
            // returns null early.
            int nContactCapacity = aWiz.SecMedia.ContactCapacity;

            m_aContactIndexListView.SuspendLayout();
            // Clearing and adding inside Suspend/ResumeLayout avoids relayout for each row.
            m_aContactIndexListView.Items.Clear();

            for (int i = 0; i < nContactCapacity; i++)
            {
                FinContact aContact = aWiz.SecMedia.ObtainContact(i);
                // The first null contact ends the listing, so slots after it are not shown;
                // _Select bounds-checks against the resulting row count.
                if (aContact == null) break;

                // The index is stored as a string on the contact so the handlers can recover it
                // later through _ContactIndex.
                aContact["ContactIndex"] = i.ToString();

                // Rows are numbered from 1 for display, so slot 0 shows as "1".
                ListViewItem aItem = new ListViewItem(String.Format("{0}", i + 1));
                // A slot with no user ID, bank code or address is shown as empty. Only filled
                // slots are greyed when unavailable, although the selection checks apply to both
                // kinds.
                if (aContact.UserID == null && aContact.BankCode == null && aContact.CommAddress == null)
                {
                    aItem.SubItems.Add("--- leer ---");
                    aItem.SubItems.Add("---");
                    aItem.SubItems.Add("---");
                }
                else
                {
                    aItem.SubItems.Add(aContact.UserID);
                    aItem.SubItems.Add(aContact.BankCode);
                    aItem.SubItems.Add(aContact.CommAddress);

                    if (_Unavailable(aContact))
                    {
                        aItem.ForeColor = SystemColors.GrayText;
                    }
                }

                // The row's Tag carries the contact, so the selected contact can be read back
                // without a separate list.
                aItem.Tag = aContact;
                m_aContactIndexListView.Items.Add(aItem);
            }
            m_aContactIndexListView.ResumeLayout();
        }
        private void _UpdateNextButton()
        {
            FinWizardForm aWiz = WizardForm;
            if (aWiz == null) return;

            FinContact aContact = _GetSelectedContact();             
            // Next needs exactly one selected row whose slot is not unavailable.
            aWiz.NextEnabled = (aContact != null && !_Unavailable(aContact));
        }
        private FinContact _GetSelectedContact()
        {
            ListView.SelectedListViewItemCollection aSel = m_aContactIndexListView.SelectedItems;
            if (aSel.Count == 1)
            {
                return (FinContact)aSel[0].Tag;
            }
            return null;
        }
        /// <summary>
        /// Null or empty means available. Any other value is parsed with XmlConvert.ToBoolean,
        /// which accepts "true", "false", "1" and "0" and throws FormatException on other text.
        /// </summary>
        private static bool _Unavailable(FinContact aContact)
        {
            string s = aContact["Unavailable"];
            return (s != "" && s != null && System.Xml.XmlConvert.ToBoolean(s));
        }
        private static int _ContactIndex(FinContact aContact)
        {
            // A missing or empty property yields slot 0; non-numeric text makes int.Parse throw.
            string s = aContact["ContactIndex"];
            return (s != null && s != "" ? int.Parse(s) : 0);
        }
        private void _Select(int nContactIndex)
        {
            // Indexes outside the current rows are ignored rather than throwing.
            if (nContactIndex < 0 || nContactIndex >= m_aContactIndexListView.Items.Count) return;
            m_aContactIndexListView.Items[nContactIndex].Selected = true;
        }
    }
}
