namespace Priletra.life.data.Migrations
{
    [Microsoft.EntityFrameworkCore.Infrastructure.DbContext(typeof(QlDataContext))]
    [Microsoft.EntityFrameworkCore.Migrations.Migration("20250103134155_InitialCreate")]
    public partial class InitialCreate : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
    }
}
