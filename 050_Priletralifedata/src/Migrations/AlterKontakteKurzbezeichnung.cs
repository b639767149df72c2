/*
 * Widens Kontakte.KurzBezeichnung from at most 45 characters to unlimited length and keeps it
 * nullable.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Priletra.life.data;

#nullable disable

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(QlDataContext))] [Migration("20250106113657_AlterKontakteKurzbezeichnung")]
    public partial class AlterKontakteKurzbezeichnung : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Every existing value stays intact, since any string of up to 45 characters still
            // fits nvarchar(max). The old type and length values describe the column before the
            // change.
            migrationBuilder.AlterColumn<string>(
                name: "KurzBezeichnung",
                table: "Kontakte",
                type: "nvarchar(max)",
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(45)",
                oldMaxLength: 45,
                oldNullable: true);
        }
    }
}
