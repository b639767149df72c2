namespace seltania.controlsWPF
{
    /// <summary>
    /// A control that answers for its own validity; ValidationExtention.IsValid asks it instead of
    /// walking its children.
    /// </summary>
    public interface IValidateControl
    {
        bool IsControlValid { get; }
    }
}
