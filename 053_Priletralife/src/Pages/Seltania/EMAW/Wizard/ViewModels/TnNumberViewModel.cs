/*
 * Edits one number entry. When a paste holds several non-empty lines, the first line becomes this
 * entry's value. Each remaining line goes to the parent's AddCommand.
 */
namespace Priletra.life.Pages.Seltania.EMAW.Wizard.ViewModels;

public class TnNumberViewModel : Raldero.Components.UI.ViewModelBase
{
	private string[]? DetectedLines = null;

	public TnNumberViewModel(ConfigureEmawEreignisseViewModel parent)
	{
		Parent = parent;
	}

	public TnNumberViewModel(ConfigureEmawEreignisseViewModel parent, string value) : this(parent)
	{
		Value = value;
	}

	public ConfigureEmawEreignisseViewModel Parent { get; }

	public string Value { get => GetValue<string>(); set => SetValue(value); }

	/// <summary>
	/// Returns true only when a multi-line paste was found and spread across entries.
	/// </summary>
	internal bool HandlePaste()
	{
		var detected = DetectLineBreaksInClipboard();

		if (detected)
		{
			ProcessDetectedLines();
		}

		return detected;
	}

	private bool DetectLineBreaksInClipboard()
	{
		var clipText = RetrieveClipboardText();

		if (!string.IsNullOrEmpty(clipText))
		{
			// Splits only on Environment.NewLine and drops empty lines. For example, "A", blank,
			// "B" gives [A, B].
			DetectedLines = [.. clipText.Split([Environment.NewLine], StringSplitOptions.None).Where(x => !string.IsNullOrEmpty(x))];

			// A single line returns false, so the paste is left as it is.
			if (DetectedLines.Length > 1)
			{ 									
				return true;
			}
			return false;
		}		
		return false;
	}

	private void ProcessDetectedLines()
	{
		var firstValue = DetectedLines!.First();

		Value = firstValue;

		// Except removes every copy of the first value and also drops duplicates. For example, [A,
		// B, A, C] sets Value to A and adds B and C.
		foreach (var entry in DetectedLines!.Except([firstValue]).ToArray())
		{
			Parent.AddCommand.Execute(entry);
		}
		// Clearing the lines keeps a later paste from reusing them.
		DetectedLines = null;
	}

	private string RetrieveClipboardText()
	{ 
		// Any clipboard failure yields an empty string, which counts as a single-line paste.
		try
		{
			return System.Windows.Clipboard.GetText();
		}
		catch (Exception)
		{			
			return string.Empty;
		}
	}

	protected override bool ChangeTrackingEnabled => false;	
}
