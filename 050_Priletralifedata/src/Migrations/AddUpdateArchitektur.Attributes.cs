using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Priletra.life.data.Migrations
{
    [DbContext(typeof(QlDataContext))]
    [Migration("20260619123926_AddUpdateArchitektur")]
    /// <inheritdoc />
    public partial class AddUpdateArchitektur : Migration
    {
    }
}
