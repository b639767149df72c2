/*
 * Holds one segment of a parsed path: its name and kind, plus optional aliases, child nodes,
 * qualifiers and parameters. Each public property reads and writes its internal field directly, so
 * both names refer to the same storage. The lists start null, and PathBuilder sets only the name
 * and kind.
 */
using System.Collections.Generic;

internal class PathNode
{
    internal List<string> AliasList;
    internal List<PathNode> ChildNodeList;
    internal List<PathQualifier> QualifierList;
    internal string NameText;
    internal List<PathParameter> ParameterList;
    /// <summary>
    /// PathBuilder always sets this to DictionaryEntry.
    /// </summary>
    internal PathSegmentKind KindValue;

    public List<string> Aliases
    {
        get { return this.AliasList; }
        set { this.AliasList = value; }
    }

    public List<PathNode> Children
    {
        get { return this.ChildNodeList; }
        set { this.ChildNodeList = value; }
    }

    public List<PathQualifier> NodeQualifiers
    {
        get { return this.QualifierList; }
        set { this.QualifierList = value; }
    }

    public string Name
    {
        get { return this.NameText; }
        set { this.NameText = value; }
    }

    public List<PathParameter> Parameters
    {
        get { return this.ParameterList; }
        set { this.ParameterList = value; }
    }

    public PathSegmentKind Kind
    {
        get { return this.KindValue; }
        set { this.KindValue = value; }
    }
}
