/*
 * Shows one task line of a goal and turns a multi-line Ctrl+V paste into several tasks. When
 * return is not accepted and the view is editable, the key handler reads the clipboard and splits
 * it into non-empty lines. It writes the first line into the current task's text and hands each
 * further line to ActionMenuCommand, together with the DataContext and a running index.
 * AddNewLineCommand instead appends a line break to the task text. Text is changed only for the
 * four task types that SetFirstLineText and AppendNewLine test against DataContext.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Components.Commands;
using Priletra.life.Ziele;

namespace Priletra.life;

/// <summary>
/// Interaction logic for ZielAufgabeItemView.xaml
/// </summary>
public partial class ZielAufgabeItemView : UserControl
{
    public static readonly DependencyProperty IsReadOnlyProperty =
        DependencyProperty.Register(nameof(IsReadOnly), typeof(bool), typeof(ZielAufgabeItemView),
            new PropertyMetadata(false));

    public static readonly DependencyProperty ActionMenuCommandProperty =
        DependencyProperty.Register(nameof(ActionMenuCommand), typeof(ICommand), typeof(ZielAufgabeItemView),
            new PropertyMetadata(null));

    public static readonly DependencyProperty AddNewLineCommandProperty =
        DependencyProperty.Register(nameof(AddNewLineCommand), typeof(ICommand), typeof(ZielAufgabeItemView),
            new PropertyMetadata(null));

    public static readonly DependencyProperty AcceptsReturnProperty = DependencyProperty.Register(
        nameof(AcceptsReturn), typeof(bool), typeof(ZielAufgabeItemView), new PropertyMetadata(false));

    public static readonly DependencyProperty DeleteCommandProperty =
        DependencyProperty.Register(nameof(DeleteCommand), typeof(ICommand), typeof(ZielAufgabeItemView),
            new PropertyMetadata(null));

    public static readonly DependencyProperty StatusCommandProperty =
        DependencyProperty.Register(nameof(StatusCommand), typeof(ICommand), typeof(ZielAufgabeItemView),
            new PropertyMetadata(null));

    public static readonly DependencyProperty InlineButtonVisibilityProperty = DependencyProperty.Register(
        nameof(InlineButtonVisibility), typeof(Visibility), typeof(ZielAufgabeItemView),
        new PropertyMetadata(Visibility.Collapsed));

    /// <summary>
    /// AppendNewLine toggles this value rather than setting it, so every call changes it.
    /// </summary>
    public static readonly DependencyProperty SetFocusProperty =
        DependencyProperty.Register(nameof(SetFocus), typeof(bool), typeof(ZielAufgabeItemView),
            new PropertyMetadata(false));

    public ZielAufgabeItemView()
    {
        InitializeComponent();
        AddNewLineCommand = new RelayCommand(AddNewLineCommandExecuted);
    }

    public bool IsReadOnly
    {
        get { return (bool)GetValue(IsReadOnlyProperty); }
        set { SetValue(IsReadOnlyProperty, value); }
    }

    public ICommand ActionMenuCommand
    {
        get { return (ICommand)GetValue(ActionMenuCommandProperty); }
        set { SetValue(ActionMenuCommandProperty, value); }
    }

    public ICommand AddNewLineCommand
    {
        get { return (ICommand)GetValue(AddNewLineCommandProperty); }
        set { SetValue(AddNewLineCommandProperty, value); }
    }

    private void AddNewLineCommandExecuted(object Parameter)
    {
        AppendNewLine();
    }

    public bool AcceptsReturn
    {
        get { return (bool)GetValue(AcceptsReturnProperty); }
        set { SetValue(AcceptsReturnProperty, value); }
    }

    public ICommand DeleteCommand
    {
        get { return (ICommand)GetValue(DeleteCommandProperty); }
        set { SetValue(DeleteCommandProperty, value); }
    }


    public ICommand StatusCommand
    {
        get { return (ICommand)GetValue(StatusCommandProperty); }
        set { SetValue(StatusCommandProperty, value); }
    }

    public Visibility InlineButtonVisibility
    {
        get { return (Visibility)GetValue(InlineButtonVisibilityProperty); }
        set { SetValue(InlineButtonVisibilityProperty, value); }
    }

    public bool SetFocus
    {
        get { return (bool)GetValue(SetFocusProperty); }
        set { SetValue(SetFocusProperty, value); }
    }

    private void ZielAufgabeItemView_Loaded(object sender, RoutedEventArgs e)
    {
        // Return inserts a line break only when the setting does not create a new task per line;
        // while return is not accepted, the paste handling below is active.
        AcceptsReturn = !App.Settings.CreateNewTaskItemOnNewLine;
    }


    private void ZielAufgabeItemView_PreviewKeyDown(object sender, KeyEventArgs e)
    {
        if (AcceptsReturn || IsReadOnly)
        {
            return;
        }

        // Requires Control to be the only modifier held, so Ctrl+Shift+V or Ctrl+Alt+V pass
        // through unchanged.
        if (e.Key == Key.V && (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control &&
            ((KeyboardEventArgs)e).KeyboardDevice.Modifiers == ModifierKeys.Control)
        {
            // Marked handled only for multi-line text; single-line or empty clipboard text falls
            // through to the normal paste.
            e.Handled = HandlePaste();
        }
    }

    #region Handling Mutli-Line Paste

    /// <summary>
    /// Set by DetectLineBreaksInClipboard, then consumed and cleared by ProcessDetectedLines;
    /// HandlePaste calls them in that order.
    /// </summary>
    string[] DetectedLines = null;

    private bool HandlePaste()
    {
        bool DetectedMultiLines = DetectLineBreaksInClipboard();
        if (DetectedMultiLines)
        {
            ProcessDetectedLines();
        }

        return DetectedMultiLines;
    }

    private bool DetectLineBreaksInClipboard()
    {
        //retrieve the clipboard text (wrapped inside a try block to safely retrieve the clipboard text)
        string ClipBoardText = RetrieveClipboardText();

        //did we detect text?
        if (!String.IsNullOrEmpty(ClipBoardText))
        {
            //multi lines in the clipboard data?
            //if so, split the line at the line delimiters
            DetectedLines = ClipBoardText
                .Split(new string[] { Environment.NewLine }, StringSplitOptions.None)
                .Where(x => !String.IsNullOrEmpty(x))
                .ToArray();

            // The split uses Environment.NewLine and drops empty entries. For example,
            // "a\r\n\r\nb\r\n" yields [a, b] and counts as multi-line, while text joined by a bare
            // \n stays one line.
            if (DetectedLines.Length > 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        return false;
    }

    /// <summary>
    /// Process clipboard data that contains \r\n in it, and results in more than one line
    /// </summary>
    private void ProcessDetectedLines()
    {
        //close the current line first
        // by setting the current value of property to first line in the list

        //get the first line from the list of detected lines in the clipboard
        string FirstLine = DetectedLines.First();

        //set the first line
        SetFirstLineText(FirstLine);

        //add the remaining lines (skipping the first)
        //to the hierarchical container list
        int Counter = 0;
        // Counter starts at 0 with the second clipboard line. Pasting a, b, c sets the current
        // task to a, then executes the command with (DataContext, b, 0) and (DataContext, c, 1).
        foreach (string NewLine in DetectedLines.Skip(1).ToArray())
        {
            //store the current line to the source
            ActionMenuCommand.Execute(new object[] { DataContext, NewLine, Counter });
            Counter++;
        }

        //reset the variable
        DetectedLines = null;
    }

    private void SetFirstLineText(string NewLine)
    {
        // A DataContext of any other type leaves the text unchanged, yet the further lines are
        // still sent to ActionMenuCommand.
        if (DataContext is FeinzieleAufgaben Aufgabe)
        {
            Aufgabe.Aufgabe = NewLine;
        }
        else if (DataContext is ZielvereinbarungenAufgaben ZvAufgabe)
        {
            ZvAufgabe.Aufgabe = NewLine;
        }
        else if (DataContext is ZvAufgabenRow Ziel)
        {
            Ziel.Aufgabe = NewLine;
        }
        else if (DataContext is Content.Doku.Feinziele.ViewModels.AufgabeViewModel AufgaabeVM)
        {
            AufgaabeVM.Aufgabe = NewLine;
        }
    }

    private void AppendNewLine()
    {
        if (DataContext is FeinzieleAufgaben Aufgabe)
        {
            Aufgabe.Aufgabe += Environment.NewLine;
        }
        else if (DataContext is ZielvereinbarungenAufgaben ZvAufgabe)
        {
            ZvAufgabe.Aufgabe += Environment.NewLine;
        }
        else if (DataContext is ZvAufgabenRow Ziel)
        {
            Ziel.Aufgabe += Environment.NewLine;
        }
        else if (DataContext is Content.Doku.Feinziele.ViewModels.AufgabeViewModel AufgaabeVM)
        {
            AufgaabeVM.Aufgabe += Environment.NewLine;
        }
        // Flipped on every call, whatever the DataContext type, so a property change is raised
        // each time.
        SetFocus = !SetFocus;
    }


    /// <summary>
    /// Gets the current clipboard text
    /// </summary>
    /// <returns>The current simple text contained on the clipboard</returns>
    private string RetrieveClipboardText()
    {
        try
        {
            // Clipboard access can throw while another process holds the clipboard. Any exception
            // yields an empty string, which DetectLineBreaksInClipboard treats as no multi-line
            // text, so the paste is left to the default handling.
            return System.Windows.Clipboard.GetText();
        }
        catch (Exception)
        {
            return string.Empty;
        }
    }

    #endregion
}
