/*
 * Defines the primary key and two foreign keys for the VerträgeStandorte table as part of the
 * InitialCreate migration. The static method takes the table builder, whose column object is the
 * aliased type declared above, and picks columns from it by lambda. Each call only records a
 * constraint operation on that builder; nothing reaches the database until the migration runs.
 * Both foreign keys cascade, so a row here is deleted when either the company address it points to
 * or the contract version it points to is deleted.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using System;
using VerträgeStandorteColumns = global::iu<
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>,
    Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>;

#nullable disable

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    public partial class InitialCreate : Migration
    {
        /// <summary>
        /// Applies the key and both foreign keys to the table being created; the principal tables
        /// must already exist in their schemas, QBASE and VALDELOR, when this runs, or the constraints
        /// fail to build.
        /// </summary>
        static void VerträgeStandorteConstraints(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.CreateTableBuilder<VerträgeStandorteColumns> table)
                    {
                        // The lambda picks the ID column builder from the columns object, and that
                        // column alone forms the key, so every row needs a distinct, non-null ID.
                        // The string is the constraint name the database stores, and later
                        // migrations that alter or drop this key must use the same name.
                        table.PrimaryKey("PK_VerträgeStandorte", x => x.ID);

                        // Positional form: constraint name, local column, principal table, then
                        // principal column. FirmenAdressenID must hold an ID that exists in
                        // FirmenAdressen. With Cascade, deleting one FirmenAdressen row removes
                        // every VerträgeStandorte row that carries its ID.
                        table.ForeignKey(
                            "FK_VerträgeStandorte_FirmenAdressen_FirmenAdressenID",
                            x => x.FirmenAdressenID,
                            "FirmenAdressen",
                            "ID",
                            principalSchema: "QBASE",
                            onDelete: ReferentialAction.Cascade);
                        // Composite key: columns are matched by position, so the order of the
                        // anonymous type's members must match principalColumns, pairing VertragsNr
                        // with VertragsNr and VertragVersion with Version. Swapping either list
                        // would pair the wrong columns. For example, a row with VertragsNr 100 and
                        // VertragVersion 2 needs a Verträge row with VertragsNr 100 and Version 2.
                        // Deleting that contract version removes this row, while rows tied to
                        // version 1 stay.
                        table.ForeignKey(
                            name: "FK_VerträgeStandorte_Verträge_VertragsNr_VertragVersion",
                            columns: x => new { x.VertragsNr, x.VertragVersion },
                            principalTable: "Verträge",
                            principalColumns: new[] { "VertragsNr", "Version" },
                            principalSchema: "VALDELOR",
                            onDelete: ReferentialAction.Cascade
                            );
                    }
    }
}
