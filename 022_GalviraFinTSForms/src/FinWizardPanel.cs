/*
 * Base class for wizard pages. It is a hidden 468×312 user control with a heading and an intro
 * text, and subclasses place their own controls below them. Subclasses override the virtual hooks;
 * by default they do nothing and OnPanelNext returns true. WizardForm gives a page access to the
 * wizard that hosts it.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Galvira.FinTS.Forms
{
	// ------------------------------------------------------------------------
	// FinWizardPanel
	// ------------------------------------------------------------------------
	// Wizard Page.
	// ------------------------------------------------------------------------
	/// <summary />
	public abstract class FinWizardPanel : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label          m_aHeadingLabel;
		private System.Windows.Forms.Label          m_aContentLabel;
		/// <summary>
		/// Stored through PanelFinish; nothing in this class reads it.
		/// </summary>
		private bool                                m_fFinish;
		
		// --------------------------------------------------------------------
		/// <summary />
		public FinWizardPanel( string sHeading, string sContent ) 
		{
			// Pages start hidden, so only a page that is explicitly made visible appears.
			this.Visible = false;
			this.ForeColor = FinUI.FormTextColor;
			this.BackColor = FinUI.FormFillColor;
			this.Bounds = new Rectangle( 0, 0, 468, 312 );

			m_aHeadingLabel = new System.Windows.Forms.Label();
			m_aContentLabel = new System.Windows.Forms.Label();

			// Label 1:
			m_aHeadingLabel.Font = FinUI.HeadingTextFont;
			m_aHeadingLabel.ForeColor = FinUI.HeadingTextColor;
			// The heading (y 16) and content (y 40 to 72) take the top band of every page.
			m_aHeadingLabel.Bounds = new Rectangle( 16, 16, 436, 24 );
			m_aHeadingLabel.Text = sHeading;

			// Label 2:
			m_aContentLabel.Font = FinUI.FormFont;
			m_aContentLabel.ForeColor = FinUI.BodyTextColor;
			m_aContentLabel.Bounds = new Rectangle( 16, 40, 436, 32 );
			m_aContentLabel.Text = sContent;

			// Done...
			m_aHeadingLabel.Parent = this;
			m_aContentLabel.Parent = this;

			return;
		}


		// --------------------------------------------------------------------
		/// <summary />
		internal FinWizardForm WizardForm
		{
			get
			{
				// Null while the panel has no parent, or when the parent is not a FinWizardForm.
				return this.Parent as FinWizardForm;
			}
		}


		// --------------------------------------------------------------------
		/// <summary />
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


		// --------------------------------------------------------------------
		/// <summary />
		internal virtual void OnPanelEnter( FinWizardForm aWiz )
		{
			return;
		}


		// --------------------------------------------------------------------
		/// <summary />
		internal virtual void OnPanelActivate( FinWizardForm aWiz )
		{
			return;
		}


		// --------------------------------------------------------------------
		/// <summary />
		internal virtual void OnPanelDeactivate( FinWizardForm aWiz )
		{
			return;
		}


		// --------------------------------------------------------------------
		/// <summary />
		internal virtual bool OnPanelNext( FinWizardForm aWiz )
		{
			// Returning true by default lets a page without checks always move on.
			return true;
		}
	}
}
