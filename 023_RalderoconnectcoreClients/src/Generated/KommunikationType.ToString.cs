namespace Raldero.connect.core.Clients;

/// <summary>
/// The text form that AdressenBase.ToString(Delimiter) puts after the address: the contact values that
/// are set, each with its label as in Priletra.life.data's KommunikationType.
/// </summary>
public partial class KommunikationType
{
    public string ToString(string Delimiter)
        => string.Join(Delimiter, new[] { ("Tel", Telefon1), ("Tel", Telefon2), ("Fax", Telefax), ("Mobil", Mobil1), ("Mobil", Mobil2), ("EMail", EMail1), ("EMail", EMail2) }
            .Where(x => !string.IsNullOrEmpty(x.Item2)).Select(x => $"{x.Item1}: {x.Item2}"));
}
