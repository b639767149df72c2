using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

/// <summary>
/// Represents an expression/statement with the possibility to set or get the value.
/// </summary>
internal class MemberPath
{
    /// <summary>
    /// Creates the path from a list of members; the last member is taken from the list.
    /// </summary>
    public MemberPath(ReadOnlyCollection<MemberInfo> members)
    {
        this.Members = members;
        // An empty list gives a null LastMember, and GetValue then returns obj unchanged.
        this.LastMember = members.LastOrDefault();
    }

    /// <summary>
    /// Creates the path from a single member.
    /// </summary>
    public MemberPath(MemberInfo members)
    {
        // With a null member, Members stays null, and GetValue, SetValue and ToString will then
        // throw.
        if (members != null)
        {
            this.Members = new ReadOnlyCollection<MemberInfo>(new[] { members });
            this.LastMember = members;
        }
    }

    /// <summary>
    /// The list of all member expression starting from an entity to the last property.
    /// </summary>
    public ReadOnlyCollection<MemberInfo> Members { get; internal set; }

    /// <summary>
    /// Gets or sets the member information.
    /// </summary>
    /// <value>
    /// The member information.
    /// </value>
    public MemberInfo LastMember { get; set; }

    /// <summary>
    /// Get the value deducted from the expression.
    /// </summary>
    /// <param name="obj">The entity.</param>
    /// <returns>The value</returns>
    public object GetValue(object obj)
    {
        var objToGet = obj;

        foreach(var member in Members)
        {
            // Members that are neither properties nor fields are passed over without a read, so
            // the value carries on to the next member.
            if (member is PropertyInfo)
            {
                // Each member is read from the result of the one before it, so Members must run
                // from the root entity to the leaf. A null in the middle of the chain makes the
                // next read throw.
                objToGet = ((PropertyInfo) member).GetValue(objToGet, null);
            }
            else if (member is FieldInfo)
            {
                objToGet = ((FieldInfo) member).GetValue(objToGet);
            }
        }

        return objToGet;
    }

    /// <summary>
    /// Get the value deducted from the expression.
    /// </summary>
    /// <typeparam name="T">The type used to cast the value.</typeparam>
    /// <param name="obj">The entity.</param>
    /// <returns>
    /// The value
    /// </returns>
    public T GetValue<T>(object obj)
    {
        var objToGet = obj;

        foreach (var member in Members)
        {
            if (member is PropertyInfo)
            {
                objToGet = ((PropertyInfo)member).GetValue(objToGet, null);
            }
            else if (member is FieldInfo)
            {
                objToGet = ((FieldInfo)member).GetValue(objToGet);
            }
        }

        // This is a cast and not a conversion. A boxed int read as long, or a null read as a
        // non-nullable T, throws.
        return (T) objToGet;
    }

    /// <summary>
    /// Set a value deducted from the expression.
    /// </summary>
    /// <param name="obj">The entity.</param>
    /// <param name="value">The value to use.</param>
    public void SetValue(object obj, object value)
    {
        // Every member but the last is read to walk down the chain; only the last is written.
        // Nested values that are structs are boxed copies, so a write to a struct met along the
        // way does not reach the root object.
        for (int i = 0; i < Members.Count; i++)
        {
            var expression = Members[i];

            if (i == Members.Count - 1)
            {
                // Set
                if (expression is PropertyInfo)
                {
                    ((PropertyInfo)expression).SetValue(obj, value, null);
                    continue;
                }

                if (expression is FieldInfo)
                {
                    ((FieldInfo)expression).SetValue(obj, value);
                    continue;
                }
            }
            else
            {
                // Get
                if (expression is PropertyInfo)
                {
                    obj = ((PropertyInfo)expression).GetValue(obj, null);
                }

                else if (expression is FieldInfo)
                {
                    obj = ((FieldInfo)expression).GetValue(obj);
                }
            }
        }
    }

    /// <summary>
    /// Returns a <see cref="System.String" /> that represents this instance.
    /// </summary>
    /// <returns>
    /// A <see cref="System.String" /> that represents this instance.
    /// </returns>
    public override string ToString()
    {
        // For example, the members Customer and Address and City give "Customer.Address.City".
        return string.Join(".", Members.Select(p => p.Name).ToArray());
    }
}
