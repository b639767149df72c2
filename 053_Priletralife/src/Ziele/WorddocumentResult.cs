// Grammatik.Desktop's text formatter, which no part holds, written from its one caller
// (ZieleKompetenzenPage.GenerateLuV) with the members it uses.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Grammatik.Desktop.GrammarResults;

/// <summary>
/// How a text is laid out for a Word document.
/// </summary>
public class WorddocumentFormat
{
    public string LineBreak { get; set; } = "\r\n";
}

public static class WorddocumentResult
{
    /// <summary>
    /// The text with its lines trimmed and its line breaks those of the format; Item2 is the
    /// number of paragraphs.
    /// </summary>
    public static List<Tuple<string, int>> ChangeTextFormat(string Text, WorddocumentFormat Format)
    {
        var paragraphs = (Text ?? string.Empty).Replace("\r\n", "\n").Split("\n\n")
            .Select(p => string.Join(Format.LineBreak, p.Split('\n').Select(l => l.Trim()))).ToArray();
        return [Tuple.Create(string.Join(Format.LineBreak + Format.LineBreak, paragraphs), paragraphs.Length)];
    }
}
