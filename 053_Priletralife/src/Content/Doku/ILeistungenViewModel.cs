/*
 * Contract for a view model exposing a help URL, rights title and description, a needed
 * participant status, and load and order-type hooks.
 */
using Raldero.Infrastructure.Messages;
using Priletra.life.Controls;

namespace Priletra.life.Content.Doku
{
	public interface ILeistungenViewModel
	{
		string HelpUrl { get; }

		string RightsTitle { get; }

		string RightsDescription { get; }

		BasePage.NeededTnTeilnahmestatus NeededTnStatus { get; }

		void LoadData(LoadEventMessage data);

		bool CheckLoadPrerequisites();

		void EnsureOrderType();
	}
}
