namespace Raldero.Enums
{
    /// <summary>
    /// Implicit values from 0; appending keeps stored numbers valid.
    /// </summary>
    public enum EntryType
    {
        EntryBaseDerived = 0,
        EintraegeBaseDerived,
        ZieleKompetenzen,
    }
}
