/*
 * Gives this EF Core migration class a public parameterless constructor whose body is empty.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    public partial class AddProdukteVertragsbedingungen : Migration
    {
        public AddProdukteVertragsbedingungen()
        {
        }
    }
}
