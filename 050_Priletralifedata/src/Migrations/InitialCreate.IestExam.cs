/*
 * Defines an Entity Framework Core migration for QlDataContext whose Up step creates the SQL
 * Server table iest_exam, which holds exam records. The Migration attribute's identifier begins
 * with a timestamp, and EF Core uses that timestamp to order this migration among the context's
 * other migrations. Applying the migration runs Up, which issues a single CREATE TABLE with a
 * keyed identity column.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using System;

#nullable disable

namespace Priletra.life.data.Migrations
{
    [DbContext(typeof(QlDataContext))]
    [Migration("20250103134155_InitialCreate")]
    public partial class InitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // exam_id is an identity column seeded at 1 and stepped by 1, so SQL Server assigns 1,
            // 2, 3 and so on, and it is the sole primary key. The non-nullable columns subject,
            // qualification, excertify, deleted, deleted_by, active and point_average declare no
            // defaults, so every insert must supply them. The nvarchar lengths cap text:
            // observations at 250 characters, the four columns ending in "_by" at 4, created_by at
            // 50, while ged_code is unbounded. point_average is decimal(18,0), which keeps no
            // fractional digits.
            migrationBuilder.CreateTable(
                name: "iest_exam",
                columns: table => new
                {
                    exam_id = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    student_id = table.Column<int>(type: "int", nullable: true),
                    evaluator = table.Column<int>(type: "int", nullable: true),
                    exam_date = table.Column<DateTime>(type: "datetime2", nullable: true),
                    created = table.Column<DateTime>(type: "datetime2", nullable: true),
                    subject = table.Column<int>(type: "int", nullable: false),
                    subject_family = table.Column<int>(type: "int", nullable: true),
                    qualification = table.Column<int>(type: "int", nullable: false),
                    institution_id = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    collaborator_id = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    observations = table.Column<string>(type: "nvarchar(250)", maxLength: 250, nullable: true),
                    result = table.Column<int>(type: "int", nullable: true),
                    qualification_basis = table.Column<int>(type: "int", nullable: true),
                    exercise_scope = table.Column<int>(type: "int", nullable: true),
                    excertify = table.Column<bool>(type: "bit", nullable: false),
                    updated = table.Column<DateTime>(type: "datetime2", nullable: true),
                    updated_by = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    deleted = table.Column<DateTime>(type: "datetime2", nullable: false),
                    deleted_by = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: false),
                    ged_language = table.Column<DateTime>(type: "datetime2", nullable: true),
                    ged_language_by = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    active = table.Column<bool>(type: "bit", nullable: false),
                    ged_math = table.Column<DateTime>(type: "datetime2", nullable: true),
                    ged_math_by = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    created_by = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    professional_exam_type = table.Column<int>(type: "int", nullable: true),
                    candidate_group = table.Column<int>(type: "int", nullable: true),
                    qualification_type = table.Column<int>(type: "int", nullable: true),
                    ged_code = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    point_average = table.Column<decimal>(type: "decimal(18,0)", nullable: false)
                })
                .PrimaryKey("PK_iest_exam", x => x.exam_id);
        }
    }
}
