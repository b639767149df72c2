/*
 * Adds a SQL Server view in the ZALLELIO schema that lists each non-deleted entry link with its
 * parent and child keys. The view also gives a label, details, a date range and a Teilnahmeverlauf
 * id, all resolved from the parent entry. Every parent table is left-joined, so a link is never
 * dropped for lack of a matching parent row; the resolved columns just stay NULL. Down removes the
 * view again, so both methods must use the same view name and schema.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Priletra.life.data.Persistence;

#nullable disable

namespace Priletra.life.data.Migrations
{
    /// <inheritdoc />
    public partial class AddEntryLinksDataView : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // ParentEntryType picks the source. Type 0 reads EntryBase, MassnahmeplanungTn and
            // Feinziele: a non-empty EntryBase name beats the planning Thema, which beats the
            // Feinziel Ziel. Type 2 reads Zielvereinbarungen, taking Bezeichnung from the XML
            // settings and falling back to a LuVTyp label, since TRY_CAST yields NULL for
            // unparsable XML. Type 1 and any other type give NULL in every resolved column.
            // Deleted EntryBase or Zielvereinbarungen rows are filtered in the join, not in WHERE.
            // Example: type 2 with invalid LuvSettings and LuVTyp 3 gives
            // 'Abschluss-Zielvereinbarung' plus that row's period and TeilnahmeverlaufID.
            migrationBuilder.Sql(@"
        CREATE VIEW [ZALLELIO].[EntryLinksDataView] AS
        SELECT 
            el.ID AS Id,
            el.ParentEntryType AS ParentEntryType,
            el.ParentEntryId AS ParentEntryId,
            el.ChildEntryType AS ChildEntryType,
            el.ChildEntryId AS ChildEntryId,
            CASE 
                WHEN el.ParentEntryType = 0 THEN 
                    CASE 
                        WHEN eb.Name IS NOT NULL AND eb.Name <> '' THEN eb.Name
                        WHEN mp.ID IS NOT NULL THEN mp.Thema
                        WHEN f.ID IS NOT NULL THEN f.Ziel
                        ELSE NULL
                    END
                WHEN el.ParentEntryType = 1 THEN NULL
                WHEN el.ParentEntryType = 2 THEN 
                    CASE 
                        WHEN NOT TRY_CAST(z.LuvSettings AS XML).value('(/LuvSettings/Bezeichnung)[1]', 'nvarchar(max)') IS NULL 
                            THEN TRY_CAST(z.LuvSettings AS XML).value('(/LuvSettings/Bezeichnung)[1]', 'nvarchar(max)')
                        WHEN z.LuVTyp = 1 THEN 'Start-Zielvereinbarung'
                        WHEN z.LuVTyp = 2 THEN 'Verlaufs-Zielvereinbarung'
                        WHEN z.LuVTyp = 3 THEN 'Abschluss-Zielvereinbarung'
                        ELSE 'Unbekannter Zielvereinbarungstyp'
                    END
                ELSE NULL
            END AS Bezeichnung,
            CASE 
                WHEN el.ParentEntryType = 0 THEN 
                    CASE 
                        WHEN mp.ID IS NOT NULL THEN mp.Inhalt
                        WHEN f.ID IS NOT NULL THEN f.Ziel
                        ELSE NULL
                    END
                WHEN el.ParentEntryType = 1 THEN NULL
                ELSE NULL
            END AS Details,
            CASE 
                WHEN el.ParentEntryType = 0 THEN 
                    CASE 
                        WHEN mp.ID IS NOT NULL THEN mp.ZeitraumVon
                        WHEN f.ID IS NOT NULL THEN f.ZeitraumVon
                        ELSE NULL
                    END
                WHEN el.ParentEntryType = 2 THEN z.ZeitraumVon
                ELSE NULL
            END AS Von,
            CASE 
                WHEN el.ParentEntryType = 0 THEN 
                    CASE 
                        WHEN mp.ID IS NOT NULL THEN mp.ZeitraumBis
                        WHEN f.ID IS NOT NULL THEN f.ZeitraumBis
                        ELSE NULL
                    END
                WHEN el.ParentEntryType = 2 THEN z.ZeitraumBis
                ELSE NULL
            END AS Bis,
            CASE 
                WHEN el.ParentEntryType = 0 THEN 
                    CASE 
                        WHEN mp.ID IS NOT NULL THEN mp.TeilnahmeverlaufID
                        WHEN f.ID IS NOT NULL THEN f.TeilnahmeverlaufID
                        ELSE NULL
                    END
                WHEN el.ParentEntryType = 1 THEN NULL
                WHEN el.ParentEntryType = 2 THEN z.TeilnahmeverlaufID
                ELSE NULL
            END AS TeilnahmeverlaufId
        FROM 
            ZALLELIO.EntryLinks el
        LEFT JOIN ZALLELIO.EntryBase eb 
            ON el.ParentEntryId = eb.ID AND el.ParentEntryType = 0 AND eb.TechDatenGeloescht = 0
        LEFT JOIN ZALLELIO.MassnahmeplanungTn mp 
            ON el.ParentEntryType = 0 AND el.ParentEntryId = mp.ID
        LEFT JOIN ZALLELIO.Feinziele f 
            ON el.ParentEntryType = 0 AND el.ParentEntryId = f.ID
        LEFT JOIN ZALLELIO.Zielvereinbarungen z 
            ON el.ParentEntryType = 2 AND el.ParentEntryId = z.ID AND z.TechDatenGeloescht = 0
        WHERE 
            el.TechDatenGeloescht = 0;
    ");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Only the view is removed; EntryLinks and the tables it joins are left as they are.
            migrationBuilder.Sql("DROP VIEW [ZALLELIO].[EntryLinksDataView];");
        }
    }
}
