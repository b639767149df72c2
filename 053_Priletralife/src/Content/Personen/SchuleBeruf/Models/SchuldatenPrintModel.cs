/*
 * Read-only snapshots of a person's school data for printing. SchuldatenPrintModel copies the
 * general fields of a Schuldaten entity and holds lists of academic, vocational and general-school
 * entries, each converted by its own print model. Those three share SchuldatenPrintModelBase,
 * which flattens period, designation and institute address into simple string and date properties.
 * Values are read once in the constructors. The three lists are settable and are not filled by the
 * constructor, so the caller must assign them.
 */
using System;
using System.Collections.Generic;
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;

namespace Priletra.life.Content.Personen.SchuleBeruf.Models;

public class SchuldatenPrintModel
{
    public SchuldatenPrintModel(Schuldaten schuldaten)
    {
        this.DeutschFremdsprache = schuldaten.DeutschFremdsprache;
        this.Muttersprache = schuldaten.Muttersprache;
        this.AnzahlSchuljahre = schuldaten.AnzahlSchuljahre;
        this.Sprachkundigkeit = schuldaten.Sprachkundigkeit;
        this.SprachkundigkeitExt = schuldaten.SprachkundigkeitExt;
        this.Schreibkundigkeit = schuldaten.Schreibkundigkeit;
        // Schreibkundigkeit is stored as an int. With a value, it is cast to the
        // Schreibkundigkeiten enum and that enum's description text is shown. Without one, the
        // display text is an empty string rather than null.
        if(!schuldaten.Schreibkundigkeit.HasValue)
            this.SchreibkundigkeitDisplayText = string.Empty;
        else
        {
            this.SchreibkundigkeitDisplayText = EnumFunctions.GetEnumDescription((Raldero.Types.Enums.Schreibkundigkeiten)schuldaten.Schreibkundigkeit.Value, true);
        }
        this.Niederschwellig = schuldaten.Niederschwellig;
        this.Schulpflicht = schuldaten.Schulpflicht;
        this.IscedLevel = schuldaten.IscedLevel;
    }

    public string IscedLevel
    {
        get;
    }

    public bool DeutschFremdsprache
    {
        get;
    }

    public string Muttersprache
    {
        get;
    }
    public double? AnzahlSchuljahre
    {
        get;
    }
    public string Sprachkundigkeit
    {
        get;
    }
    public string SprachkundigkeitExt
    {
        get;
    }
    public int? Schreibkundigkeit
    {
        get;
    }
    public string SchreibkundigkeitDisplayText
    {
        get;
    }
    public bool? Niederschwellig
    {
        get;
    }
    /// <summary>
    /// Unlike the other scalar fields, Schulpflicht has a setter and can be changed after
    /// construction.
    /// </summary>
    public int? Schulpflicht
    {
        get;
        set;
    }

    /// <summary>
    /// These collections stay null until a caller assigns them.
    /// </summary>
    public IEnumerable<SchuldatenAkademischPrintModel> Akademisch { get; set; }

    public IEnumerable<SchuldatenBeruflichPrintModel> Beruflich { get; set; }

    public IEnumerable<SchuldatenAllgemeinPrintModel> Allgemein { get; set; }
}

public class SchuldatenAkademischPrintModel : SchuldatenPrintModelBase
{
    public SchuldatenAkademischPrintModel(SchuldatenAkademisch dbAkademisch)
        : base(dbAkademisch)
    {
        this.Studiengang = dbAkademisch.Studiengang;
        this.AbschlussAkadGrad = dbAkademisch.AbschlussAkadGrad;
        // A missing Schulabschluss gives a null designation instead of an exception.
        this.Schulabschluss_Bezeichnung = dbAkademisch.Schulabschluss?.Bezeichnung;
        this.Abschlussdatum = dbAkademisch.Abschlussdatum;
        this.IstAktuell = dbAkademisch.IstAktuell;
    }

    public string Studiengang
    {
        get;
    }

    public string AbschlussAkadGrad
    {
        get;
    }

    public string Schulabschluss_Bezeichnung
    {
        get;
    }

    public DateTime? Abschlussdatum
    {
        get;
    }

    public bool IstAktuell
    {
        get;
    }
}

