#pragma warning disable
namespace Priletra.life.data.Migrations
{
    [Microsoft.EntityFrameworkCore.Infrastructure.DbContext(typeof(QlDataContext))]
    [Microsoft.EntityFrameworkCore.Migrations.Migration("20250103140912_AddEntryLinksDataView")]
    public partial class AddEntryLinksDataView : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
    }
}
#pragma warning restore
