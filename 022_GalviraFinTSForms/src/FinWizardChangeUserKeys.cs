/*
 * Wizard step that performs the security profile change and unlocks Next only once the contact's
 * new client keys have left the Initialized state. The picture box, link label and sub-label all
 * start FinScriptProfileChange for the wizard's old and new contact. After each run, and on
 * activation, _UpdateNextButton reads both keys from the security media and switches the panel
 * between "do it now" and "done". OnPanelNext checks the keys again and requires both to be
 * Activated.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Galvira.FinTS;

namespace Galvira.FinTS.Forms
{
	///////////////////////////////////////////////////////////////////////
	// FinWizardChangeUserKeys
	///////////////////////////////////////////////////////////////////////

	internal class FinWizardChangeUserKeys : FinWizardPanel
	{
		public				FinWizardChangeUserKeys()
			:base("Sicherheitsprofilwechsel",
			"Die neue Schlüsseldatei wurde vorbereitet. In diesem Schritt werden der Wechsel des Sicherheitsprofils " +
			"durchgeführt und Ihre bisherigen Kundenschlüssel gesperrt.")
		{
			m_aInitUserKeysPictureBox = new PictureBox();
			m_aInitUserKeysLabel = new LinkLabel();
			m_aInitUserKeysSubLabel = new Label();

			m_aInitUserKeysPictureBox.Cursor = Cursors.Hand;
			m_aInitUserKeysPictureBox.Bounds = new Rectangle(16, 80, 32, 56);
			// The bullet image and the sub-label share one Click handler, so clicking either
			// starts the profile change.
			m_aInitUserKeysPictureBox.Click += new EventHandler(InitUserKeys_Click);

			m_aInitUserKeysLabel.Font = FinUI.MainInstructionFont;
			m_aInitUserKeysLabel.ForeColor = FinUI.MainInstructionColor;
			m_aInitUserKeysLabel.LinkColor = FinUI.MainInstructionColor;
			m_aInitUserKeysLabel.VisitedLinkColor = FinUI.MainInstructionColor;
			m_aInitUserKeysLabel.ActiveLinkColor = FinUI.MainInstructionColor;
			m_aInitUserKeysLabel.LinkBehavior = LinkBehavior.HoverUnderline;
			m_aInitUserKeysLabel.Bounds = new Rectangle(45, 80, 404, 24);
			m_aInitUserKeysLabel.Text = "Sicherheitsprofilwechsel jetzt durchführen";
			m_aInitUserKeysLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(InitUserKeysLabel_LinkClicked);

			m_aInitUserKeysSubLabel.Cursor = Cursors.Hand;
			m_aInitUserKeysSubLabel.Font = FinUI.FormFont;
			m_aInitUserKeysSubLabel.ForeColor = FinUI.BodyTextColor;
			m_aInitUserKeysSubLabel.Bounds = new Rectangle(48, 104, 404, 32);
			m_aInitUserKeysSubLabel.Click += new EventHandler(InitUserKeys_Click);

			m_aInitUserKeysPictureBox.Parent = this;
			m_aInitUserKeysLabel.Parent = this;
			m_aInitUserKeysSubLabel.Parent = this;
		}

		internal override void OnPanelActivate(FinWizardForm aWiz)
		{
			// update button
			_UpdateNextButton();
		}

		/// <summary>
		/// Both the signing and the encryption key must exist and be Activated; a missing key or
		/// any other state keeps the wizard on this step.
		/// </summary>
		internal override bool OnPanelNext(FinWizardForm aWiz)
		{
			FinSecureKey aSigKey = aWiz.SecMedia.ObtainKey(aWiz.Contact, FinSecureKeyType.ClientSigning, 999, 999);
			FinSecureKey aEncKey = aWiz.SecMedia.ObtainKey(aWiz.Contact, FinSecureKeyType.ClientEncryption, 999, 999);

			if (aSigKey == null || aSigKey.KeyState != FinSecureKeyState.Activated ||
				aEncKey == null || aEncKey.KeyState != FinSecureKeyState.Activated) {

				return false;
			}

			return true;
		}

		private void InitUserKeysLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			InitUserKeys_Click(sender, e);
		}

		private void InitUserKeys_Click(object sender, EventArgs e)
		{
			// The cast means this panel works only inside a FinWizardProfileChangeForm; any other
			// wizard form throws InvalidCastException here.
			FinWizardProfileChangeForm aWiz = (FinWizardProfileChangeForm)WizardForm;

			// The Next button is refreshed after the script returns, whether or not it succeeded,
			// so the panel reflects the key state it left behind.
			FinScriptProfileChange.Execute(aWiz, aWiz.OldContact, aWiz.Contact);

			// update button
			_UpdateNextButton();
		}

		private void _UpdateNextButton()
		{
			FinWizardForm aWiz = WizardForm;
			// WizardForm is null until the panel is attached to a wizard; in that case there is
			// nothing to update.
			if (aWiz == null) {
				return;
			}

			FinSecureKey aSigKey = aWiz.SecMedia.ObtainKey(aWiz.Contact, FinSecureKeyType.ClientSigning, 999, 999);
			FinSecureKey aEncKey = aWiz.SecMedia.ObtainKey(aWiz.Contact, FinSecureKeyType.ClientEncryption, 999, 999);
			// Next stays disabled while either key is missing or still Initialized. Any other
			// state enables Next here, though OnPanelNext still accepts only Activated.
			if (aSigKey == null || aSigKey.KeyState == FinSecureKeyState.Initialized ||
				aEncKey == null || aEncKey.KeyState == FinSecureKeyState.Initialized) {

				m_aInitUserKeysPictureBox.Image = FinUI.CommandLinkBullet;
				m_aInitUserKeysPictureBox.Enabled = true;
				m_aInitUserKeysLabel.Enabled = true;
				m_aInitUserKeysSubLabel.Enabled = true;
				m_aInitUserKeysSubLabel.Text = "Klicken Sie hier um den Sicherheitsprofilwechsel jetzt online durchzuführen.";
				aWiz.NextEnabled = false;
			} else {
				m_aInitUserKeysPictureBox.Image = FinUI.CommandLinkCheck;
				// Disabling the controls after success prevents the profile change from being
				// started a second time.
				m_aInitUserKeysPictureBox.Enabled = false;
				m_aInitUserKeysLabel.Enabled = false;
				m_aInitUserKeysSubLabel.Enabled = false;
				m_aInitUserKeysSubLabel.Text = "Der Sicherheitsprofilwechsel wurde erfolgreich durchgeführt. Klicken Sie jetzt auf [Weiter].";
				aWiz.NextEnabled = true;
			}
		}

	#region Private Fields

		private PictureBox			m_aInitUserKeysPictureBox;
		private LinkLabel			m_aInitUserKeysLabel;
		private Label				m_aInitUserKeysSubLabel;

	#endregion
	}
}
