/*
 * Lists the modes of the Leistungen page. The first four carry Display2 titles with German
 * descriptions, and Person also carries DisplayAuftragstyp labels for two Auftragstyp values. The
 * last six names are aliases that share existing values.
 */
using Raldero.Infrastructure.Messages;
using Priletra.life.Classes;
using System.Runtime.CompilerServices;
using System.Windows;
using Raldero.Enums;
using Priletra.life.data.EntityClasses;
using Raldero.Types.Enums;
using Priletra.life.Forms.Catering;
using Priletra.life.Controls.Zielzuordnung.DbDataItemViewModels;
using Priletra.life.Managers;
using Priletra.life.Content.Doku.OtherDataItem;
using Priletra.life.Controls;
using DevExpress.Xpf.Core;
using DevExpress.Utils;
using Raldero.Infrastructure.Packages.Orm;
using Priletra.life.Managers.Routine;
using Priletra.life.Controls.Zielzuordnung;
using Priletra.life.Managers.Preferences;
using Raldero.Notification;
using Priletra.life.Content.ShortNews;
using Priletra.life.Configurator.Tools;
using Priletra.life.Content.Auftrag.Akquise;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Types;
using Raldero.Types.Attributes;

namespace Priletra.life.Content.Doku
{
    public enum LeistungenPageMode
    {
		[DisplayAuftragstyp(Auftragstyp.AssistenzInteraktiv, "Leistungen (AsA flex)")]
		[DisplayAuftragstyp(Auftragstyp.AssistenzinteraktivPersonbezogen, "Leistungen (AsA flex)")]
		[Display2("Leistungen", "Dieser Programmbereich gestattet das Dokumentieren von erbrachten Leistungen von Personen.")]
        Person,

		[Display2("Leistungen (Auftrag)", "Dieser Programmbereich gestattet das Dokumentieren von erbrachten Leistungen von Aufträgen.")]
		Auftrag,

		[Display2("Leistungsübersicht", "Dieser Programmbereich gestattet das Dokumentieren von erbrachten Leistungen von mehreren Personen.")]
		Allgemein,

        [Display2("Leistungsübersicht (Auftrag)", "Dieser Programmbereich gestattet das Dokumentieren von erbrachten Leistungen von mehreren Personen eines Auftrags.")]
        AuftragOverview,

        // the modes that the Leistungserfassung pages, their view models and callers name
        AuftragLeistung,
        /// <summary>
        /// Members from AuftragLeistung on carry no attributes and take implicit values counting on
        /// from AuftragOverview (3), so AuftragLeistung is 4 and this member 5; inserting or
        /// reordering a member shifts every later value and the aliases with it.
        /// </summary>
        AuftragPersonLeistungen,
        FilteredTn,
        Mandant,
        Maßnahme,
        OrgaVorgang,
        PersonLeistung,
        Produktprojekt,
        SingleTn,
        SingleUnterrichtEntry,
        StandaloneDialog,
        Teilnahme,
        TeilnahmeLeistung,
        Teilnehmer,
        Trainingsgruppe,

        // the names by which the menu (Massnahme, Filter), the page (Tnk, Global) and its view model
        // (SingleTn, FilteredTn, Project, and Intern in the hand-over to invoicing) call the same three modes
        Tnk = SingleTn,
        Intern = SingleTn,
        /// <summary>
        /// Massnahme, being equal to SingleTn, is distinct from Maßnahme, which has its own value
        /// 8.
        /// </summary>
        Massnahme = SingleTn,
        Global = FilteredTn,
        Filter = FilteredTn,
        Project = AuftragOverview,

    }
}
