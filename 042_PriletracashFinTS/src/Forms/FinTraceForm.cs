using System.Drawing;
using System.Windows.Forms;

namespace Priletra.cash.FinTS.Forms {
	/// <summary>
	/// 	Represents a Windows Forms dialog which displays the protocol of
	/// the communication between the FinTS library and the financial institution.
	/// </summary>
	/// <remarks>
	/// 	<para>
	/// 	This is a convenience form for displaying connection trace data
	/// in an application.
	/// </para>
	/// </remarks>
	public class FinTraceForm : FormBase {

		private TextBox m_aTraceTextBox;



		/// <summary>
		/// 	Initializes a new instance of the FinTraceForm class with the
		/// caption for the form’s title bar.
		/// </summary>
		/// <param name="sCaption">
		/// 	Specifies the title caption of the form. Commonly, this is the
		/// same text as that of the parent window.
		/// </param>
		/// <seealso cref="FinTraceForm"/>
		public FinTraceForm(string sCaption) {
			InitializeComponent(sCaption);
			}



		/// <summary>
		/// 	Gets or sets the protocol text displayed on the form.
		/// </summary>
		public string Trace {
			get {
				return m_aTraceTextBox.Text;
				}
			set {
				m_aTraceTextBox.Text = value;
				}
			}



		/// <summary>
		/// 	Displays a dialog with the protocol text.
		/// </summary>
		/// <param name="aOwner">
		/// 	The parent window of the dialog.
		/// </param>
		/// <param name="sTrace">
		/// 	Specifies the text of the protocol.
		/// </param>
		public static void ShowTrace(IWin32Window aOwner, string sTrace) {
			// The form is not disposed after the modal dialog closes.
			var aForm = new FinTraceForm("Übertragungsprotokoll");
			aForm.Trace = sTrace;
			// Without an owner the dialog is shown unowned instead of being centred on a parent.
			if (aOwner != null) {
				aForm.ShowDialog(aOwner);
				}
			else {
				aForm.ShowDialog();
				}
			}



		private void InitializeComponent(string sCaption) {
			m_aTraceTextBox = new TextBox();

			SuspendLayout();

			AutoScaleMode = AutoScaleMode.Dpi;
			AutoScaleDimensions = new SizeF(96F, 96F);
#pragma warning disable IL2026 // Suppress warning that FormFont's property getter requires unreferenced code
			Font = FinUI.FormFont;
#pragma warning restore IL2026 // Suppress warning that FormFont's property getter requires unreferenced code
			ForeColor = FinUI.FormTextColor;
			BackColor = FinUI.FormFillColor;
			FormBorderStyle = FormBorderStyle.Sizable;
			Icon = FinUI.LoadSmallIconResource("FinTraceForm");
			Text = sCaption;
			SizeGripStyle = SizeGripStyle.Auto;
			ClientSize = new Size(640, 400);
			MinimumSize = new Size(240, 100);
			StartPosition = FormStartPosition.CenterParent;

			// m_aTraceTextBox.
			
			m_aTraceTextBox.Font = FinUI.FormFont;
			m_aTraceTextBox.ForeColor = FinUI.FormTextColor;
			m_aTraceTextBox.BackColor = FinUI.FormFillColor;
			m_aTraceTextBox.Margin = new Padding(16);
			m_aTraceTextBox.BorderStyle = BorderStyle.None;
			m_aTraceTextBox.ReadOnly = true;
			m_aTraceTextBox.Multiline = true;
			m_aTraceTextBox.WordWrap = true;
			m_aTraceTextBox.ScrollBars = ScrollBars.Vertical;
			m_aTraceTextBox.Bounds = new Rectangle(16, 16, 608, 368);
			m_aTraceTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
			m_aTraceTextBox.Parent = this;

			ResumeLayout(false);
			}
		}
	}
