namespace Priletra.life.data.ValueTypeClasses;

/// <summary>
/// What an acquisition entry is for (Akquise.Akquisezweck); written from its caller, the new entry
/// of the acquisition list, which is an interested person.
/// </summary>
public static class AkquisezweckType
{
    public const int Interessent = 0;
}
