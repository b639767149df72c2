using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Priletra.life.Types;
#nullable disable

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    public partial class Item3015 : Migration
    {
    }
}
