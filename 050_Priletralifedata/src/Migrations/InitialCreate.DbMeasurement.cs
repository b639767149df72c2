/*
 * Defines a SQL Server schema step for Entity Framework Core that creates the db_measurement
 * table, one row per measurement record, with portion, contrast, water, blood sugar and review
 * columns. The DbContext attribute ties it to QlDataContext, and the Migration attribute's
 * identifier is what EF Core records in its history table to decide whether Up still has to run.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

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
            // Only id, rid_users, portion_type, is_ratio, dt_local_update and flagContraste are
            // NOT NULL, so an insert must supply every one of them except id. The identity
            // annotation "1, 1" means seed 1 and step 1, so successive inserts get ids 1, 2, 3.
            // The nvarchar(200), nvarchar(4) and nvarchar(50) limits are enforced by SQL Server,
            // which rejects longer strings with a truncation error. The weight and result columns
            // are nvarchar(max), so those values are stored as text, not numbers.
            migrationBuilder.CreateTable(
                name: "db_measurement",
                columns: table => new
                {
                    id = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    rid_users = table.Column<int>(type: "int", nullable: false),
                    portion_type = table.Column<string>(type: "nvarchar(200)", maxLength: 200, nullable: false),
                    total_weight = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    food_weight = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    dt_food_start = table.Column<DateTime>(type: "datetime2", nullable: true),
                    contrast_per = table.Column<double>(type: "float", nullable: true),
                    result_contrast = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    duration = table.Column<int>(type: "int", nullable: true),
                    dt_witing_start = table.Column<DateTime>(type: "datetime2", nullable: true),
                    water_pres = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    dt_drinking_start = table.Column<DateTime>(type: "datetime2", nullable: true),
                    air_pre = table.Column<double>(type: "float", nullable: true),
                    result_water_pres = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    type_mobile = table.Column<int>(type: "int", nullable: true),
                    dt_published = table.Column<DateTime>(type: "datetime2", nullable: true),
                    is_ratio = table.Column<bool>(type: "bit", nullable: false),
                    dt_sync_server = table.Column<DateTime>(type: "datetime2", nullable: true),
                    flagPortion = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    dt_local_update = table.Column<DateTime>(type: "datetime2", nullable: false),
                    flagContraste = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: false),
                    dt_nutritionist_update = table.Column<DateTime>(type: "datetime2", nullable: true),
                    flagWater = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    doctor_ipeer_review = table.Column<bool>(type: "bit", nullable: false),
                    dt_doctor_review = table.Column<DateTime>(type: "datetime2", nullable: true),
                    flagBloodSugar = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    cgm_id = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    treatment_active = table.Column<int>(type: "int", nullable: true),
                    result_blood_sugar = table.Column<string>(type: "nvarchar(max)", nullable: true)
                },
                constraints: table =>
                {
                    // The primary key on the identity column is the table's only constraint, so
                    // rid_users is not declared as a foreign key and the database does not check
                    // it against any other table.
                    table.PrimaryKey("PK_db_measurement", x => x.id);
                });
        }
    }
}
