/*
 * Records every match an Aspose.Words replace pass reports, grouping the matched nodes by matched
 * text while leaving the document unchanged.
 */
using Aspose.Words.Replacing;
using Aspose.Words;
using System.Collections.Generic;

namespace Priletra.life.Documents;

/// Used by Find() to track all found tokens.
public class TokenOnlyFindCallback : IReplacingCallback
{
    public ReplaceAction Replacing(ReplacingArgs e)
    {
        string key = e.Match.Value;
        if (!Results.ContainsKey(key))
        {
            Results.Add(key, new List<Node>());
        }
        Results[key].Add(e.MatchNode);
        // Skip tells Aspose.Words to leave this match unreplaced.
        return ReplaceAction.Skip;
    }


    public Dictionary<string, List<Node>> Results = new();
}
