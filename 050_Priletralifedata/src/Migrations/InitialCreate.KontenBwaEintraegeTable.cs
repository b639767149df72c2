/*
 * Defines the primary key and a foreign key for the KontenBWAEintraege table while it is being
 * created inside the InitialCreate migration. The single method takes the table's
 * CreateTableBuilder, whose column object carries 22 column builders, and picks the ID and BWAID
 * columns from it by property. The primary key makes ID unique per row, and the foreign key ties
 * each row's BWAID to the ID of a row in QCASH.KontenBWA. Both constraints only take effect once
 * the migration runs, and the KontenBWA table must exist by the time the foreign key is applied.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    public partial class InitialCreate : Migration
    {
        [Serializable]
        private sealed class KontenBwaEintraegeTable
        {
            /// <summary>
            /// Adds both constraints to the builder passed in; the column lambdas resolve at
            /// compile time, so renaming a property on the column object breaks this call.
            /// </summary>
            internal void AddConstraints(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.CreateTableBuilder<global::hd<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>> table)
            {
                // The constraint name is fixed as PK_KontenBWAEintraege, so later migrations that
                // drop or rename the key must use exactly this string.
                table.PrimaryKey("PK_KontenBWAEintraege", x => x.ID);
                // Deleting a KontenBWA row also deletes every entry whose BWAID points to it, so
                // one delete can remove many rows here. With NoAction on update, changing a
                // referenced KontenBWA.ID is rejected while entries still use it. The principal
                // schema QCASH is given explicitly, so the lookup does not depend on the
                // database's default schema.
                table.ForeignKey(
                    name: "FK_KontenBWAEintraege_KontenBWA_BWAID",
                    column: x => x.BWAID,
                    principalTable: "KontenBWA",
                    principalColumn: "ID",
                    principalSchema: "QCASH",
                    onUpdate: ReferentialAction.NoAction,
                    onDelete: ReferentialAction.Cascade);
            }
        }
    }
}
