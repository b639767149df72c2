using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Z.EntityFramework.Extensions.Core.Mapping;


// ReSharper disable once CheckNamespace
namespace Z.EntityFramework.Extensions
{
    /// <summary>
    /// The default property mapping implementation.
    /// </summary>
    /// <typeparam name="T0">
    /// The type used to access values.
    /// </typeparam>
    internal class TypedMemberAccessor<T0> : MemberAccessor, IMemberAccessor<T0>, PropertyAccessor
    {
        /// <summary>
        /// Typed view of MemberAccessor: only GetValue(object) is backed by a delegate; every other
        /// overload throws.
        /// </summary>
        internal TypedMemberAccessor()
        {
        }

        public TypedMemberAccessor(string path)
        {
            Path = path;
        }

        public TypedMemberAccessor(string path, IEnumerable<Type> types)
        {
            Path = path;
            Types = types.ToArray();
        }

        public TypedMemberAccessor(string path, params Type[] types)
        {
            Path = path;
            Types = types;
        }

        public TypedMemberAccessor(LambdaExpression expression)
        {
            Expression = expression;
        }

        public TypedMemberAccessor(MemberInfo member)
        {
            Members = new[] { member };
        }

        public TypedMemberAccessor(params MemberInfo[] members)
        {
            Members = members;
        }

        public TypedMemberAccessor(IEnumerable<MemberInfo> members)
        {
            Members = members.ToArray();
        }

        /// <summary>
        /// These members hide the base members with new rather than overriding them, so a call
        /// through a MemberAccessor reference reaches the base version.
        /// </summary>
        public new T0 GetValue()
        {
            throw new Exception("Not implemented");
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <param name="obj">
        /// The object.
        /// </param>
        /// <returns>
        /// A <see cref="object"/> corresponding to the value of the property.
        /// </returns>
        public new T0 GetValue(object obj)
        {
            // Uses the same type check and shared cache as the base class, so typed and untyped
            // accessors on the same path and type share a getter.
            Type type = obj.GetType();

            if (Getter == null || this.GetterType != type)
            {
                this.GetterType = type;
                Getter = DelegateCaches.PropertyGetters.GetOrAdd(BuildCacheKey(type), target => CreateGetter(type, target));
            }

            // The cast throws InvalidCastException when the value is not a T0, and
            // NullReferenceException when T0 is a value type and the value is null.
            return (T0)Getter(obj);
        }

        public new T0 GetValue(params object[] parameterValues)
        {
            throw new Exception("Not implemented");
        }

        public new T0 GetValue(IEnumerable<object> parameterValues)
        {
            throw new Exception("Not implemented");
        }

        public new T0 GetValue(object obj, params object[] parameterValues)
        {
            throw new Exception("Not implemented");
        }

        /// <summary>
        /// The get value.
        /// </summary>
        /// <param name="obj">
        /// The obj.
        /// </param>
        /// <param name="parameterValues">
        /// The parameter values.
        /// </param>
        /// <returns>
        /// The <see cref="T0"/>.
        /// </returns>
        /// <exception cref="System.Exception">
        /// If something bad happen...
        /// </exception>
        public new T0 GetValue(object obj, IEnumerable<object> parameterValues)
        {
            throw new Exception("Not implemented");
        }

        /// <summary>
        /// The set value.
        /// </summary>
        /// <param name="value">
        /// The value.
        /// </param>
        /// <exception cref="Exception">
        /// Not yet implemented
        /// </exception>
        public new void SetValue(T0 value)
        {
            throw new Exception("Not implemented");
        }

        /// <summary>
        /// The set value.
        /// </summary>
        /// <param name="value">
        /// The value.
        /// </param>
        /// <param name="parameterValues">
        /// The parameter values.
        /// </param>
        /// <exception cref="System.Exception">
        /// Not yet implemented
        /// </exception>
        public new void SetValue(T0 value, params object[] parameterValues)
        {
            throw new Exception("Not implemented");
        }

        /// <summary>
        /// The set value.
        /// </summary>
        /// <param name="value">
        /// The value.
        /// </param>
        /// <param name="parameterValues">
        /// The parameter values.
        /// </param>
        /// <exception cref="Exception">
        /// Not yet implemented
        /// </exception>
        public new void SetValue(T0 value, IEnumerable<object> parameterValues)
        {
            throw new Exception("Not implemented");
        }

        /// <summary>
        /// The set value.
        /// </summary>
        /// <param name="obj">
        /// The obj.
        /// </param>
        /// <param name="value">
        /// The value.
        /// </param>
        /// <exception cref="Exception">
        /// Not yet implemented
        /// </exception>
        public new void SetValue(object obj, T0 value)
        {
            throw new Exception("Not implemented");
        }

        /// <summary>
        /// The set value.
        /// </summary>
        /// <param name="obj">
        /// The obj.
        /// </param>
        /// <param name="value">
        /// The value.
        /// </param>
        /// <param name="parameterValues">
        /// The parameter values.
        /// </param>
        /// <exception cref="System.Exception">
        /// Not yet implemented
        /// </exception>
        public new void SetValue(object obj, T0 value, params object[] parameterValues)
        {
            throw new Exception("Not implemented");
        }

        /// <summary>
        /// The set value.
        /// </summary>
        /// <param name="obj">
        /// The obj.
        /// </param>
        /// <param name="value">
        /// The value.
        /// </param>
        /// <param name="parameterValues">
        /// The parameter values.
        /// </param>
        /// <exception cref="Exception">
        /// Not yet implemented
        /// </exception>
        public new void SetValue(object obj, T0 value, IEnumerable<object> parameterValues)
        {
            throw new Exception("Not implemented");
        }
    }
}
