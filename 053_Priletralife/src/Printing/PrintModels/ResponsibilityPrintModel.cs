/*
 * Turns a responsibility, on either a participation record or an order, into a print model with a
 * display name, addresses, a linked person and flags telling which kind of responsibility it is.
 * The participation constructor runs the general Process overload first. It then runs a more
 * specific overload, chosen by runtime type, that can overwrite the Name, HA, KA and Person set by
 * the first. Persons are loaded from the database through GetPerson, with one new data context per
 * call, and converted to PersonPrintModel.
 */
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Raldero.Types.Enums;
using Priletra.life.Content.Teilnahme.ViewModels;
using Priletra.life.data.EntityClasses;
using Priletra.life.Managers.Cases;
using Priletra.life.Managers.Responsibilities;
using Priletra.life.Content.SdKontakt.Models.Printing.ValueTypes;

namespace Priletra.life.Printing.PrintModels;

public class ResponsibilityPrintModel : PrintModelBase
{
    public ResponsibilityPrintModel(TnResponsibilityViewModel item)
    {
        Process(item);

        // The specific overload must run after the general one. For example, a TnMb item with both
        // MitarbeiterId and ApId first gets the employee as Person, and then the contact person
        // replaces it. Name is always replaced, HA and KA only for company links. Any other item
        // type keeps only the general values.
        switch (item)
        {
            case TnMbResponsibilityViewModel mbItem:
                Process(mbItem);
                break;
            case TnDebitorResponsibilityViewModel dbItem:
                Process(dbItem);
                break;
        }
    }

    /// <summary>
    /// Name comes from the linked company or company contact and falls back to the item's own
    /// display name, so it replaces the employee name set earlier in every case.
    /// </summary>
    public void Process(TnMbResponsibilityViewModel item)
    {
        Name = item.LinkedResponsibility switch
        {
            CompanyViewModel companyItem => companyItem.DisplayName,
            CompanyApViewModel companyApItem => companyApItem.CompanyName,
            _ => item.DisplayName
        };

        // The outer check ensures one arm of each inner switch matches; for a company contact, the
        // addresses of its company are used.
        if (item.LinkedResponsibility is CompanyViewModel or CompanyApViewModel)
        {
            KA = new AdressePrintModel(item.LinkedResponsibility switch
            {
                CompanyViewModel company => company.Ka,
                CompanyApViewModel companyAp => companyAp.Company.Ka
            });
            HA = new AdressePrintModel(item.LinkedResponsibility switch
            {
                CompanyViewModel company => company.Ha,
                CompanyApViewModel companyAp => companyAp.Company.Ha
            });
        }

        // Without ApId, Person keeps whatever the general overload loaded.
        if (item.ApId.HasValue)
            Person = GetPerson<KontakteAnsprechpartner>(item.ApId.Value);

        // Set in addition to IsTnZuständigkeit, which the general overload has already set.
        IsMnBetreuung = true;
    }

    /// <summary>
    /// Takes the same steps as the TnMb overload, but marks the responsibility as IsBedarfsträger.
    /// </summary>
    public void Process(TnDebitorResponsibilityViewModel item)
    {
        Name = item.LinkedResponsibility switch
        {
            CompanyViewModel companyItem => companyItem.DisplayName,
            CompanyApViewModel companyApItem => companyApItem.CompanyName,
            _ => item.DisplayName
        };

        if (item.LinkedResponsibility is CompanyViewModel or CompanyApViewModel)
        {
            KA = new AdressePrintModel(item.LinkedResponsibility switch
            {
                CompanyViewModel company => company.Ka,
                CompanyApViewModel companyAp => companyAp.Company.Ka
            });
            HA = new AdressePrintModel(item.LinkedResponsibility switch
            {
                CompanyViewModel company => company.Ha,
                CompanyApViewModel companyAp => companyAp.Company.Ha
            });
        }

        if (item.ApId.HasValue)
            Person = GetPerson<KontakteAnsprechpartner>(item.ApId.Value);

        IsBedarfsträger = true;
    }

    public void Process(TnResponsibilityViewModel item)
    {
        Bezeichnung = item.DisplayName;
        Id = item.Id;
        IstAktiv = item.IsActive;
        IstAbgelaufen = item.IsExpired;
        MitarbeiterId = item.MitarbeiterId;
        Status = item.Status;
        TnId = item.TeilnahmeverlaufId;
        Zeitraum = new ZeitraumTypePrintModel(item.Zeitraum);

        // Name, HA and KA come from the employee only when one is assigned; otherwise they stay
        // null unless a specific overload sets them.
        if (MitarbeiterId.HasValue)
        {
            Person = GetPerson<Mitarbeiter>(MitarbeiterId.Value);
            Name = Person.VornameNachname;
            HA = Person.HA;
            KA = Person.KA;
        }


        IsTnZuständigkeit = true;
    }

    /// <summary>
    /// Order responsibilities load the employee as Person but set no Name, HA or KA, and they leave
    /// TnId at 0.
    /// </summary>
    public ResponsibilityPrintModel(OrderResponsiblityViewModel item)
    {
        Bezeichnung = item.Bezeichnung;
        Id = item.Id;
        IstAktiv = item.IsActive;
        IstAbgelaufen = item.IsExpired;
        MitarbeiterId = item.MitarbeiterId;
        Status = item.Status;
        AuftragId = item.OrderId;
        Zeitraum = new ZeitraumTypePrintModel(item.Zeitraum);

        if (MitarbeiterId.HasValue)
            Person = GetPerson<Mitarbeiter>(MitarbeiterId.Value);

        IsAuftragZuständigkeit = true;
    }

    /// <summary>
    /// Loads the person of subtype T with its nationalities, addresses and reference numbers
    /// included, since PersonPrintModel reads those collections. The conversion happens before the
    /// context is disposed at the end of the method. Single throws when no person of that type has
    /// the ID.
    /// </summary>
    private PersonPrintModel GetPerson<T>(int Id) where T : PersonenBase
    {
        using var context = ConnectionManager.NewDataContext();
        return new PersonPrintModel(context.PersonenBase
            .OfType<T>()
            .Include("Staatsangehörigkeiten")
            .Include("Adressen")
            .Include("Referenznummern")
            .Single(x => x.ID == Id));
    }

    public bool IsAuftragZuständigkeit { get; set; }
    public bool IsTnZuständigkeit { get; set; }
    public bool IsBedarfsträger { get; set; }
    public bool IsMnBetreuung { get; set; }
    public AdressePrintModel HA { get; set; }
    public AdressePrintModel KA { get; set; }
    public PersonPrintModel Person { get; set; }
    public ZeitraumTypePrintModel Zeitraum { get; set; }
    public int TnId { get; set; }
    public int AuftragId { get; set; }
    public ResponsibilityState Status { get; set; }
    public int? MitarbeiterId { get; set; }
    public bool IstAbgelaufen { get; set; }
    public bool IstAktiv { get; set; }
    public int Id { get; set; }
    public string Bezeichnung { get; set; }
    public string Name { get; set; }
}
