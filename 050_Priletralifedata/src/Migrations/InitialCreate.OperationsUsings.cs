using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Builders;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using Microsoft.EntityFrameworkCore.Metadata;
using Priletra.life.data.Persistence;
// ReSharper disable InconsistentNaming

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional
#nullable disable

namespace Priletra.life.data.Migrations
{
    [DbContext(typeof(QlDataContext))]
    [Migration("20250103134155_InitialCreate")]
    /// <inheritdoc />
    public partial class InitialCreate : Migration
    {
    }
}
