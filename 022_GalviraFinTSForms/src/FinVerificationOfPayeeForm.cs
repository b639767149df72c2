/*
 * Shows a bank's Verification of Payee answer in a fixed-size modal dialog and returns whether the
 * user chose to execute the transfer. ConfirmVerificationOfPayee stores the result in fields, then
 * runs Delegate_ConfirmVerificationOfPayee on the form's UI thread, through Invoke when needed.
 * That method fills the narrative box and the results list, then shows the dialog. The dialog
 * result it stores is read back to give the answer. The controls are built once in the
 * constructor, and the form can be reused for later calls.
 */
using System;
using System.Reflection;
using System.Drawing;
using System.Windows.Forms;
using Galvira.Sepa.VerificationOfPayee;

namespace Galvira.FinTS.Forms
{
	///////////////////////////////////////////////////////////////////////
	// FinVerificationOfPayeeForm
	///////////////////////////////////////////////////////////////////////

	/// <summary>
	/// A handy class to display a <see cref="VopResult">Verification of Payee confirmation message</see> to the user and
	/// to prompt for confirmation.
	/// </summary>
	/// <remarks>
	/// <para>VoP is an SEPA credit transfer feature to help protect against account number fraud. The bank returns a
	/// narrative and specific confirmation results, if the credit transfer should be executed in return.</para>
	/// <para><see cref="FinVerificationOfPayeeForm"/> serves as a simple implementation of the <see cref="IFinVerificationOfPayeeForm"/>
	/// interface for Windows platforms.</para>
	/// </remarks>

	public class FinVerificationOfPayeeForm : Form, IFinVerificationOfPayeeForm
	{
		public				FinVerificationOfPayeeForm(IWin32Window aOwnerWindow = null)
			:this("Überprüfung der Zahlungsempfänger", aOwnerWindow)
		{
		}


		public FinVerificationOfPayeeForm(string sCaption, IWin32Window aOwnerWindow = null)
		{
			m_aOwnerWindow = aOwnerWindow;

			_InitializeComponent(sCaption);

			// Reading Handle creates the native window on the constructing thread, so that
			// InvokeRequired can later detect calls made from other threads.
			nint vchDummy = this.Handle;
		}

		/// <summary>
		/// Returns true only for DialogResult.OK from the "Ausführen" button; "Zurückstellen" or
		/// Escape gives Cancel and so false. The result reference is cleared afterwards so the form
		/// does not keep it between calls.
		/// </summary>
		public bool ConfirmVerificationOfPayee(FinContact aContact, FinOrder aOrder, VopOption nVopOption, VopResult aVopResult)
		{
			m_nVopOption = nVopOption;
			m_aVopResult = aVopResult;
			m_nDialogResult = DialogResult.None;

			if (this.InvokeRequired) {
				Invoke(new System.Windows.Forms.MethodInvoker(Delegate_ConfirmVerificationOfPayee));
			} else {
				Delegate_ConfirmVerificationOfPayee();
			}
			m_aVopResult = null;
			return (m_nDialogResult == DialogResult.OK);
		}

		private void Delegate_ConfirmVerificationOfPayee()
		{
			m_aNarrativeTextBox.Text = m_aVopResult.Narrative;
			_FillResultsListView(m_aVopResult);

			// With an owner the dialog is modal to that window and stays off the taskbar; without
			// one it gets a taskbar entry so the user can still find it.
			if (m_aOwnerWindow != null) {
				ShowInTaskbar = false;
				m_nDialogResult = this.ShowDialog(m_aOwnerWindow);
			} else {
				ShowInTaskbar = true;
				m_nDialogResult = this.ShowDialog();
			}

			// Reads Handle again after the dialog closes, so the form has a window handle for the
			// next call's InvokeRequired check.
			nint vchDummy = this.Handle;
		}

