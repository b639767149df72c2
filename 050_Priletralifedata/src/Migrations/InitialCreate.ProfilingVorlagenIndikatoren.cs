using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Priletra.life.data.Migrations;

/// <inheritdoc />
[DbContext(typeof(QlDataContext))]
[Migration("20250103134155_InitialCreate")]
public partial class InitialCreate : Migration
{
    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // No schema is given, so this table goes into the context's default schema.
        migrationBuilder.CreateTable(
            name: "ProfilingVorlagenIndikatoren",
            columns: table => new
            {
                ID = table.Column<int>(nullable: false),
                ProfilkompetenzID = table.Column<int>(nullable: false)
            },
            constraints: table =>
            {
                // ID carries no identity annotation, so inserts must supply it.
                table.PrimaryKey("PK_ProfilingVorlagenIndikatoren", x => x.ID);
                // Positional arguments after the principal column are schema, update action and
                // delete action: the referenced competency table lives in the ZALLELIO schema, key
                // updates are not propagated, and deleting a competency deletes its indicators.
                table.ForeignKey(
                    "FK_ProfilingVorlagenIndikatoren_ProfilingVorlagenKompetenzen_ProfilkompetenzID",
                    x => x.ProfilkompetenzID,
                    "ProfilingVorlagenKompetenzen", "ID",
                    "ZALLELIO", ReferentialAction.NoAction, ReferentialAction.Cascade);
            }
        );
    }
}
