/*
 * Lets the user pick the storage slot on the wizard's security media where the new contact will be
 * kept. Each list item's Tag holds a FinContact, and the contact's "ContactIndex" attribute
 * records its slot number. This lets a selection be mapped back to a slot. Contacts whose
 * "Unavailable" attribute is true are shown greyed and cannot be chosen or erased. Activation
 * re-reads the slots, clears the wizard's contact and index, and reselects the slot picked
 * earlier. Next writes the chosen contact and slot back to the wizard. On chip cards that store
 * several contacts, a context menu can erase a slot and then refreshes the list.
 */
namespace Galvira.FinTS.Forms;

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

public class FinWizardSelectContactIndex : FinWizardPanel
{
    Label m_aContactIndexLabel;
    ListView m_aContactIndexListView;
    /// <summary>
    /// Attached to the list only for chip cards with MultipleContactStorage; otherwise the list has
    /// no context menu.
    /// </summary>
    ContextMenuStrip m_aContextMenu;
    ToolStripMenuItem m_aEraseContactMenuItem;

    public FinWizardSelectContactIndex()
        : base("Speicherplatz auswählen", "Auf dem Sicherheitsmedium können mehrere Bankzugänge gespeichert werden. Wählen Sie jetzt einen Speicherplatz für den neuen Bankzugang.")
    {
        m_aContactIndexLabel = new Label();
        m_aContactIndexListView = new ListView();
        m_aContextMenu = new ContextMenuStrip();
        m_aEraseContactMenuItem = new ToolStripMenuItem();

        //
        // m_aEraseContactMenuItem
        //
        m_aEraseContactMenuItem.Text = "Speicherplatz löschen";

        //
        // m_aContextMenu
        //
        m_aContextMenu.Items.Add(m_aEraseContactMenuItem);

        //
        // m_aContactIndexLabel
        // 
        m_aContactIndexLabel.Font = FinUI.SubHeadingTextFont;
        m_aContactIndexLabel.ForeColor = FinUI.SubHeadingTextColor;
        m_aContactIndexLabel.Bounds = new Rectangle(48, 80, 404, 24);
        m_aContactIndexLabel.Text = "Verfügbare Speicherplätze";

        //
        // m_aContactIndexListView
        // 
        m_aContactIndexListView.Font = FinUI.FormFont;
        m_aContactIndexListView.ForeColor = FinUI.ControlForeColor;
        m_aContactIndexListView.FullRowSelect = true;
        m_aContactIndexListView.HideSelection = false;
        m_aContactIndexListView.View = View.Details;
        m_aContactIndexListView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
        m_aContactIndexListView.MultiSelect = false;
        m_aContactIndexListView.Bounds = new Rectangle(48, 104, 404, 112);
        m_aContactIndexListView.Columns.Add("#", 24, HorizontalAlignment.Left);
        m_aContactIndexListView.Columns.Add("Benutzer", 160, HorizontalAlignment.Left);
        m_aContactIndexListView.Columns.Add("BLZ", 60, HorizontalAlignment.Left);
        m_aContactIndexListView.Columns.Add("Internetadresse", -2, HorizontalAlignment.Left);

        //
        // FinWizardSelectContactIndex
        //
        m_aContactIndexLabel.Parent = this;
        m_aContactIndexListView.Parent = this;

        //
        // FinWizardSelectContactIndex
        //
        m_aContextMenu.Opening += new CancelEventHandler(this.ContextMenu_Opening);
        m_aEraseContactMenuItem.Click += new EventHandler(this.EraseContactMenuItem_Click);
        m_aContactIndexListView.SelectedIndexChanged += new EventHandler(this.ContactIndexListView_SelectedIndexChanged);
        m_aContactIndexListView.ItemActivate += new EventHandler(this.ContactIndexListView_ItemActivate);
    }

    internal override void OnPanelActivate(FinWizardForm aWiz)
    {
        FinWizardNewContactForm aNewContactForm = (FinWizardNewContactForm)aWiz;
        FinSecurityMediaType eSecMediaType = aWiz.SecMedia.SecurityMediaType;
        FinSecurityMediaCaps iSecMediaCaps = aWiz.SecMedia.Capabilities;

        // Setup ContextMenu...
        if (eSecMediaType == FinSecurityMediaType.ChipCard &&
            (iSecMediaCaps & FinSecurityMediaCaps.MultipleContactStorage) != 0)
        {
            m_aContactIndexListView.ContextMenuStrip = m_aContextMenu;
        }
        else
        {
            m_aContactIndexListView.ContextMenuStrip = null;
        }

        // Read all contacts from SecMedia...
        _FillListView(aWiz);

        // Mark contact selected during previous activation.
        int iContactIndex = aNewContactForm.ContactIndex;

        aWiz.Contact = null;

        // Reset any possibly previously selected existing contact to 'not picked' state
        aNewContactForm.ContactIndex = 0;
        aNewContactForm.ContactChanged = false;

        // Uses the slot number as a list position, which works because _FillListView adds slots in
        // order from 0.
        _Select(iContactIndex);

        _UpdateNextButton();

        m_aContactIndexListView.Select();
    }

    internal override bool OnPanelNext(FinWizardForm aWiz)
    {
        FinWizardNewContactForm aNewContactForm = (FinWizardNewContactForm)aWiz;
        FinContact aContact = _GetSelectedContact();

        // Empty slots pass this check; only a missing selection or an unavailable slot blocks
        // Next.
        if (aContact == null || _Unavailable(aContact))
            return false;

        // The form's secure-PIN-entry choice is copied only to chip card contacts.
        if (aContact.SecurityMediaType == FinSecurityMediaType.ChipCard)
            aContact.EnableSecurePinEntry = aNewContactForm.EnableSecurePinEntry;

        aNewContactForm.ContactIndex = _ContactIndex(aContact);
        aWiz.Contact = aContact;
        aNewContactForm.ContactChanged = false;

        return true;
    }

