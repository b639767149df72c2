/*
 * Builds the "centros" table on SQL Server as the Up step of an Entity Framework Core migration
 * bound to QlDataContext. The Migration attribute supplies the identifier that EF Core writes to
 * its migrations history table after Up succeeds, so later updates skip this step for that
 * database.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    [Microsoft.EntityFrameworkCore.Infrastructure.DbContext(typeof(QlDataContext))]
    [Microsoft.EntityFrameworkCore.Migrations.Migration("20250103134155_InitialCreate")]
    public partial class InitialCreate : Migration
    {
        /// <summary>
        /// Up runs when the migration is applied, for example through the EF Core command-line
        /// update or Database.Migrate. It issues a single CreateTable operation, so the generated
        /// CREATE TABLE fails if "centros" already exists in the target schema.
        /// </summary>
        protected override void Up(Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            // The identity annotation "1, 1" sets seed 1 and increment 1, so the first inserted
            // row gets id 1 and the next gets 2; callers never supply id. Columns marked nullable:
            // false have no default here, so every insert must provide nombre, row2,
            // incidenciastwo, amplitudeuuid, Appincidencia and the bit columns. Each maxLength
            // matches the nvarchar size, so a model validated against these limits agrees with the
            // schema: nombre takes up to 200 characters and email only 20. DateTime maps to
            // datetime2 and Guid to uniqueidentifier.
            migrationBuilder.CreateTable(
                name: "centros",
                columns: table => new
                {
                    id = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    action = table.Column<bool>(type: "bit", nullable: false),
                    amplitudeuuid = table.Column<int>(type: "int", nullable: false),
                    createdat = table.Column<DateTime>(type: "datetime2", nullable: true),
                    updatedat = table.Column<DateTime>(type: "datetime2", nullable: true),
                    nombre = table.Column<string>(type: "nvarchar(200)", maxLength: 200, nullable: false),
                    email = table.Column<string>(type: "nvarchar(20)", maxLength: 20, nullable: true),
                    password = table.Column<int>(type: "int", nullable: true),
                    password_one = table.Column<int>(type: "int", nullable: true),
                    password2 = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: true),
                    respuesta_pd = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    direccion = table.Column<string>(type: "nvarchar(200)", maxLength: 200, nullable: true),
                    direcciontwo = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    online = table.Column<bool>(type: "bit", nullable: false),
                    incidencias = table.Column<DateTime>(type: "datetime2", nullable: true),
                    row = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    incidenciastwo = table.Column<DateTime>(type: "datetime2", nullable: false),
                    row2 = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: false),
                    panictime = table.Column<DateTime>(type: "datetime2", nullable: true),
                    panicrow = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    isfirmato = table.Column<bool>(type: "bit", nullable: false),
                    filtrofirma = table.Column<DateTime>(type: "datetime2", nullable: true),
                    filtrohora = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    codigorecovery = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    debugCode = table.Column<int>(type: "int", nullable: true),
                    Appincidencia = table.Column<int>(type: "int", nullable: false),
                    userInfo = table.Column<int>(type: "int", nullable: true),
                    password_two = table.Column<int>(type: "int", nullable: true),
                    userInfotwo = table.Column<int>(type: "int", nullable: true),
                    synccenter = table.Column<DateTime>(type: "datetime2", nullable: true),
                    approot = table.Column<bool>(type: "bit", nullable: false),
                    ownerId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    rootapproot = table.Column<DateTime>(type: "datetime2", nullable: true),
                    rootuseras = table.Column<bool>(type: "bit", nullable: false),
                    lastHashIDCreated = table.Column<Guid>(type: "uniqueidentifier", nullable: true)
                });
        }
    }
}
