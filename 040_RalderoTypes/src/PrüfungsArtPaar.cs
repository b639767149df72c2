/*
 * Pairs a primary Prüfungsarten value with an optional Wiederholer; both are get-only, so only
 * constructors set them, and Wiederholer stays null unless passed.
 */
using Raldero.Types.Enums;

namespace Raldero.Types;

public class PrüfungsArtPaar
{
    public PrüfungsArtPaar() { }

    public PrüfungsArtPaar(Prüfungsarten Primär) => this.Primär = Primär;

    public PrüfungsArtPaar(Prüfungsarten Primär, Prüfungsarten Wiederholer) : this(Primär) => this.Wiederholer = Wiederholer;

    public Prüfungsarten Primär { get; }

    public Prüfungsarten? Wiederholer { get; }
}
