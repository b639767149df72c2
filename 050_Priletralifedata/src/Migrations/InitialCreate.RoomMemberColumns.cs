using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

namespace Priletra.life.data.Migrations;

public partial class InitialCreate : Migration
{
    /// <summary>
    /// Property names become column names. Id is a SQL Server identity starting at 1 and stepping
    /// by 1. PhoneNumber, EventCode and SecondPhoneNumber hold at most 4 characters,
    /// so SQL Server rejects a 5-character value. ImageFilePath and MemberMessages are not nullable
    /// and need a value on every insert.
    /// </summary>
    private static readonly Func<ColumnsBuilder, object> TableColumns = table => new
    {
        Id = table.Column<int>("int", nullable: false)
            .Annotation("SqlServer:Identity", "1, 1"),
        RoomId = table.Column<int>("int", nullable: false),
        FamilyMemberId = table.Column<int>("int", nullable: true),
        SecondFamilyMemberId = table.Column<int>("int", nullable: true),
        State = table.Column<int>("int", nullable: false),
        MemberMessages = table.Column<string>("nvarchar(max)", nullable: false),
        ButtonPressed = table.Column<bool>("bit", nullable: false),
        DateEsclated = table.Column<DateTime>("datetime2", nullable: true),
        PhoneNumber = table.Column<string>("nvarchar(4)", maxLength: 4, nullable: true),
        DateCreated = table.Column<DateTime>("datetime2", nullable: false),
        ImageFilePath = table.Column<string>("nvarchar(max)", nullable: false),
        EventDate = table.Column<DateTime>("datetime2", nullable: true),
        EventCode = table.Column<string>("nvarchar(4)", maxLength: 4, nullable: true),
        SecondButtonPressed = table.Column<bool>("bit", nullable: false),
        DateSecondEscalated = table.Column<DateTime>("datetime2", nullable: true),
        SecondPhoneNumber = table.Column<string>("nvarchar(4)", maxLength: 4, nullable: true),
        StateName = table.Column<string>("nvarchar(50)", maxLength: 50, nullable: true),
        Version = table.Column<int>("int", nullable: true)
    };
}
