/*
 * Lists the PC/SC card readers reported by the smart card resource manager each time the form
 * loads, with an OK button that closes it. When no manager is available or no reader is found, an
 * error box explains what to install and the list stays empty.
 */
namespace Galvira.FinTS.Forms
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Windows.Forms;
	using Galvira.SmartCard;

	/// <summary>
	/// <b>DO NOT INSTANTIATE THIS CLASS!</b><br/>
	/// <br/>
	/// The <b>FinSCardForm</b> is a dialog window that displays the
	/// installed PC/SC card readers.
	/// </summary>
	public class FinSCardForm : Form
	{
		public FinSCardForm() 
			: this(null, "HBCI Chipkartenleser")
		{
		}

		public FinSCardForm(Icon aIcon, String sCaption)
		{
			this._InitializeComponent();

			this.Icon = aIcon;
			this.Text = sCaption;
		}

		/// <summary>
		/// MinimumSize is taken from Size after ClientSize is set, so the window cannot shrink
		/// below its first size; OK is both the accept and the cancel button, so Enter and Esc both
		/// close with OK.
		/// </summary>
		private void _InitializeComponent()
		{
			m_aHeadingLabel  = new Label();
			m_aBodyLabel     = new Label();
			m_aReadersListBox= new ListBox();
			m_aCommandPanel  = new Panel();
			m_aOKButton      = new Button();

			m_aCommandPanel.SuspendLayout();
			this.SuspendLayout();
			this.AutoScaleMode       = AutoScaleMode.Dpi;
			this.AutoScaleDimensions = new SizeF(96.0F, 96.0F);

			this.Font            = FinUI.FormFont;
			this.BackColor       = FinUI.FormFillColor;
			this.ForeColor       = FinUI.FormTextColor;
			this.ClientSize      = new Size(536, 368);
			this.MinimumSize     = this.Size;
			this.AcceptButton    = m_aOKButton;
			this.CancelButton    = m_aOKButton;

			m_aHeadingLabel.Font      = FinUI.HeadingTextFont;
			m_aHeadingLabel.ForeColor = FinUI.HeadingTextColor;
			m_aHeadingLabel.Text      = "Chipkartenleser";
			m_aHeadingLabel.Bounds    = new Rectangle(16, 16, 504, 24);
			m_aHeadingLabel.Anchor    = AnchorStyles.Left|AnchorStyles.Top|AnchorStyles.Right;

			m_aBodyLabel.Font         = FinUI.FormFont;
			m_aBodyLabel.ForeColor    = FinUI.BodyTextColor;
			m_aBodyLabel.Text         = "Die folgenden PC/SC kompatiblen Chipkartenleser sind installiert. Ist ihr Chipkartenleser in dieser Liste nicht enthalten, dann müssen Sie ggf. noch den PC/SC Treiber des Herstellers installieren.";
			m_aBodyLabel.Bounds       = new Rectangle(16, 48, 504, 48);
			m_aBodyLabel.Anchor       = AnchorStyles.Left|AnchorStyles.Top|AnchorStyles.Right;

			m_aReadersListBox.Font      = FinUI.FormFont;
			m_aReadersListBox.ForeColor = FinUI.ControlForeColor;
			m_aReadersListBox.Bounds    = new Rectangle(16, 112, 504, 184);
			m_aReadersListBox.Anchor    = AnchorStyles.Top|AnchorStyles.Bottom|AnchorStyles.Left|AnchorStyles.Right;

			m_aCommandPanel.BackColor = FinUI.CommandPanelColor;
			m_aCommandPanel.Bounds    = new Rectangle(0, 312, 536, 56);
			m_aCommandPanel.Dock      = DockStyle.Bottom;

			m_aOKButton.Font          = FinUI.FormFont;
			m_aOKButton.ForeColor     = FinUI.ControlForeColor;
			m_aOKButton.FlatStyle     = FlatStyle.System;
			m_aOKButton.DialogResult  = DialogResult.OK;
			m_aOKButton.Text          = "OK";
			m_aOKButton.Bounds        = new Rectangle(432, 16, 88, 24);
			m_aOKButton.Anchor        = AnchorStyles.Bottom|AnchorStyles.Right;

			m_aHeadingLabel.Parent    = this;
			m_aBodyLabel.Parent       = this;
			m_aReadersListBox.Parent  = this;
			m_aCommandPanel.Parent    = this;
			m_aOKButton.Parent        = m_aCommandPanel;

			m_aCommandPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			
			this._FillReaderList();
		}

		/// <summary>
		/// Returns the reader count. An exception from ListReaders is swallowed and counts as zero,
		/// which leads to the no-reader message.
		/// </summary>
		private int _FillReaderList()
		{
			m_aReadersListBox.Items.Clear();

			SCardResourceManager aCardResourceManager = FinSecurityMediaSmartCard.GetCardResourceManager();
			if (aCardResourceManager == null) {
				MessageBox.Show("Das PC/SC Chipkartensubsystem auf diesem PC funktioniert nicht oder der PC/SC Dienst wurde nicht gestartet!\r\n"
							  +"\r\n"
							  +"Installieren Sie den Chipkartenleser mit der Treibersoftware des Herstellers. Stellen Sie"
							  +" sicher, dass ihr Chipkartenleser den PC/SC-Standard unterstützt und installieren Sie"
							  +" gegebenenfalls dafür zusätzlich erforderliche Treiber des Herstellers.", this.Text,
								MessageBoxButtons.OK, MessageBoxIcon.Error);
				return 0;
			}
			
			List<string> aReaderList = new List<string>();
			Int32 nReaderCount = 0;
			try {
				nReaderCount = aCardResourceManager.ListReaders(aReaderList);
			}
			catch {
			}
			// The context is released and disposed whether or not listing succeeded.
			aCardResourceManager.ReleaseContext();
			aCardResourceManager.Dispose();
			aCardResourceManager = null;

			if (nReaderCount == 0)
				MessageBox.Show("Auf diesem PC ist kein PC/SC kompatibler Chipkartenleser installiert!\r\n"
							  +"\r\n"
							  +"Installieren Sie den Chipkartenleser mit der Treibersoftware des Herstellers. Stellen Sie"
							  +" sicher, dass ihr Chipkartenleser den PC/SC-Standard unterstützt und installieren Sie"
							  +" gegebenenfalls dafür zusätzlich erforderliche Treiber des Herstellers.", this.Text,
								MessageBoxButtons.OK, MessageBoxIcon.Error);
			else {
				foreach (String sReaderName in aReaderList)
					m_aReadersListBox.Items.Add(sReaderName);
			}

			return nReaderCount;
		}


		private Label m_aHeadingLabel;
		private Label m_aBodyLabel;
		private ListBox m_aReadersListBox;
		private Panel m_aCommandPanel;
		private Button m_aOKButton;
	}
}