public class SchuldatenAllgemeinPrintModel : SchuldatenPrintModelBase
{
    public SchuldatenAllgemeinPrintModel(SchuldatenAllgemein dbAllgemein)
        : base(dbAllgemein)
    {
        // A missing institute yields null remarks. The base constructor fills the remaining
        // institute fields.
        this.Institut_Bemerkungen = dbAllgemein.Institut?.Bemerkungen;
        this.Lehrer = dbAllgemein.Lehrer;
        this.Gruppe = dbAllgemein.Gruppe;
        this.Klasse = dbAllgemein.Klasse;
        this.Schulabschluss_Bezeichnung = dbAllgemein.Schulabschluss?.Bezeichnung;
        this.Abschlussdatum = dbAllgemein.Abschlussdatum;
        this.Abschlussklasse = dbAllgemein.Abschlussklasse;
        this.IstAktuell = dbAllgemein.IstAktuell;
    }

    public string Institut_Bemerkungen
    {
        get;
    }

    public string Lehrer
    {
        get;
    }

    public string Gruppe
    {
        get;
    }

    public string Klasse
    {
        get;
    }

    public DateTime? Abschlussdatum
    {
        get;
    }

    public string Abschlussklasse
    {
        get;
    }

    public bool IstAktuell
    {
        get;
    }

    public string Schulabschluss_Bezeichnung
    {
        get;
    }
}

public class SchuldatenBeruflichPrintModel : SchuldatenPrintModelBase
{
    public SchuldatenBeruflichPrintModel(SchuldatenBeruflich dbBeruflich)
        : base(dbBeruflich)
    {
        this.Lehrer = dbBeruflich.Lehrer;
        // As in the other entry models, a missing Schulabschluss yields a null designation.
        this.Schulabschluss_Bezeichnung = dbBeruflich.Schulabschluss?.Bezeichnung;
        this.Abschlussdatum = dbBeruflich.Abschlussdatum;
        this.Abschlussklasse = dbBeruflich.Abschlussklasse;
        this.IstAktuell = dbBeruflich.IstAktuell;
    }

    public string Lehrer
    {
        get;
    }

    public string Schulabschluss_Bezeichnung
    {
        get;
    }

    public DateTime? Abschlussdatum
    {
        get;
    }

    public bool IstAktuell
    {
        get;
    }

    public string Abschlussklasse
    {
        get;
    }
}

/// <summary>
/// Base of the three entry print models. It copies the period, designation and institute data that
/// every school entry type carries.
/// </summary>
public class SchuldatenPrintModelBase
{
    public SchuldatenPrintModelBase(SchuldatenBase dbItem)
    {
        // Zeitraum is read without a null check, so every entry must carry a period object.
        this.Zeitraum_Von = dbItem.Zeitraum.Von;
        this.Zeitraum_Bis = dbItem.Zeitraum.Bis;
        this.Bezeichnung = dbItem.Bezeichnung;
        // Without an institute, all Institut_ properties stay null. With one, Firmenname and Name
        // are read without checks, so both must be present.
        if(dbItem.Institut != null)
        {
            this.Institut_Firmenname_Name1 = dbItem.Institut.Firmenname.Name1;
            this.Institut_Firmenname_Name2 = dbItem.Institut.Firmenname.Name2;
            this.Institut_Name_Anrede = dbItem.Institut.Name.Anrede;
            this.Institut_Name_Titel = dbItem.Institut.Name.Titel;
            this.Institut_Name_Vorname = dbItem.Institut.Name.Vorname;
            this.Institut_Name_Nachname = dbItem.Institut.Name.Nachname;
            this.Institut_Anzeigename = dbItem.Institut.Anzeigename;
        }
    }

    public string Institut_Anzeigename { get; }

    public DateTime? Zeitraum_Von
    {
        get;
    }

    public DateTime? Zeitraum_Bis
    {
        get;
    }

    public string Bezeichnung
    {
        get;
    }

    public string Institut_Firmenname_Name1
    {
        get;
    }

    public string Institut_Firmenname_Name2
    {
        get;
    }

    public string Institut_Name_Anrede
    {
        get;
    }

    public string Institut_Name_Titel
    {
        get;
    }

    public string Institut_Name_Vorname
    {
        get;
    }

    public string Institut_Name_Nachname
    {
        get;
    }
}
