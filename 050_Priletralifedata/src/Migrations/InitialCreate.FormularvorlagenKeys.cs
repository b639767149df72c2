/*
 * Adds the primary key and the foreign key to QBASE.Mandanten to the Formularvorlagen table while
 * the migration creates it, using lambda selectors over the table's column set.
 */
using System;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

#nullable disable

namespace Priletra.life.data.Migrations
{
    public partial class InitialCreate : Migration
    {
        /// <summary>
        /// Being generic over TColumns lets a CreateTable call pass its own inferred column type.
        /// </summary>
        private static void FormularvorlagenConstraints<TColumns>(
            CreateTableBuilder<TColumns> table,
            Expression<Func<TColumns, object>> id,
            Expression<Func<TColumns, object>> mandantId)
        {
                    table.PrimaryKey("PK_Formularvorlagen", id);
                    // With NoAction, the database refuses to delete a Mandanten row that
                    // Formularvorlagen rows still reference, rather than cascading the delete.
                    table.ForeignKey(
                        name: "FK_Formularvorlagen_Mandanten_MandantID",
                        column: mandantId,
                        principalSchema: "QBASE",
                        principalTable: "Mandanten",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.NoAction);
        }
    }
}
