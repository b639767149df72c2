/*
 * Describes the columns of an employee table for this migration as a delegate that takes a
 * ColumnsBuilder and returns one named add-column builder per column. Each builder fixes the
 * column's SQL Server store type, any maximum length and its nullability. The delegate is static,
 * so it is created once and shared, but every call builds new operations from the builder it is
 * given.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    public partial class InitialCreate : Migration
    {
        /// <summary>
        /// EmployeeId is an int identity with seed 1 and increment 1, so SQL Server numbers the
        /// first row 1 and the next 2. Code, IsActive, HideOnCalendar, LastUpdateDate,
        /// LastUpdateUser, HideOnChat, DepartmentId and SubDepartment are declared not null, so an
        /// insert without them fails. The user columns are nvarchar(4), so SQL Server rejects a
        /// five-character value. UserName is nvarchar(max) and has no length limit.
        /// </summary>
        private static Func<ColumnsBuilder, (OperationBuilder<AddColumnOperation> EmployeeId, OperationBuilder<AddColumnOperation> UserName, OperationBuilder<AddColumnOperation> Code, OperationBuilder<AddColumnOperation> SupervisorId, OperationBuilder<AddColumnOperation> IsActive, OperationBuilder<AddColumnOperation> HideOnCalendar, OperationBuilder<AddColumnOperation> AddDate, OperationBuilder<AddColumnOperation> AddUser, OperationBuilder<AddColumnOperation> LastUpdateDate, OperationBuilder<AddColumnOperation> LastUpdateUser, OperationBuilder<AddColumnOperation> CreatedOn, OperationBuilder<AddColumnOperation> CreatedBy, OperationBuilder<AddColumnOperation> HideOnChat, OperationBuilder<AddColumnOperation> ModifiedOn, OperationBuilder<AddColumnOperation> ModifiedBy, OperationBuilder<AddColumnOperation> TimeZoneId, OperationBuilder<AddColumnOperation> DefaultRoleMimicId, OperationBuilder<AddColumnOperation> DepartmentId, OperationBuilder<AddColumnOperation> SubDepartment)> EmployeeColumns = table =>
            (
                EmployeeId: table.Column<int>(type: "int", nullable: false)
                    .Annotation("SqlServer:Identity", "1, 1"),
                UserName: table.Column<string>(type: "nvarchar(max)", nullable: true),
                Code: table.Column<string>(type: "nvarchar(255)", maxLength: 255, nullable: false),
                SupervisorId: table.Column<int>(type: "int", nullable: true),
                IsActive: table.Column<bool>(type: "bit", nullable: false),
                HideOnCalendar: table.Column<bool>(type: "bit", nullable: false),
                AddDate: table.Column<DateTime>(type: "datetime2", nullable: true),
                AddUser: table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                LastUpdateDate: table.Column<DateTime>(type: "datetime2", nullable: false),
                LastUpdateUser: table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: false),
                CreatedOn: table.Column<DateTime>(type: "datetime2", nullable: true),
                CreatedBy: table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                HideOnChat: table.Column<bool>(type: "bit", nullable: false),
                ModifiedOn: table.Column<DateTime>(type: "datetime2", nullable: true),
                ModifiedBy: table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                TimeZoneId: table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                DefaultRoleMimicId: table.Column<int>(type: "int", nullable: true),
                DepartmentId: table.Column<int>(type: "int", nullable: false),
                SubDepartment: table.Column<int>(type: "int", nullable: false)
            );
    }
}
