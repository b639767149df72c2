/*
 * Creates the QBASE.AuftraegeDebitoren table as an Entity Framework Core migration step. Each row
 * ties an order to a debtor contact and that contact's person, and keeps its own address text
 * columns. The three foreign keys are declared after the columns, and each one gets its own delete
 * rule.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
#nullable disable

namespace Priletra.life.data.Migrations
{
	[DbContext(typeof(QlDataContext))]
	[Migration("20250103134155_InitialCreate")]
	public partial class InitialCreate : Migration
	{
		/// <inheritdoc />
		protected override void Up(MigrationBuilder migrationBuilder)
		{
			// ID is an identity column starting at 1 with step 1. QSTATUS defaults to 1 and QUSER
			// to 0, and both may be null. The three int classifier columns are non-null and
			// default to 0. The AuftragID, DebitorID, DebitorAnsprechpartnerID and ADRESSKONTAKTID
			// columns have no default, so every insert must supply them.
			migrationBuilder.CreateTable(
				name: "AuftraegeDebitoren",
				schema: "QBASE",
				columns: table => new
				{
					ID = table.Column<long>(type: "bigint", nullable: false)
						.Annotation("SqlServer:Identity", "1, 1"),
					QSTATUS = table.Column<bool>(type: "bit", nullable: true, defaultValueSql: "((1))"),
					QUSER = table.Column<short>(type: "smallint", nullable: true, defaultValueSql: "((0))"),
					AUFTRAGSGRUPPE = table.Column<int>(type: "int", nullable: false, defaultValueSql: "((0))"),
					AUFTRAGSART = table.Column<int>(type: "int", nullable: false, defaultValueSql: "((0))"),
					AUFTRAGSTYP = table.Column<int>(type: "int", nullable: false, defaultValueSql: "((0))"),
					AuftragID = table.Column<long>(type: "bigint", nullable: false),
					DebitorID = table.Column<long>(type: "bigint", nullable: false),
					DebitorAnsprechpartnerID = table.Column<long>(type: "bigint", nullable: false),
					ADRESSKONTAKTID = table.Column<long>(type: "bigint", nullable: false),
					ADRESSNAME = table.Column<string>(type: "nvarchar(max)", nullable: true),
					ADRESSZUSATZ = table.Column<string>(type: "nvarchar(max)", nullable: true),
					ADRESSSTRASSE = table.Column<string>(type: "nvarchar(max)", nullable: true),
					ADRESSNUMMER = table.Column<string>(type: "nvarchar(max)", nullable: true),
					ADRESSPLZ = table.Column<string>(type: "nvarchar(max)", nullable: true),
					ADRESSORT = table.Column<string>(type: "nvarchar(max)", nullable: true)
				},
				constraints: table =>
				{
					// The key uses the identity column, so the database assigns it when a row is
					// inserted.
					table.PrimaryKey("PK_AuftraegeDebitoren", x => x.ID);
					// With Cascade, deleting an Auftraege row also deletes its rows here.
					table.ForeignKey(
						name: "FK_AuftraegeDebitoren_Auftraege_AuftragID",
						column: x => x.AuftragID,
						principalSchema: "QBASE",
						principalTable: "Auftraege",
						principalColumn: "ID",
						onDelete: ReferentialAction.Cascade);
					// With NoAction, deleting a KontakteAnsprechpartner row still referenced here
					// fails instead of removing these rows.
					table.ForeignKey(
						name: "FK_AuftraegeDebitoren_KontakteAnsprechpartner_DebitorAnsprechpartnerID",
						column: x => x.DebitorAnsprechpartnerID,
						principalSchema: "QBASE",
						principalTable: "KontakteAnsprechpartner",
						principalColumn: "ID",
						onDelete: ReferentialAction.NoAction);
					// With Cascade, deleting a Kontakte row also deletes the rows here that name
					// it as debtor.
					table.ForeignKey(
						name: "FK_AuftraegeDebitoren_Kontakte_DebitorID",
						column: x => x.DebitorID,
						principalSchema: "QBASE",
						principalTable: "Kontakte",
						principalColumn: "ID",
						onDelete: ReferentialAction.Cascade);
				});
		}
	}
}
