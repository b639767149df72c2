/*
 * Creates two tables when the migration is applied. PersonenInfosKinder holds required first and
 * last names, each row tied to a QBASE.PersonenInfos person. SchuldatenAkademisch uses its ID as
 * both primary key and foreign key to ZALLELIO.SchuldatenBase, and also links to
 * ZALLELIO.Schuldaten by participant.
 */
#pragma warning disable CS8655

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Priletra.life.data.Migrations;


[DbContext(typeof(QlDataContext))]
[Migration("20250103134155_InitialCreate")]
/// <inheritdoc />
public partial class InitialCreate : Migration
{

	/// <summary>
	/// The referenced principal tables must already exist when Up runs, or creating the foreign
	/// keys fails.
	/// </summary>
	protected override void Up(MigrationBuilder migrationBuilder)
	{
		migrationBuilder.CreateTable(
			name: "PersonenInfosKinder",
			columns: table => new
			{
				ID = table.Column<int>(type: "int", nullable: false),
				PersonenInfosPersonID = table.Column<int>(type: "int", nullable: false),
				Vorname = table.Column<string>(type: "nvarchar(100)", nullable: false),
				Nachname = table.Column<string>(type: "nvarchar(200)", nullable: false)
			},
			constraints: table =>
			{
				table.PrimaryKey("PK_PersonenInfosKinder", x => x.ID);
				// Deleting a PersonenInfos person also deletes that person's child rows.
				table.ForeignKey(
					name: "FK_PersonenInfosKinder_PersonenInfos_PersonenInfosPersonID",
					column: x => x.PersonenInfosPersonID,
					principalTable: "PersonenInfos",
					principalColumn: "PersonID",
					principalSchema: "QBASE",
					onDelete: ReferentialAction.Cascade
				);
			}
		);

		// Studiengang and Abschluss may be null, unlike the child names above, and their maxLength
		// values match the declared nvarchar sizes.
		migrationBuilder.CreateTable(
			name: "SchuldatenAkademisch",
			columns: table => new
			{
				ID = table.Column<int>(
					type: "int",
					nullable: false
				),
				SchuldatenTeilnehmerID = table.Column<int>(
					type: "int",
					nullable: false
				),
				Studiengang = table.Column<string>(
					type: "nvarchar(100)",
					maxLength: 100,
					nullable: true
				),
				Abschluss = table.Column<string>(
					type: "nvarchar(200)",
					maxLength: 200,
					nullable: true
				)
			},
			constraints: table =>
			{
				table.PrimaryKey("PK_SchuldatenAkademisch", x => x.ID);
				// The ID column declares no identity generation. Each academic row's ID must
				// therefore equal an existing SchuldatenBase ID, which makes the academic row a
				// one-to-one extension of that base row.
				table.ForeignKey(
					name: "FK_SchuldatenAkademisch_SchuldatenBase_ID",
					column: x => x.ID,
					principalTable: "SchuldatenBase",
					principalColumn: "ID",
					principalSchema: "ZALLELIO",
					onDelete: ReferentialAction.Cascade
				);
				// A second cascade path from ZALLELIO.Schuldaten; a participant's Schuldaten row
				// being deleted removes their academic rows too, independent of the base-row link.
				table.ForeignKey(
					name: "FK_SchuldatenAkademisch_Schuldaten_SchuldatenTeilnehmerID",
					column: x => x.SchuldatenTeilnehmerID,
					principalTable: "Schuldaten",
					principalColumn: "TeilnehmerID",
					principalSchema: "ZALLELIO",
					onDelete: ReferentialAction.Cascade
				);
			}
		);
	}
}
