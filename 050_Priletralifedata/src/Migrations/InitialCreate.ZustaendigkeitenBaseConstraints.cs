/*
 * Declares the primary key and six foreign keys of the ZustaendigkeitenBase table for a migration,
 * given lambda selectors for its columns. It is generic over the column type, so a CreateTable
 * constraints callback can pass its own builder and selectors. Five foreign keys block deletes
 * with NoAction, while the one to Zustaendigkeiten cascades.
 */
using System;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    public partial class InitialCreate : Migration
    {
        /// <summary>
        /// Each expression selects one column from the columns object that CreateTable built. The
        /// constraint names are fixed strings naming ZustaendigkeitenBase, so they stay the same
        /// whichever table builder is passed.
        /// </summary>
        private static void ZustaendigkeitenBaseConstraints<TColumns>(
            CreateTableBuilder<TColumns> table,
            Expression<Func<TColumns, object>> id,
            Expression<Func<TColumns, object>> auftragKursNetVeranstaltungID,
            Expression<Func<TColumns, object>> institutionID,
            Expression<Func<TColumns, object>> kontaktID,
            Expression<Func<TColumns, object>> mitarbeiterID,
            Expression<Func<TColumns, object>> gruppeID,
            Expression<Func<TColumns, object>> zustaendigkeitID)
        {
                // The key spans only the single column chosen by id.
                table.PrimaryKey("PK_ZustaendigkeitenBase", id);
                // NoAction means the database rejects deleting a referenced
                // AuftraegeKursNetVeranstaltungen row while rows here still point to it. The same
                // applies to the Institutionen, Kontakte, MandantenMitarbeiter and
                // Teilnehmerfilter keys below.
                table.ForeignKey(
                    name: "FK_ZustaendigkeitenBase_AuftraegeKursNetVeranstaltungen_AuftragKursNetVeranstaltungID",
                    column: auftragKursNetVeranstaltungID,
                    principalTable: "AuftraegeKursNetVeranstaltungen",
                    principalColumn: "ID",
                    principalSchema: "QBASE",
                    onDelete: ReferentialAction.NoAction);
                table.ForeignKey(
                    name: "FK_ZustaendigkeitenBase_Institutionen_InstitutionID",
                    column: institutionID,
                    principalTable: "Institutionen",
                    principalColumn: "ID",
                    principalSchema: "QBASE",
                    onDelete: ReferentialAction.NoAction);
                table.ForeignKey(
                    name: "FK_ZustaendigkeitenBase_Kontakte_KontaktID",
                    column: kontaktID,
                    principalTable: "Kontakte",
                    principalColumn: "ID",
                    principalSchema: "QBASE",
                    onDelete: ReferentialAction.NoAction);
                table.ForeignKey(
                    name: "FK_ZustaendigkeitenBase_MandantenMitarbeiter_MitarbeiterID",
                    column: mitarbeiterID,
                    principalTable: "MandantenMitarbeiter",
                    principalColumn: "ID",
                    principalSchema: "QBASE",
                    onDelete: ReferentialAction.NoAction);
                // Teilnehmerfilter lives in the FILTER schema. Every other principal table here is
                // in QBASE.
                table.ForeignKey(
                    name: "FK_ZustaendigkeitenBase_Teilnehmerfilter_GruppeID",
                    column: gruppeID,
                    principalTable: "Teilnehmerfilter",
                    principalColumn: "ID",
                    principalSchema: "FILTER",
                    onDelete: ReferentialAction.NoAction);
                // Cascade means that deleting a Zustaendigkeiten row also deletes every row here
                // that references it, instead of blocking the delete.
                table.ForeignKey(
                    name: "FK_ZustaendigkeitenBase_Zustaendigkeiten_ZustaendigkeitID",
                    column: zustaendigkeitID,
                    principalTable: "Zustaendigkeiten",
                    principalColumn: "ID",
                    principalSchema: "QBASE",
                    onDelete: ReferentialAction.Cascade);
        }
    }
}
