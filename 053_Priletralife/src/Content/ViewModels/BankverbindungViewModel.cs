/*
 * Wraps a bank connection entity and its account data in change-tracked properties so a UI can
 * edit them, and writes the edited values back. ReadValues copies the entity into the properties
 * and then resets the change tracker, so loading does not count as an edit. WriteValues assigns
 * each entity field only where it differs from the property, then resets the tracker again.
 * ValidateIban normalizes an entered IBAN and stores it. For valid German IBANs it can also fill
 * in bank code, account number, BIC and institute name from a bank code listing.
 */
using System;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Types.Enums;
using Raldero.Infrastructure.Extensions;
using System.Linq;
using Raldero.Components.Dialogs;
using Galvira.Sepa;
using Priletra.Resources;
using Priletra.life.Enumerations;
using Raldero.Types.Interfaces;

namespace Priletra.life.Content.ViewModels
{
  public class BankverbindungViewModel : SingleDbDataItemViewModel<Bankverbindungen>
  {
    /// <summary>
    /// Creates the validity period if it is still null, because WriteValues reads
    /// Gültigkeit.HasChanges and would fail on a null value.
    /// </summary>
    public BankverbindungViewModel() 
    {
      if (Gültigkeit == null)
        Gültigkeit = new ZeitraumTypeViewModel();
    }

    public BankverbindungViewModel(Bankverbindungen dbItem) : base(dbItem) 
    {
    }

    public override bool SupportsTechDaten => true;

    public int Id
    {
      get => GetValue<int>(nameof(Id));
      set => SetValue(value, nameof(Id));
    }

    public string Bezeichnung
    {
      get => GetValue<string>(nameof(Bezeichnung));
      set => SetValue(value, nameof(Bezeichnung));
    }

    public string IbanDisplayText
    {
      get => GetValue<string>(nameof(IbanDisplayText));
      set => SetValue(value, nameof(IbanDisplayText));
    }

    /// <summary>
    /// Computed on every read from the two stored properties, e.g. Bezeichnung "Haupt" and
    /// IbanDisplayText "X" give "Haupt (X)"; it is never stored itself.
    /// </summary>
    public string BezeichnungWithIban => $"{Bezeichnung} ({IbanDisplayText})";

    public string Iban
    {
      get => GetValue<string>(nameof(Iban));
      // UpdateIbanDisplayText is passed to SetValue as a callback, so IbanDisplayText is refreshed
      // along with Iban, including the assignments made in ReadValues and ValidateIban.
      set => SetValue(value, UpdateIbanDisplayText, nameof(Iban));
    }

    public string Swift
    {
      get => GetValue<string>(nameof(Swift));
      set => SetValue(value, nameof(Swift));
    }

    public string Inhaber
    {
      get => GetValue<string>(nameof(Inhaber));
      set => SetValue(value, nameof(Inhaber));
    }

    public string Institut
    {
      get => GetValue<string>(nameof(Institut));
      set => SetValue(value, nameof(Institut));
    }

    public string Nummer
    {
      get => GetValue<string>(nameof(Nummer));
      set => SetValue(value, nameof(Nummer));
    }

    public string Bankleitzahl
    {
      get => GetValue<string>(nameof(Bankleitzahl));
      set => SetValue(value, nameof(Bankleitzahl));
    }

    public ZeitraumTypeViewModel Gültigkeit
    {
      get => GetValue<ZeitraumTypeViewModel>(nameof(Gültigkeit));
      set => SetValue(value, nameof(Gültigkeit));
    }

    public DateTime? SepaLastschriftmandatDatum
    {
      get => GetValue<DateTime?>(nameof(SepaLastschriftmandatDatum));
      set => SetValue(value, nameof(SepaLastschriftmandatDatum));
    }

    public bool IstSepaLastschriftmandatVorhanden
    {
      get => GetValue<bool>(nameof(IstSepaLastschriftmandatVorhanden));
      set => SetValue(value, nameof(IstSepaLastschriftmandatVorhanden));
    }

    public BankverbindungNutzungsart? NutzungsartID
    {
      get => GetValue<BankverbindungNutzungsart?>(nameof(NutzungsartID));
      set => SetValue(value, nameof(NutzungsartID));
    }

    public string DisplayNumber
    {
      get => GetValue<string>(nameof(DisplayNumber));
      set => SetValue(value, nameof(DisplayNumber));
    }

    /// <summary>
    /// Gläubiger-ID für SEPA (Ex: DE98ZZZ09999999999), min 18 Zeichen
    /// </summary>
    public string GläubigerId
    {
      get => GetValue<string>(nameof(GläubigerId));
      set => SetValue(value, nameof(GläubigerId));
    }

