/*
 * Defines an XML-serializable model of an entity container, with its entity sets, association sets
 * and their ends, for reading with XmlSerializer. Members marked XmlAttribute or XmlElement are
 * filled from the XML. Members marked XmlIgnore are skipped by the serializer, so after
 * deserialization they keep their defaults until other code assigns them. EntityContainerEntitySet
 * also builds a table name for the active database provider, quoted the way that provider expects.
 */
namespace Z.EntityFramework.Extensions.Core.SchemaObjectModel
{
    using System;
    using System.Xml.Serialization;
    using System.Collections.Generic;
    using System.Xml.Schema;
    using System.Data.Entity.Core;
    using Z.EntityFramework.Extensions.Core.Mapping;

    public class EntityContainer
    {
				/// <summary>
				/// The serializer skips these lookups and no constructor here creates them, so they
				/// stay null until something assigns them.
				/// </summary>
				[XmlIgnore]
				internal Dictionary<String, EntityContainerEntitySet> EntitySetLookup { get; set; }
				[XmlIgnore]
				internal Dictionary<String, EntityContainerAssociationSet> AssociationSetLookup { get; set; }
				[XmlIgnore]
				internal Dictionary<String, EntityContainerAssociationSet> AssociationSetIndex { get; set; }

        [XmlAttribute("Name")]
        public String Name;

        /// <summary>
        /// Backing field for the LazyLoadingEnabled attribute; false when the attribute is absent.
        /// </summary>
        private bool lazyLoadingEnabled;
        [XmlAttribute("LazyLoadingEnabled")]
        public bool LazyLoadingEnabled
        {
					get { return lazyLoadingEnabled; }
					set { lazyLoadingEnabled = value; }
        }

        private List<EntityContainerEntitySet> entitySets;
        [XmlElement("EntitySet")]
        public List<EntityContainerEntitySet> EntitySets
        {
					get { return entitySets; }
					set { entitySets = value; }
        }

        private List<EntityContainerAssociationSet> associationSets;
        [XmlElement("AssociationSet")]
        public List<EntityContainerAssociationSet> AssociationSets
        {
					get { return associationSets; }
					set { associationSets = value; }
        }
    }

    /// <summary>
    /// Name and AssociationName come from the XML. The bool flags start false after
    /// deserialization, and the mapping and relationship links start null.
    /// </summary>
    public class EntityContainerAssociationSet
    {
				[XmlIgnore]
				internal bool IsMappingLoaded { get; set; }

				[XmlIgnore]
				internal bool IsEndsResolved { get; set; }

				[XmlIgnore]
				internal bool IsValidated { get; set; }

				[XmlIgnore]
				internal bool IsGenerated { get; set; }

				[XmlIgnore]
				internal bool IsReadOnly { get; set; }

				[XmlIgnore]
				internal bool IsMarked { get; set; }

        [XmlIgnore]
        public AssociationSetMapping AssociationSetMapping { get; set; }

        [XmlIgnore]
        public Relationship Association { get; set; }

        [XmlAttribute("Name")]
        public String Name { get; set; }

        [XmlAttribute("Association")]
        public String AssociationName { get; set; }

        private List<EntityContainerAssociationSetEnd> ends;
        [XmlElement("End")]
        public List<EntityContainerAssociationSetEnd> Ends
        {
					get { return ends; }
					set { ends = value; }
        }
    }

    /// <summary>
    /// Role and EntitySetName hold the raw names from the XML. The three ignored properties are
    /// object links that stay null until they are assigned.
    /// </summary>
    public class EntityContainerAssociationSetEnd
    {
        [XmlIgnore]
        public EntityContainerEntitySet EntitySet { get; set; }

        [XmlIgnore]
        public RelationshipEnd AssociationEnd { get; set; }

        [XmlIgnore]
        public EndPropertyMapping AssociationEndMapping { get; set; }

        [XmlAttribute("Role")]
        public String Role { get; set; }

        [XmlAttribute("EntitySet")]
        public String EntitySetName { get; set; }
    }

