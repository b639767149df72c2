/*
 * Creates a SQL view over work records joined to their linked rows of type 3, and drops that view
 * again when the migration is rolled back. Up and Down each pass a raw SQL string to the migration
 * builder, so the view's columns are set by this SQL, not by the entity model.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(QlDataContext))]
    [Migration("20250926133851_AddAwTnView")]
    public partial class AddAwTnView : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Uuid and TnUuid hold the same key, made by joining Arnummer and Lfd with a hyphen:
            // Arnummer 42 with Lfd 3 gives 42-3. The inner join leaves out work records with no
            // type 3 row, and a record with several such rows appears once per row.
            var sql = @"
CREATE VIEW AwTnView AS (
  SELECT CAST(A.Arnummer AS nvarchar) + '-' + CAST(T.Lfd AS nvarchar) AS Uuid,
         CAST(A.Arnummer AS nvarchar) + '-' + CAST(T.Lfd AS nvarchar) AS TnUuid,
         Searchkey,
         Artitel,
         Anrede,
         Vorname,
         Nachname,
         Geb_Datum,
         Str,
         Plz,
         Ort,
         TASSE_Gb,
         TASSE_Erstanmeldung,
         Fristende,
         LetzteFristverlaengerung,
         FertigGemeldetAm,
         AbrechnenAm,
         GutachteerAuthase,
         TnStatus,
         AwStatus,
         SelbstStatus,
         AgStatus,
         Gutachter1_Pv,
         Gutachter2_Pv,
         Gutachter3_Pv,
         Gutachter4_Pv,
         Gutachter5_Pv,
         Gutachter6_Pv,
         Gutachter7_Pv,
         Gutachter8_Pv,
         Vorname_Pv,
         Nachname_Pv,
         Gesperrt,
         Loeschen
  FROM dbo.T_Arbeit AS A
  JOIN dbo.T_link_TNemails AS T ON A.Arnummer = T.Arnummer
  WHERE T.Typ = 3
);
";

            migrationBuilder.Sql(sql);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Removes the view that Up created, so rolling back returns the schema to how it was
            // before this migration.
            var sql = "DROP VIEW AwTnView";

            migrationBuilder.Sql(sql);
        }
    }
}
