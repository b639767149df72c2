/*
 * Builds the initial database schema for QlDataContext. Up creates six tables through the
 * MigrationBuilder and then adds five non-unique indexes, and the operations run in the order
 * listed when the migration is applied. Each table gets an int identity ID as its only primary
 * key. No table declares a foreign key, so the tables do not depend on one another and their
 * creation order carries no constraint. The indexes come last because each one names a table that
 * must already exist by then. The DbContext and Migration attributes bind the class to that
 * context and give the identifier EF Core records in its migrations history table, which keeps
 * this Up from being applied twice to the same database.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Priletra.life.data.Migrations
{
    [DbContext(typeof(QlDataContext))]
    [Migration("20250103134155_InitialCreate")]
    public partial class InitialCreate : Migration
    {
        /// <summary>
        /// EF Core calls this when the migration is applied, for example through the dotnet ef
        /// tooling or Database.Migrate. The builder only collects operations, and the SQL Server
        /// provider turns them into CREATE TABLE and CREATE INDEX statements. No column is given a
        /// default value, so every insert must supply each column marked nullable: false, except
        /// the identity ID, or the database rejects the row. Names such as USER, ADD and UPDATE are
        /// T-SQL reserved words. The provider brackets identifiers, so the columns are created as
        /// written, but hand-written SQL against them must bracket them too.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Apart from ID, only TEMPLATENAME, ROUTINGSTAGE, PLAUSIBILITYRECALCULATION,
            // CPTSIGNDATE, CPTSTARTSIGNINTENTION and WITHHOLD are required here; all other columns
            // accept NULL. The identity "1, 1" annotation gives seed 1 and step 1, so the database
            // numbers rows 1, 2, 3 and callers must not supply ID. Length limits are enforced on
            // write: a five-character FIXTURE or LOCATION fails against nvarchar(4), and
            // FIXTURETIMEZONE and INSPECTIONORDERNO hold a single character.
            // FIXTURETODEVICETIMEDIFFERENCE is stored as text of up to ten characters, not as a
            // number, and CPKLIMIT is a float, which is a double on the .NET side.
            migrationBuilder.CreateTable(
                    name: "DENOMINATOR",
                    columns: table => new
                    {
                        ID = table.Column<int>(type: "int", nullable: false).Annotation("SqlServer:Identity", "1, 1"),
                        TEMPLATEID = table.Column<int>(type: "int", nullable: true),
                        PLANID = table.Column<int>(type: "int", nullable: true),
                        TEMPLATENAME = table.Column<string>(type: "nvarchar(max)", nullable: false),
                        FIXTURE = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                        FIXTURETIMEZONE = table.Column<string>(type: "nvarchar(1)", maxLength: 1, nullable: true),
                        FIXTURETODEVICETIMEDIFFERENCE = table.Column<string>(type: "nvarchar(10)", maxLength: 10, nullable: true),
                        INSPECTIONORDERNO = table.Column<string>(type: "nvarchar(1)", maxLength: 1, nullable: true),
                        KIND = table.Column<int>(type: "int", nullable: true),
                        LASTMOVEDATE = table.Column<DateTime>(type: "datetime2", nullable: true),
                        LOCATION = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                        MEASURETEMPLATEGROUPID = table.Column<int>(type: "int", nullable: true),
                        RECORDVERSION = table.Column<string>(type: "nvarchar(max)", nullable: true),
                        ROUTINGSTAGE = table.Column<int>(type: "int", nullable: false),
                        SCOPEID = table.Column<int>(type: "int", nullable: true),
                        CPKLIMIT = table.Column<double>(type: "float", nullable: true),
                        SHARESEQUENCENO = table.Column<int>(type: "int", nullable: true),
                        SHARESC = table.Column<int>(type: "int", nullable: true),
                        SHARESTABILITYSC = table.Column<int>(type: "int", nullable: true),
                        USER = table.Column<int>(type: "int", nullable: true),
                        USERTIMESTAMP = table.Column<DateTime>(type: "datetime2", nullable: true),
                        COMPUTERTIMESTAMP = table.Column<DateTime>(type: "datetime2", nullable: true),
                        NODE = table.Column<int>(type: "int", nullable: true),
                        OPERATION = table.Column<int>(type: "int", nullable: true),
                        COMPUTER = table.Column<string>(type: "nvarchar(max)", nullable: true),
                        DUPLICATIONSOURCE = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                        SAMPLESOURCE = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                        MEASURESOURCE = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                        FLUSHPOSITIONSOURCE = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                        SETUPATTRIBUTE = table.Column<int>(type: "int", nullable: true),
                        PLAUSIBILITYRECALCULATION = table.Column<bool>(type: "bit", nullable: false),
                        CPTSTARTDATE = table.Column<DateTime>(type: "datetime2", nullable: true),
                        CPTSIGNINTENTION = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                        CPTSIGNDATE = table.Column<DateTime>(type: "datetime2", nullable: false),
                        CPTSTARTSIGNINTENTION = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: false),
                        CONTROLLIMITSTARTDATE = table.Column<DateTime>(type: "datetime2", nullable: true),
                        CONTROLLIMITSTARTSIGNINTENTION = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                        WITHHOLD = table.Column<bool>(type: "bit", nullable: false),
                        SAMPLEDATETIME = table.Column<DateTime>(type: "datetime2", nullable: true),
                        SAMPLEBY = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                        CUSTOMFIELD1 = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                        LINKAGECODE = table.Column<int>(type: "int", nullable: true)
                    },
                    constraints: table =>
                    {
                    // The key PK_DENOMINATOR covers the identity column alone. ID is therefore
                    // unique and non-null, while TEMPLATEID, PLANID and TEMPLATENAME may repeat
                    // across rows. SQL Server makes a primary key clustered by default, so rows
                    // are stored in ID order.
                    table.PrimaryKey("PK_DENOMINATOR", x => x.ID);
                });
            // Every column in this table is required, and all of them except COMPUTER are int.
            // COMPUTER is nvarchar(1), so it holds exactly one character at most.
            // IDMEASURECHARACTERISTIC, SCOPE and NODE are plain ints with no foreign key, so the
            // database accepts any integer and never checks that a matching row exists elsewhere.
            migrationBuilder.CreateTable(
                    name: "XLIMITVALUEPRIORITY",
                    columns: table => new
                    {
                        ID = table.Column<int>(type: "int", nullable: false).Annotation("SqlServer:Identity", "1, 1"),
                        IDMEASURECHARACTERISTIC = table.Column<int>(type: "int", nullable: false),
                        SCOPE = table.Column<int>(type: "int", nullable: false),
                        NODE = table.Column<int>(type: "int", nullable: false),
                        REFRESH = table.Column<int>(type: "int", nullable: false),
                        LASTMISSING = table.Column<int>(type: "int", nullable: false),
                        MUST = table.Column<int>(type: "int", nullable: false),
                        MAY = table.Column<int>(type: "int", nullable: false),
                        ADD = table.Column<int>(type: "int", nullable: false),
                        USER = table.Column<int>(type: "int", nullable: false),
                        COMPUTER = table.Column<string>(type: "nvarchar(1)", nullable: false),
                        OPERATION = table.Column<int>(type: "int", nullable: false)
                    },
                    constraints: table =>
                    {
                    // The primary key is only on the identity ID. Nothing stops two rows with the
                    // same IDMEASURECHARACTERISTIC, SCOPE and NODE.
                    table.PrimaryKey("PK_XLIMITVALUEPRIORITY", x => x.ID);
                });
            // Every column except RECORDVERSION is required, including all the DateTime columns
            // such as FIRSTINMOVE, UPDATE and PLANNEDEXECUTIONDATE, so each insert needs a
            // concrete date for each of them. Several same-named columns are typed differently
            // than in the other tables. SHARESC, SHARESTABILITYSC, WARNINGSC, ACTIONSC,
            // OUTOFCONTROLPROTOCOLSC, INTERVALNOMINALSC and INTERVALCHARTLINETHICK are nvarchar(1)
            // here instead of int. FIXTURE and LOCATION allow one character instead of four, and
            // CUSTOMFIELD1 allows four instead of fifty. For example, copying a DENOMINATOR row
            // with FIXTURE "AB12" into RESULT fails on the FIXTURE length.
            migrationBuilder.CreateTable(
                    name: "RESULT",
                    columns: table => new
                    {
                        ID = table.Column<int>(type: "int", nullable: false).Annotation("SqlServer:Identity", "1, 1"),
                        TEMPLATENAME = table.Column<string>(type: "nvarchar(max)", nullable: false),
                        RECORDVERSION = table.Column<string>(type: "nvarchar(max)", nullable: true),
                        USER = table.Column<int>(type: "int", nullable: false),
                        USERTIMESTAMP = table.Column<DateTime>(type: "datetime2", nullable: false),
                        COMPUTER = table.Column<string>(type: "nvarchar(4)", nullable: false),
                        NODE = table.Column<int>(type: "int", nullable: false),
                        OPERATION = table.Column<int>(type: "int", nullable: false),
                        COMPUTERTIMESTAMP = table.Column<DateTime>(type: "datetime2", nullable: false),
                        SHARESTORAGEUNIT = table.Column<int>(type: "int", nullable: false),
                        AUTOGROW = table.Column<int>(type: "int", nullable: false),
                        CAPABILITYMETHODID = table.Column<int>(type: "int", nullable: false),
                        CHARTLINETHICK = table.Column<int>(type: "int", nullable: false),
                        COUNTRESULTSINCAPABILITY = table.Column<int>(type: "int", nullable: false),
                        FIRSTINMOVE = table.Column<DateTime>(type: "datetime2", nullable: false),
                        KIND = table.Column<int>(type: "int", nullable: false),
                        PLOTAREABOXES = table.Column<string>(type: "nvarchar(max)", nullable: false),
                        PLOTAREABOXESLAYOUTANCHOR = table.Column<string>(type: "nvarchar(max)", nullable: false),
                        ROUTINGSTAGE = table.Column<int>(type: "int", nullable: false),
                        SCOPEID = table.Column<int>(type: "int", nullable: false),
                        SHARESEQUENCENO = table.Column<int>(type: "int", nullable: false),
                        INTERVALBEHAVIOUR = table.Column<int>(type: "int", nullable: false),
                        INTERVALSETUPATTRIBUTEID = table.Column<int>(type: "int", nullable: false),
                        LINKAGECODE = table.Column<int>(type: "int", nullable: false),
                        SHARESC = table.Column<string>(type: "nvarchar(1)", nullable: false),
                        INSPECTIONPROCEDUREID = table.Column<int>(type: "int", nullable: false),
                        SAMPLINGDOOF = table.Column<int>(type: "int", nullable: false),
                        SHARESTABILITYSC = table.Column<string>(type: "nvarchar(1)", nullable: false),
                        WARNINGSC = table.Column<string>(type: "nvarchar(1)", nullable: false),
                        ACTIONSC = table.Column<string>(type: "nvarchar(1)", nullable: false),
                        OUTOFCONTROLPROTOCOLSC = table.Column<string>(type: "nvarchar(1)", nullable: false),
                        FIXTURE = table.Column<string>(type: "nvarchar(1)", nullable: false),
                        FIXTURETIMEZONE = table.Column<string>(type: "nvarchar(1)", nullable: false),
                        FIXTURETODEVICETIMEDIFFERENCE = table.Column<string>(type: "nvarchar(10)", nullable: false),
                        LOCATION = table.Column<string>(type: "nvarchar(1)", nullable: false),
                        GROUPCPT = table.Column<int>(type: "int", nullable: false),
                        GROUPCONTROLLIMIT = table.Column<int>(type: "int", nullable: false),
                        Locking = table.Column<int>(type: "int", nullable: false),
                        INTERVALNOMINALSC = table.Column<string>(type: "nvarchar(1)", nullable: false),
                        INTERVALCHARTLINETHICK = table.Column<string>(type: "nvarchar(1)", nullable: false),
                        INTERVALSHARESUPPLEMENTID = table.Column<int>(type: "int", nullable: false),
                        INTERVALSHARESEQUENCENO = table.Column<int>(type: "int", nullable: false),
                        INTERVALSHARECALCULATION = table.Column<int>(type: "int", nullable: false),
                        PLAUSIBILITYRECALCULATION = table.Column<bool>(type: "bit", nullable: false),
                        MEASURETEMPLATEGROUPID = table.Column<int>(type: "int", nullable: false),
                        CPTSTARTDATE = table.Column<DateTime>(type: "datetime2", nullable: false),
                        CPTSIGNINTENTION = table.Column<string>(type: "nvarchar(4)", nullable: false),
                        CPTSIGNDATE = table.Column<DateTime>(type: "datetime2", nullable: false),
                        CPTSTARTSIGNINTENTION = table.Column<string>(type: "nvarchar(4)", nullable: false),
                        CONTROLLIMITSTARTDATE = table.Column<DateTime>(type: "datetime2", nullable: false),
                        CONTROLLIMITSTARTSIGNINTENTION = table.Column<string>(type: "nvarchar(4)", nullable: false),
                        MEASURECHANGEDATE = table.Column<DateTime>(type: "datetime2", nullable: false),
                        LASTMOVEDATE = table.Column<DateTime>(type: "datetime2", nullable: false),
                        MEASUREDCHARCHANGEDATE = table.Column<DateTime>(type: "datetime2", nullable: false),
                        MEASUREDEVICECHANGEDATE = table.Column<DateTime>(type: "datetime2", nullable: false),
                        CONTEXTPROPERTYCHANGEDATE = table.Column<DateTime>(type: "datetime2", nullable: false),
                        UPDATE = table.Column<DateTime>(type: "datetime2", nullable: false),
                        PLANID = table.Column<int>(type: "int", nullable: false),
                        PLANNEDEXECUTIONDATE = table.Column<DateTime>(type: "datetime2", nullable: false),
                        CUSTOMFIELD1 = table.Column<string>(type: "nvarchar(4)", nullable: false),
                        WITHHOLD = table.Column<bool>(type: "bit", nullable: false)
                    },
                    constraints: table =>
                    {
                    // As in the other tables, the key is the identity ID alone. Rows sharing
                    // TEMPLATENAME, PLANID or SCOPEID are all allowed.
                    table.PrimaryKey("PK_RESULT", x => x.ID);
                });

            // This is the smallest table: an identity ID plus a required TEMPLATENAME of unbounded
            // length. An insert therefore needs only a non-null TEMPLATENAME, and an empty string
            // is accepted because no check constraint is declared.
            migrationBuilder.CreateTable(
                    name: "AMPARAMETER",
                    columns: table => new
                    {
                        ID = table.Column<int>(type: "int", nullable: false).Annotation("SqlServer:Identity", "1, 1"),
                        TEMPLATENAME = table.Column<string>(type: "nvarchar(max)", nullable: false)
                    },
                    constraints: table =>
                    {
                    // The primary key on ID is the only uniqueness rule, so the same TEMPLATENAME
                    // may appear in many rows.
                    table.PrimaryKey("PK_AMPARAMETER", x => x.ID);
                });

            // Required here are all columns except RECORDVERSION and the six nullable ints
            // NOMINALSC, WARNINGSC, ACTIONSC, OUTOFCONTROLPROTOCOLSC, SHARESC and
            // SHARESTABILITYSC. Those same SC columns are nvarchar(1) and required in RESULT, so
            // values moved between the two tables need converting. The table also has MODELID,
            // DUPLICATIONSTATION and LATESTINMOVE, which are not among the columns of RESULT.
            // FIXTURE and LOCATION allow four characters, while FIXTURETIMEZONE and
            // INSPECTIONORDERNO allow one.
            migrationBuilder.CreateTable(
                    name: "PANALYSIS",
                    columns: table => new
                    {
                        ID = table.Column<int>(type: "int", nullable: false).Annotation("SqlServer:Identity", "1, 1"),
                        TEMPLATENAME = table.Column<string>(type: "nvarchar(max)", nullable: false),
                        RECORDVERSION = table.Column<string>(type: "nvarchar(max)", nullable: true),
                        USER = table.Column<int>(type: "int", nullable: false),
                        USERTIMESTAMP = table.Column<DateTime>(type: "datetime2", nullable: false),
                        COMPUTER = table.Column<string>(type: "nvarchar(4)", nullable: false),
                        NODE = table.Column<int>(type: "int", nullable: false),
                        OPERATION = table.Column<int>(type: "int", nullable: false),
                        COMPUTERTIMESTAMP = table.Column<DateTime>(type: "datetime2", nullable: false),
                        MODELID = table.Column<int>(type: "int", nullable: false),
                        SETUPATTRIBUTE = table.Column<int>(type: "int", nullable: false),
                        NOMINALSC = table.Column<int>(type: "int", nullable: true),
                        PLOTAREABOXES = table.Column<string>(type: "nvarchar(max)", nullable: false),
                        PLOTAREABOXESLAYOUTANCHOR = table.Column<string>(type: "nvarchar(max)", nullable: false),
                        WARNINGSC = table.Column<int>(type: "int", nullable: true),
                        ACTIONSC = table.Column<int>(type: "int", nullable: true),
                        OUTOFCONTROLPROTOCOLSC = table.Column<int>(type: "int", nullable: true),
                        KIND = table.Column<int>(type: "int", nullable: false),
                        SHARESEQUENCENO = table.Column<int>(type: "int", nullable: false),
                        INTERVALBEHAVIOUR = table.Column<int>(type: "int", nullable: false),
                        INTERVALSETUPATTRIBUTEID = table.Column<int>(type: "int", nullable: false),
                        LINKAGECODE = table.Column<int>(type: "int", nullable: false),
                        SHARESC = table.Column<int>(type: "int", nullable: true),
                        INSPECTIONPROCEDUREID = table.Column<int>(type: "int", nullable: false),
                        LASTMOVEDATE = table.Column<DateTime>(type: "datetime2", nullable: false),
                        SCOPEID = table.Column<int>(type: "int", nullable: false),
                        ROUTINGSTAGE = table.Column<int>(type: "int", nullable: false),
                        CAPABILITYMETHODID = table.Column<int>(type: "int", nullable: false),
                        SAMPLINGDOF = table.Column<int>(type: "int", nullable: false),
                        AUTOGROW = table.Column<int>(type: "int", nullable: false),
                        COUNTRESULTSINCAPABILITY = table.Column<int>(type: "int", nullable: false),
                        LATESTINMOVE = table.Column<DateTime>(type: "datetime2", nullable: false),
                        SHARESTORAGEUNIT = table.Column<int>(type: "int", nullable: false),
                        CHARTLINETHICK = table.Column<int>(type: "int", nullable: false),
                        SHARESTABILITYSC = table.Column<int>(type: "int", nullable: true),
                        PLANID = table.Column<int>(type: "int", nullable: false),
                        DUPLICATIONSTATION = table.Column<int>(type: "int", nullable: false),
                        FIXTURE = table.Column<string>(type: "nvarchar(4)", nullable: false),
                        FIXTURETIMEZONE = table.Column<string>(type: "nvarchar(1)", nullable: false),
                        FIXTURETODEVICETIMEDIFFERENCE = table.Column<string>(type: "nvarchar(10)", nullable: false),
                        INSPECTIONORDERNO = table.Column<string>(type: "nvarchar(1)", nullable: false),
                        LOCATION = table.Column<string>(type: "nvarchar(4)", nullable: false),
                        MEASURETEMPLATEGROUPID = table.Column<int>(type: "int", nullable: false),
                        Locking = table.Column<int>(type: "int", nullable: false),
                        WITHHOLD = table.Column<bool>(type: "bit", nullable: false)
                    },
                    constraints: table =>
                    {
                    // The key PK_PANALYSIS is on the identity ID only. TEMPLATENAME gets a
                    // separate non-unique index further down.
                    table.PrimaryKey("PK_PANALYSIS", x => x.ID);
                });
            // Only RECORDVERSION, the four uniqueidentifier source columns, SETUPATTRIBUTE and
            // NOMINALSC accept NULL; all other columns are required. CPLIMIT is an int while
            // CPKLIMIT is a float. In DENOMINATOR the same CPKLIMIT is nullable, so a NULL read
            // there cannot be written here unchanged. WARNINGSC, ACTIONSC and
            // OUTOFCONTROLPROTOCOLSC are required ints here, unlike their nullable counterparts in
            // PANALYSIS. CUSTOMFIELD1 is nvarchar(50) even though no maxLength argument is passed,
            // because the type string alone sets the column size.
            migrationBuilder.CreateTable(
                    name: "NETFORMULA",
                    columns: table => new
                    {
                        ID = table.Column<int>(type: "int", nullable: false).Annotation("SqlServer:Identity", "1, 1"),
                        TEMPLATENAME = table.Column<string>(type: "nvarchar(max)", nullable: false),
                        RECORDVERSION = table.Column<string>(type: "nvarchar(max)", nullable: true),
                        USER = table.Column<int>(type: "int", nullable: false),
                        USERTIMESTAMP = table.Column<DateTime>(type: "datetime2", nullable: false),
                        COMPUTER = table.Column<string>(type: "nvarchar(4)", nullable: false),
                        NODE = table.Column<int>(type: "int", nullable: false),
                        OPERATION = table.Column<int>(type: "int", nullable: false),
                        COMPUTERTIMESTAMP = table.Column<DateTime>(type: "datetime2", nullable: false),
                        DUPLICATIONSOURCE = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                        SAMPLESOURCE = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                        MEASURESOURCE = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                        FLUSHPOSITIONSOURCE = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                        SETUPATTRIBUTE = table.Column<int>(type: "int", nullable: true),
                        NOMINALSC = table.Column<int>(type: "int", nullable: true),
                        CHARTLINETHICK = table.Column<int>(type: "int", nullable: false),
                        INSPECTIONPROCEDUREID = table.Column<int>(type: "int", nullable: false),
                        CAPABILITYALGORITHM = table.Column<int>(type: "int", nullable: false),
                        CPLIMIT = table.Column<int>(type: "int", nullable: false),
                        CPKLIMIT = table.Column<double>(type: "float", nullable: false),
                        Locking = table.Column<int>(type: "int", nullable: false),
                        WARNINGSC = table.Column<int>(type: "int", nullable: false),
                        ACTIONSC = table.Column<int>(type: "int", nullable: false),
                        OUTOFCONTROLPROTOCOLSC = table.Column<int>(type: "int", nullable: false),
                        CPTSTARTDATE = table.Column<DateTime>(type: "datetime2", nullable: false),
                        CPTSIGNINTENTION = table.Column<string>(type: "nvarchar(4)", nullable: false),
                        CPTSIGNDATE = table.Column<DateTime>(type: "datetime2", nullable: false),
                        CPTSTARTSIGNINTENTION = table.Column<string>(type: "nvarchar(4)", nullable: false),
                        CONTROLLIMITSTARTDATE = table.Column<DateTime>(type: "datetime2", nullable: false),
                        CONTROLLIMITSTARTSIGNINTENTION = table.Column<string>(type: "nvarchar(4)", nullable: false),
                        WITHHOLD = table.Column<bool>(type: "bit", nullable: false),
                        SAMPLEDATETIME = table.Column<DateTime>(type: "datetime2", nullable: false),
                        SAMPLEBY = table.Column<string>(type: "nvarchar(4)", nullable: false),
                        MEASUREDATETIME = table.Column<DateTime>(type: "datetime2", nullable: false),
                        MEASUREINTENTION = table.Column<string>(type: "nvarchar(4)", nullable: false),
                        LASTUPDATE = table.Column<DateTime>(type: "datetime2", nullable: false),
                        LASTTIMERECALC = table.Column<DateTime>(type: "datetime2", nullable: false),
                        GROUPCPT = table.Column<int>(type: "int", nullable: false),
                        GROUPCONTROLLIMIT = table.Column<int>(type: "int", nullable: false),
                        INTERVALSETUPATTRIBUTEID = table.Column<int>(type: "int", nullable: false),
                        INTERVALNOMINALSC = table.Column<int>(type: "int", nullable: false),
                        INTERVALCHARTLINETHICK = table.Column<int>(type: "int", nullable: false),
                        INTERVALBEHAVIOUR = table.Column<int>(type: "int", nullable: false),
                        PLOTAREABOXES = table.Column<string>(type: "nvarchar(max)", nullable: false),
                        PLOTAREABOXESLAYOUTANCHOR = table.Column<string>(type: "nvarchar(max)", nullable: false),
                        SAMPLINGDOOF = table.Column<int>(type: "int", nullable: false),
                        CUSTOMFIELD1 = table.Column<string>(type: "nvarchar(50)", nullable: false),
                        LINKAGECODE = table.Column<int>(type: "int", nullable: false)
                    },
                    constraints: table =>
                    {
                    // The primary key is on ID alone. The index named with a _PK suffix below is a
                    // separate, ordinary index.
                    table.PrimaryKey("PK_NETFORMULA", x => x.ID);
                });
            // This adds a non-unique index on the nullable TEMPLATEID column. Many rows may share
            // one TEMPLATEID, and rows whose TEMPLATEID is NULL are also entered in the index.
            // Despite the _PK suffix, it does not change the primary key, which stays
            // PK_DENOMINATOR on ID.
            migrationBuilder.CreateIndex(
                    name: "IDX_DENOMINATOR_TEMPLATEID_PK",
                    table: "DENOMINATOR",
                    column: "TEMPLATEID");

            // This adds a non-unique index on PANALYSIS.TEMPLATENAME, so repeated template names
            // are still accepted. Any later migration that drops or alters the index must use this
            // exact name.
            migrationBuilder.CreateIndex(
        name: "IDX_PANALYSIS_TEMPLATENAME",
        table: "PANALYSIS",
        column: "TEMPLATENAME");
            // This adds a non-unique index on RESULT.TEMPLATENAME. It places no uniqueness rule on
            // the column, so two results with the same template name can both be inserted.
            migrationBuilder.CreateIndex(
                    name: "IDX_RESULT_TEMPLATENAME",
                    table: "RESULT",
                    column: "TEMPLATENAME");

            // This index uses the IX_ prefix where its siblings use IDX_. Index names are only
            // labels to the database, but code that drops or rebuilds the index must refer to it
            // by this spelling.
            migrationBuilder.CreateIndex(
                    name: "IX_AMPARAMETER_TEMPLATENAME",
                    table: "AMPARAMETER",
                    column: "TEMPLATENAME");

            // This adds an ordinary non-unique index on NETFORMULA.TEMPLATENAME, despite its name.
            // The table's primary key stays PK_NETFORMULA on ID, and duplicate TEMPLATENAME values
            // remain allowed.
            migrationBuilder.CreateIndex(
                    name: "IDX_NETFORMULA_TEMPLATENAME_PK",
                    table: "NETFORMULA",
                    column: "TEMPLATENAME");
        }


    }
}
