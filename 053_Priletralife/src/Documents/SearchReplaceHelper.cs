/*
 * Finds and replaces tokens in PDF pages, PDF form fields (AcroForm and XFA) and Word documents,
 * matching tokens with the Tokenizer.DetermineExpression pattern. Each format has a find method
 * that collects token matches and a replace method that swaps one literal search text for a value,
 * so find results supply the search texts that replace takes. App.Settings supplies the Word
 * options, with separate settings for finding and for replacing. TokenReferenceModel describes an
 * entity that tokens are resolved against and derives person, order and contact IDs from its
 * reference type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aspose.Pdf;
using Aspose.Words;
using Aspose.Words.Replacing;
using Raldero.Components.UI;
using Raldero.Tokens;

namespace Priletra.life.Documents;

public class SearchReplaceHelper
{
    #region PDF

    /// <summary>
    /// Visits every page with the absorber and overwrites each matching fragment's text with
    /// ReplaceText.
    /// </summary>
    public static void ReplaceTextInDocument(Aspose.Pdf.Document Document, string SearchText, string ReplaceText)
    {
        var textFragmentAbsorber = new Aspose.Pdf.Text.TextFragmentAbsorber(SearchText);
        // false turns regular-expression matching off, so characters such as dots or brackets in
        // SearchText are matched literally.
        var textSearchOptions = new Aspose.Pdf.Text.TextSearchOptions(false);
        textFragmentAbsorber.TextSearchOptions = textSearchOptions;

        Document.Pages.Accept(textFragmentAbsorber);
        foreach (var textFragment in textFragmentAbsorber.TextFragments)
            textFragment.Text = ReplaceText;
    }

    public static Aspose.Pdf.Text.TextFragmentCollection FindTextInDocument(Aspose.Pdf.Document Document)
    {
        var textFragmentAbsorber = new Aspose.Pdf.Text.TextFragmentAbsorber(Tokenizer.DetermineExpression);
        // true makes the absorber treat the token pattern as a regular expression; the fragments
        // are returned as found, without removing repeats.
        var textSearchOptions = new Aspose.Pdf.Text.TextSearchOptions(true);
        textFragmentAbsorber.TextSearchOptions = textSearchOptions;

        Document.Pages.Accept(textFragmentAbsorber);
        return textFragmentAbsorber.TextFragments;
    }


    /// <summary>
    /// Replaces text in AcroForm field values first and then in XFA fields, using string.Replace,
    /// which is ordinal and case-sensitive; a value that contains SearchText twice has both
    /// occurrences replaced.
    /// </summary>
    public static void ReplaceTextInDocument(Aspose.Pdf.Forms.Form Form, string SearchText, string ReplaceText)
    {
        foreach (var texts in Form.Fields)
        {
            // Blank or whitespace-only values are skipped, so null values never reach Replace and
            // empty fields stay as they are.
            if (string.IsNullOrWhiteSpace(texts.Value))
                continue;

            texts.Value = texts.Value.ToString().Replace(SearchText, ReplaceText);
        }

        // The pattern match skips this block when the form has no XFA part or that part lists no
        // field names.
        if (Form.XFA?.FieldNames is { } fieldNames)
        {
            foreach (var name in fieldNames)
            {
                var value = Form.XFA[name];
                if (string.IsNullOrWhiteSpace(value)) continue;

                Form.XFA[name] = value.Replace(SearchText, ReplaceText);
            }
        }
    }

    /// <summary>
    /// Collects every case-insensitive token match from AcroForm field values and then from XFA
    /// field values into one list.
    /// </summary>
    public static IEnumerable<string> FindTextInDocument(Aspose.Pdf.Forms.Form Form)
    {
        var matches = new List<string>();
        foreach (var texts in Form.Fields)
        {
            if (string.IsNullOrWhiteSpace(texts.Value))
                continue;

            foreach (System.Text.RegularExpressions.Match match in System.Text.RegularExpressions.Regex.Matches(texts.Value, Tokenizer.DetermineExpression, System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Multiline))
            {
                if (!match.Success) continue;
                matches.Add(match.Value);
            }
        }
        if (Form.XFA?.FieldNames is { } fieldNames)
        {
            foreach (var name in fieldNames)
            {
                var value = Form.XFA[name];
                if (string.IsNullOrWhiteSpace(value)) continue;

                foreach (System.Text.RegularExpressions.Match m in
                         System.Text.RegularExpressions.Regex.Matches(
                             value,
                             Tokenizer.DetermineExpression,
                             System.Text.RegularExpressions.RegexOptions.IgnoreCase |
                             System.Text.RegularExpressions.RegexOptions.Multiline))
                {
                    if (!m.Success) continue;
                    matches.Add(m.Value);
                }
            }
        }

        // Distinct drops repeats within and across fields, so a token found in three fields
        // appears once; the sequence is evaluated lazily over the finished list.
        return matches.Distinct();
    }

    #endregion


    #region Word

    /// <summary>
    /// Range.Replace with a string pattern matches SearchText literally; every option comes from
    /// the WordReplace settings, which are kept apart from the WordFind settings used by the find
    /// pass.
    /// </summary>
    public static void ReplaceTextInDocument(Aspose.Words.Document Document, string SearchText, string ReplaceText)
    {
        var findReplaceOptions = new FindReplaceOptions
        {
            LegacyMode = App.Settings.WordReplaceLegacyMode,
            MatchCase = App.Settings.WordReplaceMatchCase,

            FindWholeWordsOnly = App.Settings.WordReplaceFindWholeWordsOnly,
            IgnoreDeleted = App.Settings.WordReplaceIgnoreDeleted,
            IgnoreFields = App.Settings.WordReplaceIgnoreFields,
            IgnoreInserted = App.Settings.WordReplaceIgnoreInserted,
            SmartParagraphBreakReplacement = App.Settings.WordReplaceSmartParagraphBreakReplacement,
            UseLegacyOrder = App.Settings.WordReplaceUseLegacyOrder,
            UseSubstitutions = App.Settings.WordReplaceUseSubstitutions
        };
        Document.Range.Replace(SearchText, ReplaceText, findReplaceOptions);
    }


    /// <summary>
    /// Returns the dictionary that TokenOnlyFindCallback fills during the replace pass; that
    /// callback decides what the keys and node lists hold.
    /// </summary>
    public static Dictionary<string, List<Aspose.Words.Node>> FindTextInDocument(Aspose.Words.Document Document)
    {
        var findReplaceOptions = new FindReplaceOptions();
        var callback = new TokenOnlyFindCallback();

        findReplaceOptions.LegacyMode = App.Settings.WordFindLegacyMode;
        findReplaceOptions.MatchCase = App.Settings.WordFindMatchCase;

        findReplaceOptions.FindWholeWordsOnly = App.Settings.WordFindWholeWordsOnly;
        findReplaceOptions.IgnoreDeleted = App.Settings.WordFindIgnoreDeleted;
        findReplaceOptions.IgnoreFields = App.Settings.WordFindIgnoreFields;
        findReplaceOptions.IgnoreInserted = App.Settings.WordFindIgnoreInserted;
        findReplaceOptions.SmartParagraphBreakReplacement = App.Settings.WordFindSmartParagraphBreakReplacement;
        findReplaceOptions.UseLegacyOrder = App.Settings.WordFindUseLegacyOrder;
        findReplaceOptions.UseSubstitutions = App.Settings.WordFindUseSubstitutions;
        findReplaceOptions.ReplacingCallback = callback;


        // One compiled, case-insensitive, multiline regex is used both to test field results and
        // to drive the replace pass.
        var pattern = new System.Text.RegularExpressions.Regex(Tokenizer.DetermineExpression, System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Multiline | System.Text.RegularExpressions.RegexOptions.Compiled);

        // When this setting is on, each field whose result text matches the token pattern is
        // unlinked, which turns it into plain text; this has to happen before Replace so those
        // tokens can be reached even when IgnoreFields is set.
        if (App.Settings.OfficeUnlinkFields)
        {
            foreach (var field in Document.Range.Fields)
            {
                if (pattern.IsMatch(field.Result)) field.Unlink();
            }
        }

        // Runs with an empty replacement only to visit each match through the callback; whether
        // matched text is actually removed depends on the action the callback returns.
        Document.Range.Replace(pattern, "", findReplaceOptions);

        return callback.Results;
    }

    #endregion
}

/// <summary>
/// Describes one entity that tokens can be resolved against; how ID is read depends on
/// TokenReferenceType.
/// </summary>
public class TokenReferenceModel : ViewModelBase
{
    protected override bool ChangeTrackingEnabled => false;

    /// <summary>
    /// New references start out selected.
    /// </summary>
    public TokenReferenceModel()
    {
        IsSelected = true;
    }

    public int ID { get; set; }
    public int? TnvID { get; set; }
    public DateTime? TnBirthday { get; set; }
    public int? TnvAuftragId { get; set; }
    public int? AddressID { get; set; }
    public long? TätigkeitID { get; set; }
    public int? RessourcenzuweisungID { get; set; }

    public ReferenceType TokenReferenceType { get; set; }

    public string Name { get; set; }
    public Priletra.life.data.ValueTypeClasses.NameType RelatedName { get; set; }
    public string Typ { get; set; }

    public Priletra.life.data.EntityClasses.CommonEntityBase DbEntry { get; set; }

    /// <summary>
    /// These IDs reuse ID according to the type: with type Person and ID 42, PersonID is 42 while
    /// AuftragID and KontaktID are null; Mitgliedschaft also maps ID to PersonID, and
    /// MitgliedschaftID is stored on its own.
    /// </summary>
    public int? PersonID => TokenReferenceType is ReferenceType.Mitgliedschaft or ReferenceType.Person ? ID : (int?)null;
    public int? AuftragID => TokenReferenceType is ReferenceType.Auftrag ? ID : (int?)null;
    public int? KontaktID => TokenReferenceType is ReferenceType.Kontakt ? ID : (int?)null;
    public int? MitgliedschaftID { get; set; }


    public bool IsSelected
    {
        get => GetValue<bool>();
        set => SetValue(value);
    }
}
