/*
 * Builds the column definitions for one table of the InitialCreate migration as a single anonymous
 * object, where each property holds the result of one ColumnsBuilder.Column call. The helper is
 * static and reads nothing but the builder it is given, so each call produces a fresh set of
 * definitions from the same builder. Every column names its SQL Server store type explicitly (int,
 * bit, float, datetime2 or nvarchar of a fixed length) along with its nullability. No key, default
 * value, index or other constraint is declared in this file.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using System;

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    public partial class InitialCreate : Migration
    {
        /// <summary>
        /// Takes the ColumnsBuilder for the table being created and returns the column set typed
        /// only as object, so a caller sees none of the anonymous type's properties at compile
        /// time. Each Column&lt;T&gt; call pairs a CLR type with an explicit store type: int with
        /// int, bool with bit, double with float, DateTime with datetime2, and string with
        /// nvarchar(n). Every string column also passes a maxLength equal to its n, so the model
        /// and the store type agree; for example, LcCode is nvarchar(20) with maxLength 20 and
        /// allows nulls, while OrCopyright is limited to a single character. Value-type columns
        /// marked nullable: true, such as LcCreatedBy or DtUrLote, are still declared with the
        /// non-nullable CLR type, and the nullable argument alone controls whether NULL is allowed.
        /// A null builder would fail at the first Column call.
        /// </summary>
        private static object BuildLcColumns(ColumnsBuilder table)
        {
            // Each property name in this anonymous object is the name that its column definition
            // is held under, so renaming a property changes the key for that column. Nullability
            // differs within the same kind of column: LcRowActive, DtRowActive and OrDevelopment
            // are NOT NULL bits, while OrUrActive, OrTranslated and OrGdprCompl allow nulls.
            // OrCreatedAt is the only datetime2 column that is NOT NULL. OrRetired is a NOT NULL
            // nvarchar(4), while the other four-character columns allow nulls. For any NOT NULL
            // column, an insert that omits a value has no default from this definition to fall
            // back on. LcRowVersion and DtRowVersion are ordinary nullable int columns, with no
            // concurrency setting attached here.
            return new
            {
                LcId = table.Column<int>(type: "int", nullable: false),
                LcCode = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: true),
                LcCreatedAt = table.Column<DateTime>(type: "datetime2", nullable: true),
                LcCreatedBy = table.Column<int>(type: "int", nullable: true),
                LcRowActive = table.Column<bool>(type: "bit", nullable: false),
                LcDeactivatedDt = table.Column<DateTime>(type: "datetime2", nullable: true),
                LcRowChangedDt = table.Column<DateTime>(type: "datetime2", nullable: true),
                LcDeactivatedBy = table.Column<int>(type: "int", nullable: true),
                LcConfidential = table.Column<bool>(type: "bit", nullable: false),
                DtCreatedAt = table.Column<DateTime>(type: "datetime2", nullable: true),
                DtDeactivatedDt = table.Column<DateTime>(type: "datetime2", nullable: true),
                DtRowActive = table.Column<bool>(type: "bit", nullable: false),
                DtCompleted = table.Column<bool>(type: "bit", nullable: false),
                LcCommonName = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                CdDescription = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                DtUrLote = table.Column<bool>(type: "bit", nullable: true),
                DtResult = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: true),
                DtUrPartOfSet = table.Column<bool>(type: "bit", nullable: true),
                DtUtNotified = table.Column<bool>(type: "bit", nullable: true),
                DtTrialCloseEst = table.Column<DateTime>(type: "datetime2", nullable: true),
                DtSummaryExp = table.Column<DateTime>(type: "datetime2", nullable: true),
                DtReportExp = table.Column<DateTime>(type: "datetime2", nullable: true),
                DtUrTrainingRestr = table.Column<bool>(type: "bit", nullable: false),
                DtDateApproved = table.Column<DateTime>(type: "datetime2", nullable: true),
                DtDtrStatus = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: true),
                DtType = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                DtRowVersion = table.Column<int>(type: "int", nullable: true),
                DtUrCommentRestr = table.Column<bool>(type: "bit", nullable: false),
                DtDateCompleted = table.Column<DateTime>(type: "datetime2", nullable: true),
                OrCreation = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                OrCreatedAt = table.Column<DateTime>(type: "datetime2", nullable: false),
                OrRetired = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: false),
                OrDeactivatedAt = table.Column<DateTime>(type: "datetime2", nullable: true),
                OrRowActive = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                OrDevelopment = table.Column<bool>(type: "bit", nullable: false),
                OrRowChangedAt = table.Column<DateTime>(type: "datetime2", nullable: true),
                OrNotifCountries = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                OrManufact = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                OrPriority = table.Column<int>(type: "int", nullable: true),
                OrSizeAll = table.Column<int>(type: "int", nullable: true),
                OrUrRestr = table.Column<bool>(type: "bit", nullable: false),
                OrSoloOnly = table.Column<bool>(type: "bit", nullable: false),
                OrQuicHandler = table.Column<bool>(type: "bit", nullable: false),
                OrContentNotes = table.Column<bool>(type: "bit", nullable: false),
                OrAdvContents = table.Column<bool>(type: "bit", nullable: false),
                OrUrExpFact = table.Column<bool>(type: "bit", nullable: false),
                OrUrCrude = table.Column<bool>(type: "bit", nullable: false),
                OrUrPreview = table.Column<bool>(type: "bit", nullable: false),
                OrUrPid = table.Column<bool>(type: "bit", nullable: false),
                OrUrTutorial = table.Column<bool>(type: "bit", nullable: false),
                OrRowChanged1At = table.Column<DateTime>(type: "datetime2", nullable: true),
                OrUrMsg = table.Column<bool>(type: "bit", nullable: false),
                OrMinAge = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: true),
                OrAgeInMonths = table.Column<double>(type: "float", nullable: true),
                OrUrMonitorRestr = table.Column<bool>(type: "bit", nullable: false),
                OrTechRestrictions = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                OrHardware = table.Column<bool>(type: "bit", nullable: false),
                OrAvgSpeed = table.Column<bool>(type: "bit", nullable: false),
                OrLowSpeed = table.Column<bool>(type: "bit", nullable: false),
                OrAccessType = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                OrFingerRestr = table.Column<bool>(type: "bit", nullable: false),
                OrMaxAppSpeed = table.Column<int>(type: "int", nullable: true),
                OrHomepageUrl = table.Column<string>(type: "nvarchar(30)", maxLength: 30, nullable: true),
                OrOrgType = table.Column<string>(type: "nvarchar(10)", maxLength: 10, nullable: true),
                OrOrgCode1 = table.Column<string>(type: "nvarchar(10)", maxLength: 10, nullable: true),
                LcRowVersion = table.Column<int>(type: "int", nullable: true),
                OrUrActive = table.Column<bool>(type: "bit", nullable: true),
                OrOrgCode2 = table.Column<string>(type: "nvarchar(2)", maxLength: 2, nullable: true),
                OrStatus = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                OrLanguage = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                OrCopyright = table.Column<string>(type: "nvarchar(1)", maxLength: 1, nullable: true),
                OrTranslated = table.Column<bool>(type: "bit", nullable: true),
                OrCreatedDt = table.Column<DateTime>(type: "datetime2", nullable: true),
                OrDateGdpr = table.Column<DateTime>(type: "datetime2", nullable: true),
                OrGdprCompl = table.Column<bool>(type: "bit", nullable: true),
                OrReflAssess = table.Column<double>(type: "float", nullable: true)
            };
        }
    }
}