    /// <summary>
    /// Mandatsart für int. Verrechnungm. Überweisung (SCT) und int. Verrechnung m. Lastschrift (SDD).
    /// </summary>
    public int? Mandatsart
    {
      get => GetValue<int?>(nameof(Mandatsart));
      set => SetValue(value, nameof(Mandatsart));
    }

    /// <summary>
    /// Ausführungsmodalität int. Verrechnungm. Überweisung (SCT) und int. Verrechnung m. Lastschrift (SDD).
    /// </summary>
    public int? Ausführungsmodalität
    {
      get => GetValue<int?>(nameof(Ausführungsmodalität));
      set => SetValue(value, nameof(Ausführungsmodalität));
    }

    /// <summary>
    /// Copies the entity into the properties. When item.Konto is null, the account properties keep
    /// whatever values they held before.
    /// </summary>
    public override void ReadValues(Bankverbindungen item)
    {
      Id = item.ID;
      Bezeichnung = item.Bezeichnung;

      // A stored null stays null; any other integer is cast to the enum as it is, without a range
      // check.
      NutzungsartID = item.NutzungsartID != null ? (BankverbindungNutzungsart)item.NutzungsartID : (BankverbindungNutzungsart?)null;

      // Always replaces the period wrapper, so earlier edits to Gültigkeit are discarded on
      // reload.
      Gültigkeit = new ZeitraumTypeViewModel(item.Gültigkeit);

      if (item.Konto != null)
      {
        BankkontoType konto = item.Konto;

        Iban = konto.IBAN;
        Swift = konto.SWIFT;
        Inhaber = konto.Inhaber;
        Institut = konto.Institut;
        IstSepaLastschriftmandatVorhanden = konto.SepaLastschriftmandat;
        DisplayNumber = konto.DisplayNumber;
        Nummer = konto.Nummer;
        Bankleitzahl = konto.Bankleitzahl;
        GläubigerId = konto.GläubigerID;
        Mandatsart = konto.Mandatsart;
        Ausführungsmodalität = konto.Ausführungsmodalität;
        SepaLastschriftmandatDatum = konto.SepaLastschriftmandatDatum;
      }

      // Clears the change state produced by the assignments above, so a freshly loaded item shows
      // no changes.
      ResetChangeTracker();
    }

    /// <summary>
    /// Requires item.Konto to be non-null, since it is dereferenced unconditionally. Id,
    /// IbanDisplayText and DisplayNumber are not written back.
    /// </summary>
    public override void WriteValues(Bankverbindungen item)
    {
      if (!Equals(item.Bezeichnung, Bezeichnung))
      {
        item.Bezeichnung = Bezeichnung;
      }

      if (!Equals(item.NutzungsartID, NutzungsartID))
      {
        // Casts the enum back to the nullable integer column, so null stays null.
        item.NutzungsartID = (int?)NutzungsartID;
      }

      // Writes the period only when its own view model reports changes, leaving the entity's
      // period untouched otherwise.
      if (Gültigkeit.HasChanges)
      {
        Gültigkeit.WriteValues(item.Gültigkeit);
      }

      var konto = item.Konto;

      if (!Equals(konto.IBAN, Iban))
      {
        konto.IBAN = Iban;
      }

      if (!Equals(konto.SWIFT, Swift))
      {
        konto.SWIFT = Swift;
      }

      if (!Equals(konto.Inhaber, Inhaber))
      {
        konto.Inhaber = Inhaber;
      }

      if (!Equals(konto.Institut, Institut))
      {
        konto.Institut = Institut;
      }

      if (!Equals(konto.SepaLastschriftmandat, IstSepaLastschriftmandatVorhanden))
      {
        konto.SepaLastschriftmandat = IstSepaLastschriftmandatVorhanden;
      }

      if (!Equals(konto.Nummer, Nummer))
      {
        konto.Nummer = Nummer;
      }

      if (!Equals(konto.Bankleitzahl, Bankleitzahl))
      {
        konto.Bankleitzahl = Bankleitzahl;
      }

      if (!Equals(konto.GläubigerID, GläubigerId))
      {
        konto.GläubigerID = GläubigerId;
      }

      if (!Equals(konto.Mandatsart, Mandatsart))
      {
        konto.Mandatsart = Mandatsart;
      }

      if (!Equals(konto.Ausführungsmodalität, Ausführungsmodalität))
      {
        konto.Ausführungsmodalität = Ausführungsmodalität;
      }

      if (!Equals(konto.SepaLastschriftmandatDatum, SepaLastschriftmandatDatum))
      {
        konto.SepaLastschriftmandatDatum = SepaLastschriftmandatDatum;
      }


      // Marks the current values as the saved state after writing.
      ResetChangeTracker();
    }