    void ContextMenu_Opening(object sender, CancelEventArgs e)
    {
        FinContact aContact = _GetSelectedContact();
        // Checked at each opening, so erase is offered only for a selected, available slot.
        m_aEraseContactMenuItem.Enabled = aContact != null && !_Unavailable(aContact);
    }

    void EraseContactMenuItem_Click(object sender, EventArgs e)
    {
        FinWizardForm aWiz = WizardForm;
        if (aWiz == null)
            return;

        FinContact aContact = _GetSelectedContact();
        if (aContact == null || _Unavailable(aContact))
            return;

        int iContactIndex = _ContactIndex(aContact);

        // Erasing cannot be undone, so the user must confirm with OK; any other answer leaves the
        // slot untouched.
        DialogResult aResult = 
            MessageBox.Show(
                "Alle Zugangsdaten und Schlüssel des gewählten Speicherplatzes werden jetzt unwiderruflich gelöscht.",
                aWiz.Text,
                MessageBoxButtons.OKCancel,
                MessageBoxIcon.Warning);

        if (aResult != DialogResult.OK)
            return;

        // The capability is checked again here, independently of how the menu was attached.
        if ((aWiz.SecMedia.Capabilities & FinSecurityMediaCaps.MultipleContactStorage) != 0)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                aWiz.SecMedia.EraseContact(iContactIndex);

                // Update list view item from SecMedia...
                _FillListView(aWiz);
                _Select(iContactIndex);
            }
            finally
            {
                // Runs even if EraseContact throws, so the wait cursor is never left showing.
                Cursor.Current = Cursors.Default;
            }
        }
    }

    void ContactIndexListView_SelectedIndexChanged(object sender, EventArgs e)
    {
        _UpdateNextButton();
    }

    void ContactIndexListView_ItemActivate(object sender, EventArgs e)
    {
        // Double-click or Enter on an item acts as Next, which still runs OnPanelNext's checks.
        WizardForm.Next();
    }

    void _FillListView(FinWizardForm aWiz)
    {
        // ContactCapacity limits the loop; a null from ObtainContact ends it early, so the list
        // can be shorter than the capacity.
        int iContactIds = aWiz.SecMedia.ContactCapacity;

        m_aContactIndexListView.SuspendLayout();

        m_aContactIndexListView.Items.Clear();
        for (int iContactIndex = 0; iContactIndex < iContactIds; iContactIndex++)
        {
            FinContact aContact = aWiz.SecMedia.ObtainContact(iContactIndex);
            if (aContact == null)
                break;

            // Stores the slot on the contact itself so _ContactIndex can recover it later, e.g.
            // slot 2 is stored as "2" and shown as "3".
            aContact["ContactIndex"] = iContactIndex.ToString();

            ListViewItem item = new ListViewItem(String.Format("{0}", iContactIndex + 1));
            // A slot is shown as empty only when user ID, bank code and address are all null.
            if (aContact.UserID == null && aContact.BankCode == null && aContact.CommAddress == null)
            {
                item.SubItems.Add("--- leer ---");
                item.SubItems.Add("---");
                item.SubItems.Add("---");
            }
            else
            {
                item.SubItems.Add(aContact.UserID);
                item.SubItems.Add(aContact.BankCode);
                item.SubItems.Add(aContact.CommAddress);

                // Unavailable contacts stay listed and selectable but are greyed;
                // _UpdateNextButton keeps Next disabled for them.
                if (_Unavailable(aContact))
                    item.ForeColor = SystemColors.GrayText;
            }

            item.Tag = aContact;

            m_aContactIndexListView.Items.Add(item);
        }

        m_aContactIndexListView.ResumeLayout();
    }

    void _UpdateNextButton()
    {
        FinWizardForm aWiz = WizardForm;
        if (aWiz == null)
            return;

        FinContact aContact = _GetSelectedContact();
        aWiz.NextEnabled = aContact != null && !_Unavailable(aContact);
    }

    FinContact _GetSelectedContact()
    {
        ListView.SelectedListViewItemCollection aItems = m_aContactIndexListView.SelectedItems;
        // MultiSelect is off, so the count is 0 or 1; with no selection the result is null.
        return aItems.Count == 1 ? (FinContact)aItems[0].Tag : null;
    }

    static bool _Unavailable(FinContact aContact)
    {
        string value = aContact["Unavailable"];
        // A missing or empty attribute means available; otherwise XmlConvert.ToBoolean accepts
        // "true", "false", "1" or "0" and throws FormatException on anything else.
        return value != null && value != "" && XmlConvert.ToBoolean(value);
    }

    static int _ContactIndex(FinContact aContact)
    {
        string value = aContact["ContactIndex"];
        // A missing or empty attribute maps to slot 0.
        return value != null && value != "" ? Int32.Parse(value) : 0;
    }

    void _Select(int nContactIndex)
    {
        // Out-of-range indexes are ignored, e.g. when a refreshed list holds fewer slots than the
        // index, so nothing is selected.
        if (nContactIndex >= 0 && nContactIndex < m_aContactIndexListView.Items.Count)
            m_aContactIndexListView.Items[nContactIndex].Selected = true;
    }
}
