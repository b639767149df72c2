/*
 * Entity Framework Core migration for QlDataContext that creates the af_support_types table in Up
 * and removes it in Down. The table holds rows keyed by tenant and category, with a name, an hours
 * allocation, a screen id, audit columns for create and modify times and users, status flags, and
 * free-text description and JSON fields. Up and Down are exact opposites, so applying and then
 * reverting leaves the schema as it was.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Priletra.life.data.Persistence;

#nullable disable

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(QlDataContext))]
    [Migration("20250103134155_InitialCreate")]
    public partial class InitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The id column is a SQL Server identity starting at 1 and rising by 1, so inserts
            // must not supply it. Only id, tenantid, categoryid, s_displaystatus, s_createdtime,
            // s_createddatetime and s_activestatus are NOT NULL; any insert that leaves one of
            // them unset fails. String lengths set here, such as 100 for name, are enforced by the
            // database, so longer values are rejected on save.
            migrationBuilder.CreateTable(
                name: "af_support_types",
                columns: table => new
                {
                    id = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    tenantid = table.Column<int>(type: "int", nullable: false),
                    categoryid = table.Column<int>(type: "int", nullable: false),
                    name = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: true),
                    category = table.Column<int>(type: "int", nullable: true),
                    hoursallocated = table.Column<double>(type: "float", nullable: true),
                    screenid = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: true),
                    s_pagecode = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    s_activerecord = table.Column<string>(type: "nvarchar(500)", maxLength: 500, nullable: true),
                    s_createdbycode = table.Column<int>(type: "int", nullable: true),
                    s_createdbyname = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: true),
                    s_modifiedbyname = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: true),
                    s_displaystatus = table.Column<bool>(type: "bit", nullable: false),
                    s_createdon = table.Column<DateTime>(type: "datetime2", nullable: true),
                    s_createddate = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    s_createdtime = table.Column<DateTime>(type: "datetime2", nullable: false),
                    s_createddatetime = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: false),
                    s_modifiedon = table.Column<DateTime>(type: "datetime2", nullable: true),
                    s_modifieddate = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    s_activestatus = table.Column<bool>(type: "bit", nullable: false),
                    s_modifiedtime = table.Column<DateTime>(type: "datetime2", nullable: true),
                    s_modfieddatetime = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    s_recordstatus = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    jsonversion = table.Column<int>(type: "int", nullable: true),
                    jsondata = table.Column<string>(type: "nvarchar(200)", maxLength: 200, nullable: true),
                    description = table.Column<string>(type: "nvarchar(max)", nullable: true)
                },
                constraints: table =>
                {
                    // The key is id alone, so ids are unique across all tenants. No index or
                    // foreign key is declared, so categoryid and tenantid are not checked against
                    // any other table.
                    table.PrimaryKey("PK_af_support_types", x => x.id);
                });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table also deletes every row in it, so reverting this migration loses
            // all stored support types.
            migrationBuilder.DropTable(
                name: "af_support_types");
        }
    }
}
