/*
 * Splits a member path expression into PathNode segments, each marked as a dictionary entry. For
 * an ExpandoObject, the whole expression becomes a single node when
 * BulkOperationManager.ForceExpandoAsDictionaryEntryName is set or the expression holds both a dot
 * and a space. Otherwise each dot-separated part becomes its own node. The constructor never sets
 * Qualifiers, so it stays null until assigned.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using Z.BulkOperations;

internal class PathBuilder
{
    internal List<PathNode> NodeList;
    internal List<PathQualifier> QualifierList;

    public PathBuilder(Type type, string expression)
    {
        this.NodeList = new List<PathNode>();

        if (type == typeof(ExpandoObject))
        {
            // The && binds tighter than ||, so either the flag alone or a dot and space together
            // trigger the single-node path.
            if (BulkOperationManager.ForceExpandoAsDictionaryEntryName || expression.Contains(".") && expression.Contains(" "))
            {
                this.NodeList.Add(new PathNode { NameText = expression, KindValue = PathSegmentKind.DictionaryEntry });
                return;
            }
        }

        // "A.B" gives nodes "A" and "B"; empty parts are kept, so "A..B" gives three nodes with an
        // empty middle name.
        string[] tmp = expression.Split('.');

        for (int i = 0; i < tmp.Length; i++)
        {
            string dotName = tmp[i];
            this.NodeList.Add(new PathNode { NameText = dotName, KindValue = PathSegmentKind.DictionaryEntry });
        }
    }

    public List<PathNode> Nodes
    {
        get { return this.NodeList; }
        set { this.NodeList = value; }
    }

    public List<PathQualifier> Qualifiers
    {
        get { return this.QualifierList; }
        set { this.QualifierList = value; }
    }
}
