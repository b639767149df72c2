/*
 * Declares the primary key and two foreign keys of the Ressourcenarten table for an EF Core
 * CreateTable call in this migration, using column selectors passed in by the caller.
 */
using System;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

#nullable disable

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    public partial class InitialCreate : Migration
    {
        /// <summary>
        /// TColumns is the column object type that CreateTable infers, and each expression picks
        /// one of its columns.
        /// </summary>
        private static void AddRessourcenartenConstraints<TColumns>(
            CreateTableBuilder<TColumns> table,
            Expression<Func<TColumns, object>> id,
            Expression<Func<TColumns, object>> mandantId,
            Expression<Func<TColumns, object>> produktId)
        {
            table.PrimaryKey("PK_Ressourcenarten", id);
            // With NoAction on update and delete, the database rejects changing or deleting a
            // Mandanten row while Ressourcenarten rows still reference its ID.
            table.ForeignKey(
                name: "FK_Ressourcenarten_Mandanten_MandantID",
                column: mandantId,
                principalTable: "Mandanten",
                principalColumn: "ID",
                principalSchema: "QBASE",
                onUpdate: ReferentialAction.NoAction,
                onDelete: ReferentialAction.NoAction);
            // Produkte is guarded the same way and also lives in the QBASE schema.
            table.ForeignKey(
                name: "FK_Ressourcenarten_Produkte_ProduktId",
                column: produktId,
                principalTable: "Produkte",
                principalColumn: "ID",
                principalSchema: "QBASE",
                onUpdate: ReferentialAction.NoAction,
                onDelete: ReferentialAction.NoAction);
        }
    }
}
