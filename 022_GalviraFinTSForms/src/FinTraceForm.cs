/*
 * Displays a transfer log as read-only, word-wrapped, vertically scrolling text in a resizable
 * window; ShowTrace builds the form, fills Trace and shows it modally, with the owner as parent
 * when one is given.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Galvira.FinTS.Forms
{
	public class FinTraceForm : Form
	{
		TextBox	m_aTraceTextBox;

		public FinTraceForm(string sCaption)
		{
			m_aTraceTextBox = new TextBox();

			this.SuspendLayout();

			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.AutoScaleDimensions = new SizeF(96F, 96F);

			this.Font = FinUI.FormFont;
			this.ForeColor = FinUI.FormTextColor;
			this.BackColor = FinUI.FormFillColor;

			this.FormBorderStyle = FormBorderStyle.Sizable;
			// The icon comes from an embedded resource resolved relative to the namespace of the
			// form's type.
			this.Icon = new Icon(this.GetType(), "FinTraceForm.ico");
			this.Text = sCaption;

			this.SizeGripStyle = SizeGripStyle.Auto;
			this.ClientSize = new Size(640, 400);
			this.MinimumSize = new Size(240, 100);
			this.StartPosition = FormStartPosition.CenterParent;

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
			// Anchored on all four sides, the text box keeps its 16-pixel inset as the window
			// resizes: at 640 by 400 it spans 16 + 608 + 16 across and 16 + 368 + 16 down.
			m_aTraceTextBox.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);

			m_aTraceTextBox.Parent = this;

			this.ResumeLayout(false);
		}

		public string Trace
		{
			get { return m_aTraceTextBox.Text; }
			set { m_aTraceTextBox.Text = value; }
		}

		public static void ShowTrace(IWin32Window aOwner, string sTrace)
		{
			FinTraceForm aForm = new FinTraceForm("Übertragungsprotokoll");

			aForm.Trace = sTrace;

			if (aOwner != null)
			{
				aForm.ShowDialog(aOwner);
			}
			else
			{
				aForm.ShowDialog();
			}
		}
	}
}
