/*
 * Adds the keys of the Steuerarten table to its create-table operation in the InitialCreate
 * migration: a primary key on ID, and a foreign key from MandantID to the ID column of the
 * QBASE.Mandanten table. The nested TableSetup class receives the table builder, whose column
 * object exposes ID and MandantID, and this method only registers constraints on it, leaving the
 * column definitions to that builder. Because of the foreign key, the Mandanten table must already
 * exist in schema QBASE when this table is created.
 */
#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Priletra.life.data.Migrations;

public partial class InitialCreate : Migration
{
    private sealed partial class TableSetup
    {
        /// <summary>
        /// Registers constraints through the given builder and returns nothing. The lambdas pick
        /// columns from the builder's column object, so any column named here must be one that the
        /// builder's column type declares, or the code will not compile.
        /// </summary>
        internal void ConfigureSteuerartenTable(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.CreateTableBuilder<global::ds<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>> table)
        {
            // The name PK_Steuerarten is written into the database schema exactly as given, so it
            // must not clash with another constraint name, and any later migration that drops or
            // renames this key has to use this exact name.
            table.PrimaryKey("PK_Steuerarten", x => x.ID);
            // Cascade delete means that removing a Mandanten row also deletes every Steuerarten
            // row whose MandantID holds that row's ID. NoAction on update makes the database
            // refuse a change to a Mandanten ID that is still referenced, instead of carrying the
            // new value over to Steuerarten.
            table.ForeignKey(
                name: "FK_Steuerarten_Mandanten_MandantID",
                column: x => x.MandantID,
                principalTable: "Mandanten",
                principalColumn: "ID",
                principalSchema: "QBASE",
                onUpdate: ReferentialAction.NoAction,
                onDelete: ReferentialAction.Cascade);
        }
    }
}
