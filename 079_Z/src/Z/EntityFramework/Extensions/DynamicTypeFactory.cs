/*
 * Builds runtime classes with one public field per name/type pair and caches one class per ordered
 * list of pairs, all in a single in-memory module set up by the static constructor. Create takes
 * field types from the runtime types of its values, gets or creates the class, instantiates it and
 * sets each field; BuildMemberInit takes the types from its expressions and returns a member-init
 * expression instead of an object. GetOrCreateType does its lookup and creation under a lock on
 * the cache, so concurrent callers with the same signature get the same class.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using System.Reflection.Emit;
using System.Text;
using Z.BulkOperations;

namespace Z.EntityFramework.Extensions
{
    /// <summary>
    /// Provides functions to dynamically build an new unamed type.
    /// </summary>
    internal static class DynamicTypeFactory
    {
        private static readonly AssemblyName asmName;

        private static readonly ModuleBuilder modBuilder;

        private static readonly Dictionary<string, Tuple<string, Type>> byKey;

        static DynamicTypeFactory()
        {
            asmName = new AssemblyName { Name = "<>f__AnonymousType" };
            // Run access keeps the assembly in memory only, and it is not collectible, so every
            // emitted class lives for the rest of the process.
            modBuilder = AssemblyBuilder.DefineDynamicAssembly(asmName, AssemblyBuilderAccess.Run).DefineDynamicModule(asmName.Name);
            byKey = new Dictionary<string, Tuple<string, Type>>();
        }

        public static object Create(List<Tuple<string, object>> values)
        {
            if (values == null || values.Count == 0)
            {
                throw new Exception(ExceptionMessage.GeneralException);
            }

            var propertyTypeList = new List<Tuple<string, Type>>();

            foreach (var propertyValue in values)
            {
                // Field types come from each value's runtime type, so a null value throws here,
                // and a boxed 5 yields an Int32 field.
                propertyTypeList.Add(new Tuple<string, Type>(propertyValue.Item1, propertyValue.Item2.GetType()));
            }

            var anonType = GetOrCreateType(propertyTypeList);
            // No constructor is defined on the emitted class, so the type builder adds a public
            // parameterless one.
            var obj = anonType.GetConstructor(Type.EmptyTypes).Invoke(new object[0]);

            foreach (var propertyValue in values)
            {
                anonType.GetField(propertyValue.Item1).SetValue(obj, propertyValue.Item2);
            }

            return obj;
        }

        public static Expression BuildMemberInit(List<Tuple<string, Expression>> values)
        {
            if (values == null || values.Count == 0)
            {
                throw new Exception(ExceptionMessage.GeneralException);
            }

            var propertyTypeList = new List<Tuple<string, Type>>();
            var expressionsList = new List<MemberAssignment>();

            foreach (var propertyValue in values)
            {
                // Taking the field type from the expression's Type lets the bind below type-check
                // without conversions.
                propertyTypeList.Add(new Tuple<string, Type>(propertyValue.Item1, propertyValue.Item2.Type));
            }

            var anonType = GetOrCreateType(propertyTypeList);
            var ctor = anonType.GetConstructor(Type.EmptyTypes);

            foreach (var propertyValue in values)
            {
                expressionsList.Add(Expression.Bind(anonType.GetField(propertyValue.Item1), propertyValue.Item2));
            }

            return Expression.MemberInit(Expression.New(ctor), expressionsList);
        }

        /// <summary>
        /// Key lists name and assembly-qualified type name in order. Order
        /// matters, so {Name, Age} gets a different type.
        /// </summary>
        private static string GenerateSignature(List<Tuple<string, Type>> properties)
        {
            var key = new StringBuilder();

            foreach (var pair in properties)
            {
                key.Append(pair.Item1);
                key.Append(";");
                // The assembly-qualified name includes namespace and generic arguments, so types
                // sharing a short name still give different keys.
                key.Append(pair.Item2.AssemblyQualifiedName);
                key.Append(";");
            }

            return key.ToString();
        }

        public static Type GetOrCreateType(List<Tuple<string, Type>> properties)
        {
            lock (byKey)
            {
                var key = GenerateSignature(properties);
                // A cache hit returns the class built earlier, so field types stay identical
                // across calls with the same signature.
                if (byKey.ContainsKey(key))
                {
                    return byKey[key].Item2;
                }

                // Entries are only ever added, so the count gives each new class a unique name;
                // the third class built ends in 2.
                var typeName = "<>f__AnonymousType" + byKey.Count;
                var tb = modBuilder.DefineType(typeName, TypeAttributes.Public | TypeAttributes.Serializable | TypeAttributes.Class | TypeAttributes.AutoLayout | TypeAttributes.AnsiClass, null, new Type[0]);

                foreach (var pair in properties)
                {
                    tb.DefineField(pair.Item1, pair.Item2, FieldAttributes.Public);
                }

                // After CreateTypeInfo no more members can be added, so every field must be
                // defined before this call.
                var res = tb.CreateTypeInfo();

                byKey[key] = new Tuple<string, Type>(typeName, res.AsType());
                return byKey[key].Item2;
            }
        }
    }
}