    /// <summary>
    /// Validiert dieses Bankverbindungsobjekt, darf nur vom betreffenden Objekt aufgerufen werden
    /// für ein anderes Bankverbindungsobjekt muss die gleiche Methode aufgerufen werden
    /// </summary>
    public string ValidateIban(string newIban, bool silent, bool autoCompleteBankCodes)
    {
      // The normalized IBAN is stored before validation, so invalid input is still kept in Iban.
      // The method returns null when the IBAN is accepted and the error message when it is not.
      string iban = SepaIBAN.Capture(newIban);
      Iban = iban;

      //wenn deutsches Konto soll auf Blz/Nummer geprüft werden
      string countryCode = SepaIBAN.GetCountryCode(iban);
      // German IBANs go through a German-specific validator; all other country codes use the
      // generic IBAN check.
      if (countryCode == "DE")
      {
        //CestIBAN/CestTest0525:DDCore_Validierung / Fehler 20(3013402502) KtoIBANFormatKontoKorrektWenn

        //Prüfe IBAN
        if (SepaGermanIBAN.IsValid(iban))
        {
          // Without auto-completion, a valid German IBAN returns right away and leaves the bank
          // fields unchanged.
          if (!autoCompleteBankCodes)
          {
            return null;
          }

          // Account number and bank code are extracted from the IBAN itself and overwrite any
          // values the user entered.
          string nummer = SepaGermanIBAN.GetAcctNo(iban);
          string GermanBankCode = SepaGermanIBAN.GetBankCode(iban);

          Bankleitzahl = GermanBankCode;
          Nummer = nummer;

          //SWIFT erkennen
          var blzModel = Priletra.life.Enumerations.Listings.Bankleitzahlen
              .FirstOrDefault(x => x.BLZ == GermanBankCode);
          // Takes the first listing entry whose BLZ matches; if none matches, Swift becomes null.
          Swift = blzModel?.BIC;

          // Institut is only filled when blank, which keeps a name the user already entered.
          if (string.IsNullOrWhiteSpace(Institut))
          {
            Institut = blzModel?.Bezeichnung;
          }

          return null;
        }

        //Fehler bei IBAN oder fehlende Blz    
        string message = $"Diese IBAN ist nicht korrekt. Prüfen Sie sie auf Vollständigkeit und korrigieren Sie diese IBAN.";
        // With silent set, no dialog is shown, but the message is still returned to the caller.
        if (!silent)
        {
          Msg.Show("SEPA-Kalkulation", "Kalkulation nicht möglich", message, MsgButtons.OK, MsgIcons.Error);
        }

        return message;
      }
      else
      {
        //CestIBAN/CestTest0529:DDCore_Validierung / Fehler 23(3013402502) KtoIBANFormatKontoKorrektWenn
        //Prüfe IBAN
        if (SepaIBAN.IsValid(iban))
        {
          return null;
        }

        //CestIBAN/CestTest0531:DDCore_Validierung / Fehler 3013402501 KtoIBANFormatSegmentLaenge
        string message = $"Die internationale Kontonummer (IBAN) '{newIban}' liegt im falschen Format vor oder ist unvollständig. Korrigieren Sie die IBAN.";
        if (!silent)
        {
          Msg.Show("SEPA-Kalkulation", "Kalkulation nicht möglich", message, MsgButtons.OK, MsgIcons.Error, exception: new Exception(message));
        }

        return message;
      }
    }

    /// <summary>
    /// Called through the Iban setter to keep the formatted text in step with the stored IBAN.
    /// </summary>
    private void UpdateIbanDisplayText()
    {
      IbanDisplayText = Iban.ToFormattedIBAN();
    }

    /// <summary>
    /// Resets all account data and the validity period. Id, Bezeichnung and NutzungsartID are left
    /// unchanged.
    /// </summary>
    public void ClearVerbindungsdaten()
    {
      Gültigkeit = new ZeitraumTypeViewModel();
      Iban = null;
      Swift = null;
      Inhaber = null;
      Institut = null;
      IstSepaLastschriftmandatVorhanden = false;
      DisplayNumber = null;
      Nummer = null;
      Bankleitzahl = null;
      GläubigerId = null;
      Mandatsart = null;
      Ausführungsmodalität = null;
      SepaLastschriftmandatDatum = null;
    }

    /// <summary>
    /// Empties exactly the four fields that ValidateIban can fill automatically, using empty
    /// strings rather than null. Because Institut ends up blank, the next ValidateIban call with
    /// auto-completion fills it again from the listing.
    /// </summary>
    public void ClearAutoFilledProperties()
    {
      Nummer = string.Empty;
      Bankleitzahl = string.Empty;
      Swift = string.Empty;
      Institut = string.Empty;
    }
  }
}
