using Microsoft.EntityFrameworkCore.Migrations;

namespace Priletra.life.data.Migrations;

[Microsoft.EntityFrameworkCore.Infrastructure.DbContext(typeof(QlDataContext))]
[Migration("20250103134155_InitialCreate")]
public partial class InitialCreate : Migration
{
}
