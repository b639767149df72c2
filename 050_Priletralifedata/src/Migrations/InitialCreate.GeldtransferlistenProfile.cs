/*
 * Defines an Entity Framework Core migration that creates the GeldtransferlistenProfile table. The
 * table has an integer key, an optional MandantID linked to the Mandanten table in the QBASE
 * schema, length-limited text columns, a set of nullable boolean flags and a nullable timestamp.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Priletra.life.data;

#nullable disable

namespace Priletra.life.data.Migrations
{
    /// <summary>
    /// The attributes tie the migration to QlDataContext and give it its identifier; EF Core
    /// applies migrations in order of these identifiers, so the leading timestamp sets where this
    /// one runs.
    /// </summary>
    [DbContext(typeof(QlDataContext))]
    [Migration("20250103134155_InitialCreate")]
    public class InitialCreate : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // No schema is given here, so the table goes into the default schema, while the
            // foreign key below names QBASE explicitly for Mandanten.
            migrationBuilder.CreateTable(
                name: "GeldtransferlistenProfile",
                columns: table => new
                {
                    ID = table.Column<int>(nullable: false),
                    MandantID = table.Column<int>(nullable: true),
                    DvPath = table.Column<string>(maxLength: 64),
                    Mitarbeiter = table.Column<bool>(nullable: true),
                    VertrieblerFlag = table.Column<bool>(nullable: true),
                    GeringeBeitraganpassungFlag = table.Column<bool>(nullable: true),
                    Repfilter = table.Column<bool>(nullable: true),
                    Vermittlervalidierung = table.Column<bool>(nullable: true),
                    Techparam = table.Column<string>(maxLength: 30),
                    Academin = table.Column<bool>(nullable: true),
                    PersondataAccess = table.Column<bool>(nullable: true),
                    GvEditor = table.Column<bool>(nullable: true),
                    Admin = table.Column<bool>(nullable: true),
                    IgnoreReorganisation = table.Column<bool>(nullable: true),
                    Comment = table.Column<string>(maxLength: 250),
                    TimeStamp = table.Column<DateTime>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_GeldtransferlistenProfile", x => x.ID);
                    // With NoAction on both update and delete, the database rejects removing or
                    // rekeying a Mandanten row that is still referenced here; a null MandantID is
                    // allowed and references nothing.
                    table.ForeignKey(
                        name: "FK_GeldtransferlistenProfile_Mandanten_MandantID",
                        column: x => x.MandantID,
                        principalTable: "Mandanten",
                        principalColumn: "ID",
                        principalSchema: "QBASE",
                        onUpdate: ReferentialAction.NoAction,
                        onDelete: ReferentialAction.NoAction);
                });
        }
    }
}
