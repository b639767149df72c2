/*
 * Builds an Entity Framework Core migration that creates or replaces the SQL Server view
 * ql.Aw_Tn_Reports, which exposes per-advisor redone, audited, total and percentage-of-change
 * columns matched to auditor rows by ID. Down is empty, so reverting the migration leaves the view
 * in the database.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    public partial class AddAwTnView : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // CREATE OR ALTER replaces an existing view instead of failing. The inner join keeps
            // only IDs found in both sources: a report row with ID 7 but no MasterAuditor row 7 is
            // dropped. Only ID comes from MasterAuditor.
            migrationBuilder.Sql(@"
CREATE OR ALTER   VIEW [ql].[Aw_Tn_Reports]
AS

SELECT 
    ma.ID, 
    mvaf.AdvisorName, 
    mvaf.Redone_Advisor_All_Applications, 
    mvaf.Redone_Advisor_Accepted_Only,
    mvaf.Audited_Application_All_Applications, 
    mvaf.Audited_Application_Accepted_Only, 
    mvaf.Redone_FairPlan_All_Applications, 
    mvaf.Redone_FairPlan_Accepted_Only,
    mvaf.Audited_FairPlan_All_Applications, 
    mvaf.Audited_FairPlan_Accepted_Only, 
    mvaf.Redone_Readmission_All_Applications,
    mvaf.Redone_Readmission_Accepted_Only, 
    mvaf.Audited_Readmission_All_Applications, 
    mvaf.Audited_Readmission_Accepted_Only, 
    mvaf.Redone_University_Incentive_All_Applications,
    mvaf.Redone_University_Incentive_Accepted_Only, 
    mvaf.Audited_University_Incentive_All_Applications, 
    mvaf.Audited_University_Incentive_Accepted_Only, 
    mvaf.Redone_Others_All_Applications,
    mvaf.Redone_Others_Accepted_Only, 
    mvaf.Audited_Others_All_Applications, 
    mvaf.Audited_Others_Accepted_Only, 
    mvaf.Total, 
    mvaf.Percentage_of_Changes_Name, 
    mvaf.Percentage_of_Changes_All_Applications,
    mvaf.Percentage_of_Changes_Accepted_Only
FROM 
    ql.[Audit_Reports_MV ] mvaf
    JOIN ql.MasterAuditor ma ON mvaf.ID = ma.ID

");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            
        }
    }
}
