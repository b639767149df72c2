using System.ComponentModel.DataAnnotations;

namespace Raldero.Reporting.Pdf {
    /// <summary>
    /// Wertebereich, wie er im Builder unterstützt wird.
    /// Die Listelabel verfügt über weitere Einstellungsmöglichkeiten.
    /// Welche Formate konvertiert werden können, ist in der enum zum PDF-Konvertierer nachzulesen.
    /// </summary>
    public enum SupportedPdfFormat {
        /// <summary>
        /// Members have no explicit values, so they count up from 0 in declaration order;
        /// inserting, removing or reordering a member shifts the number of every later member.
        /// Append new formats at the end if numeric values are stored anywhere.
        /// </summary>
        [Display(Name = "PDF Version 1.4", ShortName = "PDF 1.4", Description = "Klassische PDF-Version mit Unterstützung für Transparenz und verbesserte Grafikfunktionen.\r\n" +
                         "Wird nicht vom Vorlagenmanager unterstützt, wenn Word-Dokumente zu PDF konvertiert werden. Es wird die Version 1.7 verwendet.")]
        Pdf14,
        /// <summary>
        /// As with PDF 1.4, the description warns that Word-to-PDF conversion in the template
        /// manager does not support this version and uses 1.7 instead.
        /// </summary>
        [Display(Name = "PDF Version 1.5", ShortName = "PDF 1.5", Description = "Erweitert PDF 1.4 unter anderem um Objekt- und Cross-Reference-Streams für effizientere Dateien.\r\n" +
                         "Wird nicht vom Vorlagenmanager unterstützt, wenn Word-Dokumente zu PDF konvertiert werden. Es wird die Version 1.7 verwendet.")]
        Pdf15,
        [Display(Name = "PDF Version 1.6", ShortName = "PDF 1.6", Description = "Führt weitere Sicherheits- und Metadaten-Verbesserungen ein und erweitert interaktive Funktionen.\r\n" +
                          "Wird nicht vom Vorlagenmanager unterstützt, wenn Word-Dokumente zu PDF konvertiert werden. Es wird die Version 1.7 verwendet.")]
        Pdf16,
        /// <summary>
        /// From 1.7 on, the description carries no template-manager note, so these base versions
        /// need no stated fallback.
        /// </summary>
        [Display(Name = "PDF Version 1.7 (ISO 32000-1)", ShortName = "PDF 1.7", Description = "Erste als ISO standardisierte Basisversion des PDF-Formats für breite Interoperabilität.")]
        Pdf17,
        [Display(Name = "PDF Version 2.0 (ISO 32000-2)", ShortName = "PDF 2.0", Description = "Aktuelle ISO-Basisversion mit bereinigten Spezifikationen und modernen Sicherheitsanforderungen.")]
        Pdf20,
        /// <summary>
        /// This Name is the only one marked as the recommendation, so moving the recommendation
        /// means editing two Name strings.
        /// </summary>
        [Display(Name = "PDF/A-1a (ISO 19005-1, Level A) - EMPFEHLUNG", ShortName = "PDF/A-1a", Description = "VERBIS und EMAW-Standard. Langzeitarchivierung mit vollständiger Struktur- und Semantik-Erhaltung für hohe Zugänglichkeit.")]
        PdfA1a,//	Langzeitarchivierung mit vollständiger Struktur- und Semantik-Erhaltung für hohe Zugänglichkeit
        [Display(Name = "PDF/A-1b (ISO 19005-1, Level B)", ShortName = "PDF/A-1b", Description = "Langzeitarchivierung mit Fokus auf visuell reproduzierbare Darstellung des Dokuments.")]
        PdfA1b,//	Fokus auf visuell reproduzierbare Darstellung des Dokuments
        [Display(Name = "PDF/A-2a (ISO 19005-2, Level A)", ShortName = "PDF/A-2a", Description = "Archivformat mit erweiterten PDF-1.7-Funktionen und vollständiger struktureller Zugänglichkeit.")]
        PdfA2a,//	Archivformat mit erweiterten PDF-1.7-Funktionen und vollständiger struktureller Zugänglichkeit
        [Display(Name = "PDF/A-2b (ISO 19005-2, Level B)", ShortName = "PDF/A-2b", Description = "Archivformat auf PDF-1.7-Basis mit Schwerpunkt auf zuverlässiger visueller Reproduktion.")]
        PdfA2b,//	Archivformat auf PDF-1.7-Basis mit Schwerpunkt auf zuverlässiger visueller Reproduktion
        [Display(Name = "PDF/A-2u (ISO 19005-2, Level U)", ShortName = "PDF/A-2u", Description = "Archivformat mit Unicode-Textzuordnung für bessere maschinelle Auswertbarkeit und Suche.")]
        PdfA2u,//	Archivformat mit Unicode-Textzuordnung für bessere maschinelle Auswertbarkeit und Suche
        [Display(Name = "PDF/A-3a (ISO 19005-3, Level A)", ShortName = "PDF/A-3a", Description = "Archivformat wie PDF/A-2a, zusätzlich mit erlaubten eingebetteten Dateien beliebiger Typen.")]
        PdfA3a,//	Archivformat wie PDF/A-2a, zusätzlich mit erlaubten eingebetteten Dateien beliebiger Typen
        [Display(Name = "PDF/A-3b (ISO 19005-3, Level B)", ShortName = "PDF/A-3b", Description = "Archivformat wie PDF/A-2b, zusätzlich mit eingebetteten Dateien für hybride Dokumente.")]
        PdfA3b,//	Archivformat wie PDF/A-2b, zusätzlich mit eingebetteten Dateien für hybride Dokumente
        [Display(Name = "PDF/A-3u (ISO 19005-3, Level U)", ShortName = "PDF/A-3u", Description = "Archivformat mit Unicode-Anforderungen und Unterstützung für eingebettete Zusatzdateien.")]
        PdfA3u,//	Archivformat mit Unicode-Anforderungen und Unterstützung für eingebettete Zusatzdateien
        /// <summary>
        /// PDF/UA-1 is an accessibility standard, not an archiving level, although it sits in the
        /// same list as the PDF/A entries.
        /// </summary>
        [Display(Name = "PDF/UA-1 (ISO 14289-1, Barrierefreiheit)", ShortName = "PDF/UA-1", Description = "Standard für barrierefreie PDF-Dokumente mit Fokus auf strukturierte und zugängliche Inhalte.")]
        PdfUa1//	Standard für barrierefreie PDF-Dokumente mit Fokus auf strukturierte und zugängliche Inhalte
    }
}
