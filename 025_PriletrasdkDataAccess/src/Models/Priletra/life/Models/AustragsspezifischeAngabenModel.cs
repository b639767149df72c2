/*
 * Groups measure-specific details for a participation: AustragsspezifischeAngabenModel holds one
 * optional sub-model per kind of measure. Each sub-model carries only the fields of its own kind,
 * and any of the four properties may be null.
 */
using System;
using Priletra.sdk.DataAccess.Models.ValueTypes;


namespace Priletra.sdk.DataAccess.Models.Priletra.life.Models
{
    public class AustragsspezifischeAngabenModel
    {
        public MaßnahmespezifischeAngabenAGHModel AGH { get; set; }
        public MaßnahmespezifischeAngabenabHModel abH { get; set; }
        public MaßnahmespezifischeAngabenBaEAuWModel BaE_AuW { get; set; }
        public MaßnahmespezifischeAngbenDTZModel DTZ { get; set; }
    }

    /// <summary>
    /// Amounts as nullable decimals, a place of work as string and int, an address, a job title,
    /// and a Zeitraum for the DKZ value.
    /// </summary>
    public class MaßnahmespezifischeAngabenAGHModel
    {
        public decimal? Mae { get; set; }
        public decimal? Fahrkosten { get; set; }
        public string DurchführendeStelle { get; set; }
        public int? Einsatzstelle { get; set; }
        public AnschriftModel Adresse { get; set; }
        public string Berufsbezeichnung { get; set; }
        public string DKZ { get; set; }
        public Zeitraum DkzZeitraum { get; set; }
    }

    /// <summary>
    /// Hours appear twice: StundenGesamt as text and SollStunden as a nullable double.
    /// </summary>
    public class MaßnahmespezifischeAngabenabHModel
    {
        public string StundenGesamt { get; set; }
        public string Förderbereich { get; set; }
        public string Verteilung { get; set; }
        public bool? SozialpädagogischeBetreuung { get; set; }
        public bool? BerufspraktischeInhalte { get; set; }
        public double? SollStunden { get; set; }
    }

    /// <summary>
    /// Only two nullable fields: whether BVB was completed and its duration.
    /// </summary>
    public class MaßnahmespezifischeAngabenBaEAuWModel
    {
        public bool? BVBAbsolviert { get; set; }
        public int? BvBDauer { get; set; }
    }

    /// <summary>
    /// Test date, sheet number and a registration status kept as a raw nullable int.
    /// </summary>
    public class MaßnahmespezifischeAngbenDTZModel
    {
        public DateTime? TestDatum { get; set; }
        public string Bogennummer { get; set; }
        public int? AnmeldungsStatus { get; set; }
    }
}
