/*
 * Locates a member on an object, described as a dotted path (optionally with types), a lambda
 * expression or a sequence of MemberInfo, and reads or writes it through compiled delegates.
 * GetValue and SetValue build a key from the runtime type and the display name, then fetch or
 * create the delegate in the shared DelegateCaches. The delegate stays on the instance until an
 * object of another type arrives. MemberAccessorBuilder constructs the delegates, using a
 * PathBuilder for paths or the member list otherwise. ToString produces and keeps the display name
 * that every cache key depends on, so the describing field must be set before the first access.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Z.EntityFramework.Extensions.Core.Mapping;

// ReSharper disable once CheckNamespace
namespace Z.EntityFramework.Extensions
{
    internal class MemberAccessor : PropertyAccessor
    {
        /// <summary>
        /// Created on the first CreateGetter or CreateSetter call from the type seen then, and
        /// reused for all later calls on this instance.
        /// </summary>
        internal PathBuilder PathResolver;
        internal string Path;
        internal Type[] Types;
        internal bool Resolved;

        internal LambdaExpression Expression;
        internal MemberInfo[] Members;

        /// <summary>
        /// Computed once by ToString and then kept, so changing Path, Types, Expression or Members
        /// afterwards changes neither the name nor the cache keys built from it.
        /// </summary>
        internal string DisplayName;

        /// <summary>
        /// The get value.
        /// </summary>
        internal Func<object, object> Getter;

        /// <summary>
        /// The get value for object collection.
        /// </summary>
        internal Func<object, IEnumerable<object>, object> IndexedGetter;

        /// <summary>
        /// Runtime type Getter was built for; a different type forces a new cache lookup.
        /// </summary>
        internal Type GetterType;

        /// <summary>
        /// The set value.
        /// </summary>
        internal Action<object, object> Setter;

        /// <summary>
        /// The set value for object collection.
        /// </summary>
        internal Action<object, object, IEnumerable<object>> IndexedSetter;

        internal Type SetterType;

        /// <summary>
        /// The get value from no argument.
        /// </summary>
        internal Func<object> ParameterlessGetter;

        /// <summary>
        /// The get value from no argument and object collection.
        /// </summary>
        internal Func<IEnumerable<object>, object> ParameterValuesGetter;

        /// <summary>
        /// The set value from no argument.
        /// </summary>
        internal Action<object> SingleSetter;

        /// <summary>
        /// The set value from no argument and object collection.
        /// </summary>
        internal Action<object, IEnumerable<object>> IndexedValueSetter;

        /// <summary>
        /// Per-instance memo of BuildCacheKey results, one entry per runtime type.
        /// </summary>
        internal Dictionary<Type, string> TypeNameCache = new Dictionary<Type, string>();

        public MemberAccessor(string path)
        {
            Path = path;
        }

        public MemberAccessor(string path, IEnumerable<Type> types)
        {
            Path = path;
            Types = types.ToArray();
        }

        public MemberAccessor(string path, params Type[] types)
        {
            Path = path;
            Types = types;
        }

        public MemberAccessor(LambdaExpression expression)
        {
            Expression = expression;
        }

        public MemberAccessor(params MemberInfo[] members)
        {
            Members = members;
        }

        public MemberAccessor(IEnumerable<MemberInfo> members)
        {
            Members = members.ToArray();
        }

        public bool IsCached { get; set; }
        public int Level { get; set; }
        public bool IsGeography { get; set; }

        public bool IsResolved
        {
            get { return Resolved; }
        }

        public virtual void CreateMissingPathInstances(object obj)
        {
            if (!string.IsNullOrEmpty(Path))
            {
                // For "Address.City" only "Address" is visited: the last segment is the member
                // itself and needs no instance, and a single-segment path returns at once.
                string[] names = Path.Split('.');
                if (names.Length == 1)
                {
                    return;
                }

                object current = obj;
                for (int index = 0; index < names.Length - 1; index++)
                {
                    // Each intermediate is read by public property name and, if null, replaced by
                    // a new instance of the property type made with its parameterless constructor
                    // before moving one level deeper.
                    PropertyInfo property = current.GetType().GetProperty(names[index]);
                    object value = property.GetValue(current, null);
                    if (value == null)
                    {
                        value = Activator.CreateInstance(property.PropertyType);
                        property.SetValue(current, value, null);
                    }

                    current = value;
                }
            }
        }

        public virtual object GetValue()
        {
            throw new Exception("Not implemented");
        }

        public virtual object GetValue(IEnumerable<object> parameterValues)
        {
            throw new Exception("Not implemented");
        }

        public virtual object GetValue(params object[] parameterValues)
        {
            throw new Exception("Not implemented");
        }

        public virtual object GetValue(object obj)
        {
            Type type = obj.GetType();

            // Reuses the delegate while consecutive calls pass objects of the same runtime type; a
            // null obj throws at GetType above.
            if (Getter == null || GetterType != type)
            {
                GetterType = type;
                Getter = DelegateCaches.PropertyGetters.GetOrAdd(BuildCacheKey(type), key => CreateGetter(type, key));
            }

            return Getter(obj);
        }

        public virtual object GetValue(object obj, IEnumerable<object> parameterValues)
        {
            throw new Exception("Not implemented");
        }

        public virtual object GetValue(object obj, params object[] parameterValues)
        {
            throw new Exception("Not implemented");
        }

        /// <summary>
        /// Fills the getter cache for obj's runtime type just as GetValue(object) does, but always
        /// returns null.
        /// </summary>
        public virtual Type PrepareGetter(object obj)
        {
            Type type = obj.GetType();

            if (Getter == null || GetterType != type)
            {
                GetterType = type;
                Getter = DelegateCaches.PropertyGetters.GetOrAdd(BuildCacheKey(type), key => CreateGetter(type, key));
            }

            return null;
        }

        public virtual void SetValue(object obj, object value)
        {
            Type type = obj.GetType();

            // Values read from a data source as DBNull are written as null.
            if (value == DBNull.Value)
            {
                value = null;
            }

            if (Setter == null || SetterType != type)
            {
                SetterType = type;
                // Setters use the same key format as getters but are stored in PropertySetters
                // rather than PropertyGetters.
                Setter = DelegateCaches.PropertySetters.GetOrAdd(BuildCacheKey(type), key => CreateSetter(type));
            }

            Setter(obj, value);
        }

        public string BuildCacheKey(Type type)
        {
            if (!TypeNameCache.ContainsKey(type))
            {
                var key = ToString();
                // Falls back to FullName when the assembly-qualified name is null or empty.
                string typeName = !string.IsNullOrEmpty(type.AssemblyQualifiedName) ? type.AssemblyQualifiedName : type.FullName;
                // Joins hash code, type name and display name with ";"; for example, type Ns.Order
                // with path "Customer.Name" gives "<hash>;Ns.Order, <assembly>;Customer.Name", so
                // the same path on two types, or two paths on one type, get different keys.
                var hash = type.GetHashCode() + ";" + typeName + ";" + key;
                TypeNameCache.Add(type, hash);
            }

            return TypeNameCache[type];
        }

        public string GetDisplayName()
        {
            return ToString();
        }

        public Func<object, object> CreateGetter(Type type, string path)
        {
            // A path takes precedence over Members; an accessor holding only an Expression gets
            // null back.
            if (Path != null)
            {
                if (PathResolver == null)
                    PathResolver = new PathBuilder(type, Path);

                return MemberAccessorBuilder.CreateTypedGetter<object>(type, PathResolver);
            }

            if (Members != null)
            {
                return MemberAccessorBuilder.CreateTypedGetterForMembers<object>(type, Members);
            }

            return null;
        }
        internal Action<object, object> CreateSetter(Type type)
        {
            if (Path != null)
            {
                if (PathResolver == null)
                    PathResolver = new PathBuilder(type, Path);

                return MemberAccessorBuilder.CreateTypedSetter<object>(type, PathResolver);
            }

            if (Members != null)
            {
                return MemberAccessorBuilder.CreateTypedSetterForMembers<object>(type, Members);
            }

            return null;
        }

        public override string ToString()
        {
            if (DisplayName == null)
            {
                if (Path != null)
                {
                    // Types are appended straight after the path and joined by "."; Path "Item"
                    // with types Int32 and String gives "ItemSystem.Int32.System.String".
                    DisplayName = Types == null ? Path : (Path + string.Join(".", Types.AsEnumerable()));
                }
                else if (Expression != null)
                {
                    DisplayName = Expression.ToString();
                }
                else if (Members != null)
                {
                    DisplayName = string.Join(".", Members.Select(p => (p.Name)));
                }
                else
                {
                    // Reached only when none of Path, Expression or Members is set, which makes
                    // BuildCacheKey fail too.
                    throw new Exception("An unknow error occured.");
                }
            }

            return DisplayName;
        }
    }
}
