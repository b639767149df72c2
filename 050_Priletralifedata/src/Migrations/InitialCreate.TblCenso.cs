/*
 * Defines the database schema step that creates the tblCenso table on SQL Server, using Entity
 * Framework Core's migration builder, and the matching step that removes it. Up builds the table
 * column by column, with an identity key, and Down drops it again, so applying and then reverting
 * returns the schema to its prior state. The class is partial, so this portion covers only
 * tblCenso.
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
            // Each column's nullable flag becomes NULL or NOT NULL in the generated table. Columns
            // such as NomeFuncionarioSubstituto and FechamentoDataOperacionalConferidaPor are
            // non-nullable with no default, so every insert must supply them. maxLength produces a
            // bounded nvarchar, for example nvarchar(4) rejects a five-character value, while
            // nvarchar(max) is unbounded. DateTime maps to datetime2 and bool to bit. The identity
            // annotation "1, 1" means seed 1 and increment 1, so the database numbers the first
            // row 1 and the next 2.
            migrationBuilder.CreateTable(
                name: "tblCenso",
                columns: table => new
                {
                    IdCenso = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    Funcionario = table.Column<int>(type: "int", nullable: false),
                    ES = table.Column<int>(type: "int", nullable: true),
                    INC = table.Column<int>(type: "int", nullable: true),
                    NomeFuncionario = table.Column<string>(type: "nvarchar(100)", maxLength: 100, nullable: true),
                    NomeFuncionarioSubstituto = table.Column<string>(type: "nvarchar(200)", maxLength: 200, nullable: false),
                    OnMonitoring = table.Column<int>(type: "int", nullable: false),
                    configTelemetriaPersonalizada = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Registro = table.Column<int>(type: "int", nullable: false),
                    Turno = table.Column<int>(type: "int", nullable: false),
                    Unidade = table.Column<int>(type: "int", nullable: false),
                    DataDeConvocacao_CenasDataOperativa = table.Column<DateTime>(type: "datetime2", nullable: true),
                    HoraConvocacao = table.Column<int>(type: "int", nullable: true),
                    CadeirinhaTipo = table.Column<string>(type: "nvarchar(500)", maxLength: 500, nullable: true),
                    Modalidade = table.Column<int>(type: "int", nullable: false),
                    KmEleita = table.Column<int>(type: "int", nullable: true),
                    CyberMotorista = table.Column<bool>(type: "bit", nullable: false),
                    DataDeInicioDoContrato = table.Column<DateTime>(type: "datetime2", nullable: true),
                    SindicatoTipo = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    FechamentoDataOperacional = table.Column<DateTime>(type: "datetime2", nullable: false),
                    FechamentoDataOperacionalConferidaPor = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: false),
                    PreferenciaPeriodoConducao = table.Column<DateTime>(type: "datetime2", nullable: true),
                    PreferenciaPeriodoConducaoIndicadoPor = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    Desligado = table.Column<bool>(type: "bit", nullable: false),
                    DataRecisao = table.Column<DateTime>(type: "datetime2", nullable: true),
                    DataRecisaoIndicadaPor = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    Fone = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    GatedMotorist = table.Column<int>(type: "int", nullable: true),
                    GatedMotoristTime = table.Column<int>(type: "int", nullable: true),
                    TelegramID = table.Column<int>(type: "int", nullable: true),
                    TelegramIdAssinado = table.Column<int>(type: "int", nullable: true),
                    PB = table.Column<int>(type: "int", nullable: true),
                    AutomateDayControl = table.Column<int>(type: "int", nullable: true),
                    UserDeviceIdAssinado = table.Column<int>(type: "int", nullable: true),
                    FuncionarioLastAtualizacao = table.Column<int>(type: "int", nullable: true),
                    TelasAppHabilitadas = table.Column<string>(type: "nvarchar(max)", nullable: true)
                },
                constraints: table =>
                {
                    // IdCenso is the sole primary key column, named PK_tblCenso. Because the
                    // identity annotation makes the database generate it, inserts leave it out and
                    // read the value back.
                    table.PrimaryKey("PK_tblCenso", x => x.IdCenso);
                });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Reverses Up by dropping the whole table, which discards every row it holds, so
            // reverting this migration after data has been loaded loses that data.
            migrationBuilder.DropTable(
                name: "tblCenso");
        }
    }
}
