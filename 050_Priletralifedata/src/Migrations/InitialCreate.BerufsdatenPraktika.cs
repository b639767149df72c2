using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

#nullable disable

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(QlDataContext))]
    [Migration("20250103134155_InitialCreate")]
    public partial class InitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // No schema is given here, so this table goes to the connection's default schema.
            migrationBuilder.CreateTable(
                name: "BerufsdatenPraktika",
                columns: table => new
                {
                    ID = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    BerufsdatenTeilnehmerID = table.Column<Guid>(type: "uniqueidentifier", nullable: false)
                },
                constraints: table =>
                {
                    // The key is ID alone, so one participant's Berufsdaten row can own many
                    // internships.
                    table.PrimaryKey("PK_BerufsdatenPraktika", x => x.ID);
                    // Deleting a Berufsdaten row also deletes its internships. The principal table
                    // sits in the ZALLELIO schema and must already exist with TeilnehmerID as a key
                    // before this runs, or creating the constraint fails.
                    table.ForeignKey(
                        name: "FK_BerufsdatenPraktika_Berufsdaten_BerufsdatenTeilnehmerID",
                        column: x => x.BerufsdatenTeilnehmerID,
                        principalSchema: "ZALLELIO",
                        principalTable: "Berufsdaten",
                        principalColumn: "TeilnehmerID",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
