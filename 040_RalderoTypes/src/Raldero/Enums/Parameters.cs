/*
 * Holds parameter enums: a flags enum for working-time models and their extras, and the options
 * for how a participant proceeds. Each working-time member carries a Display with Name, ShortName,
 * GroupName and Description. The GroupName splits them into the base models Vollzeit, Teilzeit and
 * Minijob and the additional details from Schicht on. Models and extras sit in separate bits, so a
 * single value can hold a model together with any number of extras.
 */
using Raldero.Enums;
using System;
using Raldero.Types;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Raldero.Enums
{
    #region [> Allgemeine Parameter <]

    /// <summary>
    /// Every member except Vollzeit has its own bit, so a value such as Teilzeit | Samstags |
    /// Heimarbeit is 1 + 8 + 4096 = 4105. Vollzeit is 0, which is how a value with no model bit
    /// reads. HasFlag(Vollzeit) returns true for any value, so Vollzeit can only be recognised as
    /// the absence of both the Teilzeit and Minijob bits.
    /// </summary>
    [Flags()]
    public enum VermittlungArbeitszeitform {

        /// <summary>
        /// These use the standard DataAnnotations Display attribute, so Name, ShortName, GroupName
        /// and Description are read through its usual properties.
        /// </summary>
        [Display(
            Name = "Vollzeit",
            ShortName = "Vollzeit", GroupName = "Arbeitszeitmodelle",
            Description = "Vertraglich vereinbarte Arbeitszeit, die denen verleichbare Vollzeitbeschäftigter entspricht.")]
        Vollzeit = 0,
        
        [Display(
            Name = "Teilzeit",
            ShortName = "Teilzeit", GroupName = "Arbeitszeitmodelle",
            Description = "Vertraglich vereinbarte Arbeitszeit, die kürzer ist als die vergleichbarer Vollzeitbeschäftigter.")]
        Teilzeit = 1,
        
        [Display(
            Name = "Geringfügige Beschäftigung",
            ShortName = "Minijob", GroupName = "Arbeitszeitmodelle",
            Description = "Beschäftigungsverhältnis, bei dem das Arbeitsentgelt eine bestimmte Grenze (z.B. 450,00 €) nicht überschreitet.")]
        Minijob = 2,        
        
        /// <summary>
        /// From Schicht (4) on, the GroupName changes to Zusatzangaben; these bits keep doubling up
        /// to Heimarbeit at 4096, which is 2^12.
        /// </summary>
        [Display(
            Name = "Schichtarbeit",
            ShortName = "Schicht", GroupName = "Zusatzangaben",
            Description = "Die Arbeit findet regelmäßig zu verschiedenen Tageszeiten statt.")]
        Schicht = 4,
        
        [Display(
            Name = "Samstagsarbeit",
            ShortName = "samstags", GroupName = "Zusatzangaben",
            Description = "Die Arbeit findet auch samstags statt.")]
        Samstags = 8,
        
        [Display(
            Name = "Sonntagsarbeit",
            ShortName = "sonntags", GroupName = "Zusatzangaben",
            Description = "Die Arbeit findet auch sonn- und feiertags statt.")]
        Sonntags = 16,
        
        [Display(
            Name = "Nachtarbeit",
            ShortName = "Nachtarbeit", GroupName = "Zusatzangaben",
            Description = "Die Arbeit findet auch nachts statt.")]
        Nachtarbeit = 32,
        
        [Display(
            Name = "Gleitzeit",
            ShortName = "Gleitzeit", GroupName = "Zusatzangaben",
            Description = "Die Arbeitszeiten sind variabel. Es gibt jedoch Kernarbeitszeiten.")]
        Gleitzeit = 64,
        
        [Display(
            Name = "Arbeitszeitkonto",
            ShortName = "Arbeitszeitkonto", GroupName = "Zusatzangaben",
            Description = "Die Arbeitszeiten sind variabel. Es wird ein Arbeitszeitkonto geführt.")]
        Arbeitszeitkonto = 128,
        
        [Display(
            Name = "Vertrauensarbeitszeit",
            ShortName = "Vertrauen", GroupName = "Zusatzangaben",
            Description = "Die Arbeitszeiten sind variabel. Es gibt keine Kernarbeitszeiten.")]
        Vertrauen = 256,
        
        [Display(
            Name = "Kapazitätsorientierte variable Arbeitszeit",
            ShortName = "Variabel", GroupName = "Zusatzangaben",
            Description = "Die Arbeitszeiten variieren nach dem Bedarf (Arbeit auf Abruf).")]
        Variabel = 512,
        
        [Display(
            Name = "Jobsharing",
            ShortName = "Jobsharing", GroupName = "Zusatzangaben",
            Description = "Teilzeitarbeit, bei der sich mindestens 2 Arbeitnehmer die Arbeitszeiten teilen.")]
        Jobsharing = 1024,

        [Display(
            Name = "Zeiterfassung",
            ShortName = "Zeiterfassung", GroupName = "Zusatzangaben",
            Description = "Es wird eine Zeiterfassung (\"Stechuhr\") durchgeführt.")]
        Zeiterfassung = 2048,

        [Display(
            Name = "Heimarbeit",
            ShortName = "Heimarbeit", GroupName = "Zusatzangaben",
            Description = "Arbeiten von zu Hause aus (\"Homeoffice\").")]
        Heimarbeit = 4096,
        
    }

    #endregion

    #region [> Enumerationen für VM-Parameter <]

    /// <summary>
    /// The values 0 to 2 are explicit; Verbleib, staying in the measure, is 0 and so is the default
    /// of an unset field.
    /// </summary>
    public enum WeitereVorgehensweise {
        [Display(Name = "Verbleib in der Maßnahme")]
        Verbleib = 0,

        [Display(Name = "Vorzeitiger Austritt")]
        VorzeitigesEnde = 1,

        [Display(Name = "Austritt zum Ende des Abschnitts")]
        ReguläresEnde = 2,
    }

    #endregion

}
