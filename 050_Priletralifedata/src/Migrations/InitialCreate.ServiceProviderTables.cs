/*
 * Builds the initial SQL Server schema for QlDataContext. Up creates five tables: abilities,
 * predictive_scores, service_provider_service_types, service_providers and service_requests. It
 * then seeds fixed rows into the first four, and Down drops all five. Each table declares only a
 * primary key. The *_id_cd columns that relate rows are plain ints, so matching values link rows
 * but the database does not enforce those links. Every CreateTable runs before any InsertData, so
 * each table exists before its seed rows arrive.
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
            // Lookup of short text codes keyed by id_cd. The identity annotation makes SQL Server
            // generate id_cd, starting at 1 and stepping by 1, for inserts that omit it. The seed
            // below still gives explicit ids 1 to 8. EF Core's SQL Server migrations handle that
            // by turning IDENTITY_INSERT on around the insert. name_code_tx holds at most 64
            // characters, and neither it nor row_guid_d accepts null.
            migrationBuilder.CreateTable(
                name: "abilities",
                columns: table => new
                {
                    id_cd = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    name_code_tx = table.Column<string>(type: "nvarchar(64)", maxLength: 64, nullable: false),
                    row_guid_d = table.Column<Guid>(type: "uniqueidentifier", nullable: false)
                },
                constraints: table =>
                {
                    // The key is id_cd alone, and nothing here makes name_code_tx unique, so two
                    // rows may carry the same code.
                    table.PrimaryKey("pk_abilities", x => x.id_cd);
                });

            // Each row stores a score_n for one pairing of area_id_cd and ability_id_cd, plus
            // active_f and deleted_f flags and created and updated timestamps. Unlike abilities,
            // id_cd here has no identity annotation. Every insert must therefore supply its own
            // id, and reusing an existing id fails on the primary key. ability_id_cd is a plain
            // int that the database does not check against abilities.id_cd.
            migrationBuilder.CreateTable(
                name: "predictive_scores",
                columns: table => new
                {
                    id_cd = table.Column<int>(type: "int", nullable: false),
                    area_id_cd = table.Column<int>(type: "int", nullable: false),
                    ability_id_cd = table.Column<int>(type: "int", nullable: false),
                    score_n = table.Column<int>(type: "int", nullable: false),
                    active_f = table.Column<bool>(type: "bit", nullable: false),
                    row_guid_d = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    created_dt = table.Column<DateTime>(type: "datetime2", nullable: false),
                    updated_dt = table.Column<DateTime>(type: "datetime2", nullable: false),
                    deleted_f = table.Column<bool>(type: "bit", nullable: false)
                },
                constraints: table =>
                {
                    // Only id_cd is keyed; no unique constraint covers area_id_cd with
                    // ability_id_cd, so the same pairing can be stored twice with different
                    // scores.
                    table.PrimaryKey("pk_predictive_scores", x => x.id_cd);
                });

            // Join table pairing service_provider_id_cd with service_type_id_cd. Its key column is
            // service_provider_service_type_id_cd rather than id_cd, and it has no identity, so
            // callers supply the key. Neither link column is constrained, so a provider can be
            // paired with any number of types. The same pair may also appear more than once.
            migrationBuilder.CreateTable(
                name: "service_provider_service_types",
                columns: table => new
                {
                    service_provider_service_type_id_cd = table.Column<int>(type: "int", nullable: false),
                    service_provider_id_cd = table.Column<int>(type: "int", nullable: false),
                    service_type_id_cd = table.Column<int>(type: "int", nullable: false),
                    row_guid_d = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    created_dt = table.Column<DateTime>(type: "datetime2", nullable: false),
                    updated_dt = table.Column<DateTime>(type: "datetime2", nullable: false),
                    deleted_f = table.Column<bool>(type: "bit", nullable: false)
                },
                constraints: table =>
                {
                    // The key is the single surrogate column, so the provider and type pair is not
                    // part of it.
                    table.PrimaryKey("pk_service_provider_service_types", x => x.service_provider_service_type_id_cd);
                });

            // Provider directory with an identity id_cd, address and contact text, and two integer
            // links, coverage_area_id_cd and county_id_cd. The nvarchar sizes cap the text
            // lengths: code_tx at 30, contact names at 32, state_cd at 2, and the other text
            // columns at 64. zip_cd is an int, so a postal code is held as a number; for example
            // 01234 is stored as 1234. Every column is non-nullable, so an insert must provide all
            // of them.
            migrationBuilder.CreateTable(
                name: "service_providers",
                columns: table => new
                {
                    id_cd = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    row_guid_d = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    code_tx = table.Column<string>(type: "nvarchar(30)", maxLength: 30, nullable: false),
                    name_tx = table.Column<string>(type: "nvarchar(64)", maxLength: 64, nullable: false),
                    coverage_area_id_cd = table.Column<int>(type: "int", nullable: false),
                    address_tx = table.Column<string>(type: "nvarchar(64)", maxLength: 64, nullable: false),
                    city_tx = table.Column<string>(type: "nvarchar(64)", maxLength: 64, nullable: false),
                    state_cd = table.Column<string>(type: "nvarchar(2)", maxLength: 2, nullable: false),
                    zip_cd = table.Column<int>(type: "int", nullable: false),
                    county_id_cd = table.Column<int>(type: "int", nullable: false),
                    contact_first_name_tx = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: false),
                    contact_last_name_tx = table.Column<string>(type: "nvarchar(32)", maxLength: 32, nullable: false),
                    email_tx = table.Column<string>(type: "nvarchar(64)", maxLength: 64, nullable: false),
                    phone_tx = table.Column<string>(type: "nvarchar(64)", maxLength: 64, nullable: false),
                    created_dt = table.Column<DateTime>(type: "datetime2", nullable: false),
                    updated_dt = table.Column<DateTime>(type: "datetime2", nullable: false),
                    deleted_f = table.Column<bool>(type: "bit", nullable: false)
                },
                constraints: table =>
                {
                    // Keyed on id_cd only; code_tx has no unique constraint here, so two providers
                    // may share a code.
                    table.PrimaryKey("pk_service_providers", x => x.id_cd);
                });

            // Created without seed rows. On this fresh table the identity id_cd gives the first
            // insert 1 and each later insert the next value. Besides several integer *_id_cd and
            // *pos_n columns, a row holds a three-character status_cd and a code_tx of up to 10
            // characters. It also has two 64-character name columns and two uniqueidentifier
            // columns, row_guid_d and row_guid. All are required, so a new row must fill every
            // one.
            migrationBuilder.CreateTable(
                name: "service_requests",
                columns: table => new
                {
                    id_cd = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    init_id_cd = table.Column<int>(type: "int", nullable: false),
                    assn_id_cd = table.Column<int>(type: "int", nullable: false),
                    mo_id_cd = table.Column<int>(type: "int", nullable: false),
                    cm_id_cd = table.Column<int>(type: "int", nullable: false),
                    case_id_cd = table.Column<int>(type: "int", nullable: false),
                    row_guid_d = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    areapos_n = table.Column<int>(type: "int", nullable: false),
                    typepos_n = table.Column<int>(type: "int", nullable: false),
                    provpos_n = table.Column<int>(type: "int", nullable: false),
                    skill1pos_n = table.Column<int>(type: "int", nullable: false),
                    skill2pos_n = table.Column<int>(type: "int", nullable: false),
                    datepos_n = table.Column<int>(type: "int", nullable: false),
                    urgpos_n = table.Column<int>(type: "int", nullable: false),
                    status_cd = table.Column<string>(type: "nvarchar(3)", maxLength: 3, nullable: false),
                    row_guid = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    code_tx = table.Column<string>(type: "nvarchar(10)", maxLength: 10, nullable: false),
                    name0_tx = table.Column<string>(type: "nvarchar(64)", maxLength: 64, nullable: false),
                    name1_tx = table.Column<string>(type: "nvarchar(64)", maxLength: 64, nullable: false),
                    skill_n = table.Column<int>(type: "int", nullable: false),
                    skill_2nd_n = table.Column<int>(type: "int", nullable: false),
                    created_dt = table.Column<DateTime>(type: "datetime2", nullable: false),
                    updated_dt = table.Column<DateTime>(type: "datetime2", nullable: false),
                    deleted_f = table.Column<bool>(type: "bit", nullable: false)
                },
                constraints: table =>
                {
                    // Keyed on the identity id_cd; code_tx is not made unique.
                    table.PrimaryKey("pk_service_requests", x => x.id_cd);
                });

            // Seeds eight ability codes with fixed ids 1 to 8, inserted under IDENTITY_INSERT
            // because id_cd is an identity. After an explicit insert, SQL Server continues
            // numbering from the highest value present. The next id generated for abilities is
            // therefore 9.
            migrationBuilder.InsertData(
                table: "abilities",
                columns: new[] { "id_cd", "name_code_tx", "row_guid_d" },
                values: new object[,]
                {
                    { 1, "CON", new Guid("00000000-0000-0000-0000-000000000000") },
                    { 2, "DIS", new Guid("00000000-0000-0000-0000-000000000000") },
                    { 3, "PD", new Guid("00000000-0000-0000-0000-000000000000") },
                    { 4, "PMH", new Guid("00000000-0000-0000-0000-000000000000") },
                    { 5, "PNA", new Guid("00000000-0000-0000-0000-000000000000") },
                    { 6, "SAA", new Guid("00000000-0000-0000-0000-000000000000") },
                    { 7, "SUD", new Guid("00000000-0000-0000-0000-000000000000") },
                    { 8, "UNK", new Guid("00000000-0000-0000-0000-000000000000") }
                });

            // Seeds eight scores, two for each area_id_cd from 1 to 4. The columns array lists
            // names in its own order, not the table's, and each value row is read against that
            // array. For example, row { 4, true, 4, 2, ..., 3, ... } gives id_cd 4, active_f true,
            // ability_id_cd 4, area_id_cd 2 and score_n 3. Every seeded score is 2 or 3, and every
            // row is active and not deleted. Ability 4 is scored in both areas 2 and 3, while
            // ability 8 has no row.
            migrationBuilder.InsertData(
                table: "predictive_scores",
                columns: new[] { "id_cd", "active_f", "ability_id_cd", "area_id_cd", "created_dt", "deleted_f", "row_guid_d", "score_n", "updated_dt" },
                values: new object[,]
                {
                    { 1, true, 2, 1, new DateTime(2000, 1, 1, 0, 0, 0, 0, DateTimeKind.Utc), false, new Guid("00000000-0000-0000-0000-000000000000"), 3, new DateTime(2000, 1, 1, 0, 0, 0, 0, DateTimeKind.Utc) },
                    { 2, true, 3, 1, new DateTime(2000, 1, 1, 0, 0, 0, 0, DateTimeKind.Utc), false, new Guid("00000000-0000-0000-0000-000000000000"), 2, new DateTime(2000, 1, 1, 0, 0, 0, 0, DateTimeKind.Utc) },
                    { 3, true, 1, 2, new DateTime(2000, 1, 1, 0, 0, 0, 0, DateTimeKind.Utc), false, new Guid("00000000-0000-0000-0000-000000000000"), 2, new DateTime(2000, 1, 1, 0, 0, 0, 0, DateTimeKind.Utc) },
                    { 4, true, 4, 2, new DateTime(2000, 1, 1, 0, 0, 0, 0, DateTimeKind.Utc), false, new Guid("00000000-0000-0000-0000-000000000000"), 3, new DateTime(2000, 1, 1, 0, 0, 0, 0, DateTimeKind.Utc) },
                    { 5, true, 4, 3, new DateTime(2000, 1, 1, 0, 0, 0, 0, DateTimeKind.Utc), false, new Guid("00000000-0000-0000-0000-000000000000"), 3, new DateTime(2000, 1, 1, 0, 0, 0, 0, DateTimeKind.Utc) },
                    { 6, true, 5, 3, new DateTime(2000, 1, 1, 0, 0, 0, 0, DateTimeKind.Utc), false, new Guid("00000000-0000-0000-0000-000000000000"), 3, new DateTime(2000, 1, 1, 0, 0, 0, 0, DateTimeKind.Utc) },
                    { 7, true, 6, 4, new DateTime(2000, 1, 1, 0, 0, 0, 0, DateTimeKind.Utc), false, new Guid("00000000-0000-0000-0000-000000000000"), 3, new DateTime(2000, 1, 1, 0, 0, 0, 0, DateTimeKind.Utc) },
                    { 8, true, 7, 4, new DateTime(2000, 1, 1, 0, 0, 0, 0, DateTimeKind.Utc), false, new Guid("00000000-0000-0000-0000-000000000000"), 2, new DateTime(2000, 1, 1, 0, 0, 0, 0, DateTimeKind.Utc) }
                });

            // Gives each of the twelve seeded providers exactly one service type, and each join
            // row's key equals its provider id. For example, row 4 pairs provider 4 with type 2.
            // Types 1 to 4 are used, with type 1 going to providers 1, 2, 3 and 10. These rows are
            // inserted before the providers exist. That works only because service_provider_id_cd
            // is not a foreign key.
            migrationBuilder.InsertData(
                table: "service_provider_service_types",
                columns: new[] { "service_provider_service_type_id_cd", "created_dt", "deleted_f", "row_guid_d", "service_provider_id_cd", "service_type_id_cd", "updated_dt" },
                values: new object[,]
                {
                    { 1, new DateTime(2024, 6, 24, 0, 0, 0, 0, DateTimeKind.Utc), false, new Guid("00000000-0000-0000-0000-000000000000"), 1, 1, new DateTime(2024, 6, 24, 0, 0, 0, 0, DateTimeKind.Utc) },
                    { 2, new DateTime(2024, 6, 24, 0, 0, 0, 0, DateTimeKind.Utc), false, new Guid("00000000-0000-0000-0000-000000000000"), 2, 1, new DateTime(2024, 6, 24, 0, 0, 0, 0, DateTimeKind.Utc) },
                    { 3, new DateTime(2024, 6, 24, 0, 0, 0, 0, DateTimeKind.Utc), false, new Guid("00000000-0000-0000-0000-000000000000"), 3, 1, new DateTime(2024, 6, 24, 0, 0, 0, 0, DateTimeKind.Utc) },
                    { 4, new DateTime(2024, 6, 24, 0, 0, 0, 0, DateTimeKind.Utc), false, new Guid("00000000-0000-0000-0000-000000000000"), 4, 2, new DateTime(2024, 6, 24, 0, 0, 0, 0, DateTimeKind.Utc) },
                    { 5, new DateTime(2024, 6, 24, 0, 0, 0, 0, DateTimeKind.Utc), false, new Guid("00000000-0000-0000-0000-000000000000"), 5, 3, new DateTime(2024, 6, 24, 0, 0, 0, 0, DateTimeKind.Utc) },
                    { 6, new DateTime(2024, 6, 24, 0, 0, 0, 0, DateTimeKind.Utc), false, new Guid("00000000-0000-0000-0000-000000000000"), 6, 4, new DateTime(2024, 6, 24, 0, 0, 0, 0, DateTimeKind.Utc) },
                    { 7, new DateTime(2024, 6, 24, 0, 0, 0, 0, DateTimeKind.Utc), false, new Guid("00000000-0000-0000-0000-000000000000"), 7, 2, new DateTime(2024, 6, 24, 0, 0, 0, 0, DateTimeKind.Utc) },
                    { 8, new DateTime(2024, 6, 24, 0, 0, 0, 0, DateTimeKind.Utc), false, new Guid("00000000-0000-0000-0000-000000000000"), 8, 3, new DateTime(2024, 6, 24, 0, 0, 0, 0, DateTimeKind.Utc) },
                    { 9, new DateTime(2024, 6, 24, 0, 0, 0, 0, DateTimeKind.Utc), false, new Guid("00000000-0000-0000-0000-000000000000"), 9, 4, new DateTime(2024, 6, 24, 0, 0, 0, 0, DateTimeKind.Utc) },
                    { 10, new DateTime(2024, 6, 24, 0, 0, 0, 0, DateTimeKind.Utc), false, new Guid("00000000-0000-0000-0000-000000000000"), 10, 1, new DateTime(2024, 6, 24, 0, 0, 0, 0, DateTimeKind.Utc) },
                    { 11, new DateTime(2024, 6, 24, 0, 0, 0, 0, DateTimeKind.Utc), false, new Guid("00000000-0000-0000-0000-000000000000"), 11, 2, new DateTime(2024, 6, 24, 0, 0, 0, 0, DateTimeKind.Utc) },
                    { 12, new DateTime(2024, 6, 24, 0, 0, 0, 0, DateTimeKind.Utc), false, new Guid("00000000-0000-0000-0000-000000000000"), 12, 3, new DateTime(2024, 6, 24, 0, 0, 0, 0, DateTimeKind.Utc) }
                });

            // Seeds twelve providers with explicit ids 1 to 12 under IDENTITY_INSERT, so the next
            // generated id is 13. coverage_area_id_cd spans 1 to 3 with four providers in each.
            // county_id_cd spans 1 to 11, and providers 2 and 7 share county 2. Seed values must
            // fit the declared sizes; a code_tx longer than 30 characters would make this insert
            // fail.
            migrationBuilder.InsertData(
                table: "service_providers",
                columns: new[] { "id_cd", "address_tx", "city_tx", "code_tx", "contact_first_name_tx", "contact_last_name_tx", "coverage_area_id_cd", "county_id_cd", "created_dt", "deleted_f", "email_tx", "name_tx", "phone_tx", "row_guid_d", "state_cd", "updated_dt", "zip_cd" },
                values: new object[,]
                {
                    { 1, "123 Care Blvd", "Austin", "DC001", "Contact", "Person01", 1, 1, new DateTime(2024, 6, 24, 0, 0, 0, 0, DateTimeKind.Utc), false, "contact@provider01.example", "Sample Provider 01", "512-555-1234", new Guid("00000000-0000-0000-0000-000000000000"), "TX", new DateTime(2024, 6, 24, 0, 0, 0, 0, DateTimeKind.Utc), 73301 },
                    { 2, "500 Pine St", "Dallas", "CC001", "Contact", "Person02", 1, 2, new DateTime(2024, 6, 24, 0, 0, 0, 0, DateTimeKind.Utc), false, "contact@provider02.example", "Sample Provider 02", "214-555-3311", new Guid("00000000-0000-0000-0000-000000000000"), "TX", new DateTime(2024, 6, 24, 0, 0, 0, 0, DateTimeKind.Utc), 75201 },
                    { 3, "88 Harmony Rd", "Houston", "HM001", "Contact", "Person03", 2, 3, new DateTime(2024, 6, 24, 0, 0, 0, 0, DateTimeKind.Utc), false, "contact@provider03.example", "Sample Provider 03", "713-555-4412", new Guid("00000000-0000-0000-0000-000000000000"), "TX", new DateTime(2024, 6, 24, 0, 0, 0, 0, DateTimeKind.Utc), 77002 },
                    { 4, "700 Recovery Ave", "San Antonio", "RP001", "Contact", "Person04", 2, 4, new DateTime(2024, 6, 24, 0, 0, 0, 0, DateTimeKind.Utc), false, "contact@provider04.example", "Sample Provider 04", "210-555-5120", new Guid("00000000-0000-0000-0000-000000000000"), "TX", new DateTime(2024, 6, 24, 0, 0, 0, 0, DateTimeKind.Utc), 78205 },
                    { 5, "900 Wellness Way", "Fort Worth", "WH001", "Contact", "Person05", 3, 5, new DateTime(2024, 6, 24, 0, 0, 0, 0, DateTimeKind.Utc), false, "contact@provider05.example", "Sample Provider 05", "817-555-7766", new Guid("00000000-0000-0000-0000-000000000000"), "TX", new DateTime(2024, 6, 24, 0, 0, 0, 0, DateTimeKind.Utc), 76101 },
                    { 6, "1100 Empowerment Lane", "El Paso", "BL001", "Contact", "Person06", 3, 6, new DateTime(2024, 6, 24, 0, 0, 0, 0, DateTimeKind.Utc), false, "contact@provider06.example", "Sample Provider 06", "915-555-2299", new Guid("00000000-0000-0000-0000-000000000000"), "TX", new DateTime(2024, 6, 24, 0, 0, 0, 0, DateTimeKind.Utc), 79901 },
                    { 7, "555 Horizon Dr", "Plano", "HM002", "Contact", "Person07", 1, 2, new DateTime(2024, 6, 24, 0, 0, 0, 0, DateTimeKind.Utc), false, "contact@provider07.example", "Sample Provider 07", "214-555-6677", new Guid("00000000-0000-0000-0000-000000000000"), "TX", new DateTime(2024, 6, 24, 0, 0, 0, 0, DateTimeKind.Utc), 75024 },
                    { 8, "1200 Independence Blvd", "Amarillo", "WH002", "Contact", "Person08", 2, 7, new DateTime(2024, 6, 24, 0, 0, 0, 0, DateTimeKind.Utc), false, "contact@provider08.example", "Sample Provider 08", "806-555-2344", new Guid("00000000-0000-0000-0000-000000000000"), "TX", new DateTime(2024, 6, 24, 0, 0, 0, 0, DateTimeKind.Utc), 79101 },
                    { 9, "1300 Family Path", "Lubbock", "BL002", "Contact", "Person09", 3, 8, new DateTime(2024, 6, 24, 0, 0, 0, 0, DateTimeKind.Utc), false, "contact@provider09.example", "Sample Provider 09", "806-555-7788", new Guid("00000000-0000-0000-0000-000000000000"), "TX", new DateTime(2024, 6, 24, 0, 0, 0, 0, DateTimeKind.Utc), 79401 },
                    { 10, "1400 Mountain View Rd", "San Angelo", "WH003", "Contact", "Person10", 2, 9, new DateTime(2024, 6, 24, 0, 0, 0, 0, DateTimeKind.Utc), false, "contact@provider10.example", "Sample Provider 10", "325-555-4422", new Guid("00000000-0000-0000-0000-000000000000"), "TX", new DateTime(2024, 6, 24, 0, 0, 0, 0, DateTimeKind.Utc), 76903 },
                    { 11, "1500 Visiting St", "McAllen", "GD001", "Contact", "Person11", 1, 10, new DateTime(2024, 6, 24, 0, 0, 0, 0, DateTimeKind.Utc), false, "contact@provider11.example", "Sample Provider 11", "956-555-6677", new Guid("00000000-0000-0000-0000-000000000000"), "TX", new DateTime(2024, 6, 24, 0, 0, 0, 0, DateTimeKind.Utc), 78501 },
                    { 12, "1600 Transformation Way", "Laredo", "LD002", "Contact", "Person12", 3, 11, new DateTime(2024, 6, 24, 0, 0, 0, 0, DateTimeKind.Utc), false, "contact@provider12.example", "Sample Provider 12", "956-555-8899", new Guid("00000000-0000-0000-0000-000000000000"), "TX", new DateTime(2024, 6, 24, 0, 0, 0, 0, DateTimeKind.Utc), 78040 }
                });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Down reverses Up by dropping all five tables. This discards the seeded rows and any
            // data added since, and nothing is copied out first.
            migrationBuilder.DropTable(
                name: "abilities");

            // No table here references another through a foreign key, so the order of these drops
            // carries no dependency.
            migrationBuilder.DropTable(
                name: "predictive_scores");

            // Dropping this table removes the provider-to-type pairings seeded above, whether or
            // not service_providers has been dropped yet.
            migrationBuilder.DropTable(
                name: "service_provider_service_types");

            // Running Up again after this drop recreates the table with the same twelve rows and
            // the same explicit ids 1 to 12.
            migrationBuilder.DropTable(
                name: "service_providers");

            // Up seeded nothing into service_requests, so any rows it holds were added after Up
            // ran, and they are lost here.
            migrationBuilder.DropTable(
                name: "service_requests");
        }
    }
}
