/*
 * Holds configurator enums and one interface for custom pages. The enums set where a page is
 * saved, which kind of data it holds and whether it is laid out as a form or a table. The Display
 * names and Description texts are what the UI shows for each choice.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Priletra.life.Configurator;

public enum CustomPageSaveModes
{
    Database = 0,
    Local = 1,
}

/// <summary>
/// Values 0 to 8 name the object a page's data belongs to. Values 100, 110 and 120 name page kinds
/// built on other sources: a person list profile, a resource type and another custom page. The gap
/// separates the two groups numerically. The descriptions state which of the placeholders #Tn, #Ma,
/// #Mg and #Sd each category allows.
/// </summary>
public enum DataCategories
{
    [Display(Name = "Personen-Stammdaten")]
    [Description("Stammdaten zu Teilnehmern. Diese sind auftrags-/maßnahmeübergreifend, gelten also für Personen, nicht der Teilnahme. (Die Platzhalter #Tn, #Ma und #Mg können nicht verwendet werden, nutzen Sie #Sd.)")]
    Teilnehmer = 0,
    [Display(Name = "Teilnahmedaten")]
    [Description("Teilnahme- und Dokumentationsdaten im Verlauf der Teilnahme. Diese sind auftragsabhängig, gelten also für die Teilnahme einer Person, nicht für die Person selbst. (Die Platzhalter #Tn und #Sd können verwendet werden.)")]
    TeilnehmerMitAuftrag = 1,
    [Display(Name = "Mitarbeiter-Stammdaten")]
    [Description("Stammdaten zu Mitarbeitern bzw. Kollegen. (Die Platzhalter #Ma und #Sd können verwendet werden.)")]
    Mitarbeiter = 2,
    [Display(Name = "Auftrags-/Maßnahmedaten")]
    [Description("Stammdaten zu Aufträgen bzw. Maßnahmen. Die Daten gehören immer zu einem bestimmten Auftrag.")]
    Auftrag = 3,
    [Display(Name = "Mandanten-Stammdaten")]
    [Description("Stammdaten zum Mandanten. Die Daten gehören immer zu einem bestimmten Mandanten (i.d.R. Ihr Unternehmen).")]
    Mandant = 4,
    [Display(Name = "Allgemeines (ohne Bezug)")]
    [Description("Allgemeine Daten, die keinen Bezug zu irgendeinem Objekt haben. Die Daten gelten für alle Mandanten.")]
    Global = 5,
    [Display(Name = "Mitglieder-Stammdaten")]
    [Description("Stammdaten zu Mitglieder. Diese sind unabhängig von der Mitgliedschaft. (Die Platzhalter #Mg und #Sd können verwendet werden.)")]
    Mitglied = 6,
    [Display(Name = "Fall-Stammdaten")]
    [Description("Stammdaten zu Fällen. Diese sind auftrags-/maßnahmeübergreifend, gelten also für Fälle, nicht der Teilnahme.")]
    Fall = 7,
    [Display(Name = "Fall-Dokumentationsdaten")]
    [Description("Maßnahmedaten zu Fällen. Diese sind auftrags-/maßnahmeabhängig, gelten also für die Teilnahme eines Falls, nicht für den Fall selbst.")]
    FälleMitAuftrag = 8,
    [Display(Name = "Personenliste")]
    [Description("Enthält eine Liste, basierend auf einem Listenprofil, die Personen in Abhängigkeit von den Einstellungen im Personenfilter anzeigt. Das Listenprofil wird im Programmbereich \"Tn-Listen\" erstellt.")]
    PersonenListeProfil = 100,
    [Display(Name = "Ressourcenart")]
    [Description("Stellt eine Seite zur Verfügung, die die Verwaltung einer vorgegebenen Ressourcenart ermöglicht.")]
    Ressourcenart = 110,
    [Display(Name = "Eigene Seite")]
    [Description("Stellt eine Seite zur Verfügung, die Daten aus einer anderen 'Eigenen Seite' zusammenfassend darstellt.")]
    EigeneSeite = 120
}

/// <summary>
/// Exposes a single TryCommit call returning a bool for committing pending property-grid input.
/// </summary>
public interface IPropertyGridEditService
{ 
    bool TryCommit();
}

/// <summary>
/// Has only one member, so every message of this type refers to initial settings for a new table
/// layout.
/// </summary>
public enum PageConfigMessageType
{
    NewTableLayoutInitialSettings
}

/// <summary>
/// Formular stores one record made of any number of fields. Tabelle stores any number of records,
/// and its fields become the table's columns.
/// </summary>
public enum PageLayouts
{
    [Display(Name = "Formular")]
    [Description("Im Formularlayout kann ein Datensatz gespeichert werden. Dies Seite besteht aus beliebig vielen Eingabefeldern.")]
    Formular = 0,
    [Display(Name = "Tabelle")]
    [Description("Im Tabellenlayout können beliebig viele Datensätze gespeichert werden. Die hinzugefügten Felder sind Spalten der Tabelle.")]
    Tabelle = 1,
}
