using System;
using System.Xml.Serialization;

namespace Z.EntityFramework.Extensions.Core.SchemaObjectModel
{
    /// <summary>
    /// Represents a type, either an EntityType or ComplexType, in a schema.
    /// </summary>
    public class SchemaEntityType<T>
    {
        /// <summary>
        /// Info must be assigned before Property is called, because the lookup reads
        /// Info.Properties.
        /// </summary>
        private SchemaEntityType _info;

        /// <summary>Gets the schema info.</summary>
        /// <value>The schema info.</value>
        public SchemaEntityType Info
        {
            get { return _info; }
            set { _info = value; }
        }

        /// <summary>
        /// Retrieves the property by name. The property or field of the class.
        /// </summary>
        /// <param name="propertyExpression">The expression.</param>
        /// <returns>The matching property.</returns>
        public Property Property(System.Linq.Expressions.Expression<Func<T, object>> propertyExpression)
        {
            // Only the member's name is kept, so the match is by name alone and not by the
            // declaring type.
            string propertyName = ExpressionEvaluator.GetFluentMemberInfo(propertyExpression).Name;

            // The == comparison on strings is ordinal and case-sensitive.
            return Info.Properties.Find(delegate(Property i) { return i.Name == propertyName; });
        }
    }
}
