/*
 * Expands plus-prefixed tokens typed into editors into stored text blocks, using three attachable
 * behaviors: one for a plain TextEdit and two for rich-text controls. The TextEdit behavior
 * restarts a delayed dispatcher task on each edit and also runs on lost focus. Both paths scan the
 * text with a regex, look each token up through TextbausteinTokenManager, substitute its
 * unformatted text and write the result back while keeping the caret in place. The rich-text
 * behaviors hand the work to a TextbausteinRichtextControlListener: a selection change asks it to
 * check for a token, and losing focus makes it replace one. Each behavior is switched on or off
 * through its own boolean AttachedBehavior attached property.
 */
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.RichEdit;
using Priletra.life.Content.Orga;
using Priletra.life.data.EntityClasses;
using Raldero.Components.RichEdit;
using Raldero.Components.Threading;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using RichEditControl = DevExpress.Xpf.RichEdit.RichEditControl;

namespace Priletra.life;

#region Textbausteintoken TextEdit Version
public class TextbausteinTokenReplaceBehavior : Behavior<DevExpress.Xpf.Editors.TextEdit>
{
    /// <summary>
    /// Delayed trigger for the typing path. Its background action does nothing and returns null, so
    /// all the work happens in the dispatcher callback, which calls ReplaceToken with the strict
    /// regex.
    /// </summary>
    private readonly DelayedDispatcherSubTask<object> DelayedReplace;

    public TextbausteinTokenReplaceBehavior()
    {
        // Created once per behavior instance, so the repeated Start calls made while typing all
        // act on this one task.
        DelayedReplace = new DelayedDispatcherSubTask<object>(

           action: () =>
           {
               return null;
           },

           DispatcherAction: (Parameter, ex) =>
           {
               ReplaceToken(FindTextbausteinToken);
           },

           StdDelay: 600,
           StdMaxDelay: 3000,
           Priorität: DispatcherPriority.Normal
       );
    }

    public static readonly DependencyProperty AttachedBehaviorProperty =
            DependencyProperty.RegisterAttached(
                "AttachedBehavior",
                typeof(bool),
                typeof(TextbausteinTokenReplaceBehavior),
                new PropertyMetadata(AttachedBehaviorChanged));

    public static bool GetAttachedBehavior(DependencyObject obj)
    {
        return (bool)obj.GetValue(AttachedBehaviorProperty);
    }

    public static void SetAttachedBehavior(DependencyObject obj, bool value)
    {
        obj.SetValue(AttachedBehaviorProperty, value);
    }

