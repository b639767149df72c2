/*
 * Defines an Entity Framework Core migration for SQL Server that adds a single table, QAccount,
 * keyed by a bigint QAccountId. Most columns come in repeated sets for each category (general,
 * Supplement, BodyMotion, BodySign, Prescription, ExerciseWorkout, StepWorkout). Each set has a
 * disabled flag, a buffer multiple, a maximum daily notification count, and a created tick stored
 * as both local and UTC datetime2 values. Up builds the table and Down removes it, so applying and
 * then reverting the migration returns the schema to its prior state.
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
            // Only QAccountId and DateCreated are NOT NULL, so a row can be inserted with just
            // those two values. Every other column, including the flags, may hold null, and
            // readers must treat null as distinct from false or zero. QAccountId has no identity
            // annotation, so the database does not generate it and each insert must supply a
            // value. UserId and UpdatedBy are capped at 100 characters, so longer values are
            // rejected by SQL Server, while Name, Settings and Notes are nvarchar(max). The
            // notification limits are declared as float rather than int, so fractional values are
            // stored as given.
            migrationBuilder.CreateTable(
                name: "QAccount",
                columns: table => new
                {
                    QAccountId = table.Column<long>(type: "bigint", nullable: false),
                    DateCreated = table.Column<int>(type: "int", nullable: false),
                    Name = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    UserId = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: true),
                    CreatedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    UpdatedOn = table.Column<DateTime>(type: "datetime2", nullable: true),
                    UpdatedBy = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: true),
                    IsDeleted = table.Column<bool>(type: "bit", nullable: true),
                    LifetimeBufferMultiple = table.Column<double>(type: "float", nullable: true),
                    MaxDailyRelevantMinuteNotificationsPerDoctorSubject = table.Column<double>(type: "float", nullable: true),
                    DateCreatedTick = table.Column<DateTime>(type: "datetime2", nullable: true),
                    DateCreatedTickUTC = table.Column<DateTime>(type: "datetime2", nullable: true),
                    IsDisabled = table.Column<bool>(type: "bit", nullable: true),
                    SupplementBufferMultiple = table.Column<double>(type: "float", nullable: true),
                    SupplementMaxDailyNotifications = table.Column<double>(type: "float", nullable: true),
                    SupplementDateCreatedTick = table.Column<DateTime>(type: "datetime2", nullable: true),
                    SupplementDateCreatedTickUTC = table.Column<DateTime>(type: "datetime2", nullable: true),
                    IsBodyMotionDisabled = table.Column<bool>(type: "bit", nullable: true),
                    BodyMotionBufferMultiple = table.Column<double>(type: "float", nullable: true),
                    BodyMotionMaxDailyNotifications = table.Column<double>(type: "float", nullable: true),
                    BodyMotionDateCreatedTick = table.Column<DateTime>(type: "datetime2", nullable: true),
                    BodyMotionDateCreatedTickUTC = table.Column<DateTime>(type: "datetime2", nullable: true),
                    IsBodySignDisabled = table.Column<bool>(type: "bit", nullable: true),
                    BodySignBufferMultiple = table.Column<double>(type: "float", nullable: true),
                    BodySignMaxDailyNotifications = table.Column<double>(type: "float", nullable: true),
                    BodySignDateCreatedTick = table.Column<DateTime>(type: "datetime2", nullable: true),
                    BodySignDateCreatedTickUTC = table.Column<DateTime>(type: "datetime2", nullable: true),
                    IsPrescriptionDisabled = table.Column<bool>(type: "bit", nullable: true),
                    PrescriptionBufferMultiple = table.Column<double>(type: "float", nullable: true),
                    PrescriptionMaxDailyNotifications = table.Column<double>(type: "float", nullable: true),
                    PrescriptionDateCreatedTick = table.Column<DateTime>(type: "datetime2", nullable: true),
                    PrescriptionDateCreatedTickUTC = table.Column<DateTime>(type: "datetime2", nullable: true),
                    IsExerciseWorkoutDisabled = table.Column<bool>(type: "bit", nullable: true),
                    ExerciseWorkoutBufferMultiple = table.Column<double>(type: "float", nullable: true),
                    ExerciseWorkoutMaxDailyNotifications = table.Column<double>(type: "float", nullable: true),
                    ExerciseWorkoutDateCreatedTick = table.Column<DateTime>(type: "datetime2", nullable: true),
                    ExerciseWorkoutDateCreatedTickUTC = table.Column<DateTime>(type: "datetime2", nullable: true),
                    IsStepWorkoutDisabled = table.Column<bool>(type: "bit", nullable: true),
                    StepWorkoutBufferMultiple = table.Column<double>(type: "float", nullable: true),
                    StepWorkoutMaxDailyNotifications = table.Column<double>(type: "float", nullable: true),
                    StepWorkoutDateCreatedTick = table.Column<DateTime>(type: "datetime2", nullable: true),
                    StepWorkoutDateCreatedTickUTC = table.Column<DateTime>(type: "datetime2", nullable: true),
                    MaxAllowedStoreKB = table.Column<int>(type: "int", nullable: true),
                    MaxAllowedStoreMb = table.Column<int>(type: "int", nullable: true),
                    Settings = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Notes = table.Column<string>(type: "nvarchar(max)", nullable: true)
                },
                constraints: table =>
                {
                    // The constraint name PK_QAccount is what later migrations must reference to
                    // alter or drop this key. Inserting a QAccountId that already exists fails
                    // with a key violation. In SQL Server a primary key is clustered by default,
                    // so rows are physically ordered by QAccountId.
                    table.PrimaryKey("PK_QAccount", x => x.QAccountId);
                });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table discards every row along with the schema, so reverting this
            // migration loses all account data rather than preserving it.
            migrationBuilder.DropTable(
                name: "QAccount");
        }
    }
}
