/*
 * Scans a flat list of TokenInfo tokens for a key, meaning a string or literal token at nesting
 * depth one, and then reads either the braced block after that key or the first string or literal
 * that follows a colon. FindStringTokenIndex locates the key for both readers, and each reader
 * returns null when the key is not found.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Microsoft.CSharp;
using System.CodeDom.Compiler;
using Z.Internal.CodeAnalysis.CSharp;
using Z.Internal.CodeAnalysis;


/// <summary>
/// Parser
/// </summary>
internal class TokenScanner
{
	/// <summary>
	/// Starting at the key, takes the first "{" and walks forward counting nested braces until the
	/// matching "}". With "{" at 7, a nested "{" at 9, and "}" at 11 and 12, count goes 1→2→1 and
	/// the result is GetRange(7, 6), braces included. Brackets and parentheses are not counted, and
	/// an unbalanced block returns null.
	/// </summary>
	public static List<TokenInfo> ExtractBracedBlock(List<TokenInfo> codeTokens, string token)
	{
		int openBraceIndex = -1;
		int closeBraceIndex = -1;
		int count = 0;

		int startToken = FindStringTokenIndex(codeTokens, token);

		if(startToken == -1)
		{
			return null;
		}

		for(int i = startToken; i < codeTokens.Count; i++)
		{
			TokenInfo token2 = codeTokens[i];
			if(openBraceIndex == -1)
			{
				if(token2.Kind == SyntaxKind.OpenBraceToken)
				{
					openBraceIndex = i;
					count+=1;
				}
			}
			else if(closeBraceIndex == -1)
			{
				if(token2.Kind == SyntaxKind.OpenBraceToken)
				{
					count+=1;
				}
				else if(token2.Kind == SyntaxKind.CloseBraceToken)
				{
					if(count > 1)
					{
						count-=1;
					}
					else
					{
						closeBraceIndex = i;
						break;
					}
				}
			}
		}

		if(openBraceIndex != -1 && closeBraceIndex != -1)
		{
			return codeTokens.GetRange(openBraceIndex, closeBraceIndex - openBraceIndex + 1);
		}

		return null;
	}

	public static string ReadStringAfterKey(List<TokenInfo> codeTokens, string token)
	{
		int startToken = FindStringTokenIndex(codeTokens, token);

		if(startToken == -1)
		{
			return null;
		}

		// Before the colon, any bracket, brace or parenthesis ends the search with null; after the
		// colon, every token other than a string or literal, brackets included, is passed over.
		bool isBeforeColon = true;
		string resultValue = null;

		for(int i = startToken; i < codeTokens.Count; i++)
		{
			TokenInfo token2 = codeTokens[i];

			if(isBeforeColon)
			{
				if(token2.Kind == SyntaxKind.OpenParenToken || token2.Kind == SyntaxKind.OpenBracketToken || token2.Kind == SyntaxKind.OpenBraceToken
					|| token2.Kind == SyntaxKind.CloseParenToken || token2.Kind == SyntaxKind.CloseBracketToken || token2.Kind == SyntaxKind.CloseBraceToken)
				{
					break;
				}

				if(token2.Kind != SyntaxKind.ColonToken)
				{
					continue;
				}

				isBeforeColon = false;
				continue;
			}

			if(token2.Kind == SyntaxKind.String || token2.Kind == SyntaxKind.Literal)
			{
				resultValue = token2.Value;
				break;
			}
		}

		return resultValue;
	}

	/// <summary>
	/// Depth counts braces, brackets and parentheses alike. At depth one, a non-matching string or
	/// literal sets startword, so later strings are skipped until a comma at depth one. For `{ "a"
	/// : "b" , "c" ...` with key "c", "b" is skipped, the comma resets the flag and 5 is returned.
	/// </summary>
	public static int FindStringTokenIndex(List<TokenInfo> codeTokens, string tokenValue)
	{
		int token = -1;
		int braceCount = 0;

		bool startword = false;

		for(int i = 0; i < codeTokens.Count; i++)
		{
			TokenInfo token2 = codeTokens[i];

			if(braceCount == 1 && !startword && (token2.Kind == SyntaxKind.String || token2.Kind == SyntaxKind.Literal))
			{
				if(token2.Value == tokenValue)
				{
					// The loop keeps going after a match, so the last matching index wins.
					token = i;
				}
				else
				{
					startword = true;
				}
				continue;
			}

			if(braceCount == 1 && startword && token2.Kind == SyntaxKind.CommaToken)
			{
				startword = false;
				continue;
			}

			if(token2.Kind == SyntaxKind.OpenBraceToken || token2.Kind == SyntaxKind.OpenBracketToken || token2.Kind == SyntaxKind.OpenParenToken)
			{
				braceCount++;
			}
			else if(token2.Kind == SyntaxKind.CloseBraceToken || token2.Kind == SyntaxKind.CloseBracketToken || token2.Kind == SyntaxKind.CloseParenToken)
			{
				braceCount--;
			}
		}

		return token;
	}
}
