#nullable disable

using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace Priletra.life.data.Migrations
{
    [DbContext(typeof(QlDataContext))]
    [Migration("20250103134155_InitialCreate")]
    public partial class InitialCreate : Migration
    {
    }
}
