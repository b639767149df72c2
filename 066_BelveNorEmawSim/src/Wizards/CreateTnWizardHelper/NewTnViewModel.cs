/*
 * Carries the entered data of one new participant in the wizard. Some properties store through the
 * ViewModelBase value methods and the rest are plain auto-properties. Two address properties
 * switch their target on the Postfach flag.
 */
using BelveNor.EmawSim.Enumerationen;
using BelveNor.Mvvm;
using Raldero.Types.Enums;
using System;

namespace BelveNor.EmawSim.Wizards.CreateTnWizardHelper;

public class NewTnViewModel : ViewModelBase
{
    public Action? SelectTnChanged;

    public bool SelectTn
    {
        get => GetValue<bool>();
        // The base SetValue receives a callback that raises SelectTnChanged for whoever listens to
        // selection changes.
        set => SetValue(value, () => SelectTnChanged?.Invoke());
    }

    public int Id;

    public string? Vorname { get => GetValue<string>(); set => SetValue(value); }
    public string? Nachname { get => GetValue<string>(); set => SetValue(value); }
    public string? Geburtsname { get => GetValue<string>(); set => SetValue(value); }
    public int LfdNr { get; set; }

    public string? HausNrVonStrasse
    {
        // With Postfach set, no house number is shown and writes are discarded, so Postfach should
        // be assigned before this property.
        get => Postfach ? null : Hausnummer;
        set { if (!Postfach) Hausnummer = value; }
    }


    public string? StrassePostfachNr
    {
        // One input serves both address forms: with Postfach true, setting "12" stores PostfachNr
        // and leaves Strasse unchanged; otherwise it stores Strasse.
        get => Postfach ? PostfachNr : Strasse;
        set { if (Postfach) PostfachNr = value; else Strasse = value; }
    }


    public string? Ort { get; set; }


    public string? Plz { get; set; }


    public string? Fax { get; set; }


    public string? Ziel { get; set; }


    public string? Mobil { get; set; }


    public string? Email { get; set; }


    public Guid CoSachId { get; set; }


    public bool Postfach { get; set; }


    public string? Zusatz { get; set; }


    public string? Telefon { get; set; }


    public string? Strasse { get; set; }


    public string? KundenNr { get; set; }


    public string? SvNummer { get; set; }


    public decimal? AghMae { get; set; }

    public string? PostfachNr { get; set; }

    public string? Hausnummer { get; set; }

    public bool AllgemeinerTn { get; set; }

    public string? AghProgramm { get; set; }

    public DateTime Geburtsdatum { get; set; }


    public Geschlecht Geschlecht { get => GetValue<Geschlecht>(); set => SetValue(value); }

    public decimal? AghFahrkosten { get; set; }


    public decimal? AghWochenstunden { get; set; }


    public Rechtskreis? Rechtskreis { get; set; }
}