    /// <summary>
    /// Adding through this property never creates a second instance: true adds one only if none is
    /// present, and false removes the first one found. An element without a behavior collection is
    /// ignored.
    /// </summary>
    private static void AttachedBehaviorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var Behaviors = Interaction.GetBehaviors(d);
        if (Behaviors is null)
        {
            return;
        }
        var TynamicCheckBehavior = Behaviors.OfType<TextbausteinTokenReplaceBehavior>();
        if ((bool)e.NewValue)
        {
            if (TynamicCheckBehavior.Count() > 0)
            {
                return;
            }
            Behaviors.Add(new TextbausteinTokenReplaceBehavior());
            return;
        }
        if (TynamicCheckBehavior.Count() > 0)
        {
            Behaviors.Remove(TynamicCheckBehavior.First());
            return;
        }
    }

    protected override void OnAttached()
    {
        base.OnAttached();
        AssociatedObject.EditValueChanged += ValueChanged_TextbausteinTokenReplacer;
        AssociatedObject.LostFocus += LostFocus_TextbausteinTokenReplacer;
    }

    protected override void OnDetaching()
    {
        AssociatedObject.EditValueChanged -= ValueChanged_TextbausteinTokenReplacer;
        AssociatedObject.LostFocus -= LostFocus_TextbausteinTokenReplacer;
        base.OnDetaching();
    }

    /// <summary>
    /// Strict pattern for the typing path: a plus sign, at least three letters, digits, underscores
    /// or hyphens, then one character outside that set. Because of that terminator, a token still
    /// being typed, such as "+gruss" at the end of the text, is not matched until a space or
    /// punctuation follows. The atomic group keeps the engine from giving back token characters.
    /// </summary>
    public static Regex FindTextbausteinToken = new Regex(@"\+(?<Token>(?>[\w-]{3,}))(?<AfterChar>[^\w-])", RegexOptions.ExplicitCapture | RegexOptions.IgnoreCase | RegexOptions.Compiled);

    /// <summary>
    /// Lost-focus pattern: the token may also end at the end of the text. So "Hallo +gruss" matches
    /// with Token "gruss" once the user leaves the field.
    /// </summary>
    public static Regex FindTextbausteinTokenLostFocus = new Regex(@"\+(?<Token>(?>[\w-]{3,}))(?<AfterChar>[^\w-]|$)", RegexOptions.ExplicitCapture | RegexOptions.IgnoreCase | RegexOptions.Compiled);

    /// <summary>
    /// Tokens whose lookup returned null. They are skipped on every later pass for as long as this
    /// behavior instance lives, so an unknown word after a plus is not looked up again on each
    /// pass.
    /// </summary>
    private List<string> KnownUnresolvableTokens = new List<string>();

    /// <summary>
    /// async void because it is started from event and dispatcher callbacks. The text and selection
    /// are captured before the awaits, and the result is built from that snapshot.
    /// </summary>
    private async void ReplaceToken(Regex FilterExpression)
    {
        if (string.IsNullOrWhiteSpace(AssociatedObject?.Text) is false)
        {
            var Selectionstart = AssociatedObject.SelectionStart;
            var SelectionLength = AssociatedObject.SelectionLength;
            // True when the selection reaches the end of the text, for example a caret at 8 in an
            // 8-character text. ApplyNewText then keeps the caret at the end of the longer text.
            var IsSelectionEnd = SelectionLength + Selectionstart >= AssociatedObject.Text.Length;

            string Result = AssociatedObject.Text;
            IEnumerable<Match> Matches = FilterExpression.Matches(Result).OfType<Match>();
            if (Matches.Any())
            {
                // Sets the wait cursor only when no other override is active.
                if (Mouse.OverrideCursor == null)
                {
                    Mouse.OverrideCursor = Cursors.Wait;
                }
                // Unique token names, minus those already known to be unresolvable. A token that
                // appears three times is looked up once.
                string[] TokenToReplace = Matches.Select(x => x.Groups["Token"].Value).Where(x => KnownUnresolvableTokens.Contains(x) == false).Distinct().ToArray();
                for (int i = 0; i < TokenToReplace.Length; i++)
                {
                    string item = TokenToReplace[i];
                    Textbausteine ItemReplacement = await TextbausteinTokenManager.Instance.GetItemByTokenAsync(item);
                    if (ItemReplacement != null)
                    {
                        var Temp = Result;
                        var ReplacementItem = "+" + item;
                        // Replaces every occurrence of plus and token with the tokenizer's
                        // unformatted text of the block, using an ordinal, case-sensitive match.
                        // Tokens are substituted one after another into the same growing string.
                        Result = Temp.Replace(ReplacementItem, await TexbausteinTokenizer.UnFormatedTextTokenizer(ItemReplacement.Text));
                    }
                    else
                    {
                        KnownUnresolvableTokens.Add(item);
                    }
                }
                if (Mouse.OverrideCursor != null)
                {
                    Mouse.OverrideCursor = null;
                }
                // Called even when nothing was resolved. ApplyNewText then leaves the control
                // untouched because the text is unchanged.
                ApplyNewText(Selectionstart, SelectionLength, IsSelectionEnd, Result);
            }
        }
    }

    /// <summary>
    /// Writes the text only when it changed, then restores the old selection start and length. If
    /// the selection ended at the old end, the start is moved so that it ends at the new end. For
    /// example, old length 8 with the caret at 8, new length 30 and selection length 0 gives a
    /// start of 30.
    /// </summary>
    private void ApplyNewText(int Selectionstart, int SelectionLength, bool IsSelectionEnd, string NewText)
    {
        if (NewText != AssociatedObject.Text)
        {
            AssociatedObject.Text = NewText;
            AssociatedObject.SelectionStart = Selectionstart;
            AssociatedObject.SelectionLength = SelectionLength;
            if (IsSelectionEnd)
            {
                AssociatedObject.SelectionStart = NewText.Length - SelectionLength;
            }
        }
    }

    /// <summary>
    /// On leaving the field the looser pattern is used, so a token at the very end is also
    /// expanded, and this happens at once, without the delay.
    /// </summary>
    private void LostFocus_TextbausteinTokenReplacer(object sender, EventArgs e)
    {
        ReplaceToken(FindTextbausteinTokenLostFocus);
    }

    /// <summary>
    /// Every edit restarts the delayed task instead of scanning the text right away.
    /// </summary>
    private void ValueChanged_TextbausteinTokenReplacer(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
    {
        DelayedReplace.Start();
    }
}
#endregion

#region Textbausteintoken RichTextbox Version
/// <summary>
/// Rich-text variant bound directly to a RichEditControl. Token detection and replacement are done
/// by the listener.
/// </summary>
public class TextbausteinTokenReplaceBehaviorRichText : Behavior<RichEditControl>
{
    public static readonly DependencyProperty AttachedBehaviorProperty =
            DependencyProperty.RegisterAttached(
                "AttachedBehavior",
                typeof(bool),
                typeof(TextbausteinTokenReplaceBehaviorRichText),
                new PropertyMetadata(AttachedBehaviorChanged));

    public static bool GetAttachedBehavior(DependencyObject obj)
    {
        return (bool)obj.GetValue(AttachedBehaviorProperty);
    }

    public static void SetAttachedBehavior(DependencyObject obj, bool value)
    {
        obj.SetValue(AttachedBehaviorProperty, value);
    }

