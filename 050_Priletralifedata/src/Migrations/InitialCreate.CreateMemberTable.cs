/*
 * Defines one table for a migration: it asks the migration builder for a create-table operation
 * with member, audit, deletion and plan columns under a caller-chosen name and schema. No key or
 * index is declared here. The returned builder lets the calling migration chain constraints onto
 * the same operation.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;
using System;

#nullable disable

namespace Priletra.life.data.Migrations
{
    public partial class InitialCreate : Migration
    {
        /// <summary>
        /// Taking the name and schema as arguments lets the same column layout be created more than
        /// once under different names; a null schema leaves the choice to the database provider's
        /// default.
        /// </summary>
        private static OperationBuilder<CreateTableOperation> CreateMemberTable(MigrationBuilder migrationBuilder, string name, string schema = null)
        {
            // Each property name of the anonymous object becomes a column name. Id auto-numbers,
            // starting at 1 and stepping by 1. Deleted, Birthday, BirthCertificateNo and
            // IsMainMember are the only non-nullable columns besides Id, so inserts must give them
            // values. The nvarchar(4) columns cap text at four characters, so a five-character
            // title would not fit.
            return migrationBuilder.CreateTable(
                name: name,
                schema: schema,
                columns: t => new
                {
                    Id = t.Column<long>(type: "bigint", nullable: false).Annotation("SqlServer:Identity", "1, 1"),
                    CreatedBy = t.Column<string>(type: "nvarchar(max)", nullable: true),
                    CreatedDate = t.Column<DateTime>(type: "datetime2", nullable: true),
                    Version = t.Column<int>(type: "int", nullable: true),
                    UserId = t.Column<int>(type: "int", nullable: true),
                    MemberID = t.Column<int>(type: "int", nullable: true),
                    Deleted = t.Column<bool>(type: "bit", nullable: false),
                    DeletedDate = t.Column<DateTime>(type: "datetime2", nullable: true),
                    LastName = t.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    Birthday = t.Column<DateTime>(type: "datetime2", nullable: false),
                    BirthCertificateNo = t.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: false),
                    ModifiedDate = t.Column<DateTime>(type: "datetime2", nullable: true),
                    Initials = t.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    IsMainMember = t.Column<bool>(type: "bit", nullable: false),
                    PlanStartDate = t.Column<DateTime>(type: "datetime2", nullable: true),
                    Title = t.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    Name = t.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    CompanyID = t.Column<int>(type: "int", nullable: true),
                    FirstName = t.Column<string>(type: "nvarchar(max)", nullable: true),
                    CustomerSupportRepId = t.Column<int>(type: "int", nullable: true),
                    policy_number = t.Column<string>(type: "nvarchar(500)", maxLength: 500, nullable: true),
                    ytd = t.Column<double>(type: "float", nullable: true)
                });
        }
    }
}
