/*
 * An Entity Framework Core migration that creates the AghAbrechnungenTn table with an identity
 * key, mostly nullable date and bigint columns, and two required foreign keys. The keys point to
 * AghAbrechnungen in schema EMAW and to Teilnahmeverlauf in schema QBASE. Up builds the table and
 * its constraints before adding one index per foreign-key column, and Down reverses this by
 * dropping the table. No schema is given for this table itself, unlike its two parents.
 */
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
            // ID is a SQL Server identity seeded at 1 with step 1, so the database assigns it on
            // insert. The non-nullable tinyint and int columns (Alternativ,
            // BemessungVerschreibungsanteil, Anzahlbescheinigungen, Erstattungvvrestbei,
            // Anzahlunterzeichnungen, Pbwfestgesetzt) get no default here, so every insert must
            // supply a value for them. Columns typed "date" keep no time of day. TransferDatum and
            // StorniertDatum are smalldatetime, which keeps time only to the minute. Atscode is a
            // non-Unicode varchar limited to 45 characters.
            migrationBuilder.CreateTable(
                name: "AghAbrechnungenTn",
                columns: table => new
                {
                    ID = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    Alternativ = table.Column<byte>(type: "tinyint", nullable: false),
                    AbgerechnetAb = table.Column<DateTime>(type: "date", nullable: true),
                    Unterstuetzungvon = table.Column<DateTime>(type: "date", nullable: true),
                    Unterstuetzungbis = table.Column<DateTime>(type: "date", nullable: true),
                    Grundleistung = table.Column<long>(type: "bigint", nullable: true),
                    Tagespauschale = table.Column<long>(type: "bigint", nullable: true),
                    Zeitpauschale = table.Column<long>(type: "bigint", nullable: true),
                    Ueberschreitungminuten = table.Column<long>(type: "bigint", nullable: true),
                    Ueberschreitungkosten = table.Column<long>(type: "bigint", nullable: true),
                    Verschreibungsobergrenze = table.Column<long>(type: "bigint", nullable: true),
                    BemessungVerschreibungsanteil = table.Column<byte>(type: "tinyint", nullable: false),
                    AktuelleVerschreibungsanteil = table.Column<long>(type: "bigint", nullable: true),
                    Aktuellgewaehrt = table.Column<long>(type: "bigint", nullable: true),
                    Zzgewaehrt = table.Column<long>(type: "bigint", nullable: true),
                    Aghbemessungsbetrag = table.Column<long>(type: "bigint", nullable: true),
                    Zuzahlungbetrag = table.Column<long>(type: "bigint", nullable: true),
                    Verbleibendekostenam = table.Column<DateTime>(type: "date", nullable: true),
                    Verbleibendekosten = table.Column<long>(type: "bigint", nullable: true),
                    Anzahlbescheinigungen = table.Column<int>(type: "int", nullable: false),
                    Erstattungvvmonat1einrichtung = table.Column<long>(type: "bigint", nullable: true),
                    Erstattungvvmonat2einrichtung = table.Column<long>(type: "bigint", nullable: true),
                    Erstattungvvmonat3einrichtung = table.Column<long>(type: "bigint", nullable: true),
                    Erstattungvvrestbei = table.Column<byte>(type: "tinyint", nullable: false),
                    Anzahlunterzeichnungen = table.Column<int>(type: "int", nullable: false),
                    Atscode = table.Column<string>(type: "VarChar(45)", unicode: false, maxLength: 45, nullable: true),
                    Editdatum = table.Column<DateTime>(type: "date", nullable: true),
                    TransferDatum = table.Column<DateTime>(type: "smalldatetime", nullable: true),
                    StorniertDatum = table.Column<DateTime>(type: "smalldatetime", nullable: true),
                    Pbwfestgesetzt = table.Column<byte>(type: "tinyint", nullable: false),
                    AbrechnungID = table.Column<long>(type: "bigint", nullable: false),
                    TeilnahmeverlaufID = table.Column<long>(type: "bigint", nullable: false)
                },
                constraints: table =>
                {
                    // The primary key sits on the identity column, so each row is identified by
                    // its generated ID alone.
                    table.PrimaryKey("PK_AghAbrechnungenTn", x => x.ID);
                    // Cascade means deleting an AghAbrechnungen row in EMAW also deletes every row
                    // here whose AbrechnungID refers to it. AbrechnungID is non-nullable, so each
                    // row must belong to an existing parent.
                    table.ForeignKey(
                        name: "FK_AghAbrechnungenTn_AghAbrechnungen_AbrechnungID",
                        column: x => x.AbrechnungID,
                        principalSchema: "EMAW",
                        principalTable: "AghAbrechnungen",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                    // This second required key also cascades. A row is therefore removed when
                    // either its AghAbrechnungen parent or its QBASE.Teilnahmeverlauf parent is
                    // deleted.
                    table.ForeignKey(
                        name: "FK_AghAbrechnungenTn_Teilnahmeverlauf_TeilnahmeverlaufID",
                        column: x => x.TeilnahmeverlaufID,
                        principalSchema: "QBASE",
                        principalTable: "Teilnahmeverlauf",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Cascade);
                });

            // The index on AbrechnungID speeds lookups of rows by parent, including the search the
            // cascading delete performs.
            migrationBuilder.CreateIndex(
                name: "IX_AghAbrechnungenTn_AbrechnungID",
                table: "AghAbrechnungenTn",
                column: "AbrechnungID");

            // The matching index on TeilnahmeverlaufID serves lookups and cascades from the
            // Teilnahmeverlauf side in the same way.
            migrationBuilder.CreateIndex(
                name: "IX_AghAbrechnungenTn_TeilnahmeverlaufID",
                table: "AghAbrechnungenTn",
                column: "TeilnahmeverlaufID");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table removes its rows, keys and both indexes together. The two parent
            // tables are left as they are.
            migrationBuilder.DropTable(
                name: "AghAbrechnungenTn");
        }
    }
}