		private void _InitializeComponent(string sCaption)
		{
			void __AddIcon(string sIconName)
			{
				m_aImageList.Images.Add(sIconName, FinUI.LoadSmallIconResource(sIconName + ".ico"));
			}

			m_aNarrativeTextBox = new TextBox();
			m_aResultsListView = new ListView();
			m_aPanel = new Panel();
			m_aOKButton = new Button();
			m_aCancelButton = new Button();
			m_aImageList = new ImageList();
			m_aPanel.SuspendLayout();
			this.SuspendLayout();

			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.AutoScaleDimensions = new SizeF(96f, 96f);

			m_aImageList.ColorDepth = ColorDepth.Depth32Bit;
			m_aImageList.ImageSize = SystemInformation.SmallIconSize;
			__AddIcon(ICONNAME_SUCCESS);
			__AddIcon(ICONNAME_INFO);
			__AddIcon(ICONNAME_WARNING);
			__AddIcon(ICONNAME_CRITICAL);

			base.Font = FinUI.FormFont; // this propagates to all controls by default
			base.ForeColor = FinUI.FormTextColor;
			base.BackColor = FinUI.FormFillColor;
			base.FormBorderStyle = FormBorderStyle.Sizable;
			base.ControlBox = false;
			base.ShowInTaskbar = false;
			base.Text = sCaption;
			base.SizeGripStyle = SizeGripStyle.Hide;
			base.ClientSize = new Size(WIDTH, HEIGHT);
			base.MinimumSize = base.Size;
			base.MaximumSize = base.Size;
			base.StartPosition = FormStartPosition.CenterParent;
			base.AcceptButton = m_aOKButton;
			base.CancelButton = m_aCancelButton;

			m_aNarrativeTextBox.Font = FinUI.FormFont;
			m_aNarrativeTextBox.ForeColor = FinUI.ControlForeColor;
			m_aNarrativeTextBox.ReadOnly = true;
			m_aNarrativeTextBox.Multiline = true;
			m_aNarrativeTextBox.WordWrap = true;
			m_aNarrativeTextBox.Bounds = new Rectangle(MARGIN, MARGIN, WIDTH - 32, NARRATIVEHEIGHT);
			m_aNarrativeTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

			m_aResultsListView.Font = FinUI.FormFont;
			m_aResultsListView.ForeColor = FinUI.ControlForeColor;
			m_aResultsListView.View = View.Details;
			m_aResultsListView.SmallImageList = m_aImageList;
			m_aResultsListView.Bounds = new Rectangle(MARGIN, 272, WIDTH - 32, HEIGHT - 344);
			m_aResultsListView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			m_aResultsListView.Columns.Add("Pos.", 40, HorizontalAlignment.Right);
			m_aResultsListView.Columns.Add("Hinweis", 176, HorizontalAlignment.Left);
			m_aResultsListView.Columns.Add("Name", 176, HorizontalAlignment.Left);
			m_aResultsListView.Columns.Add("IBAN", 176, HorizontalAlignment.Left);

			m_aPanel.BackColor = FinUI.CommandPanelColor;
			m_aPanel.Bounds = new Rectangle(0, HEIGHT - PANELHEIGHT, WIDTH, PANELHEIGHT);
			m_aPanel.Dock = DockStyle.Bottom;
			
			m_aOKButton.Font = FinUI.FormFont;
			m_aOKButton.FlatStyle = FlatStyle.System;
			m_aOKButton.DialogResult = DialogResult.OK;
			m_aOKButton.Text = "Ausführen";
			m_aOKButton.Bounds = new Rectangle(WIDTH - MARGIN - BUTTONWIDTH - 104, MARGIN, BUTTONWIDTH, BUTTONHEIGHT);
			m_aOKButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

			m_aCancelButton.Font = FinUI.FormFont;
			m_aCancelButton.FlatStyle = FlatStyle.System;
			m_aCancelButton.DialogResult = DialogResult.Cancel;
			m_aCancelButton.Text = "Zurückstellen";
			m_aCancelButton.Bounds = new Rectangle(WIDTH - MARGIN - BUTTONWIDTH, MARGIN, BUTTONWIDTH, BUTTONHEIGHT);
			m_aCancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

			m_aNarrativeTextBox.Parent = this;
			m_aResultsListView.Parent = this;
			m_aPanel.Parent = this;
			m_aOKButton.Parent = m_aPanel;
			m_aCancelButton.Parent = m_aPanel;
			m_aPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Rows are rebuilt from scratch inside BeginUpdate/EndUpdate, so a reused form never shows
		/// rows from an earlier result.
		/// </summary>
		private void _FillResultsListView(VopResult aVopResult)
		{
			m_aResultsListView.BeginUpdate();
			m_aResultsListView.Items.Clear();

			foreach (VopTransactionResult aTrxResult in aVopResult.TransactionResults) {
				ListViewItem aItem = new ListViewItem(aTrxResult.OriginalTransactionIndex.ToString());
				string sIconName;

				// NotApplicable leaves ImageKey null, so its row has no icon; any status not
				// listed falls back to the critical icon.
				switch (aTrxResult.StatusCode) {
					case VopStatusCode.Success: sIconName = ICONNAME_SUCCESS; break;
					case VopStatusCode.ClosestMatch: sIconName = ICONNAME_WARNING; break;
					case VopStatusCode.Decline: sIconName = ICONNAME_CRITICAL; break;
					case VopStatusCode.Unavailable: sIconName = ICONNAME_INFO; break;
					case VopStatusCode.NotApplicable: sIconName = null; break;
					default: sIconName = ICONNAME_CRITICAL; break;
				}
				aItem.ImageKey = sIconName;
				aItem.SubItems.Add(aTrxResult.Caption);
				aItem.SubItems.Add(aTrxResult.OriginalCreditorName);
				aItem.SubItems.Add(aTrxResult.OriginalCreditorAccountIBAN.IBAN);

				m_aResultsListView.Items.Add(aItem);
			}

			m_aResultsListView.EndUpdate();
		}


	#region Private Fields

		private TextBox							m_aNarrativeTextBox;
		private ListView						m_aResultsListView;
		private Panel							m_aPanel;
		private Button							m_aOKButton;
		private Button							m_aCancelButton;
		private ImageList						m_aImageList;
		
		IWin32Window							m_aOwnerWindow;
		
		VopOption								m_nVopOption;
		VopResult								m_aVopResult;
		DialogResult							m_nDialogResult;

		/// <summary>
		/// Layout example: the narrative spans y 16 to 256, and the list starts at 272 with height
		/// 480 - 344 = 136, ending at 408. The panel starts at 480 - 56 = 424. OK sits at x 768 -
		/// 16 - 88 - 104 = 560 and Cancel at 664.
		/// </summary>
		const int								WIDTH = 768;
		const int								HEIGHT = 480;

		const int								MARGIN = 16;
		const int								NARRATIVEHEIGHT = 240;
		
		const int								BUTTONWIDTH = 88;
		const int								BUTTONHEIGHT = 24;
		const int								PANELHEIGHT = 56;

		const string							ICONNAME_SUCCESS = "Success";
		const string							ICONNAME_INFO = "Info";
		const string							ICONNAME_WARNING = "Warning";
		const string							ICONNAME_CRITICAL = "Critical";

	#endregion
	}
}
