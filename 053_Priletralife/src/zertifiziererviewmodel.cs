/*
 * Parses one '|'-separated certifier record into read-only fields and builds display strings from
 * them. The record needs at least eight parts with a numeric first part. Fewer parts throw
 * IndexOutOfRangeException, and a non-numeric first part makes int.Parse throw.
 */
using Raldero.Components.UI;

namespace Priletra.life;

public class ZertifiziererViewModel : ViewModelBase
{
    readonly int _Nr;

    public int Nr => _Nr;

    readonly string _Name1;

    public string Name1 => _Name1;

    readonly string _Name2;

    public string Name2 => _Name2;

    readonly string _Name3;

    public string Name3 => _Name3;

    readonly string _StraßeNr;

    public string StraßeNr => _StraßeNr;

    readonly string _Plz;

    public string Plz => _Plz;

    readonly string _Ort;

    public string Ort => _Ort;

    readonly string _Bemerkungen;

    public string Bemerkungen => _Bemerkungen;

    public ZertifiziererViewModel(string Zertifizierer)
    {
        var parts = Zertifizierer.Split('|');
        _Nr = int.Parse(parts[0]);
        _Name1 = parts[1];
        _Name2 = parts[2];
        _Name3 = parts[3];
        _StraßeNr = parts[4];
        _Plz = parts[5];
        _Ort = parts[6];
        _Bemerkungen = parts[7];
    }

    protected override bool ChangeTrackingEnabled => false;

    /// <summary>
    /// Name2 and Name3 are joined with one space, and an empty part is skipped. For example, "A"
    /// with "" gives "A", and "A" with "B" gives "A B".
    /// </summary>
    public string NameZusatz
    {
        get
        {
            if (string.IsNullOrEmpty(Name2) && string.IsNullOrEmpty(Name3))
            {
                return string.Empty;
            }
            else if (string.IsNullOrEmpty(Name2))
            {
                return Name3;
            }
            else if (string.IsNullOrEmpty(Name3))
            {
                return Name2;
            }
            else
            {
                return Name2 + " " + Name3;
            }
        }
    }

    /// <summary>
    /// The space and NameZusatz are appended only when NameZusatz is non-empty, so a bare Name1 has
    /// no trailing space.
    /// </summary>
    public string DisplayName => Name1 + (string.IsNullOrEmpty(NameZusatz) ? string.Empty : " " + NameZusatz);

    /// <summary>
    /// The space is always inserted, so an empty Plz and Ort give " ".
    /// </summary>
    public string PlzOrt => Plz + " " + Ort;
}
