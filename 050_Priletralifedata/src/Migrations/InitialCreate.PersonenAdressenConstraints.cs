/*
 * Adds the keys of the PersonenAdressen table in the QBASE schema during table creation. It is
 * generic over the column type of a CreateTableBuilder, so the caller passes lambda selectors for
 * the id and person columns.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using System;
using System.Linq.Expressions;

namespace Priletra.life.data.Migrations
{
    [DbContext(typeof(QlDataContext))]
    [Migration("20250103134155_InitialCreate")]
    public partial class InitialCreate : Migration
    {
        private static void PersonenAdressenConstraints<TColumns>(
            CreateTableBuilder<TColumns> table,
            Expression<Func<TColumns, object>> id,
            Expression<Func<TColumns, object>> personId)
        {
            table.PrimaryKey("PK_PersonenAdressen", id);
            // The primary-key column is also the foreign key to AdressenBase.ID, so each row
            // shares its key with one address row, and deleting that address deletes it.
            table.ForeignKey(
                name: "FK_PersonenAdressen_AdressenBase_ID",
                column: id,
                principalTable: "AdressenBase",
                principalColumn: "ID",
                principalSchema: "QBASE",
                onUpdate: ReferentialAction.NoAction,
                onDelete: ReferentialAction.Cascade);
            // Deleting a person cascades to their PersonenAdressen rows, while key updates are not
            // propagated.
            table.ForeignKey(
                name: "FK_PersonenAdressen_PersonenBase_PersonID",
                column: personId,
                principalTable: "PersonenBase",
                principalColumn: "ID",
                principalSchema: "QBASE",
                onUpdate: ReferentialAction.NoAction,
                onDelete: ReferentialAction.Cascade);
        }
    }
}
