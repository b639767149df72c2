/*
 * Links a parent table's PK column to a child table's FK column for the report engine, optionally
 * under an explicit relation name.
 */
using System.Runtime.Versioning;

using evrilix.Reporting.DataProviders;

namespace Raldero.Reporting.DataProviders.EntityDataProvider;

[SupportedOSPlatform("windows")]
class EntityRelation : BaseRelation<EntityTable, EntityColumn, EntityRow>
{
    public EntityRelation(EntityColumn ParentColumn, EntityColumn ChildColumn) : base(ParentColumn, ChildColumn) 
	{
    }

    public EntityRelation(string RelationName, EntityColumn ParentColumn, EntityColumn ChildColumn) : base(RelationName, ParentColumn, ChildColumn)
    {
    }
}
