/*
 * Usage roles of a bank account as bit flags. Each member is a distinct power of two, so roles
 * combine with | and are tested with & or HasFlag; for example, Primär | Gutschriften = 5.
 */
using System;
using System.ComponentModel;
using Raldero.Types.Attributes;

namespace Raldero.Types.Enums;

[Flags]
public enum BankverbindungNutzungsart
{
    /// <summary>
    /// Only the four members up to Sonst carry Display2 and Description texts, with the one-letter
    /// ShortNames P, L, G and A.
    /// </summary>
    [Display2(ShortName = "P", Name = "Primäre Bankverbindung", Description = "Diese Einstellung gibt an, dass es sich um die primäre Bankverbindung handelt.")]
    [Description("Primäre Bankverbindung")]
    Primär = 1,

    [Display2(ShortName = "L", Name = "Bankverbindung für Lastschriften", Description = "Diese Einstellung gibt an, dass es sich um die Bankverbindung für Lastschriften handelt.")]
    [Description("Bankverbindung für Lastschriften")]
    Lastschriften = 2,

    [Display2(ShortName = "G", Name = "Bankverbindung für Gutschriften", Description = "Diese Einstellung gibt an, dass es sich um die Bankverbindung für Gutschriften handelt.")]
    [Description("Bankverbindung für Gutschriften")]
    Gutschriften = 4,

    [Display2(ShortName = "A", Name = "Allgemeiner Zweck", Description = "Diese Einstellung gibt an, dass es sich um die allgemeine Bankverbindung für sonstige Zwecke handelt.")]
    [Description("Allgemeiner Zweck")]
    Sonst = 8,
    /// <summary>
    /// No member has value 0, so an account with no role set holds 0, which ToString renders as
    /// "0". The highest flag, Überweisung = 2^24, still fits in an int.
    /// </summary>
    Abbuchung = 16,
    Abbuchungskonto = 32,
    BankeinzugSepa = 64,
    Debitor = 128,
    Einzug = 256,
    Geschäftskonto = 512,
    Gutschriftkonto = 1024,
    Haupt = 2048,
    Kunde = 4096,
    Lastschrift = 8192,
    Lastschriftkonto = 16384,
    LastschriftKreditor = 32768,
    Mitgliedbeitraege = 65536,
    Onlinebanking = 131072,
    Payments = 262144,
    Primaer = 524288,
    primärGutschrift = 1048576,
    SepaGutschriften = 2097152,
    SepaLastschriften = 4194304,
    Sonstige = 8388608,
    Überweisung = 16777216
}
