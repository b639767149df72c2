using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Priletra.life.data.Migrations
{
    [DbContext(typeof(QlDataContext))]
    [Migration("20260206093336_Item2662")]
    public partial class Item2662 : Migration
    {
        public Item2662()
        {
        }
    }
}
