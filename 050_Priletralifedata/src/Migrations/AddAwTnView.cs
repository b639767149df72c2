/*
 * Adds and removes a database view over ZALLELIO.AnwesenheitTn that reduces its rows to one per
 * participation record and date; Down undoes Up.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Priletra.life.data.Migrations
{
    [DbContext(typeof(QlDataContext))]
    [Migration("20250926133851_AddAwTnView")]
    public partial class AddAwTnView : Migration
    {
        /// <summary>
        /// Creates a view holding one row per TeilnahmeverlaufID and Datum.
        /// The row kept is the one with the latest LetzteAenderung.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Example: two rows for the same TeilnahmeverlaufID and Datum, changed at 08:00 and
            // 09:30, get rn 2 and 1, so only the 09:30 row is kept; if both share the same
            // LetzteAenderung, which one survives is not fixed by this ordering.
            migrationBuilder.Sql(@"
CREATE VIEW [ZALLELIO].[AnwesenheitTnLetzteAenderung]
AS
SELECT TeilnahmeverlaufID,
       Datum,
       PlanungsschluesselID,
       AwMinuten,
       LetzteAenderungUser,
       LetzteAenderung,
       FehlMinuten,
       AnwesenheitsschluesselID,
       PlanAwMinuten,
       HerkunftID,
       Herkunft,
       AnwesenheitsschluesselSekundärID,
       PlanungsschluesselSekundärID,
       AwMinutenSekundär,
       FehlMinutenSekundär,
       PlanAwMinutenSekundär
FROM (
    SELECT *,
           ROW_NUMBER() OVER(
               PARTITION BY TeilnahmeverlaufID, Datum
               ORDER BY LetzteAenderung DESC
           ) AS rn
    FROM ZALLELIO.AnwesenheitTn
) AS t
WHERE t.rn = 1
    ");
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Only the view is dropped; the AnwesenheitTn table and its data stay untouched.
            migrationBuilder.Sql(@"DROP VIEW [ZALLELIO].[AnwesenheitTnLetzteAenderung];");
        }
    }
}
