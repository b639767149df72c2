/*
 * Turns a sequence of XML nodes in ClaML-style markup into an ordered tree of formatted-text
 * items: text runs, paragraph and list spans, fragment tables, grids, links and tabs. The
 * constructor walks the nodes once and recurses into nested content, building each nested
 * paragraph or list item as its own TextSpan. That nested span is cut back with TrimEnd before its
 * own line breaks are appended. Add returns the span so calls can be chained, and LineCount adds
 * up the counts of all children.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Priletra.life.Resources.ClaML.FormatedText;

/// <summary>
/// A span holds its children in order plus formatting flags, which callers set through object
/// initializers when they create a nested span.
/// </summary>
public class TextSpan: FormatedTextBase {
    readonly List<FormatedTextBase> Inlines;
    public bool IsHeader, IsBold, IsItalic, IsSubtext, IsSupertext;

    /// <summary>
    /// A null sequence gives an empty list; otherwise ToList copies the items, so later Adds leave
    /// the caller's sequence unchanged.
    /// </summary>
    public TextSpan(IEnumerable<FormatedTextBase> Lines = null) => Inlines = (Lines?.ToList() ?? []);
    public IEnumerable<FormatedTextBase> Inhalte => Inlines;
    /// <summary>
    /// Node names not matched by any case below, for example comments, are passed over without
    /// output.
    /// </summary>
    public TextSpan(IEnumerable<XmlNode> Nodes): this() {
        foreach(var i in Nodes) {
            switch(i.Name) {
                case "#text": Add(new RunText(i.InnerText)); break;
                // Label or Para elements without child nodes produce nothing.
                case "Label" or "Para": if(i.ChildNodes.Count > 0) {
                    var IsLabel = i.Name == "Label";
                    // Takes the fragment-table path when the label starts with a Fragment child or
                    // its parent's kind is exclusion or inclusion.
                    if(IsLabel && (i.FirstChild?.Name == "Fragment" || new[] { "exclusion", "inclusion" }.Contains(i.ParentNode?.Attributes.GetNamedItem("kind")?.Value))) {
                        var Art = i.ParentNode.Attributes.GetNamedItem("kind").Value;
                        // With Fragment children, every child node becomes a fragment; otherwise
                        // the label itself is the single fragment.
                        var Fragments  = i.FirstChild?.Name == "Fragment"? i.ChildNodes.OfType<XmlNode>().ToArray(): [i];
                        var Items      = i.FirstChild?.Name == "Fragment"? Fragments.Where(L => L.Attributes.OfType<XmlAttribute>().Any(I => I.Name == "type" && I.Value == "item")).ToArray(): [];
                        // There is one column per item fragment plus one shared column for any
                        // non-item fragments. For example, three fragments of which two are items
                        // give 2 + 1 = 3 columns, and a label without Fragment children gives 0 +
                        // 1 = 1.
                        var ColumCount = Items.Length + (Fragments.Except(Items).Any()? 1: 0);
                        // When the previous child is a TextFragments with the same column count
                        // and kind, the new row is added to it, so consecutive labels merge into
                        // one table; otherwise a new table is appended.
                        var Existing   = this.Inhalte.LastOrDefault() as TextFragments;
                        (Existing?.ColumCount == ColumCount && Existing.Art == Art? Existing: this.Add(new TextFragments(Art, ColumCount)).Inhalte.Last() as TextFragments).Add([.. Fragments.Except(Items)], Items);
                    } else {
                        // An explicit class attribute wins. Otherwise the class is termList3 for a
                        // Label, or for a child of a Label whose next sibling is neither List nor
                        // Table, and empty for everything else.
                        string CssClass = i.Attributes.GetNamedItem("class")?.Value ?? ((i.ParentNode.Name == "Label" && (i.NextSibling?.Name != "List" && i.NextSibling?.Name != "Table")) || i.Name == "Label"? "termList3": "");
                        // Trimming first and then adding one NewLine means each paragraph ends
                        // with exactly one break, however many trailing breaks its markup
                        // produced.
                        var Para = new TextSpan(i.ChildNodes.OfType<XmlNode>()).TrimEnd().Add(new NewLine());
                        if(CssClass == "termList3") Para.Add(new NewLine());                         //for termList3, there is an additional implicit new line https://www.ccihx.de/ClaML/showClassFragment.php?frag=anafang7&amp;id=anafang7&amp;year=2025&amp;variant=klassifikation
                        if(CssClass == "headingIntro") Para.IsHeader = true;
                        this.Add(Para);
                    }
                }; break;
                case "List": {
                    // A missing class falls back to bullet, and any class other than dash or
                    // loweralpha is also drawn as a bullet.
                    var CssClass = i.Attributes.GetNamedItem("class")?.Value ?? "bullet";
                    var ListItems = i.ChildNodes.OfType<XmlNode>().ToArray();
                    // The letter advances only for loweralpha lists, so the third item reads "
                    // c. ".
                    char CharCounter = 'a';
                    foreach(var ListItem in ListItems) {
                        switch(CssClass) {
                            case "dash":       Add(new RunText("    - ")); break;
                            case "loweralpha": Add(new RunText($"    {CharCounter++}. "));  break;
                            default:           Add(new RunText("    • ")); break;
                        }
                        Add(new Text(new TextSpan(ListItem.ChildNodes.OfType<XmlNode>()).TrimEnd()));
                        Add(new NewLine());
                    }
                    
                    // Only the final child of the last item decides whether one extra break
                    // follows the whole list.
                    if(ListItems.Last().LastChild?.Name == "Para" && ListItems.Last().LastChild.Attributes?.GetNamedItem("class")?.Value == "termList3") Add(new NewLine());    // for termList3, there is an additional implicit new line https://www.ccihx.de/ClaML/showClassFragment.php?frag=anafang7&amp;id=anafang7&amp;year=2025&amp;variant=klassifikation
                }; break;
                case "Table": {
                    // Two NewLines after the grid leave a blank line below the table.
                    Add(new TextGrid(i));
                    Add(new NewLine());
                    Add(new NewLine());
                }; break;
                case "Reference": {
                    string Class = i.Attributes.GetNamedItem("class")?.Value;
                    // The link target is the code attribute, falling back to the element text; the
                    // displayed text is always the element text.
                    string Code  = i.Attributes.GetNamedItem("code")?.Value ?? i.InnerText;
                    string Usage = i.Attributes.GetNamedItem("usage")?.Value;
                    (string reference, string text) = (Code, i.InnerText);
                    // Usage adds a marker to the displayed text, so usage="dagger" on the text
                    // "A01" shows "A01†"; unknown or missing usage adds nothing.
                    string suffix = Usage switch { "aster" => "*", "dagger" => "†", "optional" => "!", _ => "" };
                    // The bracket flag is true only when class is exactly "in brackets".
                    Add(new TextLink(reference, text + suffix, Class == "in brackets"));
                }; break;
                // A Term without a class attribute matches the null case and is skipped.
                case "Term": switch(i.Attributes.GetNamedItem("class")?.Value) {
                    // A Term whose only child is text becomes one flagged RunText; mixed content
                    // becomes a nested span that carries the same flag.
                    case "bold":        if(i.ChildNodes?.Count == 1 && i.FirstChild.Name == "#text") Add(new RunText(i.FirstChild.InnerText) { IsBold= true }); else Add(new TextSpan(i.ChildNodes.OfType<XmlNode>()) { IsBold= true }); break;
                    case "Zinkl":       if(i.ChildNodes?.Count == 1 && i.FirstChild.Name == "#text") Add(new RunText(i.FirstChild.InnerText) { IsBold= true, IsItalic = true }); else Add(new TextSpan(i.ChildNodes.OfType<XmlNode>()) { IsItalic = true, IsBold = true }); break;
                    case "tab":         Add(new TabText()); break;
                    case "subscript":   if(i.ChildNodes?.Count == 1 && i.FirstChild.Name == "#text") Add(new RunText(i.FirstChild.InnerText) { IsSubtext = true }); else Add(new TextSpan(i.ChildNodes.OfType<XmlNode>()) { IsSubtext= true }); break;
                    case "superscript": if(i.ChildNodes?.Count == 1 && i.FirstChild.Name == "#text") Add(new RunText(i.FirstChild.InnerText) { IsSupertext = true }); else Add(new TextSpan(i.ChildNodes.OfType<XmlNode>()) { IsSupertext = true }); break;
                    case null: break;
                    // Any other class value stops parsing with an exception instead of being
                    // dropped silently.
                    default: throw new NotImplementedException($"Unerwartetes <Term class=\"{i.Attributes.GetNamedItem("class").Value}\" /> Tag.");
                }; break;
            }
        }
    }

    /// <summary>
    /// Returning the span lets the constructor chain Add, as with the new TextFragments and the
    /// trimmed paragraph.
    /// </summary>
    public TextSpan Add(FormatedTextBase Item) {
        Inlines.Add(Item);
        return this;
    }

    public void AddRange(IEnumerable<FormatedTextBase> Items) => Inlines.AddRange(Items);

    /// <summary>
    /// Removes trailing NewLine items. Everything after the last non-NewLine child is dropped, and
    /// if that child is a span it is trimmed recursively first, so [Run, NewLine, NewLine] becomes
    /// [Run].
    /// </summary>
    public TextSpan TrimEnd() {
        var ende = Inlines.LastOrDefault(c => c is not NewLine);
        int zeileEnde = ende is not null ? Inlines.IndexOf(ende) : Inlines.Count - 1;

        if (zeileEnde < 0){   // nur noch Leerzeile
            Inlines.Clear();
        }else {
            switch (Inlines[zeileEnde]) {
                // The pattern variable shadows the field: here Inlines is the nested span, while
                // this.Inlines below is this span's own list.
                case TextSpan Inlines:
                    Inlines.TrimEnd();

                    // alle Inline hinter der Endzeile löschen
                    int start = zeileEnde + 1;
                    int count = this.Inlines.Count - start;
                    if (count > 0)
                        this.Inlines.RemoveRange(start, count);
                    break;

                default:
                    // Alle weiteren Inline löschen
                    int start2 = zeileEnde + 1;
                    int count2 = this.Inlines.Count - start2;
                    if (count2 > 0)
                        this.Inlines.RemoveRange(start2, count2);
                    break;
            }
        }
        return this;
    }

    /// <summary>
    /// Counts are summed as long and then cast to uint; an empty span reports 0.
    /// </summary>
    public override uint LineCount => (uint)this.Inlines.Sum(L => (long)L.LineCount);
}
