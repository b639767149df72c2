/*
 * A wizard step runs the security profile change for the contact and then lets the user continue.
 * The panel reads the KE2 and KE3 keys for the wizard's contact from its security media. While
 * either key is missing or still Created, a clickable link is shown and Next stays disabled. Once
 * both keys are past Created, the panel shows a check mark, disables the link and enables Next.
 * OnPanelNext checks the keys again before the wizard may advance.
 */
using System.Drawing;
using System.Windows.Forms;

using Galvira.FinTS;

namespace Priletra.cash.FinTS.Forms {

	internal class FinWizardChangeUserKeys : FinWizardPanel {
		private PictureBox m_aInitUserKeysPictureBox;
		private LinkLabel m_aInitUserKeysLabel;
		private Label m_aInitUserKeysSubLabel;

		public FinWizardChangeUserKeys() : base("Sicherheitsprofilwechsel", "Die neue Schlüsseldatei wurde vorbereitet. In diesem Schritt werden der Wechsel des Sicherheitsprofils durchgeführt und Ihre bisherigen Kundenschlüssel gesperrt.") {

			// Members.

			m_aInitUserKeysPictureBox = new PictureBox();
			m_aInitUserKeysLabel = new LinkLabel();
			m_aInitUserKeysSubLabel = new Label();

			// m_aInitUserKeysPictureBox.
			
			m_aInitUserKeysPictureBox.Cursor = Cursors.Hand;
			m_aInitUserKeysPictureBox.Bounds = new Rectangle(16, 80, 32, 56);
			// The picture box, link label and sub-label all lead to InitUserKeys_Click, so
			// clicking any of the three starts the same profile change.
			m_aInitUserKeysPictureBox.Click += new System.EventHandler(this.InitUserKeys_Click);

			// m_aInitUserKeysLabel.

			m_aInitUserKeysLabel.Font = FinUI.MainInstructionFont;
			m_aInitUserKeysLabel.ForeColor = FinUI.MainInstructionColor;
			m_aInitUserKeysLabel.LinkColor = FinUI.MainInstructionColor;
			m_aInitUserKeysLabel.VisitedLinkColor = FinUI.MainInstructionColor;
			m_aInitUserKeysLabel.ActiveLinkColor = FinUI.MainInstructionColor;
			m_aInitUserKeysLabel.LinkBehavior = LinkBehavior.HoverUnderline;
			m_aInitUserKeysLabel.Bounds = new Rectangle(45, 80, 404, 24);
			m_aInitUserKeysLabel.Text = "Sicherheitsprofilwechsel jetzt durchführen";
			m_aInitUserKeysLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.InitUserKeysLabel_LinkClicked);

			// m_aInitUserKeysSubLabel.

			m_aInitUserKeysSubLabel.Cursor = Cursors.Hand;
			m_aInitUserKeysSubLabel.Font = FinUI.FormFont;
			m_aInitUserKeysSubLabel.ForeColor = FinUI.BodyTextColor;
			m_aInitUserKeysSubLabel.Bounds = new Rectangle(48, 104, 404, 32);
			m_aInitUserKeysSubLabel.Click += new System.EventHandler(this.InitUserKeys_Click);

			// Members.

			m_aInitUserKeysPictureBox.Parent = this;
			m_aInitUserKeysLabel.Parent = this;
			m_aInitUserKeysSubLabel.Parent = this;

			// Done.
			}



		internal override void OnPanelActivate(FinWizardForm aWiz) {
			// Refreshing here sets the link and the Next button from the keys' current states each
			// time the panel is shown.
			_UpdateNextButton();
			}

		internal override bool OnPanelNext(FinWizardForm aWiz) {
			var aKE2 = aWiz.SecMedia.ObtainKey(aWiz.Contact, FinSecureKeyType.KE2, 999, 999);
			var aKE3 = aWiz.SecMedia.ObtainKey(aWiz.Contact, FinSecureKeyType.KE3, 999, 999);

			// Advancing needs both keys to exist and be in Sent state. For example, KE2 Sent and
			// KE3 Created returns false, and the wizard stays on this panel.
			return aKE2 != null && aKE2.KeyState == FinSecureKeyState.Sent && aKE3 != null && aKE3.KeyState == FinSecureKeyState.Sent;
			}



		private void InitUserKeysLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
			InitUserKeys_Click(sender, e);
			}

		private void InitUserKeys_Click(object sender, System.EventArgs e) {
			// The cast expects the host wizard to be a FinWizardProfileChangeForm. Any other
			// wizard type throws InvalidCastException.
			FinWizardProfileChangeForm aWiz = (FinWizardProfileChangeForm)WizardForm;
			FinScriptProfileChange.Execute(aWiz, aWiz.OldContact, aWiz.Contact);
			// Re-reading the key states after the script finishes shows its outcome and sets Next
			// to match.
			_UpdateNextButton();
			}



		private void _UpdateNextButton() {
			var aWiz = WizardForm;
			// With no wizard form set, nothing is updated.
			if (aWiz is null) {
				return;
				}

			var aKE2 = aWiz.SecMedia.ObtainKey(aWiz.Contact, FinSecureKeyType.KE2, 999, 999);
			var aKE3 = aWiz.SecMedia.ObtainKey(aWiz.Contact, FinSecureKeyType.KE3, 999, 999);
			// Only a null key or a Created key counts as pending here. Any other state takes the
			// else branch and enables Next, while OnPanelNext still requires Sent.
			if (aKE2 == null || aKE2.KeyState == FinSecureKeyState.Created || aKE3 == null || aKE3.KeyState == FinSecureKeyState.Created) {
				m_aInitUserKeysPictureBox.Image = FinUI.CommandLinkBullet;
				m_aInitUserKeysPictureBox.Enabled = true;
				m_aInitUserKeysLabel.Enabled = true;
				m_aInitUserKeysSubLabel.Enabled = true;
				m_aInitUserKeysSubLabel.Text = "Klicken Sie hier um den Sicherheitsprofilwechsel jetzt online durchzuführen.";
				aWiz.NextEnabled = false;
				}
			else {
				m_aInitUserKeysPictureBox.Image = FinUI.CommandLinkCheck;
				m_aInitUserKeysPictureBox.Enabled = false;
				m_aInitUserKeysLabel.Enabled = false;
				m_aInitUserKeysSubLabel.Enabled = false;
				m_aInitUserKeysSubLabel.Text = "Der Sicherheitsprofilwechsel wurde erfolgreich durchgeführt. Klicken Sie jetzt auf [Weiter].";
				aWiz.NextEnabled = true;
				}
			}
		}
	}
