namespace Priletra.life.data.ValueTypeClasses
{
    /// <summary>Status of a participation stage (TeilnahmeverlaufsStufen.Status).</summary>
    public enum StufenStatus
    {
        Geplant
    }
}
