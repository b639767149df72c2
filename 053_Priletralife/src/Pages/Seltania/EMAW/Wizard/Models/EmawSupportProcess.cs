/*
 * Carries the state of one support wizard run. It holds the action name, the user inputs, the data
 * context and the messages loaded by the preview page, and the filter for those messages. It also
 * holds a completion callback that receives the process itself.
 */
namespace Priletra.life.Pages.Seltania.EMAW.Wizard.Models;

public class EmawSupportProcess
{
	internal string? ActionName;
	internal string? Vorgangsnummer;
	internal string? Reason;
	internal Priletra.emaw.data.QualliemawdataDataContext? db=null;
	internal SeltaniaServerMessage[]? Messages = null;
	internal System.Linq.Expressions.Expression<Func<Priletra.emaw.data.EntityClasses.Metadaten, bool>>? FilterPredicate = null;

	public EmawSupportProcess(string actionName, Func<EmawSupportProcess, Task> completeProcess)
	{		
		ActionName = actionName;
		CompleteProcess = completeProcess;
	}

	internal Func<EmawSupportProcess, Task> CompleteProcess { get; private set; }

	/// <summary>
	/// Runs the callback given to the constructor, passing this process.
	/// </summary>
	public Task CompleteProcessAsync() => CompleteProcess(this);
}

public class EmawSupportWizardParameter
{
	public string? Vorgangsnummer { get; set; }
	public string? Reason { get; set; }
}
