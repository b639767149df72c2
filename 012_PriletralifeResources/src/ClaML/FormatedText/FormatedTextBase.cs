/*
 * Models ICD text read from ClaML XML as a small tree of formatted elements, each of which reports
 * through LineCount how many line breaks it adds. Text builds a short name, a long name and a body
 * from a class's rubrics, turning Reference and Term markup into plain characters. TextFragments
 * gathers list entries into columns, indenting nested list levels with bullets and skipping
 * repeated cells. TextGrid places table cells at row and column positions, using a chain of Row
 * objects to track cells already taken by row spans.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using static Priletra.life.Resources.ClaML.ICD_10_GM.Krankheiten;
using static Priletra.life.Resources.ClaML.ClaMlParser;

namespace Priletra.life.Resources.ClaML.FormatedText;

/// <summary>
/// A base class for all formatted texts.
/// </summary>
public abstract class FormatedTextBase
{
	/// <summary>
	/// Returns the line count of the Text (Newlines count as line counts).
	/// </summary>
	public abstract uint LineCount { get; }
}

/// <summary>
/// A newline
/// </summary>
public class NewLine : FormatedTextBase
{
	/// <summary>
	/// A newline counts as exactly one line, so adding up LineCount over a sequence counts its line
	/// breaks.
	/// </summary>
	public override uint LineCount => 1;
}

/// <summary>
/// A Text snippet with optional formatting details
/// </summary>
public class RunText : FormatedTextBase
{
	private readonly string _inhalt;
	public bool IsBold, IsItalic, IsSubtext, IsSupertext;

	public RunText(string Text)
	{
		_inhalt = Text;
	}

	/// <summary>
	/// The text inside
	/// </summary>
	public string Inhalt => _inhalt;

	/// <summary>
	/// Returns the line count of the Text (Newlines count as line counts).
	/// </summary>
	public override uint LineCount => (uint)_inhalt.Count(C => C is '\n');
}

/// <summary>
/// A tabulator
/// </summary>
public class TabText : FormatedTextBase
{
	/// <summary>
	/// A tab adds no line.
	/// </summary>
	public override uint LineCount => 0;
}

/// <summary>
/// A normal text
/// </summary>
public class Text : FormatedTextBase
{
	/// <summary>
	/// Creates a normal text object
	/// </summary>
	public Text(TextSpan InnerLines)
	{
		_inhalt = InnerLines;
	}

	/// <summary>
	/// Creates a text object from the rubrics of a ClaML class
	/// </summary>
	internal Text(ClaMlRubriken[] Rubriken, out string KurzName, out string Bezeichnung, IListItem Parent)
		: this(ParseKrankheitBeschreibung(Rubriken, out KurzName, out Bezeichnung, Parent))
	{
	}

	/// <summary>
	/// Reports zero whatever lines the wrapped span holds.
	/// </summary>
	public override uint LineCount => 0;
	private readonly TextSpan _inhalt;

	/// <summary>
	/// The text inside this object
	/// </summary>
	public TextSpan Inhalt => _inhalt;

	/// <summary>
	/// Indexed by digit value: '3' - '0' = 3 selects "₃".
	/// </summary>
	private static readonly string SubScriptNumbers = "₀₁₂₃₄₅₆₇₈₉";

	/// <summary>
	/// Has three alternatives: a Reference whose optional class, code and usage attributes must
	/// appear in that order; a subscript Term holding digits; and a superscript Term holding + or
	/// ®. Matching ignores case.
	/// </summary>
	private static readonly Regex CheckForTagsRegEx = new Regex("""
		<Reference\s*(?:class="(?<class>in brackets)"\s*)?(?:code="(?<code>[^"]+)"\s*)?(?:usage="(?<usage>aster|dagger|optional)"\s*)?>(?<text>[^<]+)</Reference>|<Term class="(?<class>subscript)">(?<Nr>[0-9]+)</Term>|<Term class="(?<class>superscript)">(?<Symbol>\+|®)</Term>
		""",
		RegexOptions.Compiled | RegexOptions.IgnoreCase);

	/// <summary>
	/// With a parent, each name is the parent's name followed by this class's own preferred or
	/// preferredLong text, with its first character lowercased. For example, parent KurzName
	/// "Diabetes" and preferred "Typ 1" give "Diabetes typ 1". Without a parent, there must be
	/// exactly one preferred rubric, because Single throws otherwise.
	/// </summary>
	private static TextSpan ParseKrankheitBeschreibung(ClaMlRubriken[] Rubriken, out string KurzName, out string Bezeichnung, IListItem Parent = null)
	{
		if (Parent != null)
		{
			var prefferedPart = string.Join(" ", Rubriken.Where(R => R.Art == "preferred").Select(R => FormatedToSimpleText(R.Inhalt.InnerXml[..1].ToLower() + R.Inhalt.InnerXml[1..])));
			var longPart = string.Join(" ", Rubriken.Where(R => R.Art == "preferredLong").Select(R => FormatedToSimpleText(R.Inhalt.InnerXml[..1].ToLower() + R.Inhalt.InnerXml[1..])));

			KurzName = string.IsNullOrWhiteSpace(prefferedPart) ? Parent.KurzName : Parent.KurzName + " " + prefferedPart;
			// Bezeichnung uses the long part first, then the preferred part, and falls back to the
			// parent's Bezeichnung unchanged.
			Bezeichnung = string.IsNullOrWhiteSpace(longPart) ? (string.IsNullOrWhiteSpace(prefferedPart) ? Parent.Bezeichnung : Parent.Bezeichnung + " " + prefferedPart) : Parent.Bezeichnung + " " + longPart;
		}
		else
		{
			KurzName = FormatedToSimpleText(Rubriken.Single(R => R.Art == "preferred").Inhalt.InnerXml);
			// A missing preferredLong passes null through FormatedToSimpleText, so the ?? falls
			// back to KurzName.
			Bezeichnung = FormatedToSimpleText(Rubriken.SingleOrDefault(R => R.Art == "preferredLong")?.Inhalt.InnerXml) ?? KurzName;
		}

		// The body holds every rubric whose Art does not start with "preferred", in their original
		// order, with trailing content trimmed.
		return new TextSpan((from R in Rubriken where ! R.Art.StartsWith("preferred") select R.Inhalt).ToArray()).TrimEnd();
	}

	private static string FormatedToSimpleText(string Text)
	{
		var T = Text;
		// Repeats until no tag matches, so text exposed by one round of replacements is scanned
		// again. Null input skips the loop.
		while (T != null && CheckForTagsRegEx.Matches(T) is {Count: > 0} Matches)
		{
			foreach (Match M in Matches)
			{
				// A Reference without a class attribute leaves the class group empty and takes the
				// default branch. For example, <Reference usage="dagger">A01</Reference> becomes "
				// A01†", and the same with class="in brackets" becomes " (A01†)".
				T = T!.Replace(M.Value, M.Groups["class"].Value switch
				{
					"in brackets" => $" ({M.Groups["text"].Value}{ M.Groups["usage"].Value switch {"aster" => "*", "dagger" => "†", "optional" => "!", _ => ""}})",
					"superscript" => M.Groups["Symbol"].Value == "+" ? "⁺" : "®",
					"subscript" => new string(M.Groups["Nr"].Value.Select(V => SubScriptNumbers[V-'0']).ToArray()),
					_ => $" {M.Groups["text"].Value}{ M.Groups["usage"].Value switch {"aster" => "*", "dagger" => "†", "optional" => "!", _ => ""}}",
				});
			}
		}

		// Removes a single enclosing Para. [6..^7] drops the six characters of "<Para>" and the
		// seven of "</Para>", and this only happens when no other Para remains inside.
		if ((T is {} && T.StartsWith("<Para>") && T.EndsWith("</Para>")) && T[6..^7] is {} NewT && ! NewT.Contains("<Para"))
		{
			return NewT;
		}

		return T;
	}
}

/// <summary>
/// A set of text snippets grouped in situated columns
/// </summary>
public class TextFragments : FormatedTextBase
{
	private readonly string _art;
	private readonly int _columnCount;
	/// <summary>
	/// One list per column of (key, content) pairs, where the key is used to skip duplicate
	/// entries.
	/// </summary>
	private readonly List<(string Spalte, TextSpan Parts)>[] Columns;

	/// <summary>
	/// InnerText path of the list levels already emitted, compared with the next call's lists so
	/// that only new levels are added.
	/// </summary>
	private List<string>? FirstColumnTree;

	/// <summary>
	/// Creates a new set of text parts
	/// </summary>
	public TextFragments(string Kind, int ColCount)
	{
		_art = Kind;
		_columnCount = ColCount;
		Columns = Enumerable.Range(0, _columnCount).Select(_ => new List<(string Spalte, TextSpan Parts)>()).ToArray();
	}

	/// <summary>
	/// The fragments group nature
	/// </summary>
	public string Art => _art;

	public override uint LineCount => 0;

	/// <summary>
	/// The fragments columns count
	/// </summary>
	public int ColumCount => _columnCount;

	/// <summary>
	/// The fragments grouped in columns ordered from left to right
	/// </summary>
	public TextSpan[] Fragments => [..Columns.Select(C => new TextSpan(C.SelectMany(L => L.Parts.TrimEnd().Inhalte.Concat([new NewLine()]))))];

	/// <summary>
	/// When lists are given, column 0 gets the list headings and item i goes to column i + 1.
	/// Otherwise item i goes to column i. There must be enough columns for every item.
	/// </summary>
	public void Add(XmlNode[] lists, XmlNode[] items)
	{
		if (lists.Length > 0)
		{
			FirstColumnTree ??= new List<string>();
			var Common = 0;
			// Finds the shared prefix: a tree [A, B] with lists [A, C] gives Common = 1, so the
			// tree is cut to [A] and only C is emitted.
			while (FirstColumnTree.Count > Common && lists.Length > Common && FirstColumnTree[Common] == lists[Common].InnerText)
			{ Common++; }
			if (FirstColumnTree.Count > Common)
			{
				FirstColumnTree = FirstColumnTree.Slice(0, Common);
			}
			for (var i = Common; i < lists.Length; i++)
			{
				var Node = new TextSpan((IEnumerable<FormatedTextBase>)null);
				// A nested level gets 4 spaces per depth plus a bullet, so depth 2 gets 8 spaces.
				if (i > 0)
				{ Node.Add(new RunText((new string(' ', i*4))+"• ")); }
				var R = new TextSpan(lists[i].ChildNodes.OfType<XmlNode>()).TrimEnd();
				// Content with at least one line break is wrapped in a Text element; otherwise the
				// span is added as it is.
				if (R.LineCount > 0)
				{
					Node.Add(new Text(R));
				}
				else
				{
					Node.Add(R);
				}
				Node.Add(new NewLine());
				FirstColumnTree.Add(lists[i].InnerText);
				// The key is the backslash-joined path up to this level, such as "A\C".
				Columns[0].Add((string.Join("\\", lists.Take(i + 1).Select(L => L.InnerText)), Node));
			}

			for (var i = 0; i < items.Length; i++)
			{
				// A cell whose InnerText already occurs in this column is dropped.
				if (Columns[i + 1].All(C => C.Spalte != items[i].InnerText))
				{
					Columns[i + 1].Add((items[i].InnerText, new TextSpan(items[i].ChildNodes.OfType<XmlNode>()).TrimEnd()));
				}
			}
		}
		else
		{
			for (var i = 0; i < items.Length; i++)
			{
				if (Columns[i].All(C => C.Spalte != items[i].InnerText))
				{
					Columns[i].Add((items[i].InnerText, new TextSpan(items[i].ChildNodes.OfType<XmlNode>()).TrimEnd()));
				}
			}
		}
	}
}

/// <summary>
/// A Grid of items
/// </summary>
public class TextGrid : FormatedTextBase
{
	/// <summary>
	/// Each entry holds a zero-based start row and column, plus the row and column span and the
	/// cell content.
	/// </summary>
	private readonly List<(int Index, int RowSpan, int Column, int ColSpan, TextSpan Text)> Data = [];

	internal TextGrid(XmlNode Node)
	{
		Row CurrentRow = null;
		// Two children are read as header and body. Because CurrentRow is shared, row numbering
		// carries on from the header into the body.
		if (Node.ChildNodes.Count == 2)
		{
			var Header = Node.ChildNodes[0];
			AddRows(ref CurrentRow, Header);
		}
		var Body = Node.LastChild;
		AddRows(ref CurrentRow, Body);
	}

	private void AddRows(ref Row CurrentRow, XmlNode Parent)
	{
		foreach (XmlNode Row in Parent.ChildNodes)
		{
			// Reuses a NextRow already created by an earlier row span, whose spanned columns are
			// already marked. Otherwise it starts a new row with the next index and the previous
			// row's width.
			CurrentRow = CurrentRow?.NextRow??new((CurrentRow?.Index??-1) + 1, CurrentRow?.ColumnCount??0);
			foreach (XmlNode C in Row.ChildNodes)
			{
				var C_Col = C.Attributes.GetNamedItem("colspan") is {} ColSpan ? int.Parse(ColSpan.InnerText) : 1;
				var C_Row = C.Attributes.GetNamedItem("rowspan") is {} RowSpan ? int.Parse(RowSpan.InnerText) : 1;
				var M_Row = CurrentRow.Index;
				var M_Col = CurrentRow.NextCell(C_Row, C_Col);
				Data.Add((M_Row, C_Row, M_Col, C_Col, new TextSpan(C.ChildNodes.OfType<XmlNode>()).TrimEnd()));
			}
		}
	}

	/// <summary>
	/// The last row index covered, so one cell spanning one row at row 0 gives 0, the same as an
	/// empty grid.
	/// </summary>
	public int RowCount => Data.Any() ? Data.Max(D => D.Index + D.RowSpan - 1) : 0;
	public int ColumnCount => Data.Any() ? Data.Max(D => D.Column + D.ColSpan - 1) : 0;
	public IEnumerable<(int Index, int RowSpan, int Column, int ColSpan, TextSpan Text)> Items => Data;

	public override uint LineCount => 0;

	class Row
	{
		/// <summary>
		/// Occupancy flags, one per column; true means a cell or a row span from above already
		/// covers that column.
		/// </summary>
		private readonly List<bool> Columns;
		private int _currentColumn;

		public readonly int Index;
		public Row? NextRow;

		public Row(int Index = 0, int columnCount = 0)
		{
			Columns = Enumerable.Range(0, columnCount).Select(_ => false).ToList();
			this.Index = Index;
		}

		public int ColumnCount => Columns.Count;

		/// <summary>
		/// Skips occupied columns, reserves the span and returns its start, and the finally block
		/// then moves the cursor past it. For example, with flags [true, false] and span 2, it
		/// returns 1 and the cursor becomes 3.
		/// </summary>
		public int NextCell(int rowSpan, int columnSpan)
		{
			while (_currentColumn < Columns.Count && Columns[_currentColumn])
			{
				_currentColumn++;
			}

			try
			{
				FillRow(rowSpan, _currentColumn, columnSpan);
				return _currentColumn;
			}
			finally
			{
				_currentColumn += columnSpan;
			}
		}

		private void FillRow(int rowCount, int column, int columnCount)
		{
			// Grows the row so the span fits.
			if (Columns.Count < (column + columnCount))
			{
				for (var C = Columns.Count; C < (column + columnCount); C++)
				{
					Columns.Add(false);
				}
			}
			for (var i = column; i < column + columnCount; i++)
			{
				Columns[i] = true;
			}

			// A row span reserves the same columns in the following rows, creating each row on
			// demand with at least enough width.
			if (rowCount > 1)
			{
				(NextRow ??= new(Index + 1, column + columnCount)).FillRow(rowCount - 1, column, columnCount);
			}
		}
	}
}

/// <summary>
/// A text node that links another part of the same document
/// </summary>
public class TextLink : FormatedTextBase
{
	/// <summary>
	/// Holds a target code, display text and bracket flag, and adds no line.
	/// </summary>
	public TextLink(string Code, string Text, bool InBrackets)
	{
		_linkTarget = Code;
		_linkText = Text;
		_isInBrackets = InBrackets;
	}
	private readonly string _linkTarget;
	private readonly string _linkText;
	private bool _isInBrackets;

	/// <summary>
	/// The Target of the link
	/// </summary>
	public string LinkTarget => _linkTarget;
	/// <summary>
	/// The text of the link
	/// </summary>
	public string LinkText => _linkText;

	/// <summary>
	/// The link is inside brackets
	/// </summary>
	public bool IsInBrackets => _isInBrackets;

	public override uint LineCount => 0;
}
