/*
 * Closing wizard page for a security profile change: on entry it shows the contact's name
 * read-only. It is marked as the finish panel and holds no input to validate.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Galvira.FinTS.Forms
{
	/////////////////////////////////////////////////////////////////////
	// FinWizardFinishProfileChange
	/////////////////////////////////////////////////////////////////////

	internal class FinWizardFinishProfileChange : FinWizardPanel
	{
		public				FinWizardFinishProfileChange()
			:base("Neues Sicherheitsprofil ist aktiv",
			"Der Wechsel des Sicherheitsprofils ist abgeschlossen. Ihre alten Kundenschlüssel wurden gesperrt und werden nicht mehr benötigt.")
		{
			m_aContactNameLabel = new Label();
			m_aContactNameTextBox = new TextBox();
			m_aGoodByeLabel = new Label();

			m_aContactNameLabel.Font = FinUI.SubHeadingTextFont;
			m_aContactNameLabel.ForeColor = FinUI.SubHeadingTextColor;
			m_aContactNameLabel.Bounds = new Rectangle(48, 80, 404, 24);
			m_aContactNameLabel.Text = "Name des Bankzugangs";

			m_aContactNameTextBox.Font = FinUI.FormFont;
			m_aContactNameTextBox.ForeColor = FinUI.ControlForeColor;
			m_aContactNameTextBox.ReadOnly = true;
			m_aContactNameTextBox.Bounds = new Rectangle(48, 112, 404, 20);

			m_aGoodByeLabel.Font = FinUI.FormBoldFont;
			m_aGoodByeLabel.ForeColor = FinUI.BodyTextColor;
			m_aGoodByeLabel.Bounds = new Rectangle(48, 164, 404, 32);
			m_aGoodByeLabel.Text = "Klicken Sie auf Fertig um diesen Wizard zu beenden.";
			
			m_aContactNameLabel.Parent = this;
			m_aContactNameTextBox.Parent = this;
			m_aGoodByeLabel.Parent = this;

			PanelFinish = true;
		}

		internal override void OnPanelEnter(FinWizardForm aWiz)
		{
			// set contact name
			m_aContactNameTextBox.Text = aWiz.Contact.ContactName;
		}

	#region Private Fields

		private Label					m_aContactNameLabel;
		private TextBox					m_aContactNameTextBox;
		private Label					m_aGoodByeLabel;

	#endregion
	}
}
