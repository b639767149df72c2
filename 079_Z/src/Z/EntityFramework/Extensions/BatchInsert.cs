/*
 * Holds settings as plain read/write properties: target database, schema and table names, an
 * expression that selects from a TEntity, a table type, and a callback that receives a DbCommand.
 * The class has no logic or validation; every property starts as null and keeps whatever it is
 * given.
 */
using System;
using System.Data.Common;
using System.Linq.Expressions;

namespace Z.EntityFramework.Extensions
{
    public class BatchInsert<TEntity> where TEntity : class
    {
        private string m_DatabaseName;
        private string m_SchemaName;
        private string m_TableName;
        /// <summary>
        /// Stored as given; nothing here compiles or checks the expression.
        /// </summary>
        private Expression<Func<TEntity, object>> m_SelectExpression;
        private System.Type m_TableType;
        /// <summary>
        /// Held as a delegate only; this class never invokes it.
        /// </summary>
        private Action<DbCommand> m_Executing;

        public string DatabaseName
        {
            get
            {
                return m_DatabaseName;
            }
            set
            {
                m_DatabaseName = value;
            }
        }

        public string SchemaName
        {
            get
            {
                return m_SchemaName;
            }
            set
            {
                m_SchemaName = value;
            }
        }

        public string TableName
        {
            get
            {
                return m_TableName;
            }
            set
            {
                m_TableName = value;
            }
        }

        public Expression<Func<TEntity, object>> SelectExpression
        {
            get
            {
                return m_SelectExpression;
            }
            set
            {
                m_SelectExpression = value;
            }
        }

        public System.Type TableType
        {
            get
            {
                return m_TableType;
            }
            set
            {
                m_TableType = value;
            }
        }

        public Action<DbCommand> Executing
        {
            get
            {
                return m_Executing;
            }
            set
            {
                m_Executing = value;
            }
        }
    }
}
