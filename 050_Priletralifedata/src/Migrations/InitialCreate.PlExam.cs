/*
 * Creates the plExam table in SQL Server. Up first builds the table with an identity key and seven
 * cascading foreign keys. It then adds a non-unique index on each foreign-key column and one on
 * tenantID. Each referenced table (plClinic, plEmployee, plExaminationDate, plGroupTest,
 * plLocation, plPerson, plTest) must already exist when CreateTable runs, or creating the foreign
 * keys fails.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
#nullable disable

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    public partial class InitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // personID, employeeID, examinationDateID, testID, groupTestID, examStatusID,
            // clinicID, isActive, isDeleted, recordModifiedDateTime and Additional2 are NOT NULL,
            // so every insert must supply them. examStatusID has no foreign key, so any int is
            // accepted. The Additional columns are limited in length: a 5-character value in
            // Additional1 is rejected, while Additional5 takes up to 50.
            migrationBuilder.CreateTable(
                name: "plExam",
                columns: table => new
                {
                    examID = table.Column<int>(type: "int", nullable: false).Annotation("SqlServer:Identity", "1, 1"),
                    personID = table.Column<int>(type: "int", nullable: false),
                    locationID = table.Column<int>(type: "int", nullable: true),
                    employeeID = table.Column<int>(type: "int", nullable: false),
                    examinationDateID = table.Column<int>(type: "int", nullable: false),
                    testID = table.Column<int>(type: "int", nullable: false),
                    groupTestID = table.Column<int>(type: "int", nullable: false),
                    examStatusID = table.Column<int>(type: "int", nullable: false),
                    examNotes = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    examDocsAddress = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    examDocsAddressOnline = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    examResultsAddress = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    clinicID = table.Column<int>(type: "int", nullable: false),
                    createdTS = table.Column<DateTime>(type: "datetime2", nullable: true),
                    updatedTS = table.Column<DateTime>(type: "datetime2", nullable: true),
                    isActive = table.Column<bool>(type: "bit", nullable: false),
                    recordModified = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Additional1 = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    recordModifiedDateTime = table.Column<DateTime>(type: "datetime2", nullable: false),
                    Additional2 = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: false),
                    recordModifiedDateTime2 = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Additional3 = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    isDeleted = table.Column<bool>(type: "bit", nullable: false),
                    recordModifiedDateTime3 = table.Column<DateTime>(type: "datetime2", nullable: true),
                    Additional4 = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    Additional5 = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    tenantID = table.Column<int>(type: "int", nullable: true)
                },
                constraints: table =>
                {
                    // The key constraint is named OIDexam rather than PK_plExam, so later
                    // migrations that drop or alter it must use that name. The identity seed and
                    // step of 1 number new rows 1, 2, 3 and so on.
                    table.PrimaryKey("OIDexam", x => x.examID);
                    // Cascade means deleting a plClinic row also deletes every exam with that
                    // clinicID.
                    table.ForeignKey(
                        name: "FK_plExam_plClinic_clinicID",
                        column: x => x.clinicID,
                        principalTable: "plClinic",
                        principalColumn: "clinicID",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting an employee removes all exams that reference that employeeID.
                    table.ForeignKey(
                        name: "FK_plExam_plEmployee_employeeID",
                        column: x => x.employeeID,
                        principalTable: "plEmployee",
                        principalColumn: "employeeID",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting an examination-date row removes the exams booked on it.
                    table.ForeignKey(
                        name: "FK_plExam_plExaminationDate_examinationDateID",
                        column: x => x.examinationDateID,
                        principalTable: "plExaminationDate",
                        principalColumn: "examinationDateID",
                        onDelete: ReferentialAction.Cascade);
                    // This link goes through groupTestID and points at plGroupTest.groupTestID,
                    // so every exam must match a plGroupTest row.
                    table.ForeignKey(
                        name: "FK_plExam_plGroupTest_groupTestID",
                        column: x => x.groupTestID,
                        principalTable: "plGroupTest",
                        principalColumn: "groupTestID",
                        onDelete: ReferentialAction.Cascade);
                    // locationID is nullable, so exams with no location skip this check and are
                    // unaffected when locations are deleted. A non-null value must match an
                    // existing plLocation row.
                    table.ForeignKey(
                        name: "FK_plExam_plLocation_locationID",
                        column: x => x.locationID,
                        principalTable: "plLocation",
                        principalColumn: "locationID",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a person removes that person's exams.
                    table.ForeignKey(
                        name: "FK_plExam_plPerson_personID",
                        column: x => x.personID,
                        principalTable: "plPerson",
                        principalColumn: "personID",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a test removes every exam that references it.
                    table.ForeignKey(
                        name: "FK_plExam_plTest_testID",
                        column: x => x.testID,
                        principalTable: "plTest",
                        principalColumn: "testID",
                        onDelete: ReferentialAction.Cascade);
                });
            
            // Each single-column index below lets lookups by a parent key, including the cascade
            // deletes above, avoid scanning plExam. None is unique, so many exams can share a
            // clinic.
            migrationBuilder.CreateIndex(
                name: "IX_plExam_clinicID",
                table: "plExam",
                column: "clinicID");
            
            // Supports lookups and cascade deletes by employeeID.
            migrationBuilder.CreateIndex(
                name: "IX_plExam_employeeID",
                table: "plExam",
                column: "employeeID");
            
            // Supports lookups and cascade deletes by examinationDateID.
            migrationBuilder.CreateIndex(
                name: "IX_plExam_examinationDateID",
                table: "plExam",
                column: "examinationDateID");
            
            // Supports lookups and cascade deletes by groupTestID.
            migrationBuilder.CreateIndex(
                name: "IX_plExam_groupTestID",
                table: "plExam",
                column: "groupTestID");
            
            // Indexes locationID, including its null values, to support lookups and cascade
            // deletes by location.
            migrationBuilder.CreateIndex(
                name: "IX_plExam_locationID",
                table: "plExam",
                column: "locationID");
            
            // Supports lookups and cascade deletes by personID.
            migrationBuilder.CreateIndex(
                name: "IX_plExam_personID",
                table: "plExam",
                column: "personID");
            
            // tenantID is indexed but has no foreign key, so its values are not checked against
            // any table, and null is allowed.
            migrationBuilder.CreateIndex(
                name: "IX_plExam_tenantID",
                table: "plExam",
                column: "tenantID");
            
            // Supports lookups and cascade deletes by testID.
            migrationBuilder.CreateIndex(
                name: "IX_plExam_testID",
                table: "plExam",
                column: "testID");
        }
    }
}
