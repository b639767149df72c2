/// <summary>
/// Holds a qualifier's optional flag and scope; each property reads and writes its matching
/// internal field directly.
/// </summary>
internal class PathQualifier
{
    internal bool OptionalFlag;
    internal QualifierScope ScopeValue;

    public bool IsOptional
    {
        get { return this.OptionalFlag; }
        set { this.OptionalFlag = value; }
    }

    public QualifierScope Scope
    {
        get { return this.ScopeValue; }
        set { this.ScopeValue = value; }
    }
}
