using System;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Query;
using Microsoft.EntityFrameworkCore.Update.Internal;
using Microsoft.EntityFrameworkCore.Update;
using Microsoft.EntityFrameworkCore.ValueGeneration.Internal;
using Microsoft.EntityFrameworkCore.ValueGeneration;
using Microsoft.Data.SqlClient;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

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
            // No schema is given, so this table lands in the default schema. The principal tables
            // live in QBASE and VALDELOR and must already exist when this runs.
            migrationBuilder.CreateTable(
                name: "VerträgePersonen",
                columns: table => new
                {
                    ID = table.Column<string>(type: "nvarchar(10)", maxLength: 10, nullable: false),
                    VertragsNr = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: true),
                    VertragVersion = table.Column<int>(type: "int", nullable: false),
                    PersonID = table.Column<string>(type: "nvarchar(10)", maxLength: 10, nullable: false),
                    ERSTELLT = table.Column<DateTime>(type: "datetime", nullable: true),
                    ERSTNAME = table.Column<string>(type: "nvarchar(2)", maxLength: 2, nullable: true),
                    GEAENDERT = table.Column<DateTime>(type: "datetime", nullable: true),
                    AENDNAME = table.Column<string>(type: "nvarchar(2)", maxLength: 2, nullable: true),
                    Gesellschaft = table.Column<string>(type: "nvarchar(10)", maxLength: 10, nullable: true)
                },
                constraints: table =>
                {
                    // The key is the ten-character ID. Nothing here generates it, so each insert
                    // must supply a unique value.
                    table.PrimaryKey("PK_VerträgePersonen", x => x.ID);
                    // Deleting a person in QBASE.PersonenBase deletes all its links here. PersonID
                    // is not nullable, so every row must name an existing person.
                    table.ForeignKey(
                        name: "FK_VerträgePersonen_PersonenBase_PersonID",
                        column: x => x.PersonID,
                        principalTable: "PersonenBase",
                        principalColumn: "ID",
                        principalSchema: "QBASE",
                        onDelete: ReferentialAction.Cascade);
                    // VertragsNr is nullable, so SQL Server checks this key only when both columns
                    // hold values; a row with a null VertragsNr is not tied to any contract
                    // version and is not removed by this cascade. When set, the pair must match a
                    // (VertragsNr, Version) row in VALDELOR.Verträge, and deleting that version
                    // deletes the link.
                    table.ForeignKey(
                        name: "FK_VerträgePersonen_Verträge_VertragsNr_VertragVersion",
                        columns: x => new { x.VertragsNr, x.VertragVersion },
                        principalTable: "Verträge",
                        principalColumns: new[] { "VertragsNr", "Version" },
                        principalSchema: "VALDELOR",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
