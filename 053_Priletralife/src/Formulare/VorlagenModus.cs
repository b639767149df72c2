using System.ComponentModel.DataAnnotations;

namespace Priletra.life.Formulare;

/// <summary>
/// Gibt an, wie der Vorlagenmanager zu starten ist.
/// </summary>
public enum VorlagenModus
{
   /// <summary>
   /// Vorlage auf personenbezogene Daten beschränken und aktuelle Person suchen. Es werden die Vorlagenkategorien Auftrag-, Personen-, Formular- und allgemeine Vorlagen angezeigt. Falls keine Person ausgewählt wurde, werden die Daten über die ID aufgelöst.
   /// </summary>
   [Display(Name = "Teilnehmer (personenbezogen)")]      Tn,
   /// <summary>
   /// Vorlage auf personenbezogene Daten beschränken und aktuelle Mitarbeiter suchen. Es werden die Vorlagenkategorien Requisiteur-, Formular- und allgemeine Vorlagen angezeigt. Falls keine Person ausgewählt wurde, werden die Daten über die ID aufgelöst.
   /// </summary>
   [Display(Name = "Mitarbeiter (personenbezogen)")]     Ma,
   /// <summary>
   /// Vorlage auf teilnahmebezogene Daten beschränken. Es werden die Vorlagenkategorien Auftrag-, Personen-, Formular- und allgemeine Vorlagen angezeigt.
   /// </summary>
   [Display(Name = "Teilnahme (teilnahmebezogen)")]      Tv,
   /// <summary>
   /// Vorlage auf auftragsbezogene Daten beschränken. Es werden die Vorlagenkategorien Auftrags-, Personen und allgemeine Vorlagen angezeigt.
   /// </summary>
   [Display(Name = "Auftrag (auftragsbezogen)")]         Auftrag,
   /// <summary>
   /// Vorlage auf auftragsbezogene Daten beschränken. Es werden ausschließlich Vorlagen, die in der Ziel-Vorlagenkategorie ('Sammeln für Massumprint') angelegt sind, angezeigt.
   /// </summary>
   [Display(Name = "Vorlagenmanager (auftragsbezogen, vorkonfiguriert)")]     VorlagenmanagerA,
   /// <summary>
   /// Vorlage auf teilnahmebezogene Daten beschränken. Es werden ausschließlich Vorlagen, die in der Ziel-Vorlagenkategorie ('Sammeln für Massumprint') angelegt sind, angezeigt.
   /// </summary>
   [Display(Name = "Vorlagenmanager (teilnahmebezogen, vorkonfiguriert)")]    VorlagenmanagerTn,
   /// <summary>
   /// Externe Vorlage: das Formular wird nicht über den Vorlagenmanager erstellt.
   /// </summary>
   [Display(Name = "Extern")]                            Extern
}
