/*
 * Creates the Berichtsprofile table when this EF Core migration is applied, with an auto-numbered
 * key and two foreign keys into tables in the QBASE schema.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Priletra.life.data;

#nullable disable

namespace Priletra.life.data.Migrations;

[DbContext(typeof(QlDataContext))]
[Migration("20250103134155_InitialCreate")]
public partial class InitialCreate : Migration
{
    protected override void Up(MigrationBuilder migrationBuilder)
    {
	    // No schema is given here, so this table goes into the default schema. The identity seed
	    // "1, 1" numbers IDs 1, 2, 3 and so on.
	    migrationBuilder.CreateTable(
		    name: "Berichtsprofile",
		    columns: table => new
		    {
			    ID = table.Column<int>(type: "int", nullable: false)
				    .Annotation("SqlServer:Identity", "1, 1"),
			    MandantID = table.Column<int>(type: "int", nullable: false),
			    MassnahmetypID = table.Column<int>(type: "int", nullable: true),
			    Kostenresultatsvorlage = table.Column<string>(type: "nvarchar(max)", nullable: false),
			    Kostenbericht = table.Column<string>(type: "nvarchar(max)", nullable: false),
			    Kostenbuchblaetter = table.Column<string>(type: "nvarchar(max)", nullable: false),
			    MassnahmenOhnePreis = table.Column<int>(type: "int", nullable: false)
		    },
		    constraints: table =>
		    {
			    table.PrimaryKey("PK_Berichtsprofile", x => x.ID);
			    // MassnahmetypID is nullable, so a profile may have no measure type. With no
			    // onDelete given, the foreign key uses NoAction, so deleting a referenced
			    // AuftraegeTypen row fails.
			    table.ForeignKey(
				    name: "FK_Berichtsprofile_AuftraegeTypen_MassnahmetypID",
				    column: x => x.MassnahmetypID,
				    principalSchema: "QBASE",
				    principalTable: "AuftraegeTypen",
				    principalColumn: "ID");
			    // MandantID is required, so every profile must point at an existing Mandanten row.
			    table.ForeignKey(
				    name: "FK_Berichtsprofile_Mandanten_MandantID",
				    column: x => x.MandantID,
				    principalSchema: "QBASE",
				    principalTable: "Mandanten",
				    principalColumn: "ID");
		    });
    }
}
