/*
 * Builds the Schuldaten table as the Up step of an Entity Framework Core migration, holding one
 * row of data per participant. The row is keyed by TeilnehmerID, which is also a foreign key to
 * QBASE.PersonenBase, so each person can have at most one row. Three more non-nullable references
 * tie each row to two rows of QBASE.FirmenBase and one row of QBASE.Kontakte. Two of the four
 * references cascade on delete and two block the delete.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Priletra.life.data;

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
			// No schema argument is passed, so the table is created in the default schema, while
			// every table it references lives in QBASE. ID carries a SQL Server identity with seed
			// 1000 and step 1, so the first insert gets 1000 and the next gets 1001. ID is not the
			// key, though. None of the non-nullable int and double columns has a default, so an
			// insert must supply each of them. The column type strings are passed to the database
			// exactly as written.
			migrationBuilder.CreateTable(
				name: "Schuldaten",
				columns: table => new
				{
					ID = table.Column<int>(type: "INT", nullable: false)
						.Annotation("SqlServer:Identity", "1000, 1"),
					X44 = table.Column<int>(type: "int", nullable: false),
					X88 = table.Column<int>(type: "int", nullable: false),
					X43 = table.Column<int>(type: "int", nullable: false),
					X89 = table.Column<int>(type: "int", nullable: false),
					X40 = table.Column<int>(type: "int", nullable: false),
					X41 = table.Column<int>(type: "int", nullable: false),
					X42 = table.Column<int>(type: "int", nullable: false),
					X50 = table.Column<int>(type: "int", nullable: false),
					X90 = table.Column<int>(type: "int", nullable: false),
					X49 = table.Column<int>(type: "int", nullable: false),
					X30 = table.Column<int>(type: "int", nullable: false),
					X47 = table.Column<int>(type: "int", nullable: false),
					X46 = table.Column<int>(type: "int", nullable: false),
					NAME = table.Column<string>(type: "VARYING CHARACTER (254)", nullable: true),
					ADDR1 = table.Column<string>(type: "VARYING CHARACTER (254)", nullable: true),
					ADDR2 = table.Column<string>(type: "VARYING CHARACTER (254)", nullable: true),
					LKZPLZORT = table.Column<string>(type: "VARYING CHARACTER (254)", nullable: true),
					TKLASSE = table.Column<string>(type: "VARYING CHARACTER (2)", nullable: true),
					STAATK = table.Column<string>(type: "VARYING CHARACTER (3)", nullable: true),
					MEMO1 = table.Column<string>(type: "VARYING CHARACTER (254)", nullable: true),
					MEMO2 = table.Column<string>(type: "VARYING CHARACTER (254)", nullable: true),
					DBAUSGANG = table.Column<DateTime>(type: "DATE", nullable: true),
					SCHPRUEFDAT = table.Column<DateTime>(type: "DATE", nullable: true),
					USROEFFNEN = table.Column<DateTime>(type: "DATE", nullable: true),
					ENTLASSUNGA = table.Column<DateTime>(type: "DATE", nullable: true),
					ARTTEILNV = table.Column<string>(type: "VARYING CHARACTER (2)", nullable: true),
					AMT = table.Column<string>(type: "VARYING CHARACTER (2)", nullable: true),
					TRAEGERSCHAFT = table.Column<string>(type: "VARYING CHARACTER (2)", nullable: true),
					SPRACHE = table.Column<string>(type: "VARYING CHARACTER (1)", nullable: true),
					VORBEOSCHFO = table.Column<string>(type: "VARYING CHARACTER (5)", nullable: true),
					STAATS = table.Column<string>(type: "VARYING CHARACTER (3)", nullable: true),
					BENOTENi = table.Column<string>(type: "VARYING CHARACTER (1)", nullable: true),
					BENOTENii = table.Column<string>(type: "VARYING CHARACTER (1)", nullable: true),
					BENOTENiv = table.Column<string>(type: "VARYING CHARACTER (1)", nullable: true),
					BENOTENii1 = table.Column<string>(type: "VARYING CHARACTER (1)", nullable: true),
					BENOTENii2 = table.Column<string>(type: "VARYING CHARACTER (1)", nullable: true),
					KATEGORIE = table.Column<string>(type: "VARYING CHARACTER (max)", nullable: true),
					GESCHLECHT = table.Column<string>(type: "VARYING CHARACTER (1)", nullable: true),
					REGCHARACTER = table.Column<string>(type: "VARYING CHARACTER (1)", nullable: true),
					SCHULAUFBAU = table.Column<string>(type: "VARYING CHARACTER (max)", nullable: true),
					XA1 = table.Column<string>(type: "VARYING CHARACTER (254)", nullable: true),
					XA2 = table.Column<string>(type: "VARYING CHARACTER (254)", nullable: true),
					XA3 = table.Column<string>(type: "VARYING CHARACTER (254)", nullable: true),
					XA4 = table.Column<string>(type: "VARYING CHARACTER (254)", nullable: true),
					XA5 = table.Column<string>(type: "VARYING CHARACTER (254)", nullable: true),
					XA6 = table.Column<string>(type: "VARYING CHARACTER (254)", nullable: true),
					XA7 = table.Column<string>(type: "VARYING CHARACTER (254)", nullable: true),
					XA8 = table.Column<string>(type: "VARYING CHARACTER (254)", nullable: true),
					XA9 = table.Column<string>(type: "VARYING CHARACTER (254)", nullable: true),
					X01 = table.Column<double>(type: "double precision", nullable: false),
					X02 = table.Column<double>(type: "double precision", nullable: false),
					X03 = table.Column<double>(type: "double precision", nullable: false),
					X04 = table.Column<double>(type: "double precision", nullable: false),
					X05 = table.Column<double>(type: "double precision", nullable: false),
					X06 = table.Column<double>(type: "double precision", nullable: false),
					X07 = table.Column<double>(type: "double precision", nullable: false),
					X08 = table.Column<double>(type: "double precision", nullable: false),
					X09 = table.Column<double>(type: "double precision", nullable: false),
					X10 = table.Column<double>(type: "double precision", nullable: false),
					X11 = table.Column<double>(type: "double precision", nullable: false),
					X12 = table.Column<double>(type: "double precision", nullable: false),
					X13 = table.Column<double>(type: "double precision", nullable: false),
					X14 = table.Column<double>(type: "double precision", nullable: false),
					X15 = table.Column<double>(type: "double precision", nullable: false),
					X16 = table.Column<double>(type: "double precision", nullable: false),
					X17 = table.Column<double>(type: "double precision", nullable: false),
					X18 = table.Column<double>(type: "double precision", nullable: false),
					X19 = table.Column<double>(type: "double precision", nullable: false),
					X20 = table.Column<double>(type: "double precision", nullable: false),
					X21 = table.Column<double>(type: "double precision", nullable: false),
					TeilnehmerID = table.Column<int>(type: "int", nullable: false),
					TrägerErstverfahrenID = table.Column<int>(type: "int", nullable: false),
					TrägerWiederholerverfahrenID = table.Column<int>(type: "int", nullable: false),
					BamfTestExternID = table.Column<int>(type: "int", nullable: false)
				},
				constraints: table =>
				{
					// The key is TeilnehmerID, not the identity column ID. Because the same column
					// is also the foreign key to PersonenBase, a second row for one person fails
					// with a duplicate-key error, and that person's ID must already exist there.
					table.PrimaryKey("PK_Schuldaten", x => x.TeilnehmerID);
					// Cascade means deleting a FirmenBase row also deletes every Schuldaten row
					// whose TrägerErstverfahrenID points to it. The column is non-nullable, so
					// each row needs an existing FirmenBase ID here.
					table.ForeignKey(
						name: "FK_Schuldaten_FirmenBase_TrägerErstverfahrenID",
						column: x => x.TrägerErstverfahrenID,
						principalTable: "FirmenBase",
						principalColumn: "ID",
						principalSchema: "QBASE",
						onDelete: ReferentialAction.Cascade);
					// This is the second reference from this table to FirmenBase. SQL Server
					// rejects two cascading paths between the same pair of tables, so only one of
					// the pair can cascade. With NoAction, deleting a FirmenBase row that is still
					// used here as TrägerWiederholerverfahrenID fails. The rows stay in place
					// unless they were already removed through the cascading reference above.
					table.ForeignKey(
						name: "FK_Schuldaten_FirmenBase_TrägerWiederholerverfahrenID",
						column: x => x.TrägerWiederholerverfahrenID,
						principalTable: "FirmenBase",
						principalColumn: "ID",
						principalSchema: "QBASE",
						onDelete: ReferentialAction.NoAction);
					// The column is non-nullable, so every row must name an existing Kontakte row.
					// NoAction makes the database refuse to delete a Kontakte row that any
					// Schuldaten row still references.
					table.ForeignKey(
						name: "FK_Schuldaten_Kontakte_BamfTestExternID",
						column: x => x.BamfTestExternID,
						principalTable: "Kontakte",
						principalColumn: "ID",
						principalSchema: "QBASE",
						onDelete: ReferentialAction.NoAction);
					// Cascade removes a person's Schuldaten row when their PersonenBase row is
					// deleted. Since TeilnehmerID is the key, that delete removes at most one row
					// here.
					table.ForeignKey(
						name: "FK_Schuldaten_PersonenBase_TeilnehmerID",
						column: x => x.TeilnehmerID,
						principalTable: "PersonenBase",
						principalColumn: "ID",
						principalSchema: "QBASE",
						onDelete: ReferentialAction.Cascade);
				});
		}
	}
}
