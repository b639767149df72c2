/*
 * Edits the usage flags of the bank connection bound as this control's DataContext, and checks a
 * list of connections against the rule that at most one of them is primary. Clicking a border
 * toggles the usage type that the border's own DataContext names on the bound entry.
 * ValidateBankNutzung is static and is called with the edited entry and the whole list; before
 * returning true it may clear Primaer on other entries.
 */
using Raldero.Components;
using Raldero.Components.Dialogs;
using Raldero.Components.Miscellaneous;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Priletra.life
{
    /// <summary>
    /// Interaktionslogik für BankverbindungTypBig.xaml
    /// </summary>
    public partial class BankverbindungTypBig : UserControl
    {
        public BankverbindungTypBig()
        {
            InitializeComponent();
        }

		/// <summary>
		/// Returns false when the user declines the change of primary, or when no entry would be
		/// primary; other entries are told apart from Entry by reference.
		/// </summary>
		public static bool ValidateBankNutzung(Bankverbindungen Entry, List<Bankverbindungen> BvList)
		{
			if (Entry.NutzungsartID.HasValue)
			{
				if ((((Raldero.Types.Enums.BankverbindungNutzungsart)Entry.NutzungsartID.Value).HasFlag(BankverbindungNutzungsart.Primaer)) && (BvList.Where(b =>
					(b != Entry) &&
					(b.NutzungsartID.HasValue) && ((Raldero.Types.Enums.BankverbindungNutzungsart)b.NutzungsartID.Value).HasFlag(BankverbindungNutzungsart.Primaer)
				).Any()))
				{
					if (Msg.Show("Bankverbindung bearbeiten", "Mehrere primäre Bankverbindungen",
						"Sie haben bereits eine primäre Bankverbindung, es darf jedoch nur eine primäre Bankverbindung geben. Wollen Sie diese als primäre Bankverbindung übernehmen?",
						MsgButtons.OkCancel, MsgIcons.Warning, MsgResult.Yes) == MsgResult.Ok)
					{
						// ToList takes a snapshot first, because clearing the flag inside the loop
						// would change what the Where filter yields while it is enumerated.
						foreach (var bExist in BvList.Where(b =>
							(b != Entry) &&
							(b.NutzungsartID.HasValue) && ((Raldero.Types.Enums.BankverbindungNutzungsart)b.NutzungsartID.Value).HasFlag(BankverbindungNutzungsart.Primaer)
						).ToList())
						{
							// Only the Primaer bit is removed; the entry's other usage flags stay
							// set.
							bExist.NutzungsartID = bExist.NutzungsartID  & ~(int)BankverbindungNutzungsart.Primaer;
						}
					}
					else
					{
						return false;
					}
				}
			}
			// Entry counts here too if it is in the list; an Entry without NutzungsartID passes
			// even when no entry is primary.
			if ((!BvList.Where(b =>
				(b.NutzungsartID.HasValue) && ((Raldero.Types.Enums.BankverbindungNutzungsart)b.NutzungsartID.Value).HasFlag(BankverbindungNutzungsart.Primaer)
			).Any()) && (Entry.NutzungsartID.HasValue) && (!((Raldero.Types.Enums.BankverbindungNutzungsart)Entry.NutzungsartID.Value).HasFlag(BankverbindungNutzungsart.Primaer)))
			{
				Msg.Show("Bankverbindung bearbeiten", "Primäre Bankverbindung fehlt",
					"Es muss eine primäre Bankverbindung geben. Korrigieren Sie die Eingabe oder brechen Sie den Vorgang ab.",
					MsgButtons.Ok, MsgIcons.Warning, MsgResult.Cancel);
				return false;
			}
			return true;
		}

		private void Border_MouseDown(object sender, MouseButtonEventArgs e)
		{
			// The cast throws unless sender's DataContext is an EnumMemberInfo whose Id holds the
			// flag value.
			var Nutzungsart = (Raldero.Types.Enums.BankverbindungNutzungsart)(int)((EnumMemberInfo)((System.Windows.FrameworkElement)sender).DataContext).Id;
            if (this.DataContext is Bankverbindungen bv)
            {
                // Toggle example: flags 3 with clicked type 2 become 1; null flags with clicked
                // type 2 become 2.
                if ((bv.NutzungsartID.HasValue) && (((BankverbindungNutzungsart)bv.NutzungsartID).HasFlag(Nutzungsart)))
                {
					bv.NutzungsartID = bv.NutzungsartID & ~(int)Nutzungsart;
                }
				else
				{
					bv.NutzungsartID = (bv.NutzungsartID ?? 0) | (int)Nutzungsart;
				}
            }
		}
	}
}
