using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Priletra.life.Types.Identity;

#nullable disable

namespace Priletra.life.data.Migrations
{
    public partial class Item2932 : Migration
    {
    }
}
