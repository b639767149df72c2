/*
 * Lets the user pick the HBCI/FinTS protocol version plus, depending on the wizard's security
 * medium, either the strong-customer-authentication flag (PIN/TAN) or an HBCI security profile.
 * The SCA group and the profile group occupy the same screen area, and OnPanelActivate hides
 * whichever one does not apply. OnPanelActivate also preselects the contact's version or the
 * wizard's suggestion and fills the profile list. Changing the version refills the profile list
 * for non-PIN/TAN media. OnPanelNext writes back only what changed, deleting the bank keys and
 * marking the contact changed when the version or the security procedure differs.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using Galvira.FinTS;
using Galvira.FinTS.Banks;

namespace Galvira.FinTS.Forms
{
	/// <summary>
	/// This Wizard panel selects the HBCI/FinTS version.
	/// </summary>
	public class FinWizardSelectVersion : FinWizardPanel
	{
		public FinWizardSelectVersion()
			: base("HBCI/FinTS-Version und Sicherheitsprofil",
			"Wählen Sie die gewünschte HBCI/FinTS-Version und (wenn erforderlich) das " +
			"HBCI Sicherheitsprofil. Übernehmen Sie im Zweifelsfall die Voreinstellung!")
		{
			this.m_aVersionLabel = new Label();
			this.m_aVersionSubLabel = new Label();
			this.m_aVersionComboBox = new System.Windows.Forms.ComboBox();

			this.m_aScaLabel = new Label();
			this.m_aScaSubLabel = new Label();
			this.m_aScaCheckBox = new CheckBox();

			this.m_aProfileLabel = new Label();
			this.m_aProfileSubLabel = new Label();
			this.m_aProfileComboBox = new System.Windows.Forms.ComboBox();

			// Build class body

			const int nTop = 80;

			// FinTS Version

			m_aVersionLabel.Font = FinUI.SubHeadingTextFont;
			m_aVersionLabel.ForeColor = FinUI.SubHeadingTextColor;
			m_aVersionLabel.Bounds = new Rectangle(48, nTop, 404, 24);
			m_aVersionLabel.Text = "HBCI/FinTS-Version des Banksystems";

			m_aVersionSubLabel.Font = FinUI.FormFont;
			m_aVersionSubLabel.ForeColor = FinUI.BodyTextColor;
			m_aVersionSubLabel.Bounds = new Rectangle(48, nTop + 24, 404, 32);
			m_aVersionSubLabel.Text =
				"Wählen Sie die HBCI- oder FinTS-Version des Banksystems Ihres Kreditinstituts.";

			m_aVersionComboBox.Font = FinUI.FormFont;
			m_aVersionComboBox.ForeColor = FinUI.ControlForeColor;
			m_aVersionComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			m_aVersionComboBox.Bounds = new Rectangle(48, nTop + 56, 404, 20);
			// Item order matters: _FillInVersion and _ReadOutVersion map indices 0 to 3 to the
			// version numbers 300, 220, 210 and 201.
			m_aVersionComboBox.Items.AddRange(new object[] {
				"FinTS 3.0", "HBCI 2.2", "HBCI 2.1",
				"HBCI 2.0.1"});

			// Strong Customer Authentication

			m_aScaLabel.Font = FinUI.SubHeadingTextFont;
			m_aScaLabel.ForeColor = FinUI.SubHeadingTextColor;
			m_aScaLabel.Bounds = new Rectangle(48, nTop + 88, 404, 24);
			m_aScaLabel.Text = "Starke Kundenauthentifizierung";

			m_aScaSubLabel.Font = FinUI.FormFont;
			m_aScaSubLabel.ForeColor = FinUI.BodyTextColor;
			m_aScaSubLabel.Bounds = new Rectangle(48, nTop + 88 + 24, 404, 32);

			m_aScaSubLabel.Text =
				"Wählen Sie, ob eine starke Kundenauthentifizierung mit TAN gemäß PSD2 erforderlich ist.";

			m_aScaCheckBox.Font = FinUI.FormFont;
			m_aScaCheckBox.ForeColor = FinUI.ControlForeColor;
			m_aScaCheckBox.Text = "Starke Kundenauthentifizierung erforderlich";
			m_aScaCheckBox.Bounds = new Rectangle(48, nTop + 88 + 56, 404, 20);

			// HBCI Security Profile

			m_aProfileLabel.Font = FinUI.SubHeadingTextFont;
			m_aProfileLabel.ForeColor = FinUI.SubHeadingTextColor;
			// Same bounds as the SCA group; the two never show together because OnPanelActivate
			// hides one of them.
			m_aProfileLabel.Bounds = new Rectangle(48, nTop + 88, 404, 24);
			m_aProfileLabel.Text = "HBCI Sicherheitsprofil";

			m_aProfileSubLabel.Font = FinUI.FormFont;
			m_aProfileSubLabel.ForeColor = FinUI.BodyTextColor;
			m_aProfileSubLabel.Bounds = new Rectangle(48, nTop + 88 + 24, 404, 32);
			m_aProfileSubLabel.Text =
				"Wählen Sie (falls erforderlich) das gewünschte HBCI Sicherheitsprofil.";

			m_aProfileComboBox.Font = FinUI.FormFont;
			m_aProfileComboBox.ForeColor = FinUI.ControlForeColor;
			m_aProfileComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			m_aProfileComboBox.Bounds = new Rectangle(48, nTop + 88 + 56, 404, 20);

			// Parent everything in the right order

			m_aVersionLabel.Parent = this;
			m_aVersionSubLabel.Parent = this;
			m_aVersionComboBox.Parent = this;

			m_aScaLabel.Parent = this;
			m_aScaSubLabel.Parent = this;
			m_aScaCheckBox.Parent = this;

			m_aProfileLabel.Parent = this;
			m_aProfileSubLabel.Parent = this;
			m_aProfileComboBox.Parent = this;

			// Setting SelectedIndex in _FillInVersion can raise this event, which refills the
			// profile list for non-PIN/TAN media before OnPanelActivate fills it again explicitly.
			m_aVersionComboBox.SelectedIndexChanged +=
				new EventHandler(this.VersionComboBox_SelectedIndexChanged);
		}


		internal override void OnPanelActivate(FinWizardForm aWiz)
		{
			FinWizardNewContactForm aNewWiz = (FinWizardNewContactForm) aWiz;

			// Bank version AND security profile

			m_nInitialFinTSVersion = aNewWiz.Contact.FinTSVersion;
			int nFinTSVersion;

			if (aNewWiz.Contact.HaveFinTSVersion)
			{
				nFinTSVersion = aNewWiz.Contact.FinTSVersion;
			}
			else
			{
				nFinTSVersion = aNewWiz.SuggestFinTSVersion();
			}

			_FillInVersion(nFinTSVersion);

			if (aNewWiz.SecMediaType == FinSecurityMediaType.PinTan)
			{
				// PIN/TAN: Security profile is not used

				m_aProfileLabel.Visible = false;
				m_aProfileSubLabel.Visible = false;
				m_aProfileComboBox.Visible = false;

				// The check box is shown only for PIN/TAN, and OnPanelNext writes it back only
				// while it is visible.
				m_aScaCheckBox.Checked = aNewWiz.Contact.RequestSCA;
			}
			else
			{
				// HBCI: Strong Customer Authentication is not used

				m_aScaLabel.Visible = false;
				m_aScaSubLabel.Visible = false;
				m_aScaCheckBox.Visible = false;

				_FillInSecProcs(aNewWiz, nFinTSVersion);
			}

			m_aVersionComboBox.Select();

			// Next is allowed right away, because the version list always has a selection.
			aNewWiz.NextEnabled = true;
		}


		internal override bool OnPanelNext(FinWizardForm aWiz)
		{
			FinWizardNewContactForm aNewWiz = (FinWizardNewContactForm) aWiz;
			int nFinTSVersion = _ReadOutVersion();

			// Example: with a stored 300 and "HBCI 2.2" chosen, 220 differs from 300, so the
			// version is saved and the bank keys are deleted.
			if (nFinTSVersion != m_nInitialFinTSVersion)
			{
				aNewWiz.Contact.FinTSVersion = nFinTSVersion;

				// When changing the FinTS version, delete all bank
				// keys, since they are not valid anymore.

				aNewWiz.Contact.DeleteBankKeys();

				aNewWiz.ContactChanged = true;
			}

			// Strong Customer Authentication

			if (m_aScaCheckBox.Visible)
			{
				// Checked maps to Normal and unchecked to Disabled; the box was initialised from
				// RequestSCA on activation.
				aNewWiz.Contact.StrongCustomerAuthentication =
					(m_aScaCheckBox.Checked ? FinContactSCA.Normal : FinContactSCA.Disabled);
			}

			// HBCI: Security procedure/profile

			if (m_aProfileComboBox.Visible)
			{
				FinSecurityProfile aProfile = this._ReadOutSecProc();

				// With no profile selected (for example an empty list), Next is refused without a
				// message and the panel stays open.
				if (aProfile == null)
				{
					// Error: no security procedure selected

					return false;
				}

				// object.Equals accepts null on either side, so a null stored code differs from
				// any non-null profile code.
				if (!object.Equals(aNewWiz.Contact.SecurityProcCode, aProfile.SecurityProcCode) ||
					!object.Equals(aNewWiz.Contact.SecurityProcVersion, aProfile.SecurityProcVersion))
				{
					// The procedure code and version are always replaced together, and in the same
					// step CustSysStat is reset, the bank keys are dropped and the contact is
					// marked changed.
					aNewWiz.Contact.SecurityProcCode = aProfile.SecurityProcCode;
					aNewWiz.Contact.SecurityProcVersion = aProfile.SecurityProcVersion;

					aNewWiz.Contact.CustSysStat = 1;

					// When setting the security procedure, delete all bank
					// keys, since they are not valid anymore.

					aNewWiz.Contact.DeleteBankKeys();

					aNewWiz.ContactChanged = true;
				}
			}

			return true;
		}


		private void VersionComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			FinWizardNewContactForm aNewWiz = (FinWizardNewContactForm) this.WizardForm;

			// PIN/TAN has no profile list to refresh.
			if (aNewWiz.SecMediaType != FinSecurityMediaType.PinTan)
			{
				_FillInSecProcs(aNewWiz, this._ReadOutVersion());
			}
		}


		// Version selection fill-in

		private void _FillInVersion(int nVersion)
		{
			// Unknown version numbers fall back to index 0, "FinTS 3.0"; for example, 220 selects
			// index 1, "HBCI 2.2".
			int n = 0;

			switch (nVersion)
			{
				case 300: n = 0; break;
				case 220: n = 1; break;
				case 210: n = 2; break;
				case 201: n = 3; break;
			}

			m_aVersionComboBox.SelectedIndex = n;
		}


		private int _ReadOutVersion()
		{
			// With no selection (index -1), the result defaults to 300.
			int n = 300;

			switch (m_aVersionComboBox.SelectedIndex)
			{
				case 0: n = 300; break;
				case 1: n = 220; break;
				case 2: n = 210; break;
				case 3: n = 201; break;
			}

			return n;
		}


		private void _FillInSecProcs(FinWizardNewContactForm aNewWiz, int nFinTSVersion)
		{
			// Cleared first, so a version change replaces the previous list instead of appending
			// to it.
			m_aProfileComboBox.Items.Clear();

			// Versions below 300 (220, 210, 201) get a single RDH profile with version 1, already
			// selected.
			if (nFinTSVersion < 300)
			{
				// Pre-FinTS can only select RDH (no DDV)

				m_aProfileComboBox.Items.Add(new FinSecurityProfile("RDH", 1));
				m_aProfileComboBox.SelectedIndex = 0;
				return;
			}

			FinSecurityProfile[] myPins;

			// Without server info the full RDH set is offered; with it, only the server's
			// RdhVersionSet.
			if (aNewWiz.ExpertMode || (aNewWiz.ServerInfo == null))
			{
				// Expert mode or unknown server: offer all RDH versions

				myPins = FinAdminUtil.GetProfiles(aNewWiz.SecMedia, aNewWiz.Contact,
					FinBanksRdhVersionSet.All);
			}
			else
			{
				// Use the RDH profiles which are supported

				myPins = FinAdminUtil.GetProfiles(aNewWiz.SecMedia, aNewWiz.Contact,
					aNewWiz.ServerInfo.RdhVersionSet);
			}

			m_aProfileComboBox.Items.AddRange(myPins);

			if ((aNewWiz.ServerInfo != null) &&
				(aNewWiz.ServerInfo.RdhVersionSet != FinBanksRdhVersionSet.None))
			{
				FinSecurityProfile[] myRdhPins =
					FinAdminUtil.GetProfiles(aNewWiz.SecMedia, aNewWiz.Contact,
					aNewWiz.ServerInfo.RdhVersionSet);

				// Prefer the most secure one

				if ((myRdhPins != null) && (myRdhPins.Length > 0))
				{
					// Selection takes effect only if the combo box finds this object among its
					// items, which depends on how FinSecurityProfile compares for equality.
					m_aProfileComboBox.SelectedItem = myRdhPins[0];
				}
			}

			// If nothing got selected but the list has entries, the first one is chosen; an empty
			// list leaves no selection, and OnPanelNext then returns false.
			if ((m_aProfileComboBox.SelectedIndex < 0) &&
				(m_aProfileComboBox.Items.Count > 0))
			{
				m_aProfileComboBox.SelectedIndex = 0;
			}
		}


		private FinSecurityProfile _ReadOutSecProc()
		{
			FinSecurityProfile aProfile;

			// The as-cast gives null when nothing is selected or the item is not a
			// FinSecurityProfile.
			aProfile = (m_aProfileComboBox.SelectedItem as FinSecurityProfile);

			return aProfile;
		}

		private Label m_aVersionLabel;
		private Label m_aVersionSubLabel;
		private System.Windows.Forms.ComboBox m_aVersionComboBox;

		private Label m_aScaLabel;
		private Label m_aScaSubLabel;
		private CheckBox m_aScaCheckBox;

		private Label m_aProfileLabel;
		private Label m_aProfileSubLabel;
		private System.Windows.Forms.ComboBox m_aProfileComboBox;

		/// <summary>
		/// The contact's version as found on activation, which OnPanelNext uses as the baseline for
		/// change detection.
		/// </summary>
		private int m_nInitialFinTSVersion;
	}
}
