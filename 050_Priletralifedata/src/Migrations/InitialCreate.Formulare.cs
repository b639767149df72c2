/*
 * Creates the Formulare table, keyed by ID, whose rows each link to a required Auftraege row and
 * Formularvorlagen row and optionally to a PersonenBase, Teilnahmeverlauf and Ereignisse row
 * through five foreign keys. Status defaults to "Unkomplett" when an insert leaves it out.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Priletra.life.data;


#nullable disable

namespace Priletra.life.data.Migrations
{
    [DbContext(typeof(QlDataContext))]
    [Migration("20250103134155_InitialCreate")]
    public partial class InitialCreate
        : Migration
    {
        /// <summary>
        /// Creates only the Formulare table, so the principal tables in the QBASE, EMAW and ZALLELIO
        /// schemas must already exist when this runs.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
			// No schema argument is given, so this table is created in the provider's default
			// schema, while every table it references lives in a named schema.
			migrationBuilder.CreateTable(
				"Formulare"
				, table => new
				{
					ID                     = table.Column<int> (nullable: false, maxLength: 50),
					PersonID               = table.Column<int?>(nullable: true, maxLength: 50),
					AuftragID              = table.Column<int> (nullable: false, maxLength: 50),
					TeilnahmeverlaufID     = table.Column<int?>(nullable: true, maxLength: 50),
					FormularvorlageID      = table.Column<int> (nullable: false, maxLength: 50),
					EreignisID             = table.Column<int?>(nullable: true, maxLength: 50),
					Erfassungsdatum        = table.Column<DateTime?>(nullable: true, maxLength: 50),
					Status                 = table.Column<string?>(nullable: true, defaultValue: "Unkomplett"),
				}
				, constraints: table =>
				{
					table.PrimaryKey("PK_Formulare", x => x.ID);
					// No onDelete is given, so these keys use NoAction, and deleting a principal
					// row that a form still references fails.
					table.ForeignKey(
						"FK_Formulare_Auftraege_AuftragID",
						x => x.AuftragID,
						"Auftraege",
						"ID",
						principalSchema: "QBASE"
					);
					// This is the only key here whose principal column is EreignisID rather than
					// ID.
					table.ForeignKey(
						"FK_Formulare_Ereignisse_EreignisID",
						x => x.EreignisID,
						"Ereignisse",
						"EreignisID",
						principalSchema: "EMAW"
					);
					table.ForeignKey(
						"FK_Formulare_Formularvorlagen_FormularvorlageID",
						x => x.FormularvorlageID,
						"Formularvorlagen",
						"ID",
						principalSchema: "ZALLELIO"
					);
					// PersonID is nullable, so a form can exist without a person.
					// TeilnahmeverlaufID and EreignisID are optional in the same way.
					table.ForeignKey(
						"FK_Formulare_PersonenBase_PersonID",
						x => x.PersonID,
						"PersonenBase",
						"ID",
						principalSchema: "QBASE"
					);
					table.ForeignKey(
						"FK_Formulare_Teilnahmeverlauf_TeilnahmeverlaufID",
						x => x.TeilnahmeverlaufID,
						"Teilnahmeverlauf",
						"ID",
						principalSchema: "QBASE"
					);
				}
			);
		}
    }
}
