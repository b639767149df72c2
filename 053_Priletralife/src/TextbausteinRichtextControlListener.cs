/*
 * Watches the caret in a DevExpress rich-text editor for a text-block token, a "+" followed by
 * word characters, and replaces the token with the matching block's formatted HTML. The owner
 * calls CheckForToken as the caret moves. While it is not listening, it compares the caret with
 * the remembered LastPosition and LastLength to spot a freshly typed "+", or searches backwards
 * for a token after the caret jumps. Once TokenStart is set, it checks the text up to the caret.
 * When the caret leaves the token or a non-word character ends it, ReplaceToken reads the token
 * from the layout boxes, looks it up through TextbausteinTokenManager and replaces it.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Input;
using DevExpress.XtraRichEdit.API.Layout;
using Priletra.life.Content.Orga;
using Priletra.life.data.EntityClasses;

namespace Priletra.life
{
  public class TextbausteinRichtextControlListener
  {
    /// <summary>
    /// Matches text made only of word characters, or a "+" followed by word characters up to the
    /// end; "ab" and "x +ab" match, while "+a b" does not.
    /// </summary>
    private static readonly Regex IsTokenPart=new("(^\\w*$)|(\\+\\w*$)", RegexOptions.Compiled);
    /// <summary>
    /// Part captures the leading word characters of a layout box that is either all word characters
    /// or ends them at a non-word character, so a token split across boxes can be continued.
    /// </summary>
    private static readonly Regex IsNextTokenPart = new("(^(?<Part>\\w*)$)|(^(?<Part>\\w+)[^\\w])", RegexOptions.Compiled);
    /// <summary>
    /// Token is the word after "+"; EndChar is the character that ends it, and it is empty when the
    /// token runs to the end of the text.
    /// </summary>
    private static readonly Regex TokenRegEx = new("\\+(?<Token>\\w+)(?<EndChar>[^\\w]|$)", RegexOptions.Compiled);

    private readonly DevExpress.Xpf.RichEdit.RichEditControl RichEditControl;
    /// <summary>
    /// The position of the "+" that starts the token being listened to; it has meaning only while
    /// ListenToToken is true.
    /// </summary>
    private DevExpress.XtraRichEdit.API.Native.DocumentPosition TokenStart;
    private bool ListenToToken;
    /// <summary>
    /// LastLength and LastPosition hold the document length and caret from the previous check; a
    /// LastPosition of -1 means no check has run yet.
    /// </summary>
    private int LastLength;
    private int LastPosition=-1;
    public TextbausteinRichtextControlListener(DevExpress.Xpf.RichEdit.RichEditControl RichEditControl)
    {
      this.RichEditControl = RichEditControl;
    }
    /// <summary>
    /// The token start is copied and listening is switched off before the awaits, so CheckForToken
    /// calls made during the lookup do not re-enter ReplaceToken. The update batch and the wait
    /// cursor are released in the finally block once the lookup has finished.
    /// </summary>
    public async void ReplaceToken()
    {
      var TokenStart = this.TokenStart;
      ListenToToken=false;
      RichEditControl.BeginUpdate();
      System.Windows.Input.Mouse.OverrideCursor = Cursors.Wait;
      try
      {
        var firstword = RichEditControl.DocumentLayout.GetElement<PlainTextBox>(TokenStart);

        if (firstword != null)
        {
          var SB = new System.Text.StringBuilder();
          // Offset of the "+" inside its layout box, so lastword runs from the "+" to the end of
          // the box; for example, a box starting at 40 with the token at 43 gives localpos 3.
          int localpos = TokenStart.ToInt() - firstword.Range.Start;
          string lastword = firstword.Text[localpos..];
          var Match = TokenRegEx.Match(lastword);
          // A lone "+" fails the regex, so its Token group is empty and EndChar has length zero;
          // the token text is then gathered entirely from the following boxes.
          if (Match.Success||lastword=="+")
          {
            SB.Append(Match.Groups["Token"].Value);
            string TokenText;
            // An empty EndChar means the token reaches the end of the box, so the Part text of
            // each following box in the same row is appended while that box is plain text matching
            // IsNextTokenPart.
            if(Match.Groups["EndChar"].Length == 0)
              TokenText = ((LayoutRow)firstword.Parent)
                .Boxes.OfType<Box>().SkipWhile(x => x != firstword).Skip(1).TakeWhile(x => x is PlainTextBox && IsNextTokenPart.IsMatch((x as PlainTextBox)!.Text))
                .OfType<PlainTextBox>().Select(x => IsNextTokenPart.Match(x.Text).Groups["Part"].Value)
                .Aggregate(SB, (tb, x) => tb.Append(x), tb => tb.ToString());
            else
              TokenText = SB.ToString();
            Textbausteine? Seg;
            if ((Seg = await TextbausteinTokenManager.Instance.GetItemByTokenAsync(TokenText)) != null)
            {
              // Deletes the "+" together with the token text, hence the extra character, before
              // the block's HTML is inserted at the same position.
              RichEditControl.Document.Replace(RichEditControl.Document.CreateRange(TokenStart, TokenText.Length + 1), "");
              RichEditControl.Document.InsertHtmlText(TokenStart, await TexbausteinTokenizer.HtmlTextTokenizer(Seg.TextFormartiert));
            // Recording the length and caret after the insertion means the next CheckForToken sees
            // no caret movement and does not treat the insertion as a jump.
            LastLength = RichEditControl.Document.Length;
            LastPosition = RichEditControl.Document.Selection.Start.ToInt();
            }
          }
        }
      }
      finally
      {
        RichEditControl.EndUpdate();
      System.Windows.Input.Mouse.OverrideCursor = null;
      }
    }
    public bool HasToken => ListenToToken;
    /// <summary>
    /// Runs on each caret change: the first branch decides whether a token has begun, and the
    /// second decides whether the listened token has ended.
    /// </summary>
    public void CheckForToken()
    {
      if (!ListenToToken)
      {
        var SeletionPosition = RichEditControl.Document.Selection.Start.ToInt();
        if (LastPosition != SeletionPosition)
        {
          // The first call, or any move other than exactly one character forward, is treated as a
          // jump, so the token start is searched for backwards from the caret.
          if (LastPosition < 0 || LastPosition + 1 != SeletionPosition)
          {
            var backwardposition = GetStartIndexOfTokenWithCursor();
            if (backwardposition >= 0)
            {
              ListenToToken = true;
              TokenStart = RichEditControl.Document.CreatePosition(backwardposition);
            }
            else
              backwardposition = SeletionPosition;
            if (LastPosition >= 0 && backwardposition > LastPosition + 2 && RichEditControl.Document.Length > LastLength)
            {
              RichEditControl.BeginUpdate();
              try
              {
                foreach (var range in RichEditControl.Document.FindAll(TokenRegEx, RichEditControl.Document.CreateRange(RichEditControl.Document.CreatePosition(LastPosition), backwardposition - LastPosition)))
                {
                  var Match = TokenRegEx.Match(RichEditControl.Document.GetText(range));
                  var Token = Match.Groups["Token"].Value;
                }
              }
              finally
              {
                RichEditControl.EndUpdate();
              }
            }
          }
          else if (LastPosition >= 0 && RichEditControl.Document.GetText(RichEditControl.Document.CreateRange(RichEditControl.Document.CreatePosition(LastPosition), 1)) == "+")
          {
            // The caret advanced by one and the character just typed is "+"; for example, with
            // LastPosition 10, caret 11 and "+" at 10, TokenStart becomes 10.
            ListenToToken = true;
            TokenStart = RichEditControl.Document.CreatePosition(LastPosition);
          }
        }
        // Updated on every call made while not listening, so the next call compares against this
        // caret and length.
        LastLength = RichEditControl.Document.Length;
        LastPosition = SeletionPosition;
      }
      else
      {
        // The caret now lies before the "+", so the listened token is resolved at once.
        if (TokenStart > RichEditControl.Document.Selection.Start)
        {
          ReplaceToken();
        }
        else
        {
          // The text from the "+" to the caret, such as "+ab" while the token is still being
          // typed.
          var CLength = RichEditControl.Document.Selection.Start.ToInt() - TokenStart.ToInt();
          var Range = RichEditControl.Document.CreateRange(TokenStart, CLength);
          var Text = RichEditControl.Document.GetText(Range);
          var Match = IsTokenPart.Match(Text);

          // A non-word character, as in "+ab c", ends the token. A range holding more positions
          // than plain-text characters is also checked in its RTF form before the token is
          // resolved.
          if (!Match.Success || (CLength > Text.Length && !IsTokenPart.IsMatch(RichEditControl.Document.GetRtfText(Range))))
          {
            ReplaceToken();
          }
          else
          {
            // A shorter match comes from the "+\w*" alternative found later in the text, as with
            // "+ab+cd", where it matches "+cd" at index 3; TokenStart then moves to that later
            // "+".
            if(Match.Length<Text.Length)
            {
              RichEditControl.BeginUpdate();
              var NTS = RichEditControl.Document.CreatePosition(TokenStart.ToInt()+Match.Index);
              try
              {
                foreach (var range in RichEditControl.Document.FindAll(TokenRegEx, RichEditControl.Document.CreateRange(TokenStart, Text.Length - Match.Length)))
                {
                  var SubMath = TokenRegEx.Match(RichEditControl.Document.GetText(range));
                  var Token = SubMath.Groups["Token"].Value;
                }
              }
              finally
              {
                TokenStart = NTS;
                RichEditControl.EndUpdate();
              }
            }
          }
        }
      }
    }
    /// <summary>
    /// Returns the document position of a "+" that starts a token containing the caret, or -1 if
    /// there is none.
    /// </summary>
    int GetStartIndexOfTokenWithCursor()
    {
      PlainTextBox? firstword=RichEditControl.DocumentLayout.GetElement<DevExpress.XtraRichEdit.API.Layout.PlainTextBox>(RichEditControl.Document.Selection.Start);
      // When the caret sits at a box boundary, no box may be found at the caret, so the box before
      // the caret is used, but only if it reaches the caret.
      if(firstword == null)
      {
        int posopointer = RichEditControl.Document.Selection.Start.ToInt();
        if (posopointer > 0)
        {
          var Jackref = RichEditControl.Document.CreatePosition(posopointer - 1);
          firstword = RichEditControl.DocumentLayout.GetElement<DevExpress.XtraRichEdit.API.Layout.PlainTextBox>(Jackref);
          if(firstword != null)
          {
            if (firstword.Range.Start+firstword.Range.Length < posopointer)
              firstword=null;
          }
        }
      }
      if (firstword != null)
      {
        int firstWordStart = firstword.Range.Start;
        string FirstWord = firstword.Text;
        int globalpos = RichEditControl.Document.Selection.Start.ToInt();
        int localpos = globalpos - firstWordStart;

        int lasttokenstart=FirstWord.IndexOf("+");
        if (lasttokenstart >= 0 && lasttokenstart < localpos)
        {
          int lasttmp=-1;
          // Steps through each "+" before the caret, and the lasttokenstart > lasttmp test stops
          // the loop when IndexOf returns -1. For example, with box "foo+bar" at 100 and the caret
          // at 106, lasttmp ends at 3, "+ba" matches and 103 is returned.
          while (lasttokenstart > lasttmp && lasttokenstart < localpos)
          {
            lasttmp=lasttokenstart;
            lasttokenstart = firstword.Text.IndexOf("+",lasttokenstart + 1);
          }
          if (lasttmp >= 0 && IsTokenPart.IsMatch(FirstWord.Substring(lasttmp, localpos - lasttmp)))
          {
            Log.Debug($"Token Found: At Pos {firstWordStart} in {FirstWord} [globalpos: {firstWordStart+lasttmp}]");
            return firstWordStart+lasttmp;
          }
        }
        else
        {
          // There is no "+" before the caret in this box, so if the caret is at the box start or
          // only word characters precede it, earlier text boxes in the row are scanned backwards.
          if (globalpos==firstWordStart||IsTokenPart.IsMatch(FirstWord.Substring(0, localpos)))
          {

            foreach (var predecess in ((LayoutRow)firstword.Parent)
            .Boxes.OfType<Box>().TakeWhile(x=>x!=firstword).Reverse().TakeWhile(x => x is PlainTextBox).OfType<PlainTextBox>().ToArray())
            {
              // A box of word characters only continues the scan, a box ending in "+" plus word
              // characters gives the token start, and any other box ends the scan.
              var Match = IsTokenPart.Match(predecess.Text);
              if (Match.Success)
              {
                if (Match.Value.StartsWith("+"))
                {
                  Log.Debug($"Token Found: At Pos {Match.Index} in {predecess.Text} [globalpos: {predecess.Range.Start + Match.Index}]");
                  return predecess.Range.Start + Match.Index;
                }
              }
              else
                break;
            }
          }
        }
      }
      return -1;
    }
  }
}