    public class EntityContainerEntitySet
    {
				/// <summary>
				/// Unlike AssociationSetEnds, this list is not created in the constructor, so it is
				/// null until assigned.
				/// </summary>
				[XmlIgnore]
				internal List<Relationship> Relationships { get; set; }

				[XmlIgnore]
				public bool IsTPC { get; set; }

				[XmlIgnore]
				public bool IsTPH { get; set; }

				[XmlIgnore]
				public bool IsTPT { get; set; }

        [XmlIgnore]
        public EntitySetMapping EntitySetMapping { get; set; }

        [XmlIgnore]
        public SchemaEntityType EntityType { get; set; }

        [XmlIgnore]
        public List<EntityContainerAssociationSetEnd> AssociationSetEnds { get; set; }

        [XmlAttribute("Name")]
        public String Name { get; set; }

        [XmlAttribute("EntityType")]
        public String EntityTypeName { get; set; }

        [XmlAttribute("Schema")]
        public String Schema { get; set; }

        [XmlAttribute("Type")]
        public String Type { get; set; }

        [XmlAttribute("Table")]
        public String Table { get; set; }

				/// <summary>
				/// XmlSerializer runs this parameterless constructor, so AssociationSetEnds is an
				/// empty list rather than null and can be added to without a check.
				/// </summary>
				public EntityContainerEntitySet()
				{
					this.AssociationSetEnds = new List<EntityContainerAssociationSetEnd>();
				}

