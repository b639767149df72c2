/*
 * Defines the columns and keys of the Anwesenheitsschluessel table for the InitialCreate
 * migration. BuildColumns turns each column into an AddColumnOperation builder and gathers them in
 * a typed AnwesenheitsschluesselColumns object. BuildConstraints receives a CreateTableBuilder
 * typed on that same class, so its key lambdas can select columns by property. The column set must
 * therefore be built before the constraints can refer to it.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

#nullable disable

namespace Priletra.life.data.Migrations;

/// <inheritdoc />
public partial class InitialCreate : Migration
{
    /// <summary>
    /// Each property holds the builder for one table column. Constraint lambdas select these
    /// properties by name, so renaming or removing one means updating BuildConstraints to match.
    /// </summary>
    private sealed class AnwesenheitsschluesselColumns
    {
        public OperationBuilder<AddColumnOperation> ID { get; init; }
        public OperationBuilder<AddColumnOperation> Kuerzel { get; init; }
        public OperationBuilder<AddColumnOperation> Bezeichnung { get; init; }
        public OperationBuilder<AddColumnOperation> Beschreibung1 { get; init; }
        public OperationBuilder<AddColumnOperation> Beschreibung2 { get; init; }
        public OperationBuilder<AddColumnOperation> Flag1 { get; init; }
        public OperationBuilder<AddColumnOperation> Code1 { get; init; }
        public OperationBuilder<AddColumnOperation> Code2 { get; init; }
        public OperationBuilder<AddColumnOperation> Wert { get; init; }
        public OperationBuilder<AddColumnOperation> Flag2 { get; init; }
        /// <summary>
        /// SummenID is the only nullable int column and the one the foreign key in BuildConstraints
        /// is declared on.
        /// </summary>
        public OperationBuilder<AddColumnOperation> SummenID { get; init; }
        public OperationBuilder<AddColumnOperation> Flag3 { get; init; }
        public OperationBuilder<AddColumnOperation> Flag4 { get; init; }
        public OperationBuilder<AddColumnOperation> Flag5 { get; init; }
        public OperationBuilder<AddColumnOperation> Flag6 { get; init; }
        public OperationBuilder<AddColumnOperation> Flag7 { get; init; }
        public OperationBuilder<AddColumnOperation> Bemerkung { get; init; }
    }

    private sealed class AnwesenheitsschluesselTable
    {
        /// <summary>
        /// ID is a SQL Server identity seeded at 1 with step 1, so inserts get 1, 2, 3 without
        /// supplying it. Each string column with maxLength maps to nvarchar of that length, for
        /// example Kuerzel allows at most 2 characters. Bemerkung has no length limit because it is
        /// nvarchar(max). Only Beschreibung1, Beschreibung2, SummenID and Bemerkung accept null,
        /// and every flag is a non-null bit.
        /// </summary>
        internal AnwesenheitsschluesselColumns BuildColumns(ColumnsBuilder table) => new AnwesenheitsschluesselColumns
        {
            ID = table.Column<int>("int", nullable: false)
                .Annotation("SqlServer:Identity", "1, 1"),
            Kuerzel = table.Column<string>(type: "nvarchar(2)", maxLength: 2, nullable: false),
            Bezeichnung = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: false),
            Beschreibung1 = table.Column<string>(type: "nvarchar(128)", maxLength: 128, nullable: true),
            Beschreibung2 = table.Column<string>(type: "nvarchar(128)", maxLength: 128, nullable: true),
            Flag1 = table.Column<bool>(type: "bit", nullable: false),
            Code1 = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: false),
            Code2 = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: false),
            Wert = table.Column<int>(type: "int", nullable: false),
            Flag2 = table.Column<bool>(type: "bit", nullable: false),
            SummenID = table.Column<int>(type: "int", nullable: true),
            Flag3 = table.Column<bool>(type: "bit", nullable: false),
            Flag4 = table.Column<bool>(type: "bit", nullable: false),
            Flag5 = table.Column<bool>(type: "bit", nullable: false),
            Flag6 = table.Column<bool>(type: "bit", nullable: false),
            Flag7 = table.Column<bool>(type: "bit", nullable: false),
            Bemerkung = table.Column<string>(type: "nvarchar(max)", nullable: true)
        };

        /// <summary>
        /// Adds the key constraints once the columns exist, using lambdas over the column object
        /// built by BuildColumns.
        /// </summary>
        internal void BuildConstraints(CreateTableBuilder<AnwesenheitsschluesselColumns> table)
        {
            // The primary key rests on the ID identity column alone.
            table.PrimaryKey("PK_Anwesenheitsschluessel", x => x.ID);
            // The totals table lives in the ZALLELIO schema and must exist with its ID column before
            // this key is created. With NoAction, SQL Server rejects deleting a totals row that
            // codes here still reference instead of cascading. A null SummenID means the code has
            // no totals link.
            table.ForeignKey(
                name: "FK_Anwesenheitsschluessel_AnwesenheitsschluesselSummen_SummenID",
                column: x => x.SummenID,
                principalSchema: "ZALLELIO",
                principalTable: "AnwesenheitsschluesselSummen",
                principalColumn: "ID",
                onDelete: ReferentialAction.NoAction);
        }
    }
}
