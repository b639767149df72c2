/*
 * Describes columns and key constraints for tables that the InitialCreate migration creates. The
 * nested TableBuilders methods come in two kinds: Build methods declare columns on a
 * ColumnsBuilder and return them together in one object, and Configure methods take a
 * CreateTableBuilder typed by such an object and add a named primary key and a cascading foreign
 * key. In EF Core's CreateTable the columns function fixes the generic type that the constraints
 * lambda receives, so BuildAusschreibungenVergabeartenColumns and
 * ConfigureAusschreibungenVergabeartenConstraints must keep agreeing on that type. Both foreign
 * keys reference ID columns of tables in the QCASH and QBASE schemas.
 */
#nullable disable

using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Priletra.life.data.Migrations
{
    [DbContext(typeof(QlDataContext))]
    [Migration("20250103134155_InitialCreate")]
    public partial class InitialCreate : Migration
    {
        /// <summary>
        /// Private nested helper holding the per-table column and constraint definitions, so it can
        /// only be reached from inside InitialCreate.
        /// </summary>
        [System.Serializable]
        private sealed class TableBuilders
        {
            /// <summary>
            /// Adds the primary key on ID and a foreign key from BWAID to
            /// StandardkontenrahmenBWA.ID. The generic argument of the builder must be exactly the
            /// type produced by the columns function handed to the same CreateTable call, or the
            /// x.ID and x.BWAID lambdas will not compile.
            /// </summary>
            internal void ConfigureStandardkontenrahmenBWAEintraegeConstraints(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.CreateTableBuilder<global::ee<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>> table)
            {
                // The constraint name is given explicitly, so it becomes the name of the key in
                // the database; renaming it here changes the created constraint name.
                table.PrimaryKey("PK_StandardkontenrahmenBWAEintraege", x => x.ID);
                // Points at StandardkontenrahmenBWA in the QCASH schema, which SQL Server requires
                // to exist when this table's foreign key is created. Cascade means deleting a
                // StandardkontenrahmenBWA row also deletes every entry row whose BWAID matches it.
                table.ForeignKey(
                            name: "FK_StandardkontenrahmenBWAEintraege_StandardkontenrahmenBWA_BWAID",
                            column: x => x.BWAID,
                            principalTable: "StandardkontenrahmenBWA",
                            principalColumn: "ID",
                            principalSchema: "QCASH",
                            onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Declares three columns and returns them as one object: an auto-numbered required
            /// int, a required nvarchar(50) and a required int. The returned type is the generic
            /// argument ConfigureAusschreibungenVergabeartenConstraints expects, so changing the
            /// column list means changing both signatures together.
            /// </summary>
            internal global::ef<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>> BuildAusschreibungenVergabeartenColumns(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder table)
            {
                // The SqlServer:Identity annotation with "1, 1" makes the SQL Server migration
                // generator emit IDENTITY(1,1): the first inserted row gets 1, the next 2, and
                // inserts do not supply this column. The string column's store type and maxLength
                // are both 50 and should be kept equal if either is changed.
                return new ef<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>(arg: table
                        .Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"), arg2: table
                        .Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: false), arg3: table.Column<int>(type: "int", nullable: false));
            }

            /// <summary>
            /// Adds the primary key on ID and a foreign key from AusschreibungenID to
            /// Ausschreibungen.ID; like the BWA entries method, its builder type must match the
            /// object returned by BuildAusschreibungenVergabeartenColumns.
            /// </summary>
            internal void ConfigureAusschreibungenVergabeartenConstraints(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.CreateTableBuilder<global::ef<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>> table)
            {
                // The explicit constraint name is what appears in the database, so it has to stay
                // in step with anything that refers to the key by that name.
                table.PrimaryKey("PK_AusschreibungenVergabearten", x => x.ID);
                // The principal table lives in the QBASE schema. With cascade, deleting an
                // Ausschreibungen row removes all of its Vergabearten rows in the same statement,
                // so no orphan rows can remain.
                table.ForeignKey(
                            name: "FK_AusschreibungenVergabearten_Ausschreibungen_AusschreibungenID",
                            column: x => x.AusschreibungenID,
                            principalTable: "Ausschreibungen",
                            principalColumn: "ID",
                            principalSchema: "QBASE",
                            onDelete: ReferentialAction.Cascade);
            }

            /// <summary>
            /// Declares fifteen columns and returns them as one object: an auto-numbered int, a
            /// required int, then thirteen fixed-length nvarchar columns. Six of the string
            /// columns, the 7th, 8th, 11th, 12th, 14th and 15th arguments, allow NULL; the other
            /// nine columns are required.
            /// </summary>
            internal global::eg<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>> BuildRecordColumns(Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.ColumnsBuilder table)
            {
                // The first column is an IDENTITY(1,1) int as in the Vergabearten table. Each
                // nvarchar length counts characters, so SQL Server rejects a longer value on
                // insert or update, for example a 15-character string in the nvarchar(14) column
                // or two characters in the nvarchar(1) column. The non-nullable columns have no
                // default, so every insert must supply a value for each of them.
                return new eg<Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>, Microsoft.EntityFrameworkCore.Migrations.Operations.Builders.OperationBuilder<Microsoft.EntityFrameworkCore.Migrations.Operations.AddColumnOperation>>(arg: table
                        .Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"), arg2: table
                        .Column<int>(type: "int", nullable: false), arg3: table
                        .Column<string>(type: "nvarchar(1)", maxLength: 1, nullable: false), arg4: table
                        .Column<string>(type: "nvarchar(14)", maxLength: 14, nullable: false), arg5: table
                        .Column<string>(type: "nvarchar(2)", maxLength: 2, nullable: false), arg6: table
                        .Column<string>(type: "nvarchar(9)", maxLength: 9, nullable: false), arg7: table.Column<string>(type: "nvarchar(12)", maxLength: 12, nullable: true), arg8: table.Column<string>(type: "nvarchar(12)", maxLength: 12, nullable: true), arg9: table.Column<string>(type: "nvarchar(8)", maxLength: 8, nullable: false), arg10: table.Column<string>(type: "nvarchar(9)", maxLength: 9, nullable: false), arg11: table.Column<string>(type: "nvarchar(12)", maxLength: 12, nullable: true), arg12: table.Column<string>(type: "nvarchar(30)", maxLength: 30, nullable: true), arg13: table.Column<string>(type: "nvarchar(3)", maxLength: 3, nullable: false), arg14: table.Column<string>(type: "nvarchar(10)", maxLength: 10, nullable: true), arg15: table.Column<string>(type: "nvarchar(10)", maxLength: 10, nullable: true));
            }
        }
    }
}
