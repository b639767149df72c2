/*
 * Converts English words between singular and plural forms using regex rules that callers
 * register. The rules live in two lists. ApplyRules tries them from the most recently added back
 * to the oldest, uses the first that matches, and then restores an uppercase first letter.
 * Uncountable words pass through unchanged, and words made only of the letter s are answered
 * before any rule runs. When the caller cannot vouch for the input's form, Pluralize and
 * Singularize also run the opposite rule list to detect input already in the target form.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Z.EntityFramework.Extensions;
using Z.EntityFramework.Extensions.Core.Mapping;

#endregion

internal static class RegexOptionsHolder
{
	private static readonly RegexOptions compiledOptions;

	static RegexOptionsHolder()
	{
		// Looks up the Compiled flag by name. If the parse fails, the out value is the default
		// RegexOptions.None, so rules are then built without that flag.
		Enum.TryParse("Compiled", out RegexOptions regexOptions);
		compiledOptions = regexOptions;
	}

	public static RegexOptions CompiledOptions
	{
		get { return compiledOptions; }
	}
}

internal class Inflector
{
	private readonly List<Inflector.InflectionRule> plurals = new List<Inflector.InflectionRule>();
	private readonly List<Inflector.InflectionRule> singulars = new List<Inflector.InflectionRule>();
	private readonly List<string> uncountables = new List<string>();
	private readonly Regex onlyLetterSRegex = new Regex("^([sS])[sS]*$");

	internal Inflector()
	{
	}

	public void AddIrregular(string singular, string plural, bool matchWholeWord = true)
	{
		if (matchWholeWord)
		{
			AddPluralRule("^" + singular + "$", plural);
			AddSingularRule("^" + plural + "$", singular);
			return;
		}

		// Captures the first letter so the output keeps the input's own first letter. For example,
		// person/people gives the pattern "(p)erson$" with replacement "$1eople", so "Salesperson"
		// becomes "Salespeople".
		AddPluralRule("(" + singular[0] + ")" + singular.Substring(1) + "$", "$1" + plural.Substring(1));
		AddSingularRule("(" + plural[0] + ")" + plural.Substring(1) + "$", "$1" + singular.Substring(1));
	}

	public void AddUncountable(string word)
	{
		// Stored lowercased so that IsUncountable, which also lowercases, matches regardless of
		// case.
		uncountables.Add(word.ToLower());
	}

	public void AddPluralRule(string rule, string replacement)
	{
		plurals.Add(new InflectionRule(rule, replacement));
	}

	public void AddSingularRule(string rule, string replacement)
	{
		singulars.Add(new InflectionRule(rule, replacement));
	}

	public string Pluralize(string word, bool inputIsKnownToBeSingular = true)
	{
		string letter = GetLetterSWord(word);
		if (letter != null)
		{
			return letter + "s";
		}

		string result = ApplyRules(plurals, word, false);
		if (inputIsKnownToBeSingular)
		{
			return result ?? word;
		}

		string asSingular = ApplyRules(singulars, word, false);
		string asSingularAsPlural = ApplyRules(plurals, asSingular, false);
		// Treats the word as already plural when singularizing and then re-pluralizing it
		// reproduces the word exactly, and returns it unchanged.
		if (asSingular != null && asSingular != word && asSingular + "s" != word && asSingularAsPlural == word && result != word)
		{
			return word;
		}

		return result;
	}

	public string Singularize(string word, bool inputIsKnownToBePlural = true, bool skipSimpleWords = false)
	{
		string letter = GetLetterSWord(word);
		if (letter != null)
		{
			return letter;
		}

		string result = ApplyRules(singulars, word, skipSimpleWords);
		if (inputIsKnownToBePlural)
		{
			return result ?? word;
		}

		string asPlural = ApplyRules(plurals, word, false);
		string asPluralAsSingular = ApplyRules(singulars, asPlural, false);
		if (asPlural != word && word + "s" != asPlural && asPluralAsSingular == word && result != word)
		{
			return word;
		}

		return result ?? word;
	}

	private string ApplyRules(IList<Inflector.InflectionRule> rules, string word, bool skipFirstRule)
	{
		if (word == null)
		{
			return null;
		}

		if (word.Length < 1)
		{
			return word;
		}

		if (IsUncountable(word))
		{
			return word;
		}

		string result = word;
		// Walks from the newest rule to the oldest, so later rules override earlier ones.
		// skipFirstRule stops before index 0, so the oldest rule is never tried.
		for (int start = skipFirstRule ? 1 : 0, j = rules.Count - 1; j >= start; j--)
		{
			// Apply returns null on no match, so the loop moves on to the next older rule.
			if ((result = rules[j].Apply(word)) != null)
			{
				break;
			}
		}

		if (result == null)
		{
			return result;
		}

		return RestoreCase(word, result);
	}

	private bool IsUncountable(string word)
	{
		return uncountables.Contains(word.ToLower());
	}

	private string RestoreCase(string word, string result)
	{
		// Only lowercase results from capitalized input are changed. For example, "Child" produces
		// "children" from a rule, which then becomes "Children".
		if (!char.IsUpper(word[0]) || !char.IsLower(result[0]))
		{
			return result;
		}

		return char.ToUpper(result[0]) + result.Substring(1);
	}

	private string GetLetterSWord(string word)
	{
		Match match = onlyLetterSRegex.Match(word);
		if (match.Groups.Count <= 1)
		{
			return null;
		}

		return match.Groups[1].Value;
	}

	private class InflectionRule
	{
		private readonly Regex regex;

		private readonly string replacement;

		public InflectionRule(string pattern, string replacement)
		{
			// IgnoreCase lets lowercase patterns match capitalized words, and RestoreCase then
			// corrects the first letter.
			regex = new Regex(pattern, RegexOptionsHolder.CompiledOptions | RegexOptions.IgnoreCase);
			this.replacement = replacement;
		}

		public string Apply(string word)
		{
			if (!regex.IsMatch(word))
			{
				return null;
			}

			return regex.Replace(word, replacement);
		}
	}
}
