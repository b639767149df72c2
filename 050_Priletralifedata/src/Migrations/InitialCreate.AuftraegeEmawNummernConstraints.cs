/*
 * Declares the primary key and two foreign keys of the AuftraegeEmawNummern table as part of the
 * InitialCreate migration's table creation.
 */
using System;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

#nullable disable

namespace Priletra.life.data.Migrations
{
    [DbContext(typeof(QlDataContext))]
    [Migration("20250103134155_InitialCreate")]
    public partial class InitialCreate : Migration
    {
        /// <summary>
        /// Generic over TColumns so it can take the anonymous column type from table creation; each
        /// expression picks one column property from it.
        /// </summary>
        private static void AddAuftraegeEmawNummernConstraints<TColumns>(
            CreateTableBuilder<TColumns> table,
            Expression<Func<TColumns, object>> id,
            Expression<Func<TColumns, object>> auftragId,
            Expression<Func<TColumns, object>> verfahrenszweigNummer)
        {
            table.PrimaryKey("PK_AuftraegeEmawNummern", id);
            // Cascade on delete means removing an Auftraege row also removes its rows here.
            table.ForeignKey(
                name: "FK_AuftraegeEmawNummern_Auftraege_AuftragID",
                column: auftragId,
                principalTable: "Auftraege",
                principalColumn: "ID",
                principalSchema: "QBASE",
                onUpdate: ReferentialAction.NoAction,
                onDelete: ReferentialAction.Cascade);
            // This key points into the EMAW schema rather than QBASE, and NoAction on delete
            // blocks removing a Verfahrenszweige row that rows here still reference.
            table.ForeignKey(
                name: "FK_AuftraegeEmawNummern_Verfahrenszweige_VerfahrenszweigNummer",
                column: verfahrenszweigNummer,
                principalTable: "Verfahrenszweige",
                principalColumn: "Nummer",
                principalSchema: "EMAW",
                onUpdate: ReferentialAction.NoAction,
                onDelete: ReferentialAction.NoAction);
        }
    }
}