				/// <summary>
				/// A non-null schemaName overrides this.Schema. databaseName is used only when
				/// schemaName is also given. Both are inserted as passed, unquoted, while Table is
				/// quoted where the provider calls for it.
				/// </summary>
				public string GetDestinationTableName(System.Data.Entity.DbContext context, string databaseName = null, string schemaName = null)
				{
					// A custom provider takes precedence over the connection-type checks. For the
					// three Oracle kinds it returns an unquoted name; any other custom provider
					// throws, even if its connection would match a branch below.
					if (EntityFrameworkManager.CustomProvider != null)
					{
						if (EntityFrameworkManager.CustomProvider.ProviderType == Z.BulkOperations.ProviderType.Oracle || EntityFrameworkManager.CustomProvider.ProviderType == Z.BulkOperations.ProviderType.OracleDevArt || EntityFrameworkManager.CustomProvider.ProviderType == Z.BulkOperations.ProviderType.OracleManaged)
						{
							var objectname = "";
							if (schemaName != null)
							{
								if (databaseName != null)
								{
									objectname = databaseName + "." + schemaName + "." + this.Table;
								}
								else
								{
									objectname = schemaName + "." + this.Table;
								}
							}
							else
							{
								// The default dbo schema is dropped. For example, Schema "dbo" and
								// Table "ORDERS" give "ORDERS", while Schema "HR" gives
								// "HR.ORDERS".
								objectname = ((string.IsNullOrEmpty(this.Schema) || this.Schema == "dbo" || this.Schema == "[dbo]") ? this.Table : this.Schema + "." + this.Table);
							}
							return objectname;
						}

						throw new Exception(ExceptionMessages.DestinationTableNotFoundMessage);

					}


					// The short type Name is used for the direct matches. FullName is needed for
					// the profiler check, which matches on a namespace prefix.
					var connectionType = context.Database.Connection.GetType().Name;
					var connectionTypeFullName = context.Database.Connection.GetType().FullName;
					// && binds tighter than ||, so each wrapper name counts only when its
					// unwrapped connection is a SqlConnection. For example, a ProfiledDbConnection
					// around another provider falls through to the later checks.
					if (connectionType == "SqlConnection" || connectionType == "GlimpseDbConnection" && ConnectionFactory.UnwrapInnerConnection(context.Database.Connection) is System.Data.SqlClient.SqlConnection ||
						connectionTypeFullName.StartsWith("HibernatingRhinos.Profiler.Appender", StringComparison.InvariantCulture) && ConnectionFactory.UnwrapInnerConnectionOrInner(context.Database.Connection) is System.Data.SqlClient.SqlConnection ||
						connectionType == "ProfiledDbConnection" && ConnectionFactory.UnwrapWrappedConnection(context.Database.Connection) is System.Data.SqlClient.SqlConnection)
					{

						var objectname = "";
						if (schemaName != null)
						{
							if (databaseName != null)
							{
								objectname = databaseName + "." + schemaName + ".[" + Table + "]";
							}
							else
							{
								objectname = schemaName + ".[" + Table + "]";
							}
						}
						else
						{
							objectname = ((string.IsNullOrEmpty(this.Schema)) ? "[" + Table + "]" : "[" + this.Schema + "].[" + Table + "]");
						}
						return objectname;
					}


					// SqlCe, MySQL, DevArt and SQLite connections return the bare Table and ignore
					// both schemaName and databaseName.
					if (connectionType == "SqlCeConnection")
					{
						return Table;
					}

					if (connectionType == "MySqlConnection" || connectionType == "DevArt")
					{
						//since the table doesn't support schema it's managed like a database
						return Table;
					}

					if (connectionType == "SQLiteConnection")
					{
						//since the table doesn't support schema it's managed like a database
						return Table;
					}


					// Double quotes keep the table name exactly as written. Schema "public" with
					// Table "Order" gives "\"public\".\"Order\"".
					if (connectionType == "NpgsqlConnection")
					{
						var objectname = "";
						if (schemaName != null)
						{
							if (databaseName != null)
							{
								objectname = databaseName + "." + schemaName + ".\"" + Table + "\"";
							}
							else
							{
								objectname = schemaName + ".\"" + Table + "\"";
							}
						}
						else
						{
							objectname = ((string.IsNullOrEmpty(this.Schema)) ? "\"" + Table + "\"" : "\"" + this.Schema + "\".\"" + Table + "\"");
						}
						return objectname;
					}


					if (connectionType == "PgSqlConnection")
					{
						var objectname = "";

						if (schemaName != null)
						{
							if (databaseName != null)
							{
								objectname = databaseName + "." + schemaName + ".\"" + Table + "\"";
							}
							else
							{
								objectname = schemaName + ".\"" + Table + "\"";
							}
						}
						else
						{
							// This branch differs from the Npgsql one above only in also dropping
							// a "dbo" schema.
							objectname = ((string.IsNullOrEmpty(this.Schema) || this.Schema == "dbo") ? "\"" + Table + "\"" : "\"" + this.Schema + "\".\"" + Table + "\"");
						}
						return objectname;
					}

					if (connectionType == "OracleConnection" || connectionTypeFullName.StartsWith("HibernatingRhinos.Profiler.Appender", StringComparison.InvariantCulture) && ConnectionFactory.UnwrapInnerConnectionOrInner(context.Database.Connection).GetType().Name == "OracleConnection")
					{
						var objectname = "";
						if (schemaName != null)
						{
							if (databaseName != null)
							{
								objectname = databaseName + "." + schemaName + "." + Table;
							}
							else
							{
								objectname = schemaName + "." + Table;
							}
						}
						else
						{
							objectname = ((string.IsNullOrEmpty(this.Schema) || this.Schema == "dbo" || this.Schema == "[dbo]") ? this.Table : this.Schema + "." + this.Table);
						}
						return objectname;
					}

					// No quoting is applied. If schemaName is null and Schema is null, the result
					// is ".Table", because a null string concatenates as empty.
					if (connectionType == "EffortConnection")
					{
						if (schemaName != null)
							return schemaName + "." + Table;
						else
							return this.Schema + "." + Table;
					}

					// Any connection type not matched above throws.
					throw new Exception(ExceptionMessages.DestinationTableNotFoundMessage);
				}
    }

		/// <summary>
		/// Holds the PropertyRef child elements of a key element, in the order they appear in the
		/// XML.
		/// </summary>
		public class EntityKeyElement
		{
			private List<PropertyRefElement> propertyRefs;
			[XmlElement("PropertyRef")]
			public List<PropertyRefElement> PropertyRefs 
			{
				get 
				{
					return propertyRefs;
				}
				set 
				{
					propertyRefs = value;
				}
			}
		}

}
