/*
 * Describes, for an Entity Framework Core migration bound to QlDataContext, the column layout of a
 * log-entry table as a reusable delegate. The static delegate takes a ColumnsBuilder and fills a
 * private LogentryColumns object, one init-only property per column. Each property holds the
 * builder of one AddColumnOperation with its SQL Server type, nullability and length. The delegate
 * has the Func<ColumnsBuilder, TColumns> shape that MigrationBuilder.CreateTable expects, and
 * CreateTable takes column names from the returned object's property names.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using Priletra.life.data.Persistence;

#nullable disable

namespace Priletra.life.data.Migrations
{
    [DbContext(typeof(QlDataContext))]
    [Migration("20250103134155_InitialCreate")]
    public partial class InitialCreate : Migration
    {
        /// <summary>
        /// The Identity annotation "1, 1" means seed 1 and increment 1, so the server generates
        /// Id_Logentry as 1, 2, 3 and so on. The nvarchar(4) columns with maxLength 4 hold at most
        /// four characters, so a Progress_Percentage of "100%" fits but "100.0" does not. Startdt,
        /// Progress_Step, Status, Has_Deprecation and CustomerAppointmentversion are declared
        /// nullable: false, so every inserted row needs a value for them.
        /// </summary>
        private static readonly Func<ColumnsBuilder, LogentryColumns> logentryColumns = table => new LogentryColumns
        {
            Id_Logentry = table.Column<int>(type: "int", nullable: false).Annotation("SqlServer:Identity", "1, 1"),
            Id_User = table.Column<int>(type: "int", nullable: false),
            Logentry_Type = table.Column<string>(type: "nvarchar(max)", nullable: true),
            Id_Customer = table.Column<int>(type: "int", nullable: false),
            Id_Appointment = table.Column<int>(type: "int", nullable: true),
            Id_Action = table.Column<string>(type: "nvarchar(max)", nullable: true),
            Has_Deprecation = table.Column<bool>(type: "bit", nullable: false),
            Timestamp = table.Column<DateTime>(type: "datetime2", nullable: true),
            Progress_Percentage = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
            Startdt = table.Column<DateTime>(type: "datetime2", nullable: false),
            Progress_Step = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: false),
            Enddt = table.Column<DateTime>(type: "datetime2", nullable: true),
            Progresscode = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
            Status = table.Column<bool>(type: "bit", nullable: false),
            Changedt = table.Column<DateTime>(type: "datetime2", nullable: true),
            Step = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
            Title = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
            Recordversion = table.Column<int>(type: "int", nullable: true),
            Userversion = table.Column<int>(type: "int", nullable: true),
            Customerversion = table.Column<int>(type: "int", nullable: true),
            CustomerAppointmentversion = table.Column<int>(type: "int", nullable: false)
        };

        /// <summary>
        /// A named sealed class gives the static readonly field a declarable type, which an
        /// anonymous type could not. Its init-only setters let the object initializer set each
        /// builder exactly once.
        /// </summary>
        private sealed class LogentryColumns
        {
            /// <summary>
            /// Each property name becomes a column name when CreateTable reads the object. Renaming
            /// a property here therefore renames the database column, even though the
            /// Column&lt;T&gt; call stays the same.
            /// </summary>
            public OperationBuilder<AddColumnOperation> Id_Logentry { get; init; }
            public OperationBuilder<AddColumnOperation> Id_User { get; init; }
            public OperationBuilder<AddColumnOperation> Logentry_Type { get; init; }
            public OperationBuilder<AddColumnOperation> Id_Customer { get; init; }
            public OperationBuilder<AddColumnOperation> Id_Appointment { get; init; }
            public OperationBuilder<AddColumnOperation> Id_Action { get; init; }
            public OperationBuilder<AddColumnOperation> Has_Deprecation { get; init; }
            public OperationBuilder<AddColumnOperation> Timestamp { get; init; }
            public OperationBuilder<AddColumnOperation> Progress_Percentage { get; init; }
            public OperationBuilder<AddColumnOperation> Startdt { get; init; }
            public OperationBuilder<AddColumnOperation> Progress_Step { get; init; }
            public OperationBuilder<AddColumnOperation> Enddt { get; init; }
            public OperationBuilder<AddColumnOperation> Progresscode { get; init; }
            public OperationBuilder<AddColumnOperation> Status { get; init; }
            public OperationBuilder<AddColumnOperation> Changedt { get; init; }
            public OperationBuilder<AddColumnOperation> Step { get; init; }
            public OperationBuilder<AddColumnOperation> Title { get; init; }
            public OperationBuilder<AddColumnOperation> Recordversion { get; init; }
            public OperationBuilder<AddColumnOperation> Userversion { get; init; }
            public OperationBuilder<AddColumnOperation> Customerversion { get; init; }
            public OperationBuilder<AddColumnOperation> CustomerAppointmentversion { get; init; }
        }
    }
}
