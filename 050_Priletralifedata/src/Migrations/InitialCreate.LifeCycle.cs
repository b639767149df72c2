/*
 * Entity Framework Core migration bound to QlDataContext whose Up step builds one SQL Server
 * table, LifeCycle, with each column's SQL type, length and nullability plus a composite primary
 * key. EF Core records the identifier in the Migration attribute in its migrations history to know
 * this step has already run, so that identifier must stay unchanged once the migration is applied.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Priletra.life.data.Persistence;

#nullable disable

namespace Priletra.life.data.Migrations
{
    [Migration("20250103134155_InitialCreate")]
    [DbContext(typeof(QlDataContext))]
    public partial class InitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // LifeCycleId is filled by SQL Server as an identity starting at 1 and rising by 1, so
            // inserts must not supply it. Columns with nullable: false reject NULL, so every row
            // needs LifeCycleEmpresaId, LifeCycleDescripcion, LifeCycleDisenadorId,
            // LifeCycleEstadoId, LifeCycleDesdeSystem, LifeCycleDesdeUsuario and the three bit
            // flags. The nvarchar lengths cap text, for example at most 4 characters in each
            // Usuario column and in LifeCycleKeyName, and 200 in LifeCycleDescripcion.
            migrationBuilder.CreateTable(
                name: "LifeCycle",
                columns: table => new
                {
                    LifeCycleId = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    LifeCycleEmpresaId = table.Column<int>(type: "int", nullable: false),
                    LifeCycleDescripcion = table.Column<string>(type: "nvarchar(200)", maxLength: 200, nullable: false),
                    LifeCycleObservacion = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    LifeCycleDisenadorId = table.Column<int>(type: "int", nullable: false),
                    LifeCycleHasParallelEditions = table.Column<bool>(type: "bit", nullable: false),
                    LifeCycleDisenadorFecha = table.Column<DateTime>(type: "datetime2", nullable: true),
                    LifeCycleAuditorId = table.Column<int>(type: "int", nullable: true),
                    LifeCycleVersion = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    LifeCycleEstadoId = table.Column<int>(type: "int", nullable: false),
                    LifeCycleAuditorFecha = table.Column<DateTime>(type: "datetime2", nullable: true),
                    LifeCycleReservadaIndustriaFechaSystem = table.Column<DateTime>(type: "datetime2", nullable: true),
                    LifeCycleDisponibleWebIndustriaFechasAM = table.Column<double>(type: "float", nullable: true),
                    LifeCycleEsVersionParalela = table.Column<bool>(type: "bit", nullable: false),
                    LifeCycleModificacionFechaSystem = table.Column<DateTime>(type: "datetime2", nullable: true),
                    LifeCycleKeyName = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    LifeCycleDesdeSystem = table.Column<DateTime>(type: "datetime2", nullable: false),
                    LifeCycleDesdeUsuario = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: false),
                    LifeCycleHastaSystem = table.Column<DateTime>(type: "datetime2", nullable: true),
                    LifeCycleHastaUsuario = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    LifeCycleObsoleto = table.Column<bool>(type: "bit", nullable: false),
                    LifeCycleObsoletoFecha = table.Column<DateTime>(type: "datetime2", nullable: true),
                    LifeCycleObsoletoUsuario = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    LifeCycleRepositoryNodeId = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    LifeCycleNotificacion = table.Column<int>(type: "int", nullable: true),
                    LifeCycleLyfeCycleId = table.Column<int>(type: "int", nullable: true),
                    LifeCycleNotificacionHuella = table.Column<string>(type: "nvarchar(max)", nullable: true)
                },
                constraints: table =>
                {
                    // The key spans two columns, so uniqueness is checked on the pair: a row is
                    // identified by its LifeCycleId together with its LifeCycleEmpresaId, for
                    // example (7, 2). The constraint gets the explicit name PK_QlDataLifeCycle
                    // rather than a name derived from the table.
                    table.PrimaryKey("PK_QlDataLifeCycle", x => new { x.LifeCycleId, x.LifeCycleEmpresaId });
                });
        }
    }
}
