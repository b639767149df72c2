/*
 * Builds one SQL Server table of place capacities for orders, as part of the InitialCreate
 * migration's Up step. The step declares the columns, then keys the rows on a generated ID and
 * ties seven nullable reference columns to tables in the QBASE schema. Because each link column
 * allows NULL, a row can be stored before any of its related records exist.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Priletra.life.data.Migrations;

/// <inheritdoc />
public partial class InitialCreate : Migration
{
    /// <inheritdoc />
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // No schema argument is passed, so the table takes the default schema, while every
        // principal table below is looked up in QBASE. Only ID and the four bit flags are NOT
        // NULL, and the flags have no default value, so a plain SQL insert that omits one of them
        // fails.
        migrationBuilder.CreateTable(
            name: "AuftraegePlatzkapazitaeten",
            columns: table => new
            {
                ID = table.Column<int>(type: "int", nullable: false)
                    .Annotation("SqlServer:Identity", "1, 1"),
                Nummer = table.Column<string>(type: "nvarchar(max)", nullable: true),
                Warenkorb = table.Column<string>(type: "nvarchar(max)", nullable: true),
                DebitorID = table.Column<int>(type: "int", nullable: true),
                Massnahmename = table.Column<string>(type: "nvarchar(max)", nullable: true),
                PersonID = table.Column<int>(type: "int", nullable: true),
                AufnahmeZeitpunkt = table.Column<DateTime>(type: "datetime2", nullable: true),
                Datum = table.Column<DateTime>(type: "datetime2", nullable: true),
                ProduktID = table.Column<int>(type: "int", nullable: true),
                AuftragID = table.Column<int>(type: "int", nullable: true),
                TeilnamehemID = table.Column<int>(type: "int", nullable: true),
                AbschnittID = table.Column<int>(type: "int", nullable: true),
                TeilnahmeID = table.Column<int>(type: "int", nullable: true),
                BeginnTerminSoll = table.Column<DateTime>(type: "datetime2", nullable: true),
                BeginnTerminIst = table.Column<DateTime>(type: "datetime2", nullable: true),
                AuffuellListe = table.Column<string>(type: "nvarchar(max)", nullable: true),
                EndeTerminIst = table.Column<DateTime>(type: "datetime2", nullable: true),
                EndeTerminSoll = table.Column<DateTime>(type: "datetime2", nullable: true),
                Unterbrecher = table.Column<string>(type: "nvarchar(max)", nullable: true),
                Massnahmestufe = table.Column<string>(type: "nvarchar(max)", nullable: true),
                Courseeid = table.Column<string>(type: "nvarchar(max)", nullable: true),
                Entlassdatum = table.Column<DateTime>(type: "datetime2", nullable: true),
                Entlassgrund = table.Column<string>(type: "nvarchar(max)", nullable: true),
                FirmaID = table.Column<int>(type: "int", nullable: true),
                HatMassnahmenBewilligung = table.Column<bool>(type: "bit", nullable: false),
                HatZusage = table.Column<bool>(type: "bit", nullable: false),
                IstTeilweiseGebucht = table.Column<bool>(type: "bit", nullable: false),
                IstVollstaendigGebucht = table.Column<bool>(type: "bit", nullable: false),
                BedarfID = table.Column<int>(type: "int", nullable: true),
                MassnahmeID = table.Column<int>(type: "int", nullable: true)
            },
            constraints: table =>
            {
                // ID is an identity column with seed 1 and step 1, so the database assigns 1, 2, 3
                // and so on as rows arrive; inserts must not supply it.
                table.PrimaryKey("PK_AuftraegePlatzkapazitaeten", x => x.ID);
                // No onDelete is given, so EF uses NoAction: deleting a stage row that is still
                // referenced here is rejected rather than cascaded or nulled.
                table.ForeignKey(
                    name: "FK_AuftraegePlatzkapazitaeten_AuftraegeStufen_AbschnittID",
                    column: x => x.AbschnittID,
                    principalTable: "AuftraegeStufen",
                    principalColumn: "ID",
                    principalSchema: "QBASE");
                // Links each capacity row to its order. The Auftraege table must already exist
                // when this statement runs.
                table.ForeignKey(
                    name: "FK_AuftraegePlatzkapazitaeten_Auftraege_AuftragID",
                    column: x => x.AuftragID,
                    principalTable: "Auftraege",
                    principalColumn: "ID",
                    principalSchema: "QBASE");
                // DebitorID and FirmaID both point at FirmenBase, so each needs its own constraint
                // name. They can name the same company or two different ones.
                table.ForeignKey(
                    name: "FK_AuftraegePlatzkapazitaeten_FirmenBase_DebitorID",
                    column: x => x.DebitorID,
                    principalTable: "FirmenBase",
                    principalColumn: "ID",
                    principalSchema: "QBASE");
                // Second link to FirmenBase. It is checked separately from DebitorID, so either
                // column can be NULL while the other is set.
                table.ForeignKey(
                    name: "FK_AuftraegePlatzkapazitaeten_FirmenBase_FirmaID",
                    column: x => x.FirmaID,
                    principalTable: "FirmenBase",
                    principalColumn: "ID",
                    principalSchema: "QBASE");
                // PersonID must match an existing PersonenBase ID or be NULL.
                table.ForeignKey(
                    name: "FK_AuftraegePlatzkapazitaeten_PersonenBase_PersonID",
                    column: x => x.PersonID,
                    principalTable: "PersonenBase",
                    principalColumn: "ID",
                    principalSchema: "QBASE");
                table.ForeignKey(
                    name: "FK_AuftraegePlatzkapazitaeten_Produkte_ProduktID",
                    column: x => x.ProduktID,
                    principalTable: "Produkte",
                    principalColumn: "ID",
                    principalSchema: "QBASE");
                // TeilnahmeID is the last of the constrained columns. TeilnamehemID, BedarfID and
                // MassnahmeID are plain int columns with no constraint in this step, so the
                // database accepts any value in them.
                table.ForeignKey(
                    name: "FK_AuftraegePlatzkapazitaeten_Teilnahmeverlauf_TeilnahmeID",
                    column: x => x.TeilnahmeID,
                    principalTable: "Teilnahmeverlauf",
                    principalColumn: "ID",
                    principalSchema: "QBASE");
            });
    }
}
