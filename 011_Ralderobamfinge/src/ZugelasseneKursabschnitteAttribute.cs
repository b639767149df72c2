/*
 * Attaches to the enum fields of course types the ordered list of course sections allowed for
 * them, optionally limited to a date range, and several may sit on one field. The static lookups
 * find the attribute whose range covers a reference date. The instance methods then answer
 * questions about that list: membership, exact match, the next section, or the sections from a
 * starting point still open for a start date.
 */
using System.Linq;
using System.Reflection;
using System.Runtime.Versioning;

using Raldero.Infrastructure.Attributes;

namespace Raldero.bamf.inge;

/// <summary>
/// Besteht die Möglichkeit einen Kursabschnitt zusätzlich zu dem letzten eingetragenen Abschnitt einzufügen?
/// Mittels GetNächsterKursabschnitt kann der Nächste Kursabschnitt gefunden werden.
/// </summary>
[SupportedOSPlatform("windows")]
[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
public class ZugelasseneKursabschnitteAttribute : Attribute
{
    /// <summary>
    /// Without bounds from the constructor the range is unlimited, so such an attribute matches any
    /// reference date.
    /// </summary>
    private readonly DateTime ValidFrom = DateTime.MinValue;

    private readonly DateTime ValidTo = DateTime.MaxValue;

    private BamfKursabschnitte[] _Abschnittelist;

    public ZugelasseneKursabschnitteAttribute(params BamfKursabschnitte[] BamfKursabschnitte)
    {
        _Abschnittelist = [.. BamfKursabschnitte];
    }

    public ZugelasseneKursabschnitteAttribute(params int[] BamfKursabschnitte)
    {
        // Integers are cast to the enum without checking that they name a defined member.
        _Abschnittelist = [.. BamfKursabschnitte.Select(x => (Raldero.bamf.inge.BamfKursabschnitte)x)];
    }

    public ZugelasseneKursabschnitteAttribute(string? validFrom = null, string? validTo = null, params BamfKursabschnitte[] BamfKursabschnitte) : this(BamfKursabschnitte)
    {
        // Bounds are parsed with the current culture straight into the readonly fields; a
        // non-empty unparsable string throws, while an empty one keeps the default.
        if (!string.IsNullOrEmpty(validFrom) && !DateTime.TryParse(validFrom, out ValidFrom))
        {
            throw new ArgumentException("The string validFrom must be date strings for the current culture.", nameof(validFrom));
        }

        if (!string.IsNullOrEmpty(validTo) && !DateTime.TryParse(validTo, out ValidTo))
        {
            throw new ArgumentException("The string validTo must be date strings for the current culture.", nameof(validTo));
        }
    }

    public ZugelasseneKursabschnitteAttribute(string? validFrom = null, string? validTo = null, params int[] BamfKursabschnitte) : this(BamfKursabschnitte)
    {
        if (!string.IsNullOrEmpty(validFrom) && !DateTime.TryParse(validFrom, out ValidFrom))
        {
            throw new ArgumentException("The string validFrom must be date strings for the current culture.", nameof(validFrom));
        }

        if (!string.IsNullOrEmpty(validTo) && !DateTime.TryParse(validTo, out ValidTo))
        {
            throw new ArgumentException("The string validTo must be date strings for the current culture.", nameof(validTo));
        }
    }

    /// <summary>
    /// Prüft rudementär den übergebenen Kurstyp.
    /// </summary>
    public static bool IstZugelassenerKursabschnitt(DateTime ReferenceDate, BamfKursarten Kursart, BamfKursabschnitte Kursabschnitt)
    {
        // Throws if no attribute on the course type covers the date, since GetAttribute uses
        // First.
        return GetAttribute(ReferenceDate, Kursart).IstKursabschnittEnthalten(Kursabschnitt);
    }

    /// <summary>
    /// Holt das Kursabschnitte-Attribut.
    /// </summary>
    public static ZugelasseneKursabschnitteAttribute GetAttribute(DateTime? ReferenceDate, BamfKursarten Kursart)
    {
        // Without a reference date the current day at midnight is used, matching the bounds,
        // which parse to midnight.
        var referenceDate = ReferenceDate ?? DateTime.Today;
        return
            typeof(BamfKursarten).GetField(Kursart.ToString())
                .GetCustomAttributes(typeof(ZugelasseneKursabschnitteAttribute), false)
                .OfType<ZugelasseneKursabschnitteAttribute>()
                .First(x => x.ValidFrom <= referenceDate && x.ValidTo >= referenceDate);
    }

    public bool IstLetzterKursabschnitt(BamfKursabschnitte[] VorherigeKursabschnitte)
    {
        // True only for the same sections in the same order and count.
        return _Abschnittelist.SequenceEqual(VorherigeKursabschnitte);
    }

    public bool IstKursabschnittEnthalten(BamfKursabschnitte AktuellerKursabschnitt)
    {
        return _Abschnittelist.Contains(AktuellerKursabschnitt);
    }

    public BamfKursabschnitte? GetNächsterKursabschnitt(BamfKursabschnitte VorherigerKursabschnitt)
    {
        // IndexOf gives -1 for an unknown section, so the first entry is returned; with list [A,
        // B, C], B gives C, C runs past the end and gives the default, and X gives A.
        var naechster = _Abschnittelist.ElementAtOrDefault(Array.IndexOf(_Abschnittelist, VorherigerKursabschnitt) + 1);
        // The enum default stands for none, so a member with value 0 is never returned as next.
        return naechster == default
            ? null
            : naechster;
    }

    public BamfKursabschnitte[] GetZugelasseneKursabschnitte(DateTime? ReferenceDate, BamfKursabschnitte? BeginntMitKursabschnitte = null)
    {
        // Sections before the start section are dropped, and a start not in the list drops
        // nothing. Each remaining one must then pass its course-start attribute for ReferenceDate
        // outside test mode; a null date or a missing attribute keeps it.
        return _Abschnittelist
            .SkipWhile(x => BeginntMitKursabschnitte.HasValue && Array.IndexOf(_Abschnittelist, x) < Array.IndexOf(_Abschnittelist, BeginntMitKursabschnitte.Value))
            .Where(x => Infrastructure.Attributes.ZugelasseneKursbeginnAttribute.IsValid(ReferenceDate, x, false)).ToArray();
    }
}
