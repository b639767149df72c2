/*
 * Creates the TeilnehmerFotos table when this migration is applied, holding one photo per
 * participant together with audit, soft-delete, import and source-tracking columns. The table's
 * key doubles as a cascading foreign key to QBASE.PersonenBase.
 */
#nullable disable

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    [global::Microsoft.EntityFrameworkCore.Infrastructure.DbContext(typeof(global::Priletra.Migrations.DataBase.QlDataContext))]
    [global::Microsoft.EntityFrameworkCore.Migrations.Migration("20250103134155_InitialCreate")]
    public partial class InitialCreate : global::Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        /// <inheritdoc />
        protected override void Up(global::Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            // No schema argument is passed, unlike the QBASE principal table. Foto, the flag,
            // LastModifiedDate and LastModifiedUser are required, while the create, delete and
            // import fields may stay null. User columns cap at 4 characters, so longer user codes
            // are rejected on write.
            migrationBuilder.CreateTable(
                name: "TeilnehmerFotos",
                columns: table => new
                {
                    TeilnehmerID = table.Column<int>(type: "int", nullable: false),
                    Foto = table.Column<byte[]>(type: "varbinary(max)", nullable: false),
                    IsZertifikatFoto = table.Column<bool>(type: "bit", nullable: false),
                    CreatedDate = table.Column<global::System.DateTime>(type: "datetime2", nullable: true),
                    CreateUser = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    LastModifiedDate = table.Column<global::System.DateTime>(type: "datetime2", nullable: false),
                    LastModifiedUser = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: false),
                    DeletedDate = table.Column<global::System.DateTime>(type: "datetime2", nullable: true),
                    DeletedUser = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    Deleted = table.Column<bool>(type: "bit", nullable: false),
                    ImportDate = table.Column<global::System.DateTime>(type: "datetime2", nullable: true),
                    ImportUser = table.Column<string>(type: "nvarchar(4)", maxLength: 4, nullable: true),
                    ExternalCode = table.Column<string>(type: "nvarchar(50)", maxLength: 50, nullable: true),
                    SourceSystem = table.Column<int>(type: "int", nullable: true),
                    Version = table.Column<string>(type: "nvarchar(max)", nullable: true)
                },
                constraints: table =>
                {
                    // Keying on TeilnehmerID alone makes the relation one-to-one: a participant
                    // can have at most one row, so a second insert for the same ID fails on the
                    // key.
                    table.PrimaryKey("PK_TeilnehmerFotos", x => x.TeilnehmerID);
                    // Cascade means deleting a PersonenBase row also deletes its photo row. An
                    // insert whose TeilnehmerID has no matching PersonenBase.ID is rejected.
                    table.ForeignKey(
                        name: "FK_TeilnehmerFotos_PersonenBase_TeilnehmerID",
                        column: x => x.TeilnehmerID,
                        principalTable: "PersonenBase",
                        principalColumn: "ID",
                        principalSchema: "QBASE",
                        onDelete: global::Microsoft.EntityFrameworkCore.Migrations.ReferentialAction.Cascade);
                });
        }
    }
}
