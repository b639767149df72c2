/*
 * Publishes a user's or a group's fields to a ListLabel instance as variables named under a dotted
 * prefix, each one going through LlVariablesAdd with the UsedIdentifiers list. For a user, the
 * account fields are added first, and then an employee record is resolved so that personal fields
 * can follow. Regular users are loaded from the database, and two fixed acronyms get an in-memory
 * record instead.
 */
using evrilix.Reporting;
using DevExpress.Data.Filtering;
using DevExpress.Data.Linq;
using DevExpress.Data.Linq.Helpers;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.RichEdit;
using Microsoft.EntityFrameworkCore;
using Raldero.connect.core;
using Raldero.connect.core.DataModels;
using Raldero.connect.core.Identity;
using Priletra.life.Components.basic;
using Priletra.life.Components.Terminplaner.Appointments;
using Priletra.life.Datenaustausch.Utility;
using Priletra.life.Infrastructure.Definitions;
using Priletra.life.Infrastructure.Litera;
using Priletra.life.Printing.PrintField;
using Priletra.life.Printing.PrintModels;
using Priletra.life.Printing.Support;
using Priletra.life.Types;
using Priletra.life.Types.GridDef;
using System.Drawing;
using System.Linq;
using System.Security;
using System.Windows;
using System.Xml.Serialization;
using Color = System.Drawing.Color;
using Thread = System.Threading.Thread;

namespace Priletra.life.Printing;

using prt = PrintManager;

public partial class PrintManager
		: IDisposable
{
    #region *** ListLabel Variables ***
    #region Support methods
    /// <summary>
    /// Any other user type with an unmatched acronym gets only the account variables, with no
    /// personal data.
    /// </summary>
    private static void LlVariablesAddEntity(ListLabel LL, string[] UsedIdentifiers, string prefix, QlUser item, string? HelpText = default, bool UseCompatibilityEntries = false)
    {
        LlVariablesAdd(LL, UsedIdentifiers, prefix + ".Benutzername", item.UserName);
        LlVariablesAdd(LL, UsedIdentifiers, prefix + ".ID", item.UserId);
        LlVariablesAdd(LL, UsedIdentifiers, prefix + ".Kürzel", item.Acronym);
        LlVariablesAdd(LL, UsedIdentifiers, prefix + ".IstAdmin", item.IsClientAdmin);
        LlVariablesAdd(LL, UsedIdentifiers, prefix + ".IstGlobalAdmin", item.IsGlobalAdmin);
        // This is filled from Id, while ".ID" above carries UserId.
        LlVariablesAdd(LL, UsedIdentifiers, prefix + ".ExterneBenutzerID", item.Id);

        #region *** Benutzer mit Personendaten  ***
        data.EntityClasses.Mitarbeiter? BenutzerMitarbeiter = null;
        if (item.Type == UserType.User)
        {
            // The data context is disposed when the method ends, after the employee record has
            // been fully loaded.
            using var context = ConnectionManager.NewDataContext(nameof(LlVariablesAddEntity));
            // Single throws if no employee, or more than one, has this UserId. Only addresses and
            // reference numbers not marked deleted are loaded with the record.
            BenutzerMitarbeiter = context.Mitarbeiter.Include(p => p.Foto)
                .Include(p => p.Referenznummern.Where(r => r.TechDaten.Geloescht == false))
                .Include(p => p.Adressen.Where(r => r.TechDaten.Geloescht == false))
                .Single(p => p.ID == item.UserId);
        }
        else if (item.Acronym == "NSUP")
        {
            // The record is built in memory and never saved, so only its Name is set.
            BenutzerMitarbeiter = new data.EntityClasses.Mitarbeiter { Name = new data.ValueTypeClasses.NameType { Anrede = "Herr", Vorname = "Seltania", Nachname = "Support" } };
        }
        else if (item.Acronym == "ADM")
        {
            BenutzerMitarbeiter = new data.EntityClasses.Mitarbeiter { Name = new data.ValueTypeClasses.NameType { Anrede = "Herr", Nachname = "Administrator" } };
        }
        if (BenutzerMitarbeiter is not null)
        {
            LlVariablesAdd(LL, UsedIdentifiers, prefix + ".IstLehrkraft", BenutzerMitarbeiter.IstLehrkraft);
            LlVariablesAdd(LL, UsedIdentifiers, prefix + ".Ausstiegsgrund", BenutzerMitarbeiter.Ausstiegsgrund);
            // Nests the personal data under the prefix, for example "Benutzer.Personendaten" when
            // the prefix is "Benutzer".
            LlVariablesAddEntity(LL, UsedIdentifiers, prefix + ".Personendaten", BenutzerMitarbeiter);
        }
        #endregion
    }

    /// <summary>
    /// A null group still registers every variable name, each with a null value, so templates keep
    /// resolving them.
    /// </summary>
    private static void LlVariablesAddEntity(ListLabel LL, string[] UsedIdentifiers, string prefix, GruppePrintModel? item, string? HelpText = default)
    {
        LlVariablesAdd(LL, UsedIdentifiers, prefix + ".Id", item?.Id, "Die internen Identifikationsnummer.");

        LlVariablesAdd(LL, UsedIdentifiers, prefix + ".Bezeichnung", item?.Bezeichnung, "Der Name der Gruppe.");
        // Null-conditional access passes null here when the group itself is null.
        LlVariablesAddMerkmale(LL, UsedIdentifiers, prefix + ".Merkmale", item?.Merkmale);

    }

    #endregion
    #endregion
}