    private static void AttachedBehaviorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var Behaviors = Interaction.GetBehaviors(d);
        if (Behaviors is null)
        {
            return;
        }
        var TynamicCheckBehavior = Behaviors.OfType<TextbausteinTokenReplaceBehaviorRichText>();
        if ((bool)e.NewValue)
        {
            if (TynamicCheckBehavior.Count() > 0)
            {
                return;
            }
            Behaviors.Add(new TextbausteinTokenReplaceBehaviorRichText());
            return;
        }
        if (TynamicCheckBehavior.Count() > 0)
        {
            Behaviors.Remove(TynamicCheckBehavior.First());
            return;
        }
    }

    /// <summary>
    /// Created on each attach and dropped on detach. The null-conditional calls below make events
    /// that arrive after detaching do nothing.
    /// </summary>
    private TextbausteinRichtextControlListener TokenListener;
    protected override void OnAttached()
    {
        base.OnAttached();
        TokenListener = new TextbausteinRichtextControlListener(RichEditControl);
        AssociatedObject.LostFocus += LostFocus_TextbausteinTokenReplacer;
        AssociatedObject.SelectionChanged += SelectionChanged_TextbausteinTokenReplacer;
    }

    protected override void OnDetaching()
    {
        AssociatedObject.LostFocus -= LostFocus_TextbausteinTokenReplacer;
        AssociatedObject.SelectionChanged -= SelectionChanged_TextbausteinTokenReplacer;
        TokenListener = null;
        base.OnDetaching();
    }

    public RichEditControl RichEditControl => AssociatedObject;

    private void SelectionChanged_TextbausteinTokenReplacer(object sender, EventArgs e)
    {
        // Token checks run only while the user can edit the control.
        if (RichEditControl.IsVisible && RichEditControl.IsEnabled && RichEditControl.ReadOnly is false)
        {
            TokenListener?.CheckForToken();
        }
    }

    private void LostFocus_TextbausteinTokenReplacer(object sender, EventArgs e)
    {
        // Replaces on lost focus only when the listener reports a pending token.
        if (TokenListener?.HasToken ?? false)
        {
            TokenListener?.ReplaceToken();
        }
    }
}

/// <summary>
/// Same pattern for AdvancedRichEditControl, which works on its inner TextEditor. Selection changes
/// come from that inner editor, and lost focus comes from the outer control.
/// </summary>
public class TextbausteinTokenReplaceXamRtfBehavior : Behavior<AdvancedRichEditControl>
{
    public static readonly DependencyProperty AttachedBehaviorProperty =
            DependencyProperty.RegisterAttached(
                "AttachedBehavior",
                typeof(bool),
                typeof(TextbausteinTokenReplaceXamRtfBehavior),
                new PropertyMetadata(AttachedBehaviorChanged));

    public static bool GetAttachedBehavior(DependencyObject obj)
    {
        return (bool)obj.GetValue(AttachedBehaviorProperty);
    }

    public static void SetAttachedBehavior(DependencyObject obj, bool value)
    {
        obj.SetValue(AttachedBehaviorProperty, value);
    }

    private static void AttachedBehaviorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var Behaviors = Interaction.GetBehaviors(d);
        if (Behaviors is null)
        {
            return;
        }
        var TynamicCheckBehavior = Behaviors.OfType<TextbausteinTokenReplaceXamRtfBehavior>();
        if ((bool)e.NewValue)
        {
            if (TynamicCheckBehavior.Count() > 0)
            {
                return;
            }
            Behaviors.Add(new TextbausteinTokenReplaceXamRtfBehavior());
            return;
        }
        if (TynamicCheckBehavior.Count() > 0)
        {
            Behaviors.Remove(TynamicCheckBehavior.First());
            return;
        }
    }

    private TextbausteinRichtextControlListener TokenListener;
    protected override void OnAttached()
    {
        base.OnAttached();
        TokenListener = new TextbausteinRichtextControlListener(RichEditControl);
        AssociatedObject.LostFocus += LostFocus_TextbausteinTokenReplacer;
        RichEditControl.SelectionChanged += SelectionChanged_TextbausteinTokenReplacer;
    }

    protected override void OnDetaching()
    {
        AssociatedObject.LostFocus -= LostFocus_TextbausteinTokenReplacer;
        RichEditControl.SelectionChanged -= SelectionChanged_TextbausteinTokenReplacer;
        TokenListener = null;
        base.OnDetaching();
    }

    public RichEditControl RichEditControl => AssociatedObject?.TextEditor;

    private void SelectionChanged_TextbausteinTokenReplacer(object sender, EventArgs e)
    {
        // Both the inner editor and the outer control must be visible, enabled and writable before
        // a token check runs.
        if (RichEditControl.IsVisible && RichEditControl.IsEnabled && RichEditControl.ReadOnly is false && AssociatedObject.IsVisible && AssociatedObject.IsEnabled && AssociatedObject.IsReadOnly is false)
        {
            TokenListener?.CheckForToken();
        }
    }

    private void LostFocus_TextbausteinTokenReplacer(object sender, EventArgs e)
    {
        if (TokenListener?.HasToken ?? false)
        {
            TokenListener?.ReplaceToken();
        }
    }
}
#endregion
