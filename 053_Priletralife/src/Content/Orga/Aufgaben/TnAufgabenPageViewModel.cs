/*
 * Loads the tasks of the participant whose registration is currently active, querying by
 * registration id instead of user ids.
 */
using Priletra.life.data.StoredProcedureClasses;
using Priletra.life.Identity;

namespace Priletra.life.Content.Orga.Aufgaben
{
	public class TnAufgabenPageViewModel : AufgabenPageViewModel
	{
		public TnAufgabenPageViewModel()
		{
		}

		public override AufgabenPageModes Mode
		{
			get { return AufgabenPageModes.Tn; }
		}

		internal override HandlungsbedarfModel[] LoadAction()
		{
			int activeRegistrationId;
			if (MainModule.TeilnehmerOperations.HasActiveRegistration)
			{
				activeRegistrationId = MainModule.TeilnehmerOperations.GetActiveRegistration().ID;
			}
			else
			{
				// Without an active registration the result is null, not an empty array, and no
				// database context is opened.
				return null;
			}
			HandlungsbedarfModel[] result;
			using (var db = ConnectionManager.NewDataContext("LoadAction"))
			{
				result = db.GetHandlungsbedarfeResults(null, activeRegistrationId, null, IdentityManager.ClientId);
			}
			return result;
		}
	}
}
