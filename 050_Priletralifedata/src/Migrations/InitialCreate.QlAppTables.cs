/*
 * Builds the ZALLELIO schema when the migration is applied and removes it when it is reverted. Up
 * creates two int sequences, then the tables with their primary and foreign keys, then the
 * secondary indexes. Down drops the sequences and every table that Up creates. Up creates each
 * referenced table before any table whose foreign key points at it, and Down drops dependent
 * tables before the tables they reference, so neither direction hits a missing or still-referenced
 * table. Store types mix SQLite affinities (INTEGER, TEXT) with decimal(18,0) and datetime2, and
 * the decimal(18,0) keys hold whole numbers of up to 18 digits with no fractional part.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Priletra.life.data.Migrations
{
    [DbContext(typeof(QlDataContext))]
    [Migration("20250103134155_InitialCreate")]
    /// <inheritdoc />
    public partial class InitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Creates an int sequence in ZALLELIO. No column in this migration takes its default
            // from it, so it yields values only when it is asked for its next value directly.
            migrationBuilder.CreateSequence<int>(
                name: "SQ_QL_NOMINCODE",
                schema: "ZALLELIO");

            // A second int sequence, created the same way. Down drops both sequences before any
            // table.
            migrationBuilder.CreateSequence<int>(
                name: "SQ_QL_NOMINCOLOR",
                schema: "ZALLELIO");

            // Log table whose integer key the database assigns. Json and UserID may be null and
            // every other column is required. Client and Source carry model length limits of 512
            // and 128.
            migrationBuilder.CreateTable(
                name: "qlApp_Log",
                schema: "ZALLELIO",
                columns: table => new
                {
                    QlAppLogID = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Zeitstempel = table.Column<DateTime>(type: "TEXT", nullable: false),
                    Topic = table.Column<string>(type: "TEXT", nullable: false),
                    Message = table.Column<string>(type: "TEXT", nullable: false),
                    Json = table.Column<string>(type: "TEXT", nullable: true),
                    Client = table.Column<string>(type: "TEXT", maxLength: 512, nullable: false),
                    UserID = table.Column<int>(type: "INTEGER", nullable: true),
                    Source = table.Column<string>(type: "TEXT", maxLength: 128, nullable: false)
                },
                constraints: table =>
                {
                    // Single-column key on QlAppLogID. With the Sqlite:Autoincrement annotation
                    // the column becomes an INTEGER PRIMARY KEY AUTOINCREMENT, so inserts leave it
                    // unset, and ids of deleted rows are not handed out again.
                    table.PrimaryKey("PK_qlApp_Log", x => x.QlAppLogID);
                });

            // Per-user app rows. The defaults apply only when an INSERT leaves the column out:
            // ACTUALINST false, INSTALLEDFROM 1 and ORDERPOS -1. The six datetime2 columns have no
            // default and are required, so every insert must supply all of them.
            migrationBuilder.CreateTable(
                name: "QL_APP",
                schema: "ZALLELIO",
                columns: table => new
                {
                    APPBURL = table.Column<decimal>(type: "decimal(18,0)", nullable: false),
                    USERBURL = table.Column<decimal>(type: "decimal(18,0)", nullable: false),
                    NMDEFAULT = table.Column<string>(type: "TEXT", nullable: true),
                    COLORCODE = table.Column<string>(type: "TEXT", maxLength: 7, nullable: true),
                    ICONCODE = table.Column<string>(type: "TEXT", maxLength: 50, nullable: true),
                    ACTUALINST = table.Column<bool>(type: "INTEGER", nullable: false, defaultValue: false),
                    INSTALLEDFROM = table.Column<short>(type: "INTEGER", nullable: false, defaultValue: (short)1),
                    INSTGROUP = table.Column<decimal>(type: "decimal(18,0)", nullable: false),
                    INSTPRODUCT = table.Column<decimal>(type: "decimal(18,0)", nullable: false),
                    ORDERPOS = table.Column<int>(type: "INTEGER", nullable: false, defaultValue: -1),
                    LASTACCESSED = table.Column<DateTime>(type: "datetime2", nullable: false),
                    INSTALLEDDATE = table.Column<DateTime>(type: "datetime2", nullable: false),
                    ACTIVATED = table.Column<DateTime>(type: "datetime2", nullable: false),
                    HIDEPURCHASEINFORMATIONST = table.Column<DateTime>(type: "datetime2", nullable: false),
                    DATEFROM = table.Column<DateTime>(type: "datetime2", nullable: false),
                    DATETILL = table.Column<DateTime>(type: "datetime2", nullable: false)
                },
                constraints: table =>
                {
                    // Composite key (APPBURL, USERBURL), so the same app id may appear once per
                    // user. Example: rows (5, 1) and (5, 2) coexist, while a second (5, 1) is
                    // rejected.
                    table.PrimaryKey("PK_QL_APP", x => new { x.APPBURL, x.USERBURL });
                });

            // Attribute definitions keyed by AKEYBURL alone. When an INSERT omits VALUETYPE, the
            // database stores 63. The three bool flags have no default, must always be supplied,
            // and are stored as INTEGER 0 or 1.
            migrationBuilder.CreateTable(
                name: "QL_ATTRIBUTE",
                schema: "ZALLELIO",
                columns: table => new
                {
                    AKEYBURL = table.Column<decimal>(type: "decimal(18,0)", nullable: false),
                    NMKEY = table.Column<string>(type: "TEXT", nullable: true),
                    NMDESCR = table.Column<string>(type: "TEXT", nullable: true),
                    VALUETYPE = table.Column<byte>(type: "INTEGER", nullable: false, defaultValue: (byte)63),
                    ISDEFAULT = table.Column<bool>(type: "INTEGER", nullable: false),
                    BLACKLISTED = table.Column<bool>(type: "INTEGER", nullable: false),
                    ISGLOBAL = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // The key has no USERBURL part, unlike QL_APP, so these rows are not split per
                    // user.
                    table.PrimaryKey("PK_QL_ATTRIBUTE", x => x.AKEYBURL);
                });

            // Custom menus per user. SUBMENUS, APPS and MODULES are nullable TEXT with maxLength
            // set to int.MaxValue (2147483647), which leaves them effectively unbounded.
            // NMMENUBASE is a required byte.
            migrationBuilder.CreateTable(
                name: "QL_CUSTOMMENU",
                schema: "ZALLELIO",
                columns: table => new
                {
                    CUSTOMMENUBURL = table.Column<decimal>(type: "decimal(18,0)", nullable: false),
                    USERBURL = table.Column<decimal>(type: "decimal(18,0)", nullable: false),
                    INSTGROUP = table.Column<decimal>(type: "decimal(18,0)", nullable: false),
                    INSTPRODUCT = table.Column<decimal>(type: "decimal(18,0)", nullable: false),
                    NMDEFAULT = table.Column<string>(type: "TEXT", nullable: true),
                    NMMENUBASE = table.Column<byte>(type: "INTEGER", nullable: false),
                    SUBMENUS = table.Column<string>(type: "TEXT", maxLength: 2147483647, nullable: true),
                    APPS = table.Column<string>(type: "TEXT", maxLength: 2147483647, nullable: true),
                    MODULES = table.Column<string>(type: "TEXT", maxLength: 2147483647, nullable: true)
                },
                constraints: table =>
                {
                    // The key order is (CUSTOMMENUBURL, USERBURL). The link table below refers to
                    // the same two columns but lists the user first.
                    table.PrimaryKey("PK_QL_CUSTOMMENU", x => new { x.CUSTOMMENUBURL, x.USERBURL });
                });

            // Link table whose whole key is also its foreign key to QL_CUSTOMMENU, so a row can
            // exist only while the matching custom menu row exists.
            migrationBuilder.CreateTable(
                name: "QL_CUSTUMMENUAPPUSER",
                schema: "ZALLELIO",
                columns: table => new
                {
                    CUSTOMMENUBURL = table.Column<decimal>(type: "decimal(18,0)", nullable: false),
                    USERBURL = table.Column<decimal>(type: "decimal(18,0)", nullable: false)
                },
                constraints: table =>
                {
                    // The primary key spans both columns, so each (menu, user) pair appears here
                    // at most once.
                    table.PrimaryKey("PK_QL_CUSTUMMENUAPPUSER", x => new { x.CUSTOMMENUBURL, x.USERBURL });
                    // Columns pair by position: USERBURL with USERBURL and CUSTOMMENUBURL with
                    // CUSTOMMENUBURL. Cascade means that deleting custom menu row (menu 7, user 3)
                    // also deletes link row (7, 3).
                    table.ForeignKey(
                        name: "FK_QL_CUSTUMMENUAPPUSER_QL_CUSTOMMENU_USERBURL_CUSTOMMENUBURL",
                        columns: x => new { x.USERBURL, x.CUSTOMMENUBURL },
                        principalSchema: "ZALLELIO",
                        principalTable: "QL_CUSTOMMENU",
                        principalColumns: new[] { "USERBURL", "CUSTOMMENUBURL" },
                        onDelete: ReferentialAction.Cascade);
                });

            // Favorites table with no foreign keys, so the database does not check APPBURL and
            // USERBURL against QL_APP or any other table.
            migrationBuilder.CreateTable(
                name: "QL_FAVORITE",
                schema: "ZALLELIO",
                columns: table => new
                {
                    FAVORITEBURL = table.Column<decimal>(type: "decimal(18,0)", nullable: false),
                    USERBURL = table.Column<decimal>(type: "decimal(18,0)", nullable: false),
                    APPBURL = table.Column<decimal>(type: "decimal(18,0)", nullable: false),
                    CREATEDON = table.Column<DateTime>(type: "datetime2", nullable: false)
                },
                constraints: table =>
                {
                    // Three-column key: the same FAVORITEBURL may repeat as long as the user or
                    // the app differs. Only an exact duplicate triple is rejected.
                    table.PrimaryKey("PK_QL_FAVORITE", x => new { x.FAVORITEBURL, x.USERBURL, x.APPBURL });
                });

            // Folders keyed by FILEFOLDERBURL alone. USERBURL is a required plain column here, not
            // part of the key and not a foreign key. The table is created before QL_FILE and
            // QL_FileSecurityIndex, which both reference it.
            migrationBuilder.CreateTable(
                name: "QL_FileSystemFolder",
                schema: "ZALLELIO",
                columns: table => new
                {
                    FILEFOLDERBURL = table.Column<decimal>(type: "decimal(18,0)", nullable: false),
                    USERBURL = table.Column<decimal>(type: "decimal(18,0)", nullable: false),
                    FOLDERNAME = table.Column<string>(type: "TEXT", nullable: false),
                    ISSYSTEMFOLDER = table.Column<bool>(type: "INTEGER", nullable: false),
                    ROOTFOLDERINHARDDRIVE = table.Column<string>(type: "TEXT", nullable: true),
                    COLOR = table.Column<string>(type: "TEXT", maxLength: 6, nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_QL_FileSystemFolder", x => x.FILEFOLDERBURL);
                });

            // Groups referenced by QL_MODULEPRODUCTGROUP and QL_MODULEPRODUCTS through their
            // INSTGROUP columns. CUSTOMERGROUPID is a required 64-bit integer and IDENT a required
            // byte.
            migrationBuilder.CreateTable(
                name: "QL_GROUP",
                schema: "ZALLELIO",
                columns: table => new
                {
                    GROUPBURL = table.Column<decimal>(type: "decimal(18,0)", nullable: false),
                    CUSTOMERGROUPID = table.Column<long>(type: "INTEGER", nullable: false),
                    GROUPNAME = table.Column<string>(type: "TEXT", nullable: false),
                    IDENT = table.Column<byte>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_QL_GROUP", x => x.GROUPBURL);
                });

            // Per-user menus with the same content columns as QL_CUSTOMMENU but without INSTGROUP
            // and INSTPRODUCT. The table is created before QL_MENUAPPUSER, which references it.
            migrationBuilder.CreateTable(
                name: "QL_MENU",
                schema: "ZALLELIO",
                columns: table => new
                {
                    MENUBURL = table.Column<decimal>(type: "decimal(18,0)", nullable: false),
                    USERBURL = table.Column<decimal>(type: "decimal(18,0)", nullable: false),
                    NMMENUBASE = table.Column<byte>(type: "INTEGER", nullable: false),
                    NMDEFAULT = table.Column<string>(type: "TEXT", nullable: true),
                    SUBMENUS = table.Column<string>(type: "TEXT", maxLength: 2147483647, nullable: true),
                    APPS = table.Column<string>(type: "TEXT", maxLength: 2147483647, nullable: true),
                    MODULES = table.Column<string>(type: "TEXT", maxLength: 2147483647, nullable: true)
                },
                constraints: table =>
                {
                    // The key leads with MENUBURL and then USERBURL, so one menu id can exist once
                    // for each user.
                    table.PrimaryKey("PK_QL_MENU", x => new { x.MENUBURL, x.USERBURL });
                });

            // Link table built like QL_CUSTUMMENUAPPUSER: its key doubles as the foreign key to
            // QL_MENU.
            migrationBuilder.CreateTable(
                name: "QL_MENUAPPUSER",
                schema: "ZALLELIO",
                columns: table => new
                {
                    MENUBURL = table.Column<decimal>(type: "decimal(18,0)", nullable: false),
                    USERBURL = table.Column<decimal>(type: "decimal(18,0)", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_QL_MENUAPPUSER", x => new { x.MENUBURL, x.USERBURL });
                    // Columns pair by position (USERBURL with USERBURL, MENUBURL with MENUBURL).
                    // Deleting a QL_MENU row cascades to its link row.
                    table.ForeignKey(
                        name: "FK_QL_MENUAPPUSER_QL_MENU_USERBURL_MENUBURL",
                        columns: x => new { x.USERBURL, x.MENUBURL },
                        principalSchema: "ZALLELIO",
                        principalTable: "QL_MENU",
                        principalColumns: new[] { "USERBURL", "MENUBURL" },
                        onDelete: ReferentialAction.Cascade);
                });

            // Modules keyed by MODULBURL. MODULCODE is required and limited to 20 characters in
            // the model. The table is created before the two module tables that reference it.
            migrationBuilder.CreateTable(
                name: "QL_Module",
                schema: "ZALLELIO",
                columns: table => new
                {
                    MODULBURL = table.Column<decimal>(type: "decimal(18,0)", nullable: false),
                    MODULCODE = table.Column<string>(type: "TEXT", maxLength: 20, nullable: false),
                    MODULNAME = table.Column<string>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_QL_Module", x => x.MODULBURL);
                });

            // Pairs a module with a group, and each (module, group) pair appears once.
            migrationBuilder.CreateTable(
                name: "QL_MODULEPRODUCTGROUP",
                schema: "ZALLELIO",
                columns: table => new
                {
                    MODULBURL = table.Column<decimal>(type: "decimal(18,0)", nullable: false),
                    INSTGROUP = table.Column<decimal>(type: "decimal(18,0)", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_QL_MODULEPRODUCTGROUP", x => new { x.MODULBURL, x.INSTGROUP });
                    // Deleting a group cascades here and removes every pairing that names it.
                    table.ForeignKey(
                        name: "FK_QL_MODULEPRODUCTGROUP_QL_GROUP_INSTGROUP",
                        column: x => x.INSTGROUP,
                        principalSchema: "ZALLELIO",
                        principalTable: "QL_GROUP",
                        principalColumn: "GROUPBURL",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a module also cascades, so a pairing row goes away when either side
                    // is deleted.
                    table.ForeignKey(
                        name: "FK_QL_MODULEPRODUCTGROUP_QL_Module_MODULBURL",
                        column: x => x.MODULBURL,
                        principalSchema: "ZALLELIO",
                        principalTable: "QL_Module",
                        principalColumn: "MODULBURL",
                        onDelete: ReferentialAction.Cascade);
                });

            // Module, group and product triples. INSTPRODUCT has no foreign key; only INSTGROUP
            // and MODULBURL are checked.
            migrationBuilder.CreateTable(
                name: "QL_MODULEPRODUCTS",
                schema: "ZALLELIO",
                columns: table => new
                {
                    MODULBURL = table.Column<decimal>(type: "decimal(18,0)", nullable: false),
                    INSTPRODUCT = table.Column<decimal>(type: "decimal(18,0)", nullable: false),
                    INSTGROUP = table.Column<decimal>(type: "decimal(18,0)", nullable: false)
                },
                constraints: table =>
                {
                    // The key order is (MODULBURL, INSTGROUP, INSTPRODUCT), which differs from the
                    // declared column order. One module can list the same product under different
                    // groups.
                    table.PrimaryKey("PK_QL_MODULEPRODUCTS", x => new { x.MODULBURL, x.INSTGROUP, x.INSTPRODUCT });
                    // Deleting a group removes every triple that carries it.
                    table.ForeignKey(
                        name: "FK_QL_MODULEPRODUCTS_QL_GROUP_INSTGROUP",
                        column: x => x.INSTGROUP,
                        principalSchema: "ZALLELIO",
                        principalTable: "QL_GROUP",
                        principalColumn: "GROUPBURL",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a module removes all of its triples.
                    table.ForeignKey(
                        name: "FK_QL_MODULEPRODUCTS_QL_Module_MODULBURL",
                        column: x => x.MODULBURL,
                        principalSchema: "ZALLELIO",
                        principalTable: "QL_Module",
                        principalColumn: "MODULBURL",
                        onDelete: ReferentialAction.Cascade);
                });

            // Module activations per user with required ACTIVATED and EXPIRES dates. There are no
            // foreign keys, so MODULBURL is not checked against QL_Module.
            migrationBuilder.CreateTable(
                name: "QL_MODULEUSER",
                schema: "ZALLELIO",
                columns: table => new
                {
                    MODULBURL = table.Column<decimal>(type: "decimal(18,0)", maxLength: 100, nullable: false),
                    USERBURL = table.Column<decimal>(type: "decimal(18,0)", maxLength: 100, nullable: false),
                    ACTIVATED = table.Column<DateTime>(type: "datetime2", maxLength: 100, nullable: false),
                    LICENCENO = table.Column<string>(type: "TEXT", nullable: true),
                    EXPIRES = table.Column<DateTime>(type: "datetime2", maxLength: 100, nullable: false),
                    INSTPRODUCT = table.Column<decimal>(type: "decimal(18,0)", maxLength: 100, nullable: false),
                    INSTGROUP = table.Column<decimal>(type: "decimal(18,0)", maxLength: 100, nullable: false)
                },
                constraints: table =>
                {
                    // One row per (module, user). A second insert for the same pair fails, so an
                    // existing activation has to be updated instead.
                    table.PrimaryKey("PK_QL_MODULEUSER", x => new { x.MODULBURL, x.USERBURL });
                });

            // Version records with a database-assigned id, like qlApp_Log. ClusterName has a model
            // length limit of 64, and every column is required.
            migrationBuilder.CreateTable(
                name: "qlVersion",
                schema: "ZALLELIO",
                columns: table => new
                {
                    QlVersionID = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    DateTimeUsed = table.Column<DateTime>(type: "TEXT", nullable: false),
                    BuildVersion = table.Column<string>(type: "TEXT", nullable: false),
                    AppLastModified = table.Column<DateTime>(type: "TEXT", nullable: false),
                    ClusterName = table.Column<string>(type: "TEXT", maxLength: 64, nullable: false),
                    CustomerGroupID = table.Column<long>(type: "INTEGER", nullable: false),
                    QlLicenceID = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_qlVersion", x => x.QlVersionID);
                });

            // Template categories keyed by a decimal ID. The table is created before
            // VitaCheckVorlagenAktionen, whose KategorieID refers to it.
            migrationBuilder.CreateTable(
                name: "VitaCheckVorlagenKategorien",
                schema: "ZALLELIO",
                columns: table => new
                {
                    ID = table.Column<decimal>(type: "decimal(18,0)", nullable: false),
                    Name = table.Column<string>(type: "TEXT", nullable: false),
                    Code = table.Column<string>(type: "TEXT", nullable: false),
                    ValiditinoDays = table.Column<int>(type: "INTEGER", nullable: false),
                    CheckTyp = table.Column<string>(type: "TEXT", nullable: false),
                    IsDefault = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_VitaCheckVorlagenKategorien", x => x.ID);
                });

            // Template statuses with every column required. The table must exist before
            // VitaCheckVorlagenAktionen references it through StatusID.
            migrationBuilder.CreateTable(
                name: "VitaCheckVorlagenStatus",
                schema: "ZALLELIO",
                columns: table => new
                {
                    ID = table.Column<decimal>(type: "decimal(18,0)", nullable: false),
                    Code = table.Column<string>(type: "TEXT", nullable: false),
                    Name = table.Column<string>(type: "TEXT", nullable: false),
                    IconCode = table.Column<string>(type: "TEXT", nullable: false),
                    ColorCode = table.Column<string>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_VitaCheckVorlagenStatus", x => x.ID);
                });

            // Files, each placed in exactly one folder through FILEFOLDERBURL. The table is
            // created after QL_FileSystemFolder so that its foreign key has a target.
            migrationBuilder.CreateTable(
                name: "QL_FILE",
                schema: "ZALLELIO",
                columns: table => new
                {
                    FILEBURL = table.Column<decimal>(type: "decimal(18,0)", nullable: false),
                    USERBURL = table.Column<decimal>(type: "decimal(18,0)", nullable: false),
                    FILEFOLDERBURL = table.Column<decimal>(type: "decimal(18,0)", nullable: false),
                    FILENAME = table.Column<string>(type: "TEXT", nullable: false),
                    FILE_SYSTEM_LOCATION = table.Column<string>(type: "TEXT", nullable: true),
                    UPLOADDATE = table.Column<DateTime>(type: "datetime2", nullable: false),
                    LASTACCESSED = table.Column<DateTime>(type: "datetime2", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_QL_FILE", x => x.FILEBURL);
                    // Cascade: deleting folder 10 deletes every QL_FILE row whose FILEFOLDERBURL
                    // is 10, and the cascade below then removes those files' security index rows.
                    table.ForeignKey(
                        name: "FK_QL_FILE_QL_FileSystemFolder_FILEFOLDERBURL",
                        column: x => x.FILEFOLDERBURL,
                        principalSchema: "ZALLELIO",
                        principalTable: "QL_FileSystemFolder",
                        principalColumn: "FILEFOLDERBURL",
                        onDelete: ReferentialAction.Cascade);
                });

            // Rows linking a file to a folder. Both foreign keys point at earlier tables, so Up
            // creates this table after them and Down drops it before them.
            migrationBuilder.CreateTable(
                name: "QL_FileSecurityIndex",
                schema: "ZALLELIO",
                columns: table => new
                {
                    FILEBURL = table.Column<decimal>(type: "decimal(18,0)", nullable: false),
                    FILEFOLDERBURL = table.Column<decimal>(type: "decimal(18,0)", nullable: false)
                },
                constraints: table =>
                {
                    // The key spans both columns, so a file can be linked to several folders, but
                    // to each folder only once.
                    table.PrimaryKey("PK_QL_FileSecurityIndex", x => new { x.FILEBURL, x.FILEFOLDERBURL });
                    // Deleting a file cascades here and removes all of its index rows.
                    table.ForeignKey(
                        name: "FK_QL_FileSecurityIndex_QL_FILE_FILEBURL",
                        column: x => x.FILEBURL,
                        principalSchema: "ZALLELIO",
                        principalTable: "QL_FILE",
                        principalColumn: "FILEBURL",
                        onDelete: ReferentialAction.Cascade);
                    // NoAction: deleting a folder does not remove index rows directly. They go
                    // only through the cascade via QL_FILE. A row that names the folder while its
                    // file sits in another folder therefore remains, and the folder delete fails.
                    table.ForeignKey(
                        name: "FK_QL_FileSecurityIndex_QL_FileSystemFolder_FILEFOLDERBURL",
                        column: x => x.FILEFOLDERBURL,
                        principalSchema: "ZALLELIO",
                        principalTable: "QL_FileSystemFolder",
                        principalColumn: "FILEFOLDERBURL",
                        onDelete: ReferentialAction.NoAction);
                });

            // Template actions. Nine text columns and Mandatory are required. KategorieID and
            // StatusID are nullable int references, so an action may have no category or status.
            migrationBuilder.CreateTable(
                name: "VitaCheckVorlagenAktionen",
                schema: "ZALLELIO",
                columns: table => new
                {
                    ID = table.Column<decimal>(type: "decimal(18,0)", nullable: false),
                    Title = table.Column<string>(type: "TEXT", nullable: false),
                    Description = table.Column<string>(type: "TEXT", nullable: false),
                    Mandatory = table.Column<bool>(type: "INTEGER", nullable: false),
                    DescriptionText = table.Column<string>(type: "TEXT", nullable: false),
                    DescriptionError = table.Column<string>(type: "TEXT", nullable: false),
                    DescriptionOk = table.Column<string>(type: "TEXT", nullable: false),
                    InformationText = table.Column<string>(type: "TEXT", nullable: false),
                    Note = table.Column<string>(type: "TEXT", nullable: false),
                    DescriptionLong = table.Column<string>(type: "TEXT", nullable: false),
                    DescriptionLookup = table.Column<string>(type: "TEXT", nullable: false),
                    KategorieID = table.Column<int>(type: "INTEGER", nullable: true),
                    StatusID = table.Column<int>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_VitaCheckVorlagenAktionen", x => x.ID);
                    // Deleting a category cascades to its actions. A null KategorieID is neither
                    // checked nor cascaded.
                    table.ForeignKey(
                        name: "FK_VitaCheckVorlagenAktionen_VitaCheckVorlagenKategorien_KategorieID",
                        column: x => x.KategorieID,
                        principalSchema: "ZALLELIO",
                        principalTable: "VitaCheckVorlagenKategorien",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                    // No onDelete is given, so the default NoAction applies: a status that an
                    // action still references cannot be deleted. A null StatusID is exempt.
                    table.ForeignKey(
                        name: "FK_VitaCheckVorlagenAktionen_VitaCheckVorlagenStatus_StatusID",
                        column: x => x.StatusID,
                        principalSchema: "ZALLELIO",
                        principalTable: "VitaCheckVorlagenStatus",
                        principalColumn: "ID");
                });

            // Index led by USERBURL, matching the foreign key's column order. The primary key
            // leads with CUSTOMMENUBURL and cannot serve lookups that start with the user.
            migrationBuilder.CreateIndex(
                name: "IX_QL_CUSTUMMENUAPPUSER_USERBURL_CUSTOMMENUBURL",
                schema: "ZALLELIO",
                table: "QL_CUSTUMMENUAPPUSER",
                columns: new[] { "USERBURL", "CUSTOMMENUBURL" });

            // Lets the cascade from a deleted folder, and any query for a folder's files, find
            // rows by FILEFOLDERBURL.
            migrationBuilder.CreateIndex(
                name: "IX_QL_FILE_FILEFOLDERBURL",
                schema: "ZALLELIO",
                table: "QL_FILE",
                column: "FILEFOLDERBURL");

            // The key leads with FILEBURL, so lookups by folder alone, including the NoAction
            // check on folder deletes, need this index.
            migrationBuilder.CreateIndex(
                name: "IX_QL_FileSecurityIndex_FILEFOLDERBURL",
                schema: "ZALLELIO",
                table: "QL_FileSecurityIndex",
                column: "FILEFOLDERBURL");

            // Same arrangement as the custom-menu link: user first, matching the foreign key to
            // QL_MENU.
            migrationBuilder.CreateIndex(
                name: "IX_QL_MENUAPPUSER_USERBURL_MENUBURL",
                schema: "ZALLELIO",
                table: "QL_MENUAPPUSER",
                columns: new[] { "USERBURL", "MENUBURL" });

            // Unique index on MODULBURL. A duplicate value is rejected here as well as by the
            // primary key.
            migrationBuilder.CreateIndex(
                name: "IX_QL_Module_MODULBURL",
                schema: "ZALLELIO",
                table: "QL_Module",
                column: "MODULBURL",
                unique: true);

            // The key leads with MODULBURL, so the cascade from a deleted group finds its rows
            // through this index.
            migrationBuilder.CreateIndex(
                name: "IX_QL_MODULEPRODUCTGROUP_INSTGROUP",
                schema: "ZALLELIO",
                table: "QL_MODULEPRODUCTGROUP",
                column: "INSTGROUP");

            // Same reason for QL_MODULEPRODUCTS, whose key also leads with MODULBURL.
            migrationBuilder.CreateIndex(
                name: "IX_QL_MODULEPRODUCTS_INSTGROUP",
                schema: "ZALLELIO",
                table: "QL_MODULEPRODUCTS",
                column: "INSTGROUP");

            // Supports the cascade from a deleted category to its actions.
            migrationBuilder.CreateIndex(
                name: "IX_VitaCheckVorlagenAktionen_KategorieID",
                schema: "ZALLELIO",
                table: "VitaCheckVorlagenAktionen",
                column: "KategorieID");

            // Supports the NoAction check when a status row is deleted.
            migrationBuilder.CreateIndex(
                name: "IX_VitaCheckVorlagenAktionen_StatusID",
                schema: "ZALLELIO",
                table: "VitaCheckVorlagenAktionen",
                column: "StatusID");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The sequences are dropped first. No table depends on them, so their position in the
            // order does not matter.
            migrationBuilder.DropSequence(
                name: "SQ_QL_NOMINCODE",
                schema: "ZALLELIO");

            migrationBuilder.DropSequence(
                name: "SQ_QL_NOMINCOLOR",
                schema: "ZALLELIO");

            // qlApp_Log, QL_APP and QL_ATTRIBUTE have no foreign keys in either direction, so they
            // can go in any order.
            migrationBuilder.DropTable(
                name: "qlApp_Log",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "QL_APP",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "QL_ATTRIBUTE",
                schema: "ZALLELIO");

            // Dropped before QL_CUSTOMMENU in the next step, because its foreign key refers to
            // that table.
            migrationBuilder.DropTable(
                name: "QL_CUSTUMMENUAPPUSER",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "QL_CUSTOMMENU",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "QL_FAVORITE",
                schema: "ZALLELIO");

            // Goes before QL_FILE and QL_FileSystemFolder, the two tables it references.
            migrationBuilder.DropTable(
                name: "QL_FileSecurityIndex",
                schema: "ZALLELIO");

            // Dropped here so that QL_MENU, dropped later, is no longer referenced.
            migrationBuilder.DropTable(
                name: "QL_MENUAPPUSER",
                schema: "ZALLELIO");

            // Both module tables go before QL_GROUP and QL_Module, which they reference.
            migrationBuilder.DropTable(
                name: "QL_MODULEPRODUCTGROUP",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "QL_MODULEPRODUCTS",
                schema: "ZALLELIO");

            // Nothing references QL_GROUP any longer, because both module tables are already gone.
            migrationBuilder.DropTable(
                name: "QL_GROUP",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "QL_MODULEUSER",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "qlVersion",
                schema: "ZALLELIO");

            // Actions are dropped before the category and status tables they reference.
            migrationBuilder.DropTable(
                name: "VitaCheckVorlagenAktionen",
                schema: "ZALLELIO");

            // QL_FILE goes after the index table that referenced it and before the folder table it
            // references.
            migrationBuilder.DropTable(
                name: "QL_FILE",
                schema: "ZALLELIO");

            // QL_MENU is dropped only after QL_MENUAPPUSER.
            migrationBuilder.DropTable(
                name: "QL_MENU",
                schema: "ZALLELIO");

            // QL_Module goes after both module tables that referenced it.
            migrationBuilder.DropTable(
                name: "QL_Module",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "VitaCheckVorlagenKategorien",
                schema: "ZALLELIO");

            migrationBuilder.DropTable(
                name: "VitaCheckVorlagenStatus",
                schema: "ZALLELIO");

            // The folder table comes last because QL_FILE and QL_FileSecurityIndex both referenced
            // it.
            migrationBuilder.DropTable(
                name: "QL_FileSystemFolder",
                schema: "ZALLELIO");
        }
    }
}
