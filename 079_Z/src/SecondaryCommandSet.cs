/// <summary>
/// Subclasses ArrayBindExecutor and assigns a new ParameterValueBinder to Support.
/// </summary>
internal class SecondaryCommandSet : ArrayBindExecutor
{
    public SecondaryCommandSet()
    {
        Support = new ParameterValueBinder();
    }
}
