/*
 * Attributes tie this partial migration class to QlDataContext and give EF Core the identifier it
 * uses to order and record it.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Priletra.life.Data.Persistence;

#nullable disable

namespace Priletra.life.data.Migrations
{
    [DbContext(typeof(QlDataContext))]
    [Migration("20260917101601_Item3282")]
    public partial class Item3282 : Migration
    {
        /// <summary>
        /// EF Core creates migrations by reflection, which needs this public parameterless
        /// constructor.
        /// </summary>
        public Item3282() : base()
        {
        }
    }
}
