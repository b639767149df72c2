/*
 * Creates, within the InitialCreate migration's Up step, the Wirtschaftsjahre table, in which each
 * row carries a description, begin and end dates and four required text columns. Each row is tied
 * by foreign keys to one Mandanten row in schema QBASE and one Standardkontenrahmen row in schema
 * QCASH.
 */
#nullable disable

using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Priletra.life.data;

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
            // No schema is passed here, unlike the two principal tables. Every column is
            // non-nullable: the strings may be empty but not null. ID gets no database default, so
            // each insert must supply its Guid.
            migrationBuilder.CreateTable(
                name: "Wirtschaftsjahre",
                columns: table => new
                {
                    ID = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    MandantID = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    KontenrahmenID = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    Bezeichnung = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    WirtschaftsjahrBeginn = table.Column<DateTime>(type: "datetime2", nullable: false),
                    WirtschaftsjahrEnde = table.Column<DateTime>(type: "datetime2", nullable: false),
                    Dauerfrist1 = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Dauerfrist2 = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Transfrist1 = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    Transfrist2 = table.Column<string>(type: "nvarchar(max)", nullable: false)
                },
                constraints: table =>
                {
                    // The key covers ID alone, so several rows may share the same MandantID and
                    // KontenrahmenID.
                    table.PrimaryKey("PK_Wirtschaftsjahre", x => x.ID);
                    // QBASE.Mandanten must already exist when this runs. Deleting a Mandanten row
                    // also deletes its Wirtschaftsjahre rows.
                    table.ForeignKey(
                        name: "FK_Wirtschaftsjahre_Mandanten_MandantID",
                        column: x => x.MandantID,
                        principalTable: "Mandanten",
                        principalColumn: "ID",
                        principalSchema: "QBASE",
                        onDelete: ReferentialAction.Cascade);
                    // Cascade applies here as well: removing a QCASH.Standardkontenrahmen row
                    // removes every Wirtschaftsjahre row that references it.
                    table.ForeignKey(
                        name: "FK_Wirtschaftsjahre_Standardkontenrahmen_KontenrahmenID",
                        column: x => x.KontenrahmenID,
                        principalTable: "Standardkontenrahmen",
                        principalColumn: "ID",
                        principalSchema: "QCASH",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
