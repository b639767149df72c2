/*
 * Start panel of the new contact wizard that offers three security media, PIN/TAN, key file and
 * smart card, as clickable rows. Each row is a bullet picture, a link label and a description
 * label. Clicking any of the three controls in a row runs that row's handler, and the link label
 * reaches it through a small forwarding method. Next is disabled on activation, so the wizard
 * moves on only through these handlers. They record the chosen media type on the
 * FinWizardNewContactForm and jump straight to a panel index.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Galvira.FinTS;

namespace Priletra.cash.FinTS.Forms
{
	public class FinWizardSelectSecurityMedia : FinWizardPanel
	{
		/// <summary>
		/// Three parallel control groups, one per media type; all controls of a group lead to a
		/// single click handler.
		/// </summary>
		private PictureBox m_aPinTanPictureBox;
		private LinkLabel m_aPinTanLinkLabel;
		private Label m_aPinTanSubLabel;
		private PictureBox m_aKeyFilePictureBox;
		private LinkLabel m_aKeyFileLinkLabel;
		private Label m_aKeyFileSubLabel;
		private PictureBox m_aSmartCardPictureBox;
		private LinkLabel m_aSmartCardLinkLabel;
		private Label m_aSmartCardSubLabel;

		public FinWizardSelectSecurityMedia() : base("Wählen Sie das Sicherheitsmedium", "Klicken Sie auf das gewünschte Sicherheitsmedium um die Einrichtung eines entsprechenden Bankzugangs zu beginnen.")
		{
			m_aPinTanPictureBox = new PictureBox();
			m_aPinTanLinkLabel = new LinkLabel();
			m_aPinTanSubLabel = new Label();

			m_aKeyFilePictureBox = new PictureBox();
			m_aKeyFileLinkLabel = new LinkLabel();
			m_aKeyFileSubLabel = new Label();

			m_aSmartCardPictureBox = new PictureBox();
			m_aSmartCardLinkLabel = new LinkLabel();
			m_aSmartCardSubLabel = new Label();

			// Hand cursors on the picture and the description mark these plain controls as
			// clickable like the link beside them.
			m_aPinTanPictureBox.Cursor			= Cursors.Hand;
			m_aPinTanPictureBox.Image			= FinUI.CommandLinkBullet;
			// Rows start at y 80, 156 and 232, 76 pixels apart; within a row the description sits
			// 25 pixels below the link label.
			m_aPinTanPictureBox.Bounds			= new Rectangle(16, 80, 32, 48);
			m_aPinTanPictureBox.Click			+= this.PinTan_Click;

			m_aPinTanLinkLabel.Font				= FinUI.MainInstructionFont;
			m_aPinTanLinkLabel.ForeColor		= FinUI.MainInstructionColor;

			// All three link colors equal the normal instruction color, so the link never changes
			// color when visited or pressed and only the hover underline marks it.
			m_aPinTanLinkLabel.LinkColor		= FinUI.MainInstructionColor;
			m_aPinTanLinkLabel.VisitedLinkColor	= FinUI.MainInstructionColor;
			m_aPinTanLinkLabel.ActiveLinkColor	= FinUI.MainInstructionColor;
			m_aPinTanLinkLabel.LinkBehavior		= LinkBehavior.HoverUnderline;

			m_aPinTanLinkLabel.Bounds			= new Rectangle(45, 80, 404, 22);
			m_aPinTanLinkLabel.Text				= "TAN-Verfahren";
			m_aPinTanLinkLabel.LinkClicked		+= this.PinTanLinkLabel_LinkClicked;

			m_aPinTanSubLabel.Cursor			= Cursors.Hand;
			m_aPinTanSubLabel.Font				= FinUI.FormFont;
			m_aPinTanSubLabel.ForeColor			= FinUI.BodyTextColor;
			m_aPinTanSubLabel.Bounds			= new Rectangle(48, 105, 404, 48);
			m_aPinTanSubLabel.Text				= @"Bankzugang für ein beliebiges TAN-Verfahren wie zum Beispiel iTAN, chipTAN, mobileTAN und Sm@rt-TAN.";
			m_aPinTanSubLabel.Click				+= this.PinTan_Click;

			m_aKeyFilePictureBox.Cursor			= Cursors.Hand;
			m_aKeyFilePictureBox.Image			= FinUI.CommandLinkBullet;
			m_aKeyFilePictureBox.Bounds			= new Rectangle(16, 156, 32, 48);
			m_aKeyFilePictureBox.Click			+= this.KeyFile_Click;

			m_aKeyFileLinkLabel.Font			= FinUI.MainInstructionFont;
			m_aKeyFileLinkLabel.ForeColor		= FinUI.MainInstructionColor;

			m_aKeyFileLinkLabel.LinkColor		= FinUI.MainInstructionColor;
			m_aKeyFileLinkLabel.VisitedLinkColor = FinUI.MainInstructionColor;
			m_aKeyFileLinkLabel.ActiveLinkColor	= FinUI.MainInstructionColor;
			m_aKeyFileLinkLabel.LinkBehavior	= LinkBehavior.HoverUnderline;

			m_aKeyFileLinkLabel.Bounds			= new Rectangle(45, 156, 404, 22);
			m_aKeyFileLinkLabel.Text			= "Schlüsseldatei (HBCI)";
			m_aKeyFileLinkLabel.LinkClicked		+= this.KeyFileLinkLabel_LinkClicked;

			m_aKeyFileSubLabel.Cursor			= Cursors.Hand;
			m_aKeyFileSubLabel.Font				= FinUI.FormFont;
			m_aKeyFileSubLabel.ForeColor		= FinUI.BodyTextColor;
			m_aKeyFileSubLabel.Bounds			= new Rectangle(48, 181, 404, 48);
			m_aKeyFileSubLabel.Text				= "Bankzugang für das HBCI Sicherheitsverfahren mit Schlüsseldatei.";
			m_aKeyFileSubLabel.Click			+= this.KeyFile_Click;

			m_aSmartCardPictureBox.Cursor		= Cursors.Hand;
			m_aSmartCardPictureBox.Image		= FinUI.CommandLinkBullet;
			m_aSmartCardPictureBox.Bounds		= new Rectangle(16, 232, 32, 48);
			m_aSmartCardPictureBox.Click		+= this.SmartCard_Click;

			m_aSmartCardLinkLabel.Font			= FinUI.MainInstructionFont;
			m_aSmartCardLinkLabel.ForeColor		= FinUI.MainInstructionColor;

			m_aSmartCardLinkLabel.LinkColor		= FinUI.MainInstructionColor;
			m_aSmartCardLinkLabel.VisitedLinkColor = FinUI.MainInstructionColor;
			m_aSmartCardLinkLabel.ActiveLinkColor = FinUI.MainInstructionColor;
			m_aSmartCardLinkLabel.LinkBehavior	= LinkBehavior.HoverUnderline;

			m_aSmartCardLinkLabel.Bounds		= new Rectangle(45, 232, 404, 22);
			m_aSmartCardLinkLabel.Text			= "Chipkarte (HBCI)";
			m_aSmartCardLinkLabel.LinkClicked	+= this.SmartCardLinkLabel_LinkClicked;

			m_aSmartCardSubLabel.Cursor			= Cursors.Hand;
			m_aSmartCardSubLabel.Font			= FinUI.FormFont;
			m_aSmartCardSubLabel.ForeColor		= FinUI.BodyTextColor;
			m_aSmartCardSubLabel.Bounds			= new Rectangle(48, 257, 404, 48);
			m_aSmartCardSubLabel.Text			= @"Bankzugang für das HBCI Sicherheitsverfahren mit Chipkarte und Chipkartenleser. Kein chipTAN-Verfahren!";
			m_aSmartCardSubLabel.Click			+= this.SmartCard_Click;

			m_aPinTanPictureBox.Parent			= this;
			m_aPinTanLinkLabel.Parent			= this;
			m_aPinTanSubLabel.Parent			= this;

			m_aKeyFilePictureBox.Parent			= this;
			m_aKeyFileLinkLabel.Parent			= this;
			m_aKeyFileSubLabel.Parent			= this;
	
			m_aSmartCardPictureBox.Parent		= this;
			m_aSmartCardLinkLabel.Parent		= this;
			m_aSmartCardSubLabel.Parent			= this;
		}

		internal override void OnPanelActivate(FinWizardForm aWiz)
		{
			// With Next disabled, the only way forward is clicking one of the three rows.
			aWiz.NextEnabled = false;
		}

		/// <summary>
		/// LinkLabelLinkClickedEventArgs derives from EventArgs, so the link click can reuse the
		/// shared handler unchanged.
		/// </summary>
		private void PinTanLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			this.PinTan_Click(sender, e);
		}

		private void PinTan_Click(object sender, EventArgs e)
		{
			// The cast requires this panel to be hosted by FinWizardNewContactForm; in any other
			// wizard it throws.
			FinWizardNewContactForm aWiz = (FinWizardNewContactForm) WizardForm;

			// 
			// PIN/TAN
			// 
			aWiz.SecMediaType = FinSecurityMediaType.PinTan;
			// Only the PIN/TAN path starts a fresh contact here; the key file and smart card paths
			// leave Contact as it is.
			aWiz.Contact = new FinContact();

			// Jumps to panel index 7 with the flag set; the three choices target indices 7, 4 and
			// 2 respectively.
			aWiz.NavigateTo(7, true);
		}

		private void KeyFileLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			this.KeyFile_Click(sender, e);
		}

		/// <summary>
		/// Same flow as PinTan_Click, but with the key file media type and panel index 4.
		/// </summary>
		private void KeyFile_Click(object sender, EventArgs e)
		{
			FinWizardNewContactForm aWiz = (FinWizardNewContactForm) WizardForm;

			// 
			// KeyFile
			// 
			aWiz.SecMediaType = FinSecurityMediaType.KeyFile;
			// The media type is assigned before NavigateTo, so it is already in place when the
			// jump happens.
			aWiz.NavigateTo(4, true);
		}

		private void SmartCardLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			this.SmartCard_Click(sender, e);
		}

		private void SmartCard_Click(object sender, EventArgs e)
		{
			FinWizardNewContactForm aWiz = (FinWizardNewContactForm) WizardForm;

			// 
			// SmartCard
			// 
			aWiz.SecMediaType = FinSecurityMediaType.SmartCard;
			aWiz.NavigateTo(2, true);
		}
	}
}
