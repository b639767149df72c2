namespace Priletra.life
{

	/// <summary>
	/// Fenster für die Bearbeitung eines Eintrags im Dokumentationsbuch.
	/// </summary>
	public partial class EintragEditWindowControl : seltania.controlsWPF.EditDialogWindow
	{

		/// <summary>
		/// Initializes a new instance.
		/// </summary>
		public EintragEditWindowControl()
		{
			InitializeComponent();
		}
	}
}
