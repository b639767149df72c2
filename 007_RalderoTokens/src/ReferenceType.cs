/*
 * Enumerates the kinds of record a token can address; IExternalToken.PrimaryKeyType and
 * TokenSettings.PrimaryKeyType use this type to say what a primary key identifies. Most members
 * carry a Display attribute with a name, a short name and a German description, and many are
 * marked EnumExclude. No member has an explicit value, so each member's number follows its
 * declaration order.
 */
using System.ComponentModel.DataAnnotations;
using Raldero.Types.Attributes;

namespace Raldero.Tokens
{
    /// <summary>
    /// Liefert ReferenceTypes (z.B. im Tokenizer als Typkennung aus dem ersten Tokenteil)
    /// </summary>
    public enum ReferenceType
    {
        /// <summary>
        /// Being first, None has the value 0 and is therefore the default of any unassigned
        /// ReferenceType field or property, such as a newly created PrimaryKeyType; it has no
        /// Display attribute and is marked EnumExclude.
        /// </summary>
        [EnumExclude]
        None,
        [Display(Name = "Person", ShortName = "Ps", Description = "z.B. ein Mitarbeiter/in, Teilnehmer/in oder Ansprechpartner/in")]
        Person,
        [Display(Name = "Teilnahme", ShortName = "Tn", Description = "Eine Person, die an einer bestimmten Maßnahme teilnimmt.")]
        Teilnahme,
        [Display(Name = "Mitgliedschaft", ShortName = "Mg", Description = "Eine Person oder ein Kontakt, die Mitglied in einem Verein oder Verband sind.")]
        Mitgliedschaft,
        [Display(Name = "Kontakt", ShortName = "Kt", Description = "Eine Person, ein Unternehmen oder eine Institution, die im Adressbuch gespeichert ist.")]
        Kontakt,
        [Display(Name = "Auftrag", ShortName = "A", Description = "Eine Maßnahmen, ein Kurs, ein Projekt etc.")]
        Auftrag,
        [Display(Name = "Adresse", ShortName = "Adr", Description = "Eine im Adressbuch zu einem Kontakt abgelegte Adresse, wie z.B. Anschrift oder Kommunikationsangaben.")]
        Adresse,
        [Display(Name = "Benutzer", ShortName = "B", Description = "Eine Person, die Zugriff auf diesen Datenbestand von Priletra.life hat.")]
        Benutzer,
        [Display(Name = "Praktische Tätigkeit", ShortName = "PR", Description = "Ein Eintrag im Programmbereich QUALIFIZIERUNG->Praktische Tätigkeiten zu einer bestimmten Teilnahme.")]
        Praktikum,
        [Display(Name = "Ressource", ShortName = "Res", Description = "Eine in der Ressourcenverwaltung angelegte Ressource, wie z.B. eine Arbeitsstelle, ein Raum oder ein Dozent.")]
        Ressource,
        /// <summary>
        /// Vorgang and Vertrag are both described as internal use and are also marked EnumExclude.
        /// </summary>
        [Display(Name = "Vorgang", ShortName = "Vg", Description = "- interne Verwendung -")]
        [EnumExclude]
        Vorgang,
        [Display(Name = "Vertrag", ShortName = "Vt", Description = "- interne Verwendung -")]
        [EnumExclude]
        Vertrag,
        /// <summary>
        /// From here on, every member except AghAbrechnung, Leistung and Seite is marked
        /// EnumExclude.
        /// </summary>
        [Display(Name = "Abschnitt", ShortName = "Ab", Description = "Eine Stufe oder Abschnitt in einem bestimmten Auftrag.")]
        [EnumExclude]
        Abschnitt,
        [Display(Name = "AGH-Abrechnung", ShortName = "AGH", Description = "Eine bestimmte Monatsabrechnung in einer AGH-Maßnahme.")]
        AghAbrechnung,
        [Display(Name = "Dokument", ShortName = "Dok", Description = "Ein bestimmtes Dokument aus der Bibliothek.")]
        [EnumExclude]
        Dokument,
        [Display(Name = "Doku-Eintrag", ShortName = "Doku", Description = "Ein bestimmter Eintrag aus der Dokumentation.")]
        [EnumExclude]
        DokuEintrag,
        [Display(Name = "Leistung", ShortName = "Lst", Description = "Ein bestimmter Eintrag in den erfassten Leistungen zu Tn.")]
        Leistung,
        [Display(Name = "Eigene Seite", ShortName = "S", Description = "Ein bestimmte Eigene Seite, die mit dem Seitenkonfigurator erstellt wurde.")]
        Seite,
        [Display(Name = "Profiling Tn", ShortName = "PTn", Description = "Ein bestimmtes Formular einer Stärken-/Schwächen-Analyse.")]
        [EnumExclude]
        ProfilingTnFormulare,
        [Display(Name = "Sozialanalyse Tn", ShortName = "PTn", Description = "Eine bestimmte Sozialanalyse.")]
        [EnumExclude]
        SozialanalyseTn,
        [Display(Name = "Baustein Tn", ShortName = "BTn", Description = "Eine bestimmter Ausbildungs- oder Qualifizierungsbaustein.")]
        [EnumExclude]
        BausteinTn,
        [Display(Name = "Buchungskonto", ShortName = "KTO", Description = "Eine bestimmtes Konto aus Konten- und Kostenstellen.")]
        [EnumExclude]
        Buchungskonto,
        [Display(Name = "Zielvereinbarung", ShortName = "ZV", Description = "Eine bestimmte Zielvereinbarung aus Ziele und Kompetenzen.")]
        [EnumExclude]
        Zielvereinbarung,
        /// <summary>
        /// The tenant a letter is written for (DocumentCreator's tenant reference).
        /// </summary>
        [EnumExclude]
        Mandant,
        /// <summary>
        /// An invoice or other receipt of the invoicing (Faktura).
        /// </summary>
        [EnumExclude]
        Rechnung,
        /// <summary>
        /// Data contexts of a token argument: what the argument popup lists for the user to choose
        /// (an index number, a participation, an address of the person, a placement, a resource
        /// assignment, an activity).
        /// </summary>
        [EnumExclude]
        DataContext_NoReferenceIndexNr,
        [EnumExclude]
        DataContext_Tnv,
        [EnumExclude]
        Person_AdresseRelation,
        [EnumExclude]
        DataContext_TnvUndPraktika,
        [EnumExclude]
        DataContext_Ressourcenzuweisung,
        [EnumExclude]
        DataContext_Tätigkeit,
        /// <summary>
        /// AwListe is the only member after Zielvereinbarung that has a Display attribute; the
        /// other members from Mandant on have none.
        /// </summary>
        [Display(Name = "Anwesenheitsliste", ShortName = "AW", Description = "Die Anwesenheitsliste eines bestimmten Auftrags.")]
        [EnumExclude]
        AwListe,
        // context kinds of invoice positions (InvoiceManager), for placeholders of 053's own tokens
        [EnumExclude]
        Einsatz,
        [EnumExclude]
        Behörde,
        /// <summary>
        /// Sachleistung is last, so new members appended after it keep every existing numeric
        /// value, while a member inserted earlier shifts all later values wherever these values are
        /// stored as numbers.
        /// </summary>
        [EnumExclude]
        Sachleistung,
    }
}
