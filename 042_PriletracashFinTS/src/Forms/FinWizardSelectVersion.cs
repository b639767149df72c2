/*
 * Wizard page that selects the HBCI/FinTS protocol version and one further option that depends on
 * the security medium. PIN/TAN media get a strong customer authentication flag; other media get an
 * HBCI security profile. Both option blocks sit at the same spot under the version box, and
 * OnPanelActivate hides the one that does not apply. It also fills the version from the contact or
 * a suggestion and fills the profile list. Changing the version refills the profile list, since
 * the profiles offered depend on it. OnPanelNext writes the choices back to the contact, and
 * deletes bank keys and flags the contact changed when the version or profile differs.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Galvira.FinTS;
using Galvira.FinTS.Banks;

namespace Priletra.cash.FinTS.Forms
{
	public class FinWizardSelectVersion : FinWizardPanel
	{
		//
		// constructor
		//

		public	FinWizardSelectVersion()
			: base("HBCI/FinTS-Version und Sicherheitsprofil", "Wählen Sie die gewünschte HBCI/FinTS-Version und (wenn erforderlich) das HBCI Sicherheitsprofil. Übernehmen Sie im Zweifelsfall die Voreinstellung!")
		{
			//
			// create controls
			//

			const int MARGIN = 48;
			const int VERT_GAP = 20;

			const int LABEL_HEIGHT = 24;
			const int SUB_LABEL_HEIGHT = 32;

			const int TEXT_HEIGHT = 20;

			const int WIDTH = 404;

			int nY;

			nY = WIZ_TAB_INSET + VERT_GAP;

			m_aVersionLabel = new Label();
			m_aVersionLabel.Font = FinUI.SubHeadingTextFont;
			m_aVersionLabel.ForeColor = FinUI.SubHeadingTextColor;
			m_aVersionLabel.Bounds = RECT(MARGIN, nY, WIDTH, LABEL_HEIGHT);
			m_aVersionLabel.Text = "HBCI/FinTS-Version des Banksystems";

			nY += LABEL_HEIGHT;

			m_aVersionSubLabel = new Label();
			m_aVersionSubLabel.Font = FinUI.FormFont;
			m_aVersionSubLabel.ForeColor = FinUI.BodyTextColor;
			m_aVersionSubLabel.Bounds = RECT(MARGIN, nY, WIDTH, SUB_LABEL_HEIGHT);
			m_aVersionSubLabel.Text = "Wählen Sie die HBCI- oder FinTS-Version des Banksystems Ihres Kreditinstituts.";

			nY += SUB_LABEL_HEIGHT;

			m_aVersionComboBox = new ComboBox();
			m_aVersionComboBox.Font = FinUI.FormFont;
			m_aVersionComboBox.ForeColor = FinUI.ControlForeColor;
			m_aVersionComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			m_aVersionComboBox.Bounds = RECT(MARGIN, nY, WIDTH, TEXT_HEIGHT);
			m_aVersionComboBox.Items.AddRange
			(
				new string[]
				{
					"FinTS 3.0",
					"HBCI 2.2",
					"HBCI 2.1",
					"HBCI 2.0.1"
				}
			);

			// Resets nY to just below the version box: WIZ_TAB_INSET + 20 + 24 + 32 + 20 + 12 =
			// WIZ_TAB_INSET + 108. The profile block below starts at the same height, so the two
			// blocks overlap and only one may be visible.
			nY = WIZ_TAB_INSET + VERT_GAP + LABEL_HEIGHT + SUB_LABEL_HEIGHT + TEXT_HEIGHT + 12;

			m_aScaLabel = new Label();
			m_aScaLabel.Font = FinUI.SubHeadingTextFont;
			m_aScaLabel.ForeColor = FinUI.SubHeadingTextColor;
			m_aScaLabel.Bounds = RECT(MARGIN, nY, WIDTH, LABEL_HEIGHT);
			m_aScaLabel.Text = "Starke Kundenauthentifizierung";

			nY += LABEL_HEIGHT;

			m_aScaSubLabel = new Label();
			m_aScaSubLabel.Font = FinUI.FormFont;
			m_aScaSubLabel.ForeColor = FinUI.BodyTextColor;
			m_aScaSubLabel.Bounds = RECT(MARGIN, nY, WIDTH, SUB_LABEL_HEIGHT);
			m_aScaSubLabel.Text = "Wählen Sie, ob eine starke Kundenauthentifizierung mit TAN gemäß PSD2 erforderlich ist.";

			nY += SUB_LABEL_HEIGHT;

			m_aScaCheckBox = new CheckBox();
			m_aScaCheckBox.Font = FinUI.FormFont;
			m_aScaCheckBox.ForeColor = FinUI.ControlForeColor;
			m_aScaCheckBox.Text = "Starke Kundenauthentifizierung erforderlich";
			m_aScaCheckBox.Bounds = RECT(MARGIN, nY, WIDTH, TEXT_HEIGHT);

			nY = WIZ_TAB_INSET + VERT_GAP + LABEL_HEIGHT + SUB_LABEL_HEIGHT + TEXT_HEIGHT + 12;

			m_aProfileLabel = new Label();
			m_aProfileLabel.Font = FinUI.SubHeadingTextFont;
			m_aProfileLabel.ForeColor = FinUI.SubHeadingTextColor;
			m_aProfileLabel.Bounds = RECT(MARGIN, nY, WIDTH, LABEL_HEIGHT);
			m_aProfileLabel.Text = "HBCI Sicherheitsprofil";

			nY += LABEL_HEIGHT;

			m_aProfileSubLabel = new Label();
			m_aProfileSubLabel.Font = FinUI.FormFont;
			m_aProfileSubLabel.ForeColor = FinUI.BodyTextColor;
			m_aProfileSubLabel.Bounds = RECT(MARGIN, nY, WIDTH, SUB_LABEL_HEIGHT);
			m_aProfileSubLabel.Text = "Wählen Sie (falls erforderlich) das gewünschte HBCI Sicherheitsprofil.";

			nY += SUB_LABEL_HEIGHT;

			m_aProfileComboBox = new ComboBox();
			m_aProfileComboBox.Font = FinUI.FormFont;
			m_aProfileComboBox.ForeColor = FinUI.ControlForeColor;
			m_aProfileComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			m_aProfileComboBox.Bounds = RECT(MARGIN, nY, WIDTH, TEXT_HEIGHT);

			//
			// hook up controls
			//

			m_aVersionLabel.Parent = this;
			m_aVersionSubLabel.Parent = this;
			m_aVersionComboBox.Parent = this;

			m_aScaLabel.Parent = this;
			m_aScaSubLabel.Parent = this;
			m_aScaCheckBox.Parent = this;

			m_aProfileLabel.Parent = this;
			m_aProfileSubLabel.Parent = this;
			m_aProfileComboBox.Parent = this;

			// Attached after all controls exist, so from the first index selection in
			// OnPanelActivate onward the handler refills the profiles.
			m_aVersionComboBox.SelectedIndexChanged += new EventHandler(VersionComboBox_SelectedIndexChanged);
		}

		// panel overrides

		override internal void OnPanelActivate(FinWizardForm aWiz)
		{
			FinWizardNewContactForm aNewWiz = (FinWizardNewContactForm) aWiz;

			// grab current
			m_nInitialFinTSVersion = aNewWiz.Contact.FinTSVersion;
	
			int nTryFinTSVersion = (!aNewWiz.Contact.HaveFinTSVersion) ? aNewWiz.SuggestFinTSVersion() : aNewWiz.Contact.FinTSVersion;

			// Setting the combo index may raise SelectedIndexChanged, which refills profiles for
			// non-PIN/TAN media. The explicit _FillInSecProcs call below covers the case where the
			// index did not change.
			_FillInVersion(nTryFinTSVersion);

			// PIN/TAN contacts get the SCA checkbox; every other medium gets the profile list.
			// OnPanelNext relies only on these controls' visibility to decide which of the two to
			// save.
			if (aNewWiz.SecMediaType == FinSecurityMediaType.PinTan)
			{
				m_aProfileLabel.Visible = false;
				m_aProfileSubLabel.Visible = false;
				m_aProfileComboBox.Visible = false;

				m_aScaCheckBox.Checked = aNewWiz.Contact.RequestSCA;
			}
			else
			{
				m_aScaLabel.Visible = false;
				m_aScaSubLabel.Visible = false;
				m_aScaCheckBox.Visible = false;

				_FillInSecProcs(aNewWiz, nTryFinTSVersion);
			}

			m_aVersionComboBox.Select();

			// Any version choice is acceptable here, so Next starts enabled.
			aNewWiz.NextEnabled = true;
		}

		override internal bool OnPanelNext(FinWizardForm aWiz)
		{
			FinWizardNewContactForm aNewWiz = (FinWizardNewContactForm) aWiz;

			int nVersion = _ReadOutVersion();

			// check if changed
			if (nVersion != m_nInitialFinTSVersion)
			{
				aNewWiz.Contact.FinTSVersion = nVersion;
				aNewWiz.Contact.DeleteBankKeys();
				aNewWiz.ContactChanged = true;
			}

			// any changes to SCA?
			if (m_aScaCheckBox.Visible)
			{
				aNewWiz.Contact.StrongCustomerAuthentication =
				(m_aScaCheckBox.Checked ? FinContactSCA.Yes : FinContactSCA.No);
			}

			// any changes to security profile?
			if (m_aProfileComboBox.Visible)
			{
				FinSecurityProfile profile = _ReadOutSecProc();
				// With no selected profile, for example from an empty list, the wizard stays on
				// this page without a message.
				if (profile == null)
				{
					return (false);
				}

				// object.Equals compares by value and treats two nulls as equal.
				if (!object.Equals(aNewWiz.Contact.SecurityProcCode, profile.SecurityProcCode) ||
					!object.Equals(aNewWiz.Contact.SecurityProcVersion, profile.SecurityProcVersion))
				{
					aNewWiz.Contact.SecurityProcCode = profile.SecurityProcCode;
					aNewWiz.Contact.SecurityProcVersion = profile.SecurityProcVersion;

					// A changed profile resets CustSysStat to 1 and drops the bank keys; picking the
					// same profile again keeps them.
					aNewWiz.Contact.CustSysStat = 1;

					aNewWiz.Contact.DeleteBankKeys();
					aNewWiz.ContactChanged = true;
				}
			}

			// done
			return (true);
		}

		//
		// event handlers
		//

		private void VersionComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			FinWizardNewContactForm aNewWiz = (FinWizardNewContactForm) WizardForm;

			// PIN/TAN media have no profile list to refill.
			if (aNewWiz.SecMediaType == FinSecurityMediaType.PinTan)
			{
				return;
			}

			_FillInSecProcs(aNewWiz, _ReadOutVersion());
		}

		// helpers

		private void _FillInVersion(int nVersion)
		{
			int nIndex = 0;

			// Maps a version number to its list position; an unknown number keeps index 0, FinTS
			// 3.0.
			switch (nVersion)
			{
				// FinTS 3.0
				case 300:
				{
					nIndex = 0;
					break;
				}

				// HBCI 2.2
				case 220:
				{
					nIndex = 1;
					break;
				}

				// HBCI 2.1
				case 210:
				{
					nIndex = 2;
					break;
				}

				// HBCI 2.0.1
				case 201:
				{
					nIndex = 3;
					break;
				}
			}

			m_aVersionComboBox.SelectedIndex = nIndex;
		}

		private int _ReadOutVersion()
		{
			// Inverse of _FillInVersion; with no selection (index -1) the result defaults to 300.
			int nFinTSVersion = 300;

			switch (m_aVersionComboBox.SelectedIndex)
			{
				// FinTS 3.0
				case 0:
				{
					nFinTSVersion = 300;
					break;
				}

				// HBCI 2.2
				case 1:
				{
					nFinTSVersion = 220;
					break;
				}

				// HBCI 2.1
				case 2:
				{
					nFinTSVersion = 210;
					break;
				}

				// HBCI 2.0.1
				case 3:
				{
					nFinTSVersion = 201;
					break;
				}
			}

			return (nFinTSVersion);
		}

		private void _FillInSecProcs(FinWizardNewContactForm aNewWiz, int nFinTSVersion)
		{
			// Clearing also drops the selection, which lets the fallback at the end tell whether
			// anything was picked.
			m_aProfileComboBox.Items.Clear();

			// Versions below 300 offer a single fixed RDH profile with version 1.
			if (nFinTSVersion < 300)
			{
				m_aProfileComboBox.Items.Add(new FinSecurityProfile("RDH", 1));
				m_aProfileComboBox.SelectedIndex = 0;
			}
			else
			{
				// Expert mode or missing server info lists profiles for all RDH versions;
				// otherwise only the server's set is listed.
				if (aNewWiz.ExpertMode || (aNewWiz.ServerInfo == null))
				{
					FinSecurityProfile[] aProfiles = FinAdminUtil.GetProfiles(aNewWiz.SecMedia, aNewWiz.Contact, FinBanksRdhVersionSet.All);
					m_aProfileComboBox.Items.AddRange(aProfiles);
				}
				else
				{
					FinSecurityProfile[] aProfiles = FinAdminUtil.GetProfiles(aNewWiz.SecMedia, aNewWiz.Contact, aNewWiz.ServerInfo.RdhVersionSet);
					m_aProfileComboBox.Items.AddRange(aProfiles);
				}

				if (aNewWiz.ServerInfo != null)
				{
					// A non-zero server set preselects the first profile built for it. Because
					// this array holds new instances, the combo finds the entry via Equals; if
					// none compares equal, the index stays -1.
					if (aNewWiz.ServerInfo.RdhVersionSet != 0)
					{
						FinSecurityProfile[] aServerProfiles = FinAdminUtil.GetProfiles(aNewWiz.SecMedia, aNewWiz.Contact, aNewWiz.ServerInfo.RdhVersionSet);

						if ((aServerProfiles != null) && (aServerProfiles.Length > 0))
						{
							m_aProfileComboBox.SelectedItem = aServerProfiles[0];
						}
					}
				}

				// Falls back to the first entry when nothing is selected and the list is not
				// empty, for example when the server set is 0.
				if ((m_aProfileComboBox.SelectedIndex < 0) && (m_aProfileComboBox.Items.Count > 0))
				{
					m_aProfileComboBox.SelectedIndex = 0;
				}
			}
		}
	
		private FinSecurityProfile _ReadOutSecProc()
		{
			return (m_aProfileComboBox.SelectedItem as FinSecurityProfile);
		}

		//
		// members
		//

		private Label m_aVersionLabel;
		private Label m_aVersionSubLabel;
		private ComboBox m_aVersionComboBox;

		private Label m_aScaLabel;
		private Label m_aScaSubLabel;
		private CheckBox m_aScaCheckBox;

		private Label m_aProfileLabel;
		private Label m_aProfileSubLabel;
		private ComboBox m_aProfileComboBox;

		/// <summary>
		/// Version read from the contact at activation, which OnPanelNext compares the selected
		/// version against.
		/// </summary>
		private int m_nInitialFinTSVersion;
	}
}
