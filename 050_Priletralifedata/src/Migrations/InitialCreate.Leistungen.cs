/*
 * Creates the Leistungen table in a single EF Core migration step. Up makes one CreateTable call
 * that declares well over a hundred columns and, in its constraints lambda, a primary key on ID
 * plus six foreign keys. Four of the foreign keys point at tables in the QBASE schema and two
 * point at a Leistungen table in the ZALLELIO schema. All of those tables and their ID columns
 * must therefore exist before Up runs, or creating the constraints fails. Every column is
 * non-nullable and none has a default value, so each row written later must supply a value for
 * every column.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    public partial class InitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // No schema argument is passed, so the table is created in the model's default schema,
            // which need not be either schema named by the foreign keys. Each type string is
            // written into the CREATE TABLE statement unchanged. PersonId is used by ID, PersonID,
            // Kostenstelle and OriginalLeistungId, and TrainId is used by TeilnahmeverlaufID, so
            // both names must already exist as types in the database. Most date and time values,
            // such as _InsertDate, _EditTime, _LockDate or _Startdate, are stored as nvarchar(max)
            // text, so the database sorts and compares them as strings. Only TUI47PKDatum and
            // TUI49Diverse through TUI51Diverse are datetime2. C# bool maps to bit and double maps
            // to float.
            migrationBuilder.CreateTable(
                name: "Leistungen",
                columns: table => new
                {
                    ID = table.Column<string>(type: "PersonId", nullable: false),
                    _Version = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    _UserDesktop = table.Column<bool>(type: "bit", nullable: false),
                    _Operator = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    _EditBusinessRole = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    _InsertDate = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    _InsertOperator = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    _EditDate = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    _EditTime = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    _EditOperator = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    _InsertTime = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    _RepeatCount = table.Column<int>(type: "int", nullable: false),
                    _MasterId = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    _Priority = table.Column<int>(type: "int", nullable: false),
                    _MessageText = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    _MessageTime = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    _MessageDate = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    _DONOTACTDATE = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    _DONOTACT = table.Column<int>(type: "int", nullable: false),
                    _UpdCtr = table.Column<int>(type: "int", nullable: false),
                    _Conflict = table.Column<int>(type: "int", nullable: false),
                    _LockBy = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    _LockDate = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    _FromBase = table.Column<bool>(type: "bit", nullable: false),
                    _Unchanged = table.Column<bool>(type: "bit", nullable: false),
                    _Startdate = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    _Enddate = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    ChangeOperator = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    TeilnahmeverlaufID = table.Column<string>(type: "TrainId", nullable: false),
                    AuftragID = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    PersonID = table.Column<string>(type: "PersonId", nullable: false),
                    Code21 = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Code4 = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Code23 = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Code24 = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Code122 = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Konto = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    _AccessCode = table.Column<int>(type: "int", nullable: false),
                    SendLock = table.Column<bool>(type: "bit", nullable: false),
                    Code186 = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    ChangeOperatorDate = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    LoginLock = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    LoginLockDate = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    DeleteOperator = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    DeleteOperatorDate = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Code62 = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Code9 = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    PASSIVLEISTUNG = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    StichtagTeImport = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    LeistungAp3 = table.Column<bool>(type: "bit", nullable: false),
                    Status = table.Column<int>(type: "int", nullable: false),
                    LoginCheck = table.Column<bool>(type: "bit", nullable: false),
                    NeedsErfinderAsp = table.Column<bool>(type: "bit", nullable: false),
                    IgnoreErfinderAsp = table.Column<bool>(type: "bit", nullable: false),
                    ActualViewState = table.Column<int>(type: "int", nullable: false),
                    StartCarriedOut = table.Column<bool>(type: "bit", nullable: false),
                    OldHour = table.Column<double>(type: "float", nullable: false),
                    NewHour = table.Column<double>(type: "float", nullable: false),
                    Code619 = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Kostenstelle = table.Column<string>(type: "PersonId", nullable: false),
                    Code631 = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Code632 = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Code153 = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    IGNORE = table.Column<int>(type: "int", nullable: false),
                    RELEASE = table.Column<bool>(type: "bit", nullable: false),
                    OriginalLeistungId = table.Column<string>(type: "PersonId", nullable: false),
                    Code619A = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Code62A = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Code553 = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Code554 = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Code555 = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Code556 = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Code557 = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Code558 = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Code632G = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    ChangeOperatorStat = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    ChangeOperatorDateStat = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    ForeNameCaller = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    SurNameCaller = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Code4Caller = table.Column<int>(type: "int", nullable: false),
                    Code23Caller = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    NoTuIDevelopment = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    ForbiddenSendEmail = table.Column<bool>(type: "bit", nullable: false),
                    TUI01Notice = table.Column<string>(type: "nvarchar(max)", maxLength: 440, nullable: false),
                    TUI02Code623 = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    TUI08Code621 = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    TUI06Diverse = table.Column<string>(type: "nvarchar(max)", maxLength: 220, nullable: false),
                    TUI07Code623 = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    TUI09Inforge = table.Column<int>(type: "int", nullable: false),
                    TUI10Diverse = table.Column<string>(type: "nvarchar(max)", maxLength: 110, nullable: false),
                    TUI12Code623 = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    TUI13Code609 = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    TUI16Erwerbstaetig = table.Column<int>(type: "int", nullable: false),
                    TUI17Diverse = table.Column<string>(type: "nvarchar(max)", maxLength: 110, nullable: false),
                    TUI20ErfinderNnwKompetenzen = table.Column<int>(type: "int", nullable: false),
                    TUI21Diverse = table.Column<string>(type: "nvarchar(max)", maxLength: 440, nullable: false),
                    TUI22Diverse = table.Column<string>(type: "nvarchar(max)", maxLength: 16, nullable: false),
                    TUI23Diverse = table.Column<bool>(type: "bit", nullable: false),
                    TUI27Diverse = table.Column<bool>(type: "bit", nullable: false),
                    TUI28Diverse = table.Column<bool>(type: "bit", nullable: false),
                    TUI29Diverse = table.Column<int>(type: "int", nullable: false),
                    TUI30ErfinderFoerderwert = table.Column<double>(type: "float", nullable: false),
                    TUI31ErfinderBonus = table.Column<double>(type: "float", nullable: false),
                    TUI32ErfinderEgk = table.Column<double>(type: "float", nullable: false),
                    TUI35FillDiverse = table.Column<bool>(type: "bit", nullable: false),
                    TUI36Diverse = table.Column<bool>(type: "bit", nullable: false),
                    TUI37Diverse = table.Column<int>(type: "int", nullable: false),
                    TUI38Diverse = table.Column<bool>(type: "bit", nullable: false),
                    TUI39Diverse = table.Column<string>(type: "nvarchar(max)", maxLength: 32, nullable: false),
                    TUI40SchleusenteilnahmeId = table.Column<string>(type: "nvarchar(max)", maxLength: 110, nullable: false),
                    TUI41SchleusenteilnahmeDatum = table.Column<string>(type: "nvarchar(max)", maxLength: 12, nullable: false),
                    TUI43Diverse = table.Column<bool>(type: "bit", nullable: false),
                    TUI44Diverse = table.Column<bool>(type: "bit", nullable: false),
                    TUI45Diverse = table.Column<bool>(type: "bit", nullable: false),
                    TUI46Diverse = table.Column<bool>(type: "bit", nullable: false),
                    TUI47PKDatum = table.Column<DateTime>(type: "datetime2", nullable: false),
                    TUI48RDataStatus = table.Column<int>(type: "int", nullable: false),
                    TUI49Diverse = table.Column<DateTime>(type: "datetime2", nullable: false),
                    TUI50Diverse = table.Column<DateTime>(type: "datetime2", nullable: false),
                    TUI51Diverse = table.Column<DateTime>(type: "datetime2", nullable: false),
                    TUI52Diverse = table.Column<string>(type: "nvarchar(max)", maxLength: 330, nullable: false),
                    TUI53ErfinderEgk = table.Column<double>(type: "float", nullable: false),
                    TUI59Diverse = table.Column<int>(type: "int", nullable: false),
                    TUI60spezielleBEvtlImport = table.Column<int>(type: "int", nullable: false),
                    TUI61Diverse = table.Column<bool>(type: "bit", nullable: false),
                    TUI62Code502 = table.Column<string>(type: "nvarchar(max)", nullable: false)
                },
                constraints: table =>
                {
                    // ID is the only key column, so two rows can never share an ID value. On SQL
                    // Server, a primary key declared without an explicit clustering option becomes
                    // the clustered index, so the table's rows are stored in ID order. The name
                    // PK_Leistungen is fixed here, so any later migration that alters or drops
                    // this key must refer to it by that exact name.
                    table.PrimaryKey("PK_Leistungen", x => x.ID);
                    // Every AuftragID value must match an ID in QBASE.Auftraege. No onDelete
                    // argument is given, so the builder's default of NoAction applies: deleting an
                    // Auftraege row that a Leistungen row still references is refused rather than
                    // cascaded. The same default holds for each foreign key below. AuftragID is
                    // non-nullable, so a row cannot be stored unless it names an existing
                    // Auftraege row.
                    table.ForeignKey(
                        name: "FK_Leistungen_Auftraege_AuftragID",
                        column: x => x.AuftragID,
                        principalTable: "Auftraege",
                        principalColumn: "ID",
                        principalSchema: "QBASE");
                    // Kostenstelle is checked against the ID column of Leistungen in the ZALLELIO
                    // schema, not against a separate cost-centre table. Each value written here
                    // must therefore equal the ID of an existing row there.
                    table.ForeignKey(
                        name: "FK_Leistungen_Leistungen_Kostenstelle",
                        column: x => x.Kostenstelle,
                        principalTable: "Leistungen",
                        principalColumn: "ID",
                        principalSchema: "ZALLELIO");
                    // OriginalLeistungId, like Kostenstelle, points at the ID column of Leistungen
                    // in the ZALLELIO schema. The column is non-nullable, so every row must name
                    // an existing ID there, even a row that has no earlier entry of its own. The
                    // database checks this whenever a row is inserted or this column is updated.
                    table.ForeignKey(
                        name: "FK_Leistungen_Leistungen_OriginalLeistungId",
                        column: x => x.OriginalLeistungId,
                        principalTable: "Leistungen",
                        principalColumn: "ID",
                        principalSchema: "ZALLELIO");
                    // PersonID ties each row to a row of QBASE.PersonenBase by that table's ID.
                    // The constraint is created only if PersonID and PersonenBase.ID have
                    // compatible types, and PersonID is declared here with the PersonId store
                    // type. Under the NoAction default, a PersonenBase row cannot be deleted while
                    // any Leistungen row still references it.
                    table.ForeignKey(
                        name: "FK_Leistungen_PersonenBase_PersonID",
                        column: x => x.PersonID,
                        principalTable: "PersonenBase",
                        principalColumn: "ID",
                        principalSchema: "QBASE");
                    // The product reference is held in the Konto column rather than in a column
                    // named after Produkte. Each Konto value must equal an existing ID in
                    // QBASE.Produkte. Deleting a Produkte row that is still referenced fails under
                    // the NoAction default.
                    table.ForeignKey(
                        name: "FK_Leistungen_Produkte_Konto",
                        column: x => x.Konto,
                        principalTable: "Produkte",
                        principalColumn: "ID",
                        principalSchema: "QBASE");
                    // TeilnahmeverlaufID, declared with the TrainId store type, links each row to
                    // a row of QBASE.Teilnahmeverlauf. For a create-table operation, EF Core emits
                    // the primary key and all six foreign keys inside the same CREATE TABLE
                    // statement. If any referenced table or column is missing, or its type does
                    // not fit, that whole statement fails and the table is not created.
                    table.ForeignKey(
                        name: "FK_Leistungen_Teilnahmeverlauf_TeilnahmeverlaufID",
                        column: x => x.TeilnahmeverlaufID,
                        principalTable: "Teilnahmeverlauf",
                        principalColumn: "ID",
                        principalSchema: "QBASE");
                });
        }
    }
}
