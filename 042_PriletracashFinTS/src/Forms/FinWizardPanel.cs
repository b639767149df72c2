/*
 * Base class for every wizard step: a 468x312 control, hidden when constructed, with a heading and
 * a description at the top. It also provides virtual hooks for entering, activating, deactivating
 * and advancing. The hooks do nothing by default, and OnPanelNext returns true; subclasses
 * override them, for example to read keys on activation or to refuse advancing.
 */
using System.Drawing;
using System.Windows.Forms;
using Galvira.FinTS;

namespace Priletra.cash.FinTS.Forms
{
	public abstract class FinWizardPanel : UserControl
	{
		//------------------------------------------------------------------

		private Label   m_aHeadingLabel;
		private Label   m_aContentLabel;

		private bool    m_fFinish;

		/// <summary>Top of a step's own controls, below the heading and the description.</summary>
		protected const int WIZ_TAB_INSET = 60;

		/// <summary>
		/// A short helper for subclasses that builds control bounds.
		/// </summary>
		protected static Rectangle RECT(int x, int y, int nWidth, int nHeight)
		{
			return new Rectangle(x, y, nWidth, nHeight);
		}

		//------------------------------------------------------------------

		public FinWizardPanel(string sHeading, string sContent)
		{
			Visible                   = false;

			ForeColor                 = FinUI.FormTextColor;
			BackColor                 = FinUI.FormFillColor;

			Bounds                    = new Rectangle(0, 0, 468, 312);

			m_aHeadingLabel           = new Label();
			m_aContentLabel           = new Label();

			m_aHeadingLabel.Font      = FinUI.HeadingTextFont;
			m_aHeadingLabel.ForeColor = FinUI.HeadingTextColor;
			m_aHeadingLabel.Bounds    = new Rectangle(16, 16, 436, 24);
			m_aHeadingLabel.Text      = sHeading;

			m_aContentLabel.Font      = FinUI.FormFont;
			m_aContentLabel.ForeColor = FinUI.BodyTextColor;
			m_aContentLabel.Bounds    = new Rectangle(16, 40, 436, 32);
			m_aContentLabel.Text      = sContent;

			m_aHeadingLabel.Parent    = this;
			m_aContentLabel.Parent    = this;
		}

		//------------------------------------------------------------------

		internal FinWizardForm WizardForm
		{
			get
			{
				// The 'as' cast makes this null until the panel's parent is a FinWizardForm, so
				// callers in a constructor get null.
				return Parent as FinWizardForm;
			}
		}

		internal bool PanelFinish
		{
			get
			{
				return m_fFinish;
			}
			set
			{
				m_fFinish = value;
			}
		}

		//------------------------------------------------------------------

		internal virtual void OnPanelEnter(FinWizardForm aWiz)
		{
		}

		internal virtual void OnPanelActivate(FinWizardForm aWiz)
		{
		}

		internal virtual void OnPanelDeactivate(FinWizardForm aWiz)
		{
		}

		internal virtual bool OnPanelNext(FinWizardForm aWiz)
		{
			return true;
		}
	}
}
