namespace Z.BulkOperations
{
    /// <summary>Represents a ProviderType.</summary>
    public enum ProviderType
    {
        /// <summary>Provider=None.</summary>
        None,

        /// <summary>Provider=SqlServer.</summary>
        SqlServer,

        /// <summary>Provider=SqlServerCompact.</summary>
        SqlServerCompact,

        /// <summary>Provider=MySql.</summary>
        MySql,

        /// <summary>Provider=GlimpseSqlServer.</summary>
        GlimpseSqlServer,

        /// <summary>Provider=Oracle.</summary>
        Oracle,

        /// <summary>Provider=OracleManaged.</summary>
        OracleManaged,

        /// <summary>Provider=OracleDevArt.</summary>
        OracleDevArt,

        /// <summary>Provider=SQLite.</summary>
        SQLite,

        /// <summary>Provider=HibernatingRhinosAppenderSqlServer.</summary>
        HibernatingRhinosAppenderSqlServer,

        /// <summary>Provider=HibernatingRhinosAppenderOracle.</summary>
        HibernatingRhinosAppenderOracle,

        /// <summary>Provider=HibernatingRhinosAppenderOracleManaged.</summary>
        HibernatingRhinosAppenderOracleManaged,

        /// <summary>Provider=HibernatingRhinosAppenderOracleDevArt.</summary>
        HibernatingRhinosAppenderOracleDevArt,

        /// <summary>Provider=PostgreSql.</summary>
        PostgreSql,

        /// <summary>Provider=Firebird.</summary>
        Firebird,

        /// <summary>Provider=MySqlDevArt.</summary>
        MySqlDevArt,

        /// <summary>Provider=PostgreSqlDevArt.</summary>
        PostgreSqlDevArt,

        /// <summary>Provider=SQLiteMicrosoft.</summary>
        SQLiteMicrosoft,

        /// <summary>Provider=Effort.</summary>
        Effort,

        /// <summary>Provider=EFCoreInMemory.</summary>
        EFCoreInMemory,

        /// <summary>Provider=MiniProfilerSqlServer.</summary>
        MiniProfilerSqlServer,

        /// <summary>Provider=MySqlConnector.</summary>
        MySqlConnector,

        /// <summary>Provider=SQLiteDevArt.</summary>
        SQLiteDevArt
    }
}
