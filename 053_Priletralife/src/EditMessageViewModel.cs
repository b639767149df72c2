/*
 * Builds, saves and sends an editable message in the messenger. A constructor either wraps an
 * existing message or creates a new draft; when quoting the selected message, it splices a reply
 * header into that message's RTF and makes sure the RTF has a Calibri font entry and two known
 * colors. Drafts are stored as a three-byte header plus UTF-8 RTF in a file in the drafts mailbox,
 * with recipients, sender and subject kept as "[intern]" tags. Sending copies that file into each
 * recipient's inbox directory, retries failed copies through a dialog, creates or moves the
 * sender's copy into the outbox and stamps the linked original. The Saving field coordinates draft
 * saves and sends: 0 idle, 1 saving, 2 send requested; a save that finishes while 2 is set starts
 * the send itself.
 */
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Ql.Connect.Core;
using Raldero.Infrastructure.Extensions;
using Priletra.life.Enumerations;
using Priletra.life.Infrastructure;
using Priletra.life.Types;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace Priletra.life
{
    /// <summary>
    /// Writable counterpart of the message view model: IsReadOnly is always false, and the
    /// recipient texts are built from the local Empfänger and Cc lists.
    /// </summary>
    public class EditMessageViewModel : InternMessageViewModel
    {
        /// <summary>
        /// Chooses how the Mode constructor fills subject, body and recipients. Every mode except
        /// NewAsEmpty needs PageViewModel.SelectedMessage; when nothing is selected, these modes
        /// behave like NewAsEmpty.
        /// </summary>
        public enum NewMessageModes { NewAsEmpty, NewAsAnswer, NewAsAnswerAll, NewAsRelay }
        /// <summary>
        /// Wraps a loaded message; only the commands are set up, and LastOpenMessage stays null.
        /// </summary>
        public EditMessageViewModel(MessengerPageViewModel PageViewModel, LoadPostfachMessage Message) : base(PageViewModel, Message)
        {
            InitializeCommands();
        }

        /// <summary>
        /// Builds an editable view from a read-only one; LastOpenMessage stays null here too.
        /// </summary>
        public EditMessageViewModel(ReadOnlyMessageViewModel Message) : base(Message)
        {
            InitializeCommands();
        }

        /// <summary>
        /// Message that was selected on the page when a new message was started. It is used to
        /// quote and address replies and to restore the page selection after sending.
        /// </summary>
        readonly InternMessageViewModel LastOpenMessage;

        /// <summary>
        /// Creates a new draft in the first path of the first drafts mailbox; First() throws if
        /// there is none. The subject is null for NewAsEmpty or when nothing is selected. Otherwise
        /// it is "WG: " for relay or "AW: " for answers, followed by the original subject with one
        /// leading "AW: "/"WG: " (4 chars) or "AW "/"WG " (3 chars) removed. So answering "AW:
        /// Termin" gives "AW: Termin" again, and relaying "AW Termin" gives "WG: Termin".
        /// </summary>
        public EditMessageViewModel(MessengerPageViewModel PageViewModel, NewMessageModes Mode) : base(PageViewModel, PageViewModel.MailBoxes.Where(x => x.MailBoxType == PostfachType.Entwurf).First().MailBoxPfadIDs[0], Mode != NewMessageModes.NewAsEmpty && PageViewModel.SelectedMessage != null ? (Mode == NewMessageModes.NewAsRelay ? "WG: " : "AW: ") + (PageViewModel.SelectedMessage.Betreff.StartsWith("AW: ") || PageViewModel.SelectedMessage.Betreff.StartsWith("WG: ") ? PageViewModel.SelectedMessage.Betreff.Substring(4) : (PageViewModel.SelectedMessage.Betreff.StartsWith("AW ") || PageViewModel.SelectedMessage.Betreff.StartsWith("WG ") ? PageViewModel.SelectedMessage.Betreff.Substring(3) : PageViewModel.SelectedMessage.Betreff)) : null)
        {
            InitializeCommands();
            // Taken once from the page selection; later selection changes on the page do not
            // affect it.
            LastOpenMessage = PageViewModel.SelectedMessage;

            // Fields are written directly here; notifications are raised at the end of the quoting
            // branch only.
            Neu = true;
            _InhaltPeek = "";
            // Without a quoted message, the body is the standard template with one empty paragraph
            // in font 0 and color 2, which in the standard color table is the
            // \red31\green73\blue125 entry.
            if (Mode == NewMessageModes.NewAsEmpty || LastOpenMessage == null)
                _Inhalt = FullRtfTemplate(RTFEmptyParagraph(0, 2));
            else
            {
                // Names shown on the quote header's An line: the original To list, with Sender put
                // in front when Sender was neither in To nor in Cc of the original.
                IEnumerable<LoadPostfachBenutzer> Empfängerliste;
                if (!LastOpenMessage.Empfänger.Contains(Sender) && !LastOpenMessage.Cc.Contains(Sender))
                    Empfängerliste = new LoadPostfachBenutzer[] { Sender }.Concat(LastOpenMessage.Empfänger.OfType<LoadPostfachBenutzer>());
                else
                    Empfängerliste = LastOpenMessage.Empfänger.OfType<LoadPostfachBenutzer>();

                // The quoted body is assembled in this order: the original header with font and
                // color tables patched, an empty paragraph, a separator line, the
                // Von/Gesendet/An/Cc/Betreff block, and finally the original body.
                StringBuilder appendRTF = new StringBuilder();
                string Inhalt = LastOpenMessage.Inhalt;
                // RtfFormat splits the original into header, optional font table, optional color
                // table and body. If the match fails, the text is quoted escaped as plain RTF
                // instead.
                Match RTFMatch = RtfFormat.Match(Inhalt);
                if (RTFMatch.Success)
                {
                    // Without a color table the standard colors are assumed, which matches the
                    // branches below that insert RTFStdColorTable in that case.
                    string ColorString = RTFMatch.Groups["ColorTable"].Success ? RTFMatch.Groups["ColorTable"].Value : RTFStdColors;
                    // Each list entry is one color table entry including its ';', with spaces
                    // removed, so the list index equals the RTF \cf number. For the standard
                    // colors the list is ';', blue 255, 31/73/125, black, which gives indices 2
                    // and 3 for the two colors checked below.
                    List<string> Colors = ColorDefinition.Matches(ColorString).Select(x => x.Value.Replace(" ", "")).ToList();

                    // Font number the quote header will use; every branch below makes sure a
                    // Calibri entry with this number exists.
                    int RTFIndexFont = -1;
                    if (RTFMatch.Groups["FontTable"].Success && !string.IsNullOrWhiteSpace(RTFMatch.Groups["FontTable"].Value))
                    {
                        string FontString = RTFMatch.Groups["FontTable"].Value;
                        // Absolute position just after the font table's closing brace.
                        // indexFontEnd - 1 is that brace, so Substring(0, indexFontEnd - 1) copies
                        // everything before it and lets a new entry be appended inside the table.
                        int indexFontEnd = RTFMatch.Groups["FontTable"].Index + RTFMatch.Groups["FontTable"].Length;
                        int IndexFont = -1;
                        // Takes the first font named Calibri (trimmed, case-insensitive); until
                        // then it tracks the highest font number seen. Example: \f0 Arial and \f3
                        // Times without Calibri leave IndexFont at 3, so Calibri is added as \f4.
                        foreach (Match Font in FontDefinition.Matches(FontString))
                        {
                            if (Font.Success)
                            {
                                // FontID holds only digits; a number too large for int makes
                                // int.Parse throw.
                                int ID = int.Parse(Font.Groups["FontID"].Value);
                                if (Font.Groups["Fontname"].Value.Trim().ToLower() == "calibri")
                                {
                                    RTFIndexFont = ID;
                                    break;
                                }
                                else if (IndexFont < ID)
                                    IndexFont = ID;
                            }
                        }
                        // No Calibri found: it is added under the next free number, and the two
                        // required colors are added too when a color table exists. With no usable
                        // font entries IndexFont stays -1, so Calibri becomes \f0.
                        if (RTFIndexFont < 0)
                        {
                            RTFIndexFont = IndexFont + 1;
                            if (RTFMatch.Groups["ColorTable"].Success)
                            {
                                //Kalibri am Ende der Font-Tabelle dazufügen, Farben checken und ggfs hinzufügen
                                if (RTFMatch.Groups["ColorTable"].Index < indexFontEnd)
                                {
                                    //Farbtabelle vor dem Fonttable
                                    int indexColorEnd = RTFMatch.Groups["ColorTable"].Index + RTFMatch.Groups["ColorTable"].Length;
                                    // Copies up to the color table's closing brace, appends
                                    // missing colors and closes the table. It then copies up to
                                    // the font table's closing brace and adds the Calibri entry
                                    // before closing that table, so both tables keep their
                                    // original order.
                                    appendRTF.Append(Inhalt.Substring(0, indexColorEnd - 1));
                                    CheckAndAppendRTFColors(appendRTF, Colors, new string[] { @"\red31\green73\blue125;", @"\red0\green0\blue0;" });
                                    appendRTF.Append("}");
                                    appendRTF.Append(Inhalt.Substring(indexColorEnd, indexFontEnd - indexColorEnd - 1));
                                    appendRTF.Append(RTFCalibriFontDef(RTFIndexFont));
                                    appendRTF.Append("}");
                                    // Copies whatever lies between the patched table and the start
                                    // of the body unchanged, such as style sheets or info groups.
                                    appendRTF.Append(Inhalt.Substring(indexFontEnd, RTFMatch.Groups["Inhalt"].Index - indexFontEnd));
                                }
                                else
                                {
                                    //Fonttabelle vor der Farbtabelle
                                    appendRTF.Append(Inhalt.Substring(0, indexFontEnd - 1));
                                    // The font table comes first here, so Calibri is appended
                                    // before the color table is patched. All offsets index the
                                    // original string Inhalt, not the builder, so the inserted
                                    // text does not shift them.
                                    appendRTF.Append(RTFCalibriFontDef(RTFIndexFont));
                                    appendRTF.Append("}");
                                    int indexColorEnd = RTFMatch.Groups["ColorTable"].Index + RTFMatch.Groups["ColorTable"].Length;
                                    appendRTF.Append(Inhalt.Substring(indexFontEnd, indexColorEnd - indexFontEnd - 1));
                                    CheckAndAppendRTFColors(appendRTF, Colors, new string[] { @"\red31\green73\blue125;", @"\red0\green0\blue0;" });
                                    appendRTF.Append("}");
                                    appendRTF.Append(Inhalt.Substring(indexColorEnd, RTFMatch.Groups["Inhalt"].Index - indexColorEnd));
                                }
                            }
                            else
                            {
                                //keine Farbtabelle vorhanden
                                appendRTF.Append(Inhalt.Substring(0, indexFontEnd - 1));
                                // Without a color table, the standard one is inserted right after
                                // the patched font table, matching the Colors list built from
                                // RTFStdColors.
                                appendRTF.Append(RTFCalibriFontDef(RTFIndexFont));
                                appendRTF.Append("}");
                                appendRTF.Append(RTFStdColorTable);
                                appendRTF.Append(Inhalt.Substring(indexFontEnd, RTFMatch.Groups["Inhalt"].Index - indexFontEnd));
                            }
                        }
                        else if (!RTFMatch.Groups["ColorTable"].Success)
                        {
                            //Inhalt kalibri aber kein Farbtabelle
                            appendRTF.Append(Inhalt.Substring(0, indexFontEnd));
                            // Calibri already exists but there is no color table: the font table
                            // is copied whole and the standard color table is inserted after it.
                            appendRTF.Append(RTFStdColorTable);
                            appendRTF.Append(Inhalt.Substring(indexFontEnd, RTFMatch.Groups["Inhalt"].Index - indexFontEnd));
                        }
                        else
                        {
                            //Inhalt Kalibri und Farbtabelle

                            //Farben checken und ggfs hinzufügen
                            int indexColorEnd = RTFMatch.Groups["ColorTable"].Index + RTFMatch.Groups["ColorTable"].Length;
                            // Calibri exists, so only the color table is patched in place. The
                            // text around it is copied through to the start of the body.
                            appendRTF.Append(Inhalt.Substring(0, indexColorEnd - 1));
                            CheckAndAppendRTFColors(appendRTF, Colors, new string[] { @"\red31\green73\blue125;", @"\red0\green0\blue0;" });
                            appendRTF.Append("}");
                            if (RTFMatch.Groups["ColorTable"].Index < indexFontEnd)
                            {
                                //Fonttabelle nach der Farbtabelle
                                appendRTF.Append(Inhalt.Substring(indexColorEnd, indexFontEnd - indexColorEnd));
                                appendRTF.Append(Inhalt.Substring(indexFontEnd, RTFMatch.Groups["Inhalt"].Index - indexFontEnd));
                            }
                            else
                            {
                                //Fonttabelle vor der Farbtabelle
                                appendRTF.Append(Inhalt.Substring(indexColorEnd, RTFMatch.Groups["Inhalt"].Index - indexColorEnd));
                            }
                        }
                    }
                    else
                    {
                        // No usable font table: the standard one from RTFStdFontDef is inserted
                        // right after the {\rtf header. It defines Calibri as \f0 and makes it the
                        // default font.
                        RTFIndexFont = 0;
                        // The length of the header group is used as an absolute offset into
                        // Inhalt, marking where the inserted font table goes.
                        int standardRtfStart = RTFMatch.Groups["RtfUntilFontTable"].Length;
                        appendRTF.Append(Inhalt.Substring(0, standardRtfStart));
                        appendRTF.Append(RTFStdFontDef);
                        //Kalibri am Anfang einfügen
                        if (RTFMatch.Groups["ColorTable"].Success)
                        {
                            //Farben checken und ggfs hinzufügen
                            int indexColorEnd = RTFMatch.Groups["ColorTable"].Index + RTFMatch.Groups["ColorTable"].Length;
                            // Copies from the header end up to the color table's closing brace,
                            // then appends missing colors and closes the table.
                            appendRTF.Append(Inhalt.Substring(standardRtfStart, indexColorEnd - standardRtfStart - 1));
                            CheckAndAppendRTFColors(appendRTF, Colors, new string[] { @"\red31\green73\blue125;", @"\red0\green0\blue0;" });
                            appendRTF.Append("}");
                            appendRTF.Append(Inhalt.Substring(indexColorEnd, RTFMatch.Groups["Inhalt"].Index - indexColorEnd));
                        }
                        else
                        {
                            //Farbtabelle fehlt: zufügen
                            appendRTF.Append(RTFStdColorTable);
                            // Without a color table, the standard one is inserted and all
                            // remaining header groups are copied unchanged.
                            appendRTF.Append(Inhalt.Substring(standardRtfStart, RTFMatch.Groups["Inhalt"].Index - standardRtfStart));
                        }
                    }

                    // Both lookups find an entry in every branch, because each color was already
                    // present, was appended to Colors by CheckAndAppendRTFColors, or comes from
                    // the standard list. Example: a table holding only ';' and one red entry gets
                    // both colors appended, at indices 2 and 3.
                    int indexEMail = Colors.IndexOf(@"\red31\green73\blue125;");
                    int indexBlack = Colors.IndexOf(@"\red0\green0\blue0;");
                    // The empty paragraph for the user's own text uses the 31/73/125 color and the
                    // header block uses black, both in the Calibri font.
                    appendRTF.Append(RTFEmptyParagraph(RTFIndexFont, indexEMail));
                    appendRTF.Append(RTFLine);
                    appendRTF.Append(RTFInfo(RTFIndexFont, indexBlack, LastOpenMessage.SenderName, LastOpenMessage.Datum, string.Join("; ", Empfängerliste.Select(x => x.Name)), string.Join("; ", LastOpenMessage.Cc.OfType<LoadPostfachBenutzer>().Select(x => x.Name)), LastOpenMessage.Betreff));
                    // Copies the body from its start to the end of the string, so the original
                    // document's closing brace also closes the new one.
                    appendRTF.Append(Inhalt.Substring(RTFMatch.Groups["Inhalt"].Index, Inhalt.Length - RTFMatch.Groups["Inhalt"].Index));
                    _Inhalt = appendRTF.ToString();
                }
                else
                {
                    //Ungültiges RTF
                    _Inhalt = FullRtfTemplate(RTFEmptyParagraph(0, 2) + RTFLine + EscapeRTF(Inhalt));
                }
                // Only reached with a selected message and a mode other than NewAsEmpty, so
                // default means NewAsRelay. That mode only records the forwarded ID and leaves the
                // recipients empty.
                switch (Mode)
                {
                    case NewMessageModes.NewAsAnswerAll:
                        // Reply-all takes every original To and Cc entry except Sender, then adds
                        // the original sender to To unless it is already there.
                        Empfänger.AddRange(LastOpenMessage.Empfänger.Except(new LoadPostfachBenutzer[] { Sender }));
                        Cc.AddRange(LastOpenMessage.Cc.Except(new LoadPostfachBenutzer[] { Sender }));
                        if (!Empfänger.Contains(LastOpenMessage.Sender))
                            Empfänger.Add(LastOpenMessage.Sender);
                        // ReplyFor and ForwardFor are stored as tags with the draft and read by
                        // UpdateLinkedMessage after sending.
                        ReplyFor = LastOpenMessage.ID;
                        break;
                    case NewMessageModes.NewAsAnswer:
                        Empfänger.Add(LastOpenMessage.Sender);
                        ReplyFor = LastOpenMessage.ID;
                        break;
                    default:
                        ForwardFor = LastOpenMessage.ID;
                        break;
                }
                // Notifies bindings about the recipients and the quoted body set above.
                Changed(nameof(Empfänger));
                Changed(nameof(Inhalt));
            }
        }

        /// <summary>
        /// Creates an empty draft addressed to the given user IDs; IDs for which
        /// Benutzer.GetBenutzerByID returns null are dropped.
        /// </summary>
        public EditMessageViewModel(MessengerPageViewModel PageViewModel, IEnumerable<int> UserIds) : base(PageViewModel, PageViewModel.MailBoxes.Where(x => x.MailBoxType == PostfachType.Entwurf).First().MailBoxPfadIDs[0], null)
        {
            InitializeCommands();
            Neu = true;
            _InhaltPeek = "";
            _Inhalt = FullRtfTemplate(RTFEmptyParagraph(0, 2));
            LastOpenMessage = PageViewModel.SelectedMessage;
            Empfänger.AddRange(UserIds.Select(x => Benutzer.GetBenutzerByID(x)).Where(x => x != null).ToArray());
            Changed(nameof(Empfänger));
        }

        /// <summary>
        /// Standard font table: Calibri as \f0 (also the default font through \deff0) and Segoe UI
        /// as \f1, which RTFStdFormat uses for normal text.
        /// </summary>
        private const string RTFStdFontDef = "\\deff0{\\fonttbl{\\f0 Calibri;}{\\f1 Segoe UI;}}";
        /// <summary>
        /// Standard color table. Index 0 is the empty auto entry, followed by blue 255 (1, used by
        /// the Hyperlink style), 31/73/125 (2) and black (3). RTFStdColors below holds the same
        /// entries without the group, for parsing.
        /// </summary>
        private static readonly string RTFStdColorTable = @"{\colortbl ;\red0\green0\blue255;\red31\green73\blue125;\red0\green0\blue0;}";
        private const string RTFStdColors = @";\red0\green0\blue255;\red31\green73\blue125;\red0\green0\blue0;";
        /// <summary>
        /// Default character format and style sheet for templates built here: 9-point Segoe UI
        /// (\f1\fs18) as Normal, plus hyperlink and table styles.
        /// </summary>
        private const string RTFStdFormat = @"{\*\defchp \f1\fs18}{\stylesheet {\ql\f1\fs18 Normal;}{\*\cs1\f1\fs18 Default Paragraph Font;}{\*\cs2\sbasedon1\f1\fs18 Line Number;}{\*\cs3\ul\f1\fs18\cf1 Hyperlink;}{\*\ts4\tsrowd\f1\fs18\ql\tscellpaddfl3\tscellpaddl108\tscellpaddfb3\tscellpaddfr3\tscellpaddr108\tscellpaddft3\tsvertalt\cltxlrtb Normal Table;}{\*\ts5\tsrowd\sbasedon4\f1\fs18\ql\trbrdrt\brdrs\brdrw10\trbrdrl\brdrs\brdrw10\trbrdrb\brdrs\brdrw10\trbrdrr\brdrs\brdrw10\trbrdrh\brdrs\brdrw10\trbrdrv\brdrs\brdrw10\tscellpaddfl3\tscellpaddl108\tscellpaddfr3\tscellpaddr108\tsvertalt\cltxlrtb Table Simple 1;}}";
        /// <summary>
        /// A spacing paragraph followed by an empty zero-size paragraph with a thin bottom border,
        /// which draws a horizontal separator.
        /// </summary>
        private const string RTFLine = @"\pard\sa220\par{\pard\sa20\brdrb\brdrs\brdrw1\brsp0\fs0\par}";

        /// <summary>
        /// Named groups: RtfUntilFontTable is the {\rtfN header with optional charset and code
        /// page. FontTable is the optional font table after an optional \deffN. ColorTable is a
        /// color table among any number of skipped groups such as stylesheet or info. Inhalt is
        /// everything after these up to the final closing brace, which is not part of the group.
        /// </summary>
        private readonly Regex RtfFormat = new Regex(@"(?<RtfUntilFontTable>\{\\rtf(?<RtfVersion>[0-9]*)\s*(?:(?<Charset>\\ansi|\\mac|\\pc|\\pca)\s*(?:\\ansicpg(?<AnsiCodePage>)[0-9]+)?)?\s*)(?:(?:\\deff(?<DefaultFontID>[0-9]+))?\s*(?<FontTable>\{\\fonttbl(?:\s*\{\\f[0-9]+[^}]*;\})+\s*\})?)?(?:\s*(?:(?<ColorTable>\{\\colortbl[^}]*\})|\{(?:\\fonttbl|\\\*|\\stylesheet|\\listtables|\\info|\\revtbl)\s*(?:\s*\{[^{}]*\}|[^{}]*)*\})*)*(?<Inhalt>.*)\}", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// Matches one font entry and skips the control words after the number. Example:
        /// {\f2\fswiss\fcharset0 Calibri;} gives FontID 2 and Fontname Calibri.
        /// </summary>
        private readonly Regex FontDefinition = new Regex(@"\{\\f(?<FontID>[0-9]+)(?:\\[a-z]+-?[0-9]*\s*)*\s*(?<Fontname>[^}]+);\}", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// Matches one color table entry up to its ';', with red, green and blue each optional, so
        /// the bare ';' of the auto color also counts as an entry.
        /// </summary>
        private readonly Regex ColorDefinition = new Regex(@"(?:\\red(?<Red>[0-1]?[0-9]*[0-9]+|2[0-4]+[0-9]+|25[0-5]+))?\s*(?:\\green(?<Green>[0-1]?[0-9]*[0-9]+|2[0-4]+[0-9]+|25[0-5]+))?\s*(?:\\blue(?<Blue>[0-1]?[0-9]*[0-9]+|2[0-4]+[0-9]+|25[0-5]+))?\s*;", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// Whether the draft file has had its content written once. It decides between
        /// FillWithStream and OverrideWithStream and is reset when the message is selected again.
        /// </summary>
        private bool SavedInhalt = false;

        /// <summary>
        /// Lock state used with Interlocked: 0 idle, 1 a draft save is running, 2 a send is running
        /// or is waiting for the running save to finish.
        /// </summary>
        private int Saving;

        public override bool IsReadOnly => false;

        /// <summary>
        /// Builds one font table entry; for example, RTFCalibriFontDef(4) gives {\f4 Calibri;}.
        /// </summary>
        private static string RTFCalibriFontDef(int FontID) => $"{{\\f{FontID} Calibri;}}";

        /// <summary>
        /// A left-aligned 11-point paragraph (\fs22) with the given font and color numbers, holding
        /// a single Unicode escape with its one-byte fallback.
        /// </summary>
        private static string RTFEmptyParagraph(int FontID, int ColorID) => $@"\pard\plain\ql\sa220\f{FontID}\fs22\cf{ColorID}\u8203\'20";

        /// <summary>
        /// Wraps a body in a complete RTF document with the standard font table, color table and
        /// styles; the doubled braces in the interpolated string are literal braces.
        /// </summary>
        private static string FullRtfTemplate(string Inhalt) => $"{{\\rtf1{RTFStdFontDef}{RTFStdColorTable}{RTFStdFormat}{Inhalt}}}";

        /// <summary>
        /// To names, then a line break only when both To and Cc have entries, then Cc names;
        /// entries that are not LoadPostfachBenutzer are skipped.
        /// </summary>
        public override string EmpfängerText => string.Join("; ", Empfänger.OfType<LoadPostfachBenutzer>().Select(x => x.Name)) + (Empfänger.Any() && Cc.Any() ? Environment.NewLine : "") + string.Join("; ", Cc.OfType<LoadPostfachBenutzer>().Select(x => x.Name));

        public override string SenderEmpfänger => string.Join("; ", Empfänger.OfType<LoadPostfachBenutzer>().Select(x => x.Name));

        /// <summary>
        /// Writes are ignored while there is no content or the view model is busy; otherwise
        /// SetInhaltPeek stores the value and a change is raised.
        /// </summary>
        public override string InhaltPeek { get => _InhaltPeek; set { if (_Inhalt != null && !IsBusy) { SetInhaltPeek(value); Changed(nameof(InhaltPeek)); } } }

        public static string EscapeRTF(string rtf)
        {
            StringBuilder ret = new StringBuilder();
            // The platform newline is normalized to \n first so each line break gives one \line; a
            // lone \r left over is handled in the loop and becomes \'0D.
            string rft = rtf.Replace(Environment.NewLine, "\n");
            for (int i = 0; i < rft.Length; ++i)
            {
                char ch = rft[i];
                if (ch == '\n')
                    ret.Append("\\line ");
                else if (ch < 32 || (ch >= 128 && ch <= 255))
                    ret.Append("\\'" + ((int)ch).ToString("X2"));
                else if (ch >= 256)
                    ret.Append($"\\u{((int)ch).ToString()}?");
                else
                {
                    switch (ch)
                    {
                        case '\\':
                        case '{':
                        case '}':
                            ret.Append("\\" + ch);
                            break;
                        default:
                            ret.Append(ch);
                            break;
                    }
                }
            }
            return ret.ToString();
        }

        /// <summary>
        /// Quote header paragraph in 9-point text with bold labels Von, Gesendet, An, an optional
        /// Cc and Betreff, each value escaped. The Cc line is left out when blank, and the date is
        /// formatted with the current culture. The closing \f1\fs22\par switches back to 11-point
        /// font 1.
        /// </summary>
        public static string RTFInfo(int FontID, int ColorID, string Von, DateTime Gesendet, string An, string Cc, string Betreff) => $@"\pard\plain\ql\sa220\f{FontID}\fs18\cf{ColorID}{{\b Von:}}{{ {EscapeRTF(Von)}\line}}{{\b Gesendet:}}{{ {EscapeRTF(Gesendet.ToString("dddd, d. MMMM yyyy HH:mm"))}\line}}{{\b An:}}{{ {EscapeRTF(An)}\line}}{(string.IsNullOrWhiteSpace(Cc) ? "" : @"{\b Cc:}{ " + EscapeRTF(Cc) + @"\line}")}{{\b Betreff:}}{{ {EscapeRTF(Betreff)}}}\f1\fs22\par";

        /// <summary>
        /// Appends each color from ColorsToCheck that is not yet in Colors, both to the builder and
        /// to Colors, so a later IndexOf returns its new table index. Callers position the builder
        /// right before the color table's closing brace.
        /// </summary>
        void CheckAndAppendRTFColors(StringBuilder appendTo, List<string> Colors, IEnumerable<string> ColorsToCheck)
        {
            foreach (string CC in ColorsToCheck)
            {
                if (Colors.IndexOf(CC.Replace(" ", "")) < 0)
                {
                    appendTo.Append(CC);
                    Colors.Add(CC);
                }
            }
        }

        #region Commands

        /// <summary>
        /// Called from every constructor before any other setup.
        /// </summary>
        public void InitializeCommands()
        {
            AddEmpfänger = new RelayCommand(AddEmpfängerExecuted);
            SendMessageCommand = new RelayCommand(SendMessage);
        }

        public ICommand AddEmpfänger { get; set; }

        public ICommand SendMessageCommand { get; set; }

        #endregion

        #region Entwurf

        /// <summary>
        /// Resets SavedInhalt so the first content write after selection uses FillWithStream.
        /// </summary>
        public override void MessageSelected()
        {
            base.MessageSelected();
            SavedInhalt = false;
        }

        /// <summary>
        /// A message without a path is placed back into the first path of the drafts mailbox.
        /// </summary>
        public override void MessageUnselected()
        {
            base.MessageUnselected();
            if (MailBoxPfadID == 0)
                MailBoxPfadID = PageViewModel.MailBoxes.First(m => m.MailBoxType == PostfachType.Entwurf).MailBoxPfadIDs[0];
        }

        /// <summary>
        /// Starts a draft save only when the message is not deleted and Saving moves from 0 to 1;
        /// if a save or send is already running, the call does nothing. After the inner save has
        /// released the lock, base Save(false) runs when change flags are set again or a message
        /// without a file has recipients.
        /// </summary>
        protected override void SaveEntwurf(bool Forced)
        {
            if (!IstGelöscht && Interlocked.CompareExchange(ref Saving, 1, 0) == 0)
            {
                SaveEntwurfInner(Forced);
                if (_BetreffChanged || _InhaltChanged || ID == 0 && (Empfänger.Any() || Cc.Any()))
                    Save(false);
            }
        }

        /// <summary>
        /// Snapshots subject and content, then creates the draft file on first save or updates the
        /// existing one. The finally block always releases Saving and starts the send when one was
        /// requested meanwhile.
        /// </summary>
        private void SaveEntwurfInner(bool Forced)
        {
            string? HR_Fixed_Inhalt = null;
            bool InhaltHasChanged = false;
            try
            {
                // Flags are copied and cleared before writing, so edits made during the save set
                // them again for the next save.
                bool BetreffChanged = _BetreffChanged;
                string? Betreff = this.Betreff;
                _BetreffChanged = false;

                // Content is only pulled from the page when it changed or the save is forced.
                if (_InhaltChanged | Forced)
                {
                    ((DispatcherObject)Application.Current).Dispatcher.Invoke(
                        () =>
                        {
                            // Runs synchronously on the dispatcher thread: the page pushes its
                            // editor content first, then the content is snapshotted and the change
                            // flag cleared in one step.
                            PageViewModel.UpdateInhalt.Invoke();
                            HR_Fixed_Inhalt = Inhalt;
                            InhaltHasChanged = _InhaltChanged;
                            _Inhalt = HR_Fixed_Inhalt;
                            _InhaltChanged = false;
                        }
                    );
                }
                // Precedence gives (content changed or subject changed) or (forced and a file
                // exists). A forced save of a new, unchanged message therefore creates no file.
                if (InhaltHasChanged | BetreffChanged || Forced && ID != 0)
                {
                    MailBoxViewModel Postfach;
                    if (ID == 0)
                    {
                        // New draft: the file is created in the drafts mailbox with the '.mail'
                        // type.
                        Postfach = PageViewModel.MailBoxes.First(m => m.MailBoxType == PostfachType.Entwurf);

                        using (MemoryStream HR_Fixed_memStream = new MemoryStream())
                        {
                            //lifemail 2
                            HR_Fixed_memStream.WriteByte(0x51);//Q
                            HR_Fixed_memStream.WriteByte(0x4C);//L
                            HR_Fixed_memStream.WriteByte(0x02);//Formatkennung
                            StreamWriter ShrinkStream = new StreamWriter(HR_Fixed_memStream, new UTF8Encoding(false));
                            ShrinkStream.Write(HR_Fixed_Inhalt);
                            // Flush moves the writer's buffered text into the memory stream before
                            // rewinding; the writer is not disposed, so the stream stays usable.
                            ShrinkStream.Flush();

                            HR_Fixed_memStream.Position = 0;
                            // The file name is the subject without dots, passed through
                            // AsFilenameName and TrimString(50); 'Neuer Entwurf' is used when the
                            // subject is null.
                            Data = (OnlineDirectoryEntryFile)Postfach.MailBoxMainDir.CreateFile(HR_Fixed_memStream, Betreff?.Replace(".", "")?.AsFilenameName()?.TrimString(50) ?? "Neuer Entwurf", null, MessengerPageViewModel.MitarbeiterLib.GetDokumententypId(".mail").First);
                            Data.Beschreibung = InhaltPeek;
                            // Keeps every tag except earlier an, cc, betreff, from, reply_for and
                            // forward_for entries (compared lowercased), then adds the current
                            // ones so no stale recipient remains. Example: To IDs 5 and 7 add
                            // [intern]an=5 and [intern]an=7.
                            var Benutzer = Data.InternalTags.Where(x => x != null && !x.ToLower().StartsWith("[intern]an=") && !x.ToLower().StartsWith("[intern]cc=") && !x.ToLower().StartsWith("[intern]betreff=") && !x.ToLower().StartsWith("[intern]from=") && !x.ToLower().StartsWith("[intern]reply_for=") && !x.ToLower().StartsWith("[intern]forward_for=")).ToList();
                            Benutzer.AddRange(Empfänger.OfType<LoadPostfachBenutzer>().Select(x => $"[intern]an={x.ID}"));
                            Benutzer.AddRange(Cc.OfType<LoadPostfachBenutzer>().Select(x => $"[intern]cc={x.ID}"));
                            Benutzer.Add("[intern]From=" + _SenderKürzel);
                            Benutzer.Add("[intern]Betreff=" + Betreff);
                            if (ReplyFor.HasValue)
                                Benutzer.Add($"[intern]reply_for={ReplyFor}");
                            if (ForwardFor.HasValue)
                                Benutzer.Add($"[intern]forward_for={ForwardFor}");
                            Data.InternalTags = [.. Benutzer];
                        }
                        // The file's ID and creation time become the message's; a non-zero ID
                        // makes later saves and sends take the existing-file path.
                        ID = Data.ID!.Value;
                        Datum = Data.Created!.Value;
                        Postfach.AddMessage(this);
                        ((DispatcherObject)Application.Current).Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(() =>
                        {
                            // Queued at ContextIdle so WPF re-evaluates command availability once
                            // the new ID is set.
                            CommandManager.InvalidateRequerySuggested();
                        }));
                    }
                    else
                    {
                        // Existing draft: name, description and tags are rewritten on every save,
                        // but the content only when it changed.
                        if (Data != null)
                        {
                            // Keeps the current name when the subject is null.
                            Data.Bezeichnung = Betreff?.Replace(".", "")?.AsFilenameName()?.TrimString(50) ?? Data.Bezeichnung;
                            Data.Beschreibung = InhaltPeek;
                            var Benutzer = Data.InternalTags.Where(x => x != null && !x.ToLower().StartsWith("[intern]an=") && !x.ToLower().StartsWith("[intern]cc=") && !x.ToLower().StartsWith("[intern]betreff=") && !x.ToLower().StartsWith("[intern]from=") && !x.ToLower().StartsWith("[intern]reply_for=") && !x.ToLower().StartsWith("[intern]forward_for=")).ToList();
                            Benutzer.AddRange(Empfänger.OfType<LoadPostfachBenutzer>().Select(x => $"[intern]an={x.ID}"));
                            Benutzer.AddRange(Cc.OfType<LoadPostfachBenutzer>().Select(x => $"[intern]cc={x.ID}"));
                            Benutzer.Add("[intern]From=" + _SenderKürzel);
                            Benutzer.Add("[intern]Betreff=" + Betreff);
                            if (ReplyFor.HasValue)
                                Benutzer.Add($"[intern]reply_for={ReplyFor}");
                            if (ForwardFor.HasValue)
                                Benutzer.Add($"[intern]forward_for={ForwardFor}");
                            Data.InternalTags = [.. Benutzer];
                            if (InhaltHasChanged)
                                using (MemoryStream HR_Fixed_memStream = new MemoryStream())
                                {
                                    //lifemail 2
                                    HR_Fixed_memStream.WriteByte(0x51);//Q
                                    HR_Fixed_memStream.WriteByte(0x4C);//L
                                    HR_Fixed_memStream.WriteByte(0x02);//Formatkennung
                                    StreamWriter ShrinkStream = new StreamWriter(HR_Fixed_memStream, new UTF8Encoding(false));
                                    ShrinkStream.Write(HR_Fixed_Inhalt);
                                    ShrinkStream.Flush();

                                    HR_Fixed_memStream.Position = 0;
                                    // The first write uses FillWithStream and records its result;
                                    // later writes use OverrideWithStream.
                                    if (SavedInhalt)
                                        Data.OverrideWithStream(HR_Fixed_memStream);
                                    else
                                        SavedInhalt = Data.FillWithStream(HR_Fixed_memStream);
                                }
                        }
                    }
                }
            }
            finally
            {
                // Releases the lock in every case. A previous value of 2 means SendMessage asked
                // for this save, so the send continues with a non-null parameter, which takes the
                // direct-send path for the stored draft.
                if (Interlocked.Exchange(ref Saving, 0) == 2)
                    SendMessage(true);
            }
        }

        #endregion

        #region Message

        /// <summary>
        /// Parameter 'To' or 'Cc' opens the picker for that list, excluding users already in it,
        /// and replaces the list with the old entries plus the picked ones; any other parameter
        /// does nothing.
        /// </summary>
        private void AddEmpfängerExecuted(object Parameter)
        {
            switch (Parameter?.ToString())
            {
                case "To":
                    Empfänger = [.. Empfänger.Concat(GetReceiverUi(ReceiverTypes.Benutzer, Empfänger.OfType<LoadPostfachBenutzer>().Select(e => e.ID)))];
                    break;
                case "Cc":
                    Cc = [.. Cc.Concat(GetReceiverUi(ReceiverTypes.Benutzer, Cc.OfType<LoadPostfachBenutzer>().Select(e => e.ID)))];
                    break;
                default:
                    return;
            }
        }

        /// <summary>
        /// Shows the selection dialog and converts its result (one entry or a non-empty sequence)
        /// into Benutzer objects, dropping IDs without a user. A null result, an empty selection or
        /// another type yields an empty array.
        /// </summary>
        private IEnumerable<object> GetReceiverUi(ReceiverTypes Type, IEnumerable<int> ExceptIds)
        {
            switch (Type)
            {
                case ReceiverTypes.Benutzer:
                case ReceiverTypes.Mitarbeiter:
                    var Result = Dialog.ShowSelectDialog<object>(typeof(MitarbeiterPage), Type == ReceiverTypes.Benutzer ? "Benutzer auswählen" : "Mitarbeiter auswählen", ExceptIds, Type == ReceiverTypes.Benutzer);
                    IEnumerable<int>? IDs = null;
                    if (Result != null)
                    {
                        if (Result is MitarbeiterPage.SimpleMitarbeiter Mitarbeiter)//Muss zu Benutzer konvertiert werden!
                            IDs = new int[] { Mitarbeiter.ID };
                        else if (Result is IEnumerable<MitarbeiterPage.SimpleMitarbeiter> Mitarbeiters && Mitarbeiters.Any())
                            IDs = Mitarbeiters.Select(m => m.ID).ToArray();
                        if (IDs != null)
                            return IDs.Select(x => Benutzer.GetBenutzerByID(x)).Where(x => x != null).ToArray();
                    }
                    break;
            }
            return [];
        }

        /// <summary>
        /// A message needs at least one To recipient (Cc alone is not enough) and a non-blank
        /// subject; with Silent the checks run without a message box.
        /// </summary>
        private bool ValidateMessage(bool Silent = false)
        {
            if (!Empfänger.Any())
            {
                if (!Silent)
                    Msg.Show("Nachrichtendienst", "Empfänger fehlt", "Die Nachricht kann nicht übermittelt werden, weil kein Empfänger angegeben wurde.<br/><br/>Geben Sie in das Feld 'An' mindestens einen Empfänger ein oder wählen Sie Empfänger durch einen Klick auf die Schaltfläche 'An' aus.", MsgButtons.OK, MsgIcons.Information, MsgResult.OK);
                return false;
            }

            if (string.IsNullOrWhiteSpace(Betreff))
            {
                if (!Silent)
                    Msg.Show("Nachrichtendienst", "Betreff fehlt", "Die Nachricht kann nicht übermittelt werden, weil kein Betreff eingegeben wurde.<br/><br/>Geben Sie im Feld 'Betreff' an, worin es in Ihrer Nachricht geht.", MsgButtons.OK, MsgIcons.Information, MsgResult.OK);
                return false;
            }

            return true;
        }

        /// <summary>
        /// A message without a file (ID 0) is written straight into the outbox and copied to its
        /// recipients. An existing draft is force-saved first, then copied and moved. A null
        /// Parameter on an existing draft only triggers that save, whose finally block calls back
        /// here with true.
        /// </summary>
        private void SendMessage(object Parameter)
        {
            if (!ValidateMessage(false))
                return;
            // Set once this call owns Saving in the ID 0 path, so the catch block only releases a
            // lock this call took.
            bool SendLock = false;
            try
            {
                if (ID == 0)//Neue SendNachricht muss erst erstellt werden (nicht als relay oder updated)
                {
                    // Saving becomes 2 in any case, but only a previous 0 lets this call proceed.
                    // If a draft save held the lock (1), that save's finally block sees 2 and
                    // calls SendMessage(true) when it is done.
                    if (Interlocked.Exchange(ref Saving, 2) == 0)
                    {
                        SendLock = true;
                        string HR_Fixed_Inhalt = null;
                        bool InhaltHasChanged = false;
                        bool BetreffChanged = _BetreffChanged;
                        string? Betreff = this.Betreff;
                        _BetreffChanged = false;

                        ((DispatcherObject)Application.Current).Dispatcher.Invoke(() =>
                        {
                            // Same snapshot as a draft save, plus moving the page selection back
                            // to the message the draft started from if it is still in the selected
                            // mailbox, else to that mailbox's first message.
                            PageViewModel.UpdateInhalt.Invoke();
                            HR_Fixed_Inhalt = Inhalt;
                            InhaltHasChanged = _InhaltChanged;
                            _Inhalt = HR_Fixed_Inhalt;
                            _InhaltChanged = false;
                            Changed(nameof(Inhalt));
                            PageViewModel.SelectedMessage = LastOpenMessage != null && PageViewModel.SelectedMailBox.Messages.Contains(LastOpenMessage) ? LastOpenMessage : PageViewModel.SelectedMailBox.Messages.FirstOrDefault();
                        });
                        // The sender's copy is created in the outbox with the '.mailsend' type;
                        // reply_for and forward_for tags are not added here.
                        var Postfach = PageViewModel.MailBoxes.First(m => m.MailBoxType == PostfachType.Postausgang);
                        using (MemoryStream HR_Fixed_memStream = new MemoryStream())
                        {
                            //lifemail 2
                            HR_Fixed_memStream.WriteByte(0x51);//Q
                            HR_Fixed_memStream.WriteByte(0x4C);//L
                            HR_Fixed_memStream.WriteByte(0x02);//Formatkennung
                            StreamWriter ShrinkStream = new StreamWriter(HR_Fixed_memStream, new UTF8Encoding(false));
                            ShrinkStream.Write(HR_Fixed_Inhalt);
                            ShrinkStream.Flush();

                            HR_Fixed_memStream.Position = 0;
                            Data = (OnlineDirectoryEntryFile)Postfach.MailBoxMainDir.CreateFile(HR_Fixed_memStream, Betreff?.Replace(".", "")?.AsFilenameName()?.TrimString(50) ?? "Neuer Entwurf", null, MessengerPageViewModel.MitarbeiterLib.GetDokumententypId(".mailsend").First);
                            Data.Beschreibung = InhaltPeek;
                            var Benutzer = Data.InternalTags.Where(x => x != null && !x.ToLower().StartsWith("[intern]an=") && !x.ToLower().StartsWith("[intern]cc=") && !x.ToLower().StartsWith("[intern]betreff=") && !x.ToLower().StartsWith("[intern]from=")).ToList();
                            Benutzer.AddRange(Empfänger.OfType<LoadPostfachBenutzer>().Select(x => $"[intern]an={x.ID}"));
                            Benutzer.AddRange(Cc.OfType<LoadPostfachBenutzer>().Select(x => $"[intern]cc={x.ID}"));
                            Benutzer.Add("[intern]From=" + _SenderKürzel);
                            Benutzer.Add("[intern]Betreff=" + Betreff);
                            Data.InternalTags = [.. Benutzer];
                        }
                        ID = Data.ID!.Value;
                        Datum = Data.Created!.Value;

                        // Tags for the recipient copies: every tag except reply_for and
                        // forward_for entries.
                        string[] Tags = [.. Data.InternalTags.Where(x => x != null && !x.ToLower().StartsWith("[intern]reply_for=") && !x.ToLower().StartsWith("[intern]forward_for="))];
                        List<OnlineDirectoryEntryFile> NewFiles = [];
                        Dictionary<LoadPostfachBenutzer, Exception> Failures = [];
                        // Inbox path pattern from the Posteingang enum attribute; {MaID} is
                        // replaced with each recipient's ID.
                        string BasePath = Priletra.life.Enumerations.EnumFunctions.GetEnumAttribute<PostfachAttribute>(PostfachType.Posteingang).Pfade[0];
                        // Each user in To or Cc gets one copy, with duplicates removed by
                        // Distinct. The target is the user's '[intern]
                        // MitarbeiterPostfach_ID(Name)' directory plus the inbox subpath, both
                        // created when missing. A failing recipient is recorded with its
                        // exception, and the loop goes on.
                        foreach (var Empfänger in Empfänger.OfType<LoadPostfachBenutzer>().Concat(Cc.OfType<LoadPostfachBenutzer>()).Distinct())
                        {
                            try
                            {
                                var MaPostfachVerzeichnis = MessengerPageViewModel.MitarbeiterLib.DirectoryRootTreeNode.GetOrCreateChildDirectory("[intern] MitarbeiterPostfach_" + Empfänger.ID + "(" + Empfänger.Name + ")", Empfänger.ID).GetOrCreateChildDirectory(BasePath.Replace("{MaID}", Empfänger.ID.ToString()));
                                var NewFile = (OnlineDirectoryEntryFile)Data.Copy(MaPostfachVerzeichnis);
                                NewFile.TypId = MessengerPageViewModel.MitarbeiterLib.GetDokumententypId(".mail").First;
                                NewFile.InternalTags = Tags;
                                NewFile.Beschreibung = Data.Beschreibung;
                                NewFiles.Add(NewFile);
                            }
                            catch (Exception Exp)
                            {
                                Failures.Add(Empfänger, Exp);
                            }
                        }
                        // Repeats until every copy succeeds. The dialog lists the failed names and
                        // shows the first exception. Cancel deletes all copies made so far,
                        // releases Saving and ends the send; every other answer retries only the
                        // failed recipients.
                        while (Failures.Any())
                        {
                            switch (Msg.Show("Nachricht senden", "Fehler beim Senden", "Es gab Fehler beim Senden an folgende Personen:<br />" + string.Join("<br />", Failures.Keys.Select(x => x.Name)), MsgButtons.AbortRetryIgnore, MsgIcons.Warning, MsgResult.Cancel, Failures.First().Value))
                            {
                                case MsgResult.Cancel:
                                    foreach (var File in NewFiles)
                                        File.Delete();
                                    Interlocked.Exchange(ref Saving, 0);
                                    return;
                            }
                            Dictionary<LoadPostfachBenutzer, Exception> OldFailures = [];
                            foreach (var Failure in Failures.Keys)
                            {
                                try
                                {
                                    var MaPostfachVerzeichnis = MessengerPageViewModel.MitarbeiterLib.DirectoryRootTreeNode.GetOrCreateChildDirectory("[intern] MitarbeiterPostfach_" + Failure.ID + "(" + Failure.Name + ")", Failure.ID).GetOrCreateChildDirectory(BasePath.Replace("{MaID}", Failure.ID.ToString()));
                                    var NewFile = (OnlineDirectoryEntryFile)Data.Copy(MaPostfachVerzeichnis);
                                    NewFile.TypId = MessengerPageViewModel.MitarbeiterLib.GetDokumententypId(".mail").First;
                                    NewFile.InternalTags = [.. Data.InternalTags];
                                    NewFile.Beschreibung = Data.Beschreibung;
                                    NewFiles.Add(NewFile);
                                }
                                catch (Exception Exp)
                                {
                                    OldFailures.Add(Failure, Exp);
                                }
                            }
                            Failures = OldFailures;
                        }
                        // After delivery the original is stamped, and this message moves to the
                        // outbox path and list.
                        UpdateLinkedMessage(Datum);
                        MailBoxPfadID = Postfach.MailBoxPfadIDs[0];
                        Postfach.AddMessage(this);
                    }
                }
                else//Bestehende Mail (Entwurf) wird direkt versendet
                {
                    // A null parameter only requests the forced save; whether that save runs now
                    // or is already running, its finally block re-enters with true. If Saving was
                    // already 2, nothing happens.
                    if (Parameter == null)
                    {
                        if (Interlocked.Exchange(ref Saving, 2) == 0)
                            SaveEntwurfInner(true);
                        return;
                    }
                    // The draft leaves the drafts list before delivery starts.
                    var Postfach = PageViewModel.MailBoxes.First(m => m.MailBoxType == PostfachType.Entwurf);
                    Postfach.RemoveMessage(this);
                    ((DispatcherObject)Application.Current).Dispatcher.Invoke(() =>
                        {
                            PageViewModel.SelectedMessage = LastOpenMessage != null && PageViewModel.SelectedMailBox.Messages.Contains(LastOpenMessage) ? LastOpenMessage : PageViewModel.SelectedMailBox.Messages.FirstOrDefault();
                        });

                    string[] Tags = [.. Data.InternalTags.Where(x => x != null && !x.ToLower().StartsWith("[intern]reply_for=") && !x.ToLower().StartsWith("[intern]forward_for="))];
                    List<OnlineDirectoryEntryFile> NewFiles = [];
                    Dictionary<LoadPostfachBenutzer, Exception> Failures = [];
                    string BasePath = Priletra.life.Enumerations.EnumFunctions.GetEnumAttribute<PostfachAttribute>(PostfachType.Posteingang).Pfade[0];
                    foreach (var Empfänger in Empfänger.OfType<LoadPostfachBenutzer>().Concat(Cc.OfType<LoadPostfachBenutzer>()).Distinct())
                    {
                        try
                        {
                            var MaPostfachVerzeichnis = MessengerPageViewModel.MitarbeiterLib.DirectoryRootTreeNode.GetOrCreateChildDirectory("[intern] MitarbeiterPostfach_" + Empfänger.ID + "(" + Empfänger.Name + ")", Empfänger.ID).GetOrCreateChildDirectory(BasePath.Replace("{MaID}", Empfänger.ID.ToString()));
                            var NewFile = (OnlineDirectoryEntryFile)Data.Copy(MaPostfachVerzeichnis);
                            NewFile.TypId = MessengerPageViewModel.MitarbeiterLib.GetDokumententypId(".mail").First;
                            NewFile.InternalTags = Tags;
                            NewFile.Beschreibung = Data.Beschreibung;
                            NewFiles.Add(NewFile);
                        }
                        catch (Exception Exp)
                        {
                            Failures.Add(Empfänger, Exp);
                        }
                    }
                    // Same retry loop as above. Cancel deletes the copies and returns without
                    // touching Saving, which this path did not take.
                    while (Failures.Any())
                    {
                        switch (Msg.Show("Nachrichtendienst", "Übermittlungsfehler", "Es gab Fehler beim Senden an folgende Empfänger:<br />" + string.Join("<br />", Failures.Keys.Select(x => x.Name)), MsgButtons.AbortRetryIgnore, MsgIcons.Warning, MsgResult.Cancel, Failures.First().Value))
                        {
                            case MsgResult.Cancel:
                                foreach (var File in NewFiles)
                                    File.Delete();
                                return;
                        }
                        Dictionary<LoadPostfachBenutzer, Exception> OldFailures = [];
                        foreach (var Failure in Failures.Keys)
                        {
                            try
                            {
                                var MaPostfachVerzeichnis = MessengerPageViewModel.MitarbeiterLib.DirectoryRootTreeNode.GetOrCreateChildDirectory("[intern] MitarbeiterPostfach_" + Failure.ID + "(" + Failure.Name + ")", Failure.ID).GetOrCreateChildDirectory(BasePath.Replace("{MaID}", Failure.ID.ToString()));
                                var NewFile = (OnlineDirectoryEntryFile)Data.Copy(MaPostfachVerzeichnis);
                                NewFile.TypId = MessengerPageViewModel.MitarbeiterLib.GetDokumententypId(".mail").First;
                                NewFile.InternalTags = [.. Data.InternalTags];
                                NewFile.Beschreibung = Data.Beschreibung;
                                NewFiles.Add(NewFile);
                            }
                            catch (Exception Exp)
                            {
                                OldFailures.Add(Failure, Exp);
                            }
                        }
                        Failures = OldFailures;
                    }
                    // The stored draft file itself becomes the sender's copy: it is moved to the
                    // outbox, its older versions are dropped, its creation date is set to now and
                    // its type changes to '.mailsend'.
                    var Postausgang = PageViewModel.MailBoxes.First(m => m.MailBoxType == PostfachType.Postausgang);
                    Datum = DateTime.Now;
                    _ = Data.Move(Postausgang.MailBoxMainDir);
                    Data.DeleteOlderVersions();
                    Data.ChangeCreatedDate(Datum);
                    Data.TypId = MessengerPageViewModel.MitarbeiterLib.GetDokumententypId(".mailsend").First;
                    UpdateLinkedMessage(Datum);
                    MailBoxPfadID = Postausgang.MailBoxPfadIDs[0];
                    Postausgang.AddMessage(this);
                    // When the sender is among the recipients, the inbox loads its new messages.
                    // The user compared is the rights manager's user when VertretungPostfach is
                    // true, otherwise the active user.
                    if (Empfänger.OfType<LoadPostfachBenutzer>().Concat(Cc.OfType<LoadPostfachBenutzer>()).Any(x => x.ID == (MainModule.GetRightsManager()?.VertretungPostfach == true ? MainModule.GetRightsManager().User.UserId : MainModule.ActUser.UserId)))
                        PageViewModel.MailBoxes.First(m => m.MailBoxType == PostfachType.Posteingang).LoadMessages(LoadOnlyNewMessages: true, SelectAfterLoad: false);
                }
            }
            catch (Exception e)
            {
                // Only the ID 0 path releases Saving here; a Retry answer repeats the whole send
                // with the same parameter.
                if (SendLock)
                    Interlocked.Exchange(ref Saving, 0);
                if (Msg.Show("Nachrichtendienst", "Übermittlungsfehler", "Es gab einen unerwarteten Fehler beim Senden der Nachricht. Aufschluss über die Ursache kann die Fehleranalyse ergeben. Wenden Sie sich ggfs. an den Support.", MsgButtons.RetryCancel, MsgIcons.Warning, MsgResult.Cancel, e) == MsgResult.Retry)
                    SendMessage(Parameter);
            }
        }

        /// <summary>
        /// Marks the answered or forwarded original. Its file gets one replied= or forwarded= tag
        /// holding the time in UTC round-trip format, replacing any earlier one. Every loaded
        /// message with that ID in any mailbox gets LastReply or LastForward set. A file that is
        /// not found is skipped, but the in-memory update still runs.
        /// </summary>
        public void UpdateLinkedMessage(DateTime Time)
        {
            if (ReplyFor.HasValue)
            {
                var OriginSender = MessengerPageViewModel.MitarbeiterLib.GetFileByIDNoCheck(ReplyFor.Value);
                if (OriginSender != null)
                {
                    OriginSender.InternalTags = [.. OriginSender.InternalTags.Where(x => x != null && !x.ToLower().StartsWith("[intern]replied="))
                    , "[intern]replied=" + Time.ToUniversalTime().ToString("O")];
                }
                // Mailboxes whose Messages list is null are treated as empty.
                foreach (var M in PageViewModel.MailBoxes.SelectMany(x => x.Messages ?? []).Where(y => y.ID == ReplyFor.Value).ToArray())
                    M.LastReply = Time;
            }
            if (ForwardFor.HasValue)
            {
                var OriginSender = MessengerPageViewModel.MitarbeiterLib.GetFileByIDNoCheck(ForwardFor.Value);
                if (OriginSender != null)
                {
                    OriginSender.InternalTags = [.. OriginSender.InternalTags.Where(x => x != null && !x.ToLower().StartsWith("[intern]forwarded="))
                    , "[intern]forwarded=" + Time.ToUniversalTime().ToString("O")];
                }
                foreach (var M in PageViewModel.MailBoxes.SelectMany(x => x.Messages ?? []).Where(y => y.ID == ForwardFor.Value).ToArray())
                    M.LastForward = Time;
            }
        }
        #endregion
    }
}
