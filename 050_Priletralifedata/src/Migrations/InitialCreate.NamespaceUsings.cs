namespace Priletra.life.data.Migrations
{
    using Microsoft.EntityFrameworkCore.Migrations;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using System.Text.Json;
    using Priletra.life.data.Model;


    [DbContext(typeof(QlDataContext))]
    [Migration("20250103134155_InitialCreate")]
    // ReSharper disable once PartialTypeWithSinglePart
    public partial class InitialCreate : Migration
    {
    }
}
