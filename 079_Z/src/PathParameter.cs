/// <summary>
/// Holds a parameter's name and type name as strings, each property backed directly by its field.
/// </summary>
internal class PathParameter
{
    internal string NameText;
    internal string TypeNameText;

    public string Name
    {
        get { return this.NameText; }
        set { this.NameText = value; }
    }

    public string TypeName
    {
        get { return this.TypeNameText; }
        set { this.TypeNameText = value; }
    }
}
