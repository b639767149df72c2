/*
 * Holds one account number from the standard chart of accounts, with the chart entry's label,
 * purpose and function data, as offered in the account dialog. The constructor taking a chart
 * entry copies the data through ReadData, and SetParent links the number to the first number that
 * shares its purpose. Change tracking is turned off for this type.
 */
using Priletra.life.data.EntityClasses;
using Raldero.Components.UI;

namespace Priletra.life.Content.Finanzen.KontenKostenstellen.ViewModels;

public class KontenrahmenKontoDataViewModel : ViewModelBase
{
    #region Constructors / Destructor

    /// <summary>
    /// Entry entered by hand with no parent; a null or empty text becomes the label "Unterkonto".
    /// </summary>
    public KontenrahmenKontoDataViewModel(int kto, string text, string zweck)
    {
        Konto = kto;
        ParentKonto = 0;

        Beschriftung = text;

        if (string.IsNullOrEmpty(text))
            Beschriftung = "Unterkonto";

        Kontozweck = zweck;
    }

    /// <summary>
    /// Each number of a chart range gets that range's data, and only the number differs.
    /// </summary>
    public KontenrahmenKontoDataViewModel(int kto, StandardkontenrahmenKonten konto)
    {
        Konto = kto;
        ReadData(konto);
    }
    
    public KontenrahmenKontoDataViewModel()
    {
    }

    #endregion

    #region Props

    public int Konto
    {
        get => GetValue<int>();
        set => SetValue(value);
    }

    /// <summary>
    /// 0 means no parent; otherwise it holds the first number with the same purpose when the chart
    /// is expanded.
    /// </summary>
    public int ParentKonto
    {
        get => GetValue<int>();
        set => SetValue(value);
    }

    public string Beschriftung
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    public string Kontozweck
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    public string? Zusatzfunktion
    {
        get => GetValue<string?>();
        set => SetValue(value);
    }

    public int? Funktion
    {
        get => GetValue<int?>();
        set => SetValue(value);
    }

    public int? FE
    {
        get => GetValue<int?>();
        set => SetValue(value);
    }

    public int Hauptfunktionstyp
    {
        get => GetValue<int>();
        set => SetValue(value);
    }
    #endregion

    #region Methods

    internal void SetParent(int konto)
    {
        ParentKonto = konto;
    }

    /// <summary>
    /// Copies the label, the purpose and the function data from a chart entry; Konto and
    /// ParentKonto are left unchanged.
    /// </summary>
    internal void ReadData(StandardkontenrahmenKonten konto)
    {
        Beschriftung = konto.Beschriftung;
        Kontozweck = konto.Kontenzweck;

        Zusatzfunktion = konto.Zusatzfunktion;
        Funktion = konto.Funktion;
        FE = konto.FE;
        Hauptfunktionstyp = konto.HFTyp;
    }

    #endregion
    
    protected override bool ChangeTrackingEnabled => false;
}
