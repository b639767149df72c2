/*
 * Builds a set of compiled delegates and one generic method handle that reach members of Entity
 * Framework's update-pipeline types, and stores each in a field of this partial class. Those types
 * are found by full name in the assembly of the context's type, so code can't name them at compile
 * time. Each delegate takes object for such a type and casts inside the expression, which gives
 * callers a strongly typed call without reflection on every use. BuildAccessors2 has to run before
 * any of these fields are read. A missing type or member makes it throw partway through, leaving
 * the fields assigned up to that point set.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.EntityClient;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Infrastructure.Interception;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Z.EntityFramework.Extensions;

internal partial class BulkSaver
{
    public void BuildAccessors2()
    {
        // Uses the assembly that defines the context's type as returned by
        // DbContextExtensions.GetRealType, so every type name below is resolved in that same
        // assembly.
        Assembly assembly = DbContextExtensions.GetRealType(objectContext).Assembly;

        // Assembly.GetType returns null for a name it can't find. The null surfaces later as an
        // exception when that type is first used in an expression or reflection call.
        Type updateTranslatorType = assembly.GetType("System.Data.Entity.Core.Mapping.Update.Internal.UpdateTranslator");
        Type dynamicUpdateCommandType = assembly.GetType("System.Data.Entity.Core.Mapping.Update.Internal.DynamicUpdateCommand");
        Type typeHelpersType = assembly.GetType("System.Data.Entity.Core.Common.TypeHelpers");
        Type propagatorResultType = assembly.GetType("System.Data.Entity.Core.Mapping.Update.Internal.PropagatorResult");
        // The pair type is KeyValuePair<PropagatorResult, object>. Together with the list type
        // built next, it is the shape of the generated-values collection handed to Execute,
        // ExecuteAsync, Add and BackPropagateServerGen below.
        Type resultPairType = typeof(KeyValuePair<,>).MakeGenericType(new[] { propagatorResultType, typeof(object) });

        Type resultPairListType = typeof(List<>).MakeGenericType(new[] { resultPairType });
        Type updateCommandType = assembly.GetType("System.Data.Entity.Core.Mapping.Update.Internal.UpdateCommand");
        Type interceptableCommandType = assembly.GetType("System.Data.Entity.Internal.InterceptableDbCommand");
        Type edmHelperType = assembly.GetType("System.Data.Entity.Core.Metadata.Edm.Helper");
        Type spatialHelpersType = assembly.GetType("System.Data.Entity.Spatial.SpatialHelpers");

        // Stores a MethodInfo, not a delegate: the static TryBatchTopologicalSort on
        // EntityFrameworkManager, closed over the runtime UpdateCommand type. If GetMethod finds
        // nothing, MakeGenericMethod is called on null and throws.
        readValueMethod =
            typeof(EntityFrameworkManager).GetMethod("TryBatchTopologicalSort", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static).MakeGenericMethod(new[] { updateCommandType });

        // The three parameter types here match the constructor signature requested below exactly,
        // so the lookup picks that one overload.
        ParameterExpression commandParameter = Expression.Parameter(typeof(DbCommand));
        ParameterExpression interceptionContextParameter = Expression.Parameter(typeof(DbInterceptionContext));
        ParameterExpression dispatchersParameter = Expression.Parameter(typeof(DbDispatchers));
        // Compiles a factory that calls the three-argument constructor of the interceptable
        // command type and returns the new object typed as DbCommand. Later, dbCommandGetter,
        // contextGetter and dispatcherGetter read members of the same three types back from such
        // an object.
        commandInterceptor =
            Expression.Lambda<Func<DbCommand, DbInterceptionContext, DbDispatchers, DbCommand>>(Expression.New(interceptableCommandType.GetConstructor(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public, null, new[] { typeof(DbCommand), typeof(DbInterceptionContext), typeof(DbDispatchers) }, null), commandParameter, interceptionContextParameter, dispatchersParameter), commandParameter, interceptionContextParameter, dispatchersParameter)
            .Compile();

        ParameterExpression validateTranslatorParameter = Expression.Parameter(typeof(object));
        ParameterExpression rowsAffectedParameter = Expression.Parameter(typeof(long));
        ParameterExpression validateSourceParameter = Expression.Parameter(typeof(object));
        // Expression.Convert to a reference type becomes a runtime cast, so passing an object of
        // another type throws InvalidCastException when the delegate runs, not when it is built.
        UnaryExpression validateTranslator = Expression.Convert(validateTranslatorParameter, updateTranslatorType);
        UnaryExpression validateSource = Expression.Convert(validateSourceParameter, updateCommandType);
        MethodInfo validateRowsAffectedMethod = updateTranslatorType.GetMethod("ValidateRowsAffected", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
        // Calls ValidateRowsAffected(rowsAffected, source) on the translator; the first argument
        // is cast to the translator type, the third to the update-command type.
        rowCountSetter =
            Expression.Lambda<Action<object, long, object>>(Expression.Call(validateTranslator, validateRowsAffectedMethod, rowsAffectedParameter, validateSource), validateTranslatorParameter, rowsAffectedParameter, validateSourceParameter)
            .Compile();

        ParameterExpression executeCommandParameter = Expression.Parameter(typeof(object));
        ParameterExpression executeIdentifierValuesParameter = Expression.Parameter(typeof(Dictionary<int, object>));
        ParameterExpression executeGeneratedValuesParameter = Expression.Parameter(typeof(object));
        UnaryExpression executeCommand = Expression.Convert(executeCommandParameter, updateCommandType);
        // Builds the same List<KeyValuePair<PropagatorResult, object>> type as resultPairListType;
        // constructing a generic type from the same arguments yields an equal Type, so both casts
        // accept the same lists.
        UnaryExpression executeGeneratedValues = Expression.Convert(executeGeneratedValuesParameter, typeof(List<>).MakeGenericType(new[] { typeof(KeyValuePair<,>).MakeGenericType(new[] { propagatorResultType, typeof(object) }) }));
        MethodInfo executeMethod = updateCommandType.GetMethod("Execute", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
        // Calls Execute(identifierValues, generatedValues) on an update command and returns its
        // long result. Expression.Lambda checks that the call's return type fits long and throws
        // ArgumentException at build time if it does not.
        rowCountGetter =
            Expression.Lambda<Func<object, Dictionary<int, object>, object, long>>(Expression.Call(executeCommand, executeMethod, executeIdentifierValuesParameter, executeGeneratedValues), executeCommandParameter, executeIdentifierValuesParameter, executeGeneratedValuesParameter)
            .Compile();

        ParameterExpression createCommandParameter = Expression.Parameter(typeof(object));
        ParameterExpression createIdentifierValuesParameter = Expression.Parameter(typeof(Dictionary<int, object>));
        UnaryExpression createCommand = Expression.Convert(createCommandParameter, dynamicUpdateCommandType);
        MethodInfo createCommandMethod = dynamicUpdateCommandType.GetMethod("CreateCommand", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
        // Calls CreateCommand(identifierValues) on a dynamic update command, the more specific
        // command type, and returns the resulting DbCommand.
        commandBuilder =
            Expression.Lambda<Func<object, Dictionary<int, object>, DbCommand>>(Expression.Call(createCommand, createCommandMethod, createIdentifierValuesParameter), createCommandParameter, createIdentifierValuesParameter)
            .Compile();

        ParameterExpression translatorCommandParameter = Expression.Parameter(typeof(object));
        UnaryExpression translatorCommand = Expression.Convert(translatorCommandParameter, updateCommandType);
        PropertyInfo translatorProperty = updateCommandType.GetProperty("Translator", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
        // Reads the Translator property of an update command and returns it as object, which can
        // then be passed to the delegates below whose first argument is cast to the translator
        // type.
        storeGetter =
            Expression.Lambda<Func<object, object>>(Expression.Property(translatorCommand, translatorProperty), translatorCommandParameter)
            .Compile();

        ParameterExpression connectionTranslatorParameter = Expression.Parameter(typeof(object));
        UnaryExpression connectionTranslator = Expression.Convert(connectionTranslatorParameter, updateTranslatorType);
        PropertyInfo connectionProperty = updateTranslatorType.GetProperty("Connection", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
        // Reads the translator's Connection property; the property's type must be assignable to
        // EntityConnection or building the lambda throws.
        connectionExtractor =
            Expression.Lambda<Func<object, EntityConnection>>(Expression.Property(connectionTranslator, connectionProperty), connectionTranslatorParameter)
            .Compile();

        ParameterExpression timeoutTranslatorParameter = Expression.Parameter(typeof(object));
        UnaryExpression timeoutTranslator = Expression.Convert(timeoutTranslatorParameter, updateTranslatorType);
        PropertyInfo commandTimeoutProperty = updateTranslatorType.GetProperty("CommandTimeout", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
        // Reads the translator's CommandTimeout; null stays null, since the delegate returns int?.
        nullableIntGetter =
            Expression.Lambda<Func<object, int?>>(Expression.Property(timeoutTranslator, commandTimeoutProperty), timeoutTranslatorParameter)
            .Compile();

        ParameterExpression treeCommandParameter = Expression.Parameter(typeof(object));
        UnaryExpression treeCommand = Expression.Convert(treeCommandParameter, dynamicUpdateCommandType);
        FieldInfo modificationCommandTreeField = dynamicUpdateCommandType.GetField("_modificationCommandTree", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
        // Reads the private instance field that holds the command's modification tree; a field is
        // read directly, so no property logic runs.
        treeGetter =
            Expression.Lambda<Func<object, DbModificationCommandTree>>(Expression.Field(treeCommand, modificationCommandTreeField), treeCommandParameter)
            .Compile();

        ParameterExpression currentValuesCommandParameter = Expression.Parameter(typeof(object));
        UnaryExpression currentValuesCommand = Expression.Convert(currentValuesCommandParameter, updateCommandType);
        PropertyInfo currentValuesProperty = updateCommandType.GetProperty("CurrentValues", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
        // Reads the CurrentValues property of an update command, returned untyped as object.
        wrapperUnwrapper =
            Expression.Lambda<Func<object, object>>(Expression.Property(currentValuesCommand, currentValuesProperty), currentValuesCommandParameter)
            .Compile();

        ParameterExpression entityConnectionParameter = Expression.Parameter(typeof(EntityConnection));
        PropertyInfo currentTransactionProperty = typeof(EntityConnection).GetProperty("CurrentTransaction", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
        // Only reads the connection's CurrentTransaction property; no transaction is begun, and
        // the result is whatever the connection currently holds, possibly null.
        transactionStarter =
            Expression.Lambda<Func<EntityConnection, EntityTransaction>>(Expression.Property(entityConnectionParameter, currentTransactionProperty), entityConnectionParameter)
            .Compile();

        ParameterExpression entityTransactionParameter = Expression.Parameter(typeof(EntityTransaction));
        PropertyInfo storeTransactionProperty = typeof(EntityTransaction).GetProperty("StoreTransaction", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
        // Reads StoreTransaction from an EntityTransaction, giving the provider-level
        // DbTransaction beneath it.
        transactionConverter =
            Expression.Lambda<Func<EntityTransaction, DbTransaction>>(Expression.Property(entityTransactionParameter, storeTransactionProperty), entityTransactionParameter)
            .Compile();

        ParameterExpression commandTreeParameter = Expression.Parameter(typeof(DbModificationCommandTree));
        PropertyInfo hasReaderProperty = typeof(DbModificationCommandTree).GetProperty("HasReader", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
        // Reads the tree's HasReader flag as a bool.
        treeFilter =
            Expression.Lambda<Func<DbModificationCommandTree, bool>>(Expression.Property(commandTreeParameter, hasReaderProperty), commandTreeParameter)
            .Compile();

        ParameterExpression innerCommandParameter = Expression.Parameter(typeof(object));
        UnaryExpression innerCommand = Expression.Convert(innerCommandParameter, interceptableCommandType);
        FieldInfo commandField = interceptableCommandType.GetField("_command", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
        // Reads the _command field of an interceptable command, the DbCommand it holds.
        dbCommandGetter =
            Expression.Lambda<Func<object, DbCommand>>(Expression.Field(innerCommand, commandField), innerCommandParameter)
            .Compile();

        ParameterExpression workspaceTranslatorParameter = Expression.Parameter(typeof(object));
        UnaryExpression workspaceTranslator = Expression.Convert(workspaceTranslatorParameter, updateTranslatorType);
        PropertyInfo metadataWorkspaceProperty = updateTranslatorType.GetProperty("MetadataWorkspace", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
        // Reads the translator's MetadataWorkspace.
        workspaceGetter =
            Expression.Lambda<Func<object, MetadataWorkspace>>(Expression.Property(workspaceTranslator, metadataWorkspaceProperty), workspaceTranslatorParameter)
            .Compile();

        ParameterExpression edmTypeParameter = Expression.Parameter(typeof(EdmType));
        // Calls the static GetAllStructuralMembers overload that takes exactly one EdmType; the
        // explicit parameter array avoids ambiguity with other overloads of that name.
        edmTypeWrapper =
            Expression.Lambda<Func<EdmType, object>>(Expression.Call(typeHelpersType.GetMethod("GetAllStructuralMembers", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(EdmType) }, null), edmTypeParameter), edmTypeParameter)
            .Compile();

        ParameterExpression spatialTypeUsageParameter = Expression.Parameter(typeof(TypeUsage));
        // Calls the static IsSpatialType overload that takes a TypeUsage, giving a bool test on a
        // type usage.
        typeUsageFilter =
            Expression.Lambda<Func<TypeUsage, bool>>(Expression.Call(edmHelperType.GetMethod("IsSpatialType", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(TypeUsage) }, null), spatialTypeUsageParameter), spatialTypeUsageParameter)
            .Compile();

        ParameterExpression workspaceParameter = Expression.Parameter(typeof(MetadataWorkspace));
        ParameterExpression readerParameter = Expression.Parameter(typeof(DbDataReader));
        ParameterExpression typeUsageParameter = Expression.Parameter(typeof(TypeUsage));
        ParameterExpression ordinalParameter = Expression.Parameter(typeof(int));
        // Calls the static GetSpatialValue(workspace, reader, typeUsage, ordinal). This lookup
        // passes no parameter types, so it throws AmbiguousMatchException if more than one method
        // of that name matches the flags.
        valueReader =
            Expression.Lambda<Func<MetadataWorkspace, DbDataReader, TypeUsage, int, object>>(Expression.Call(spatialHelpersType.GetMethod("GetSpatialValue", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static), workspaceParameter, readerParameter, typeUsageParameter, ordinalParameter), workspaceParameter, readerParameter, typeUsageParameter, ordinalParameter)
            .Compile();

        ParameterExpression asyncWorkspaceParameter = Expression.Parameter(typeof(MetadataWorkspace));
        ParameterExpression asyncReaderParameter = Expression.Parameter(typeof(DbDataReader));
        ParameterExpression asyncTypeUsageParameter = Expression.Parameter(typeof(TypeUsage));
        ParameterExpression asyncOrdinalParameter = Expression.Parameter(typeof(int));
        ParameterExpression asyncCancellationParameter = Expression.Parameter(typeof(CancellationToken));
        // Asynchronous counterpart of valueReader with a trailing CancellationToken. It returns
        // the method's Task<object> as is, so awaiting is left to the caller.
        valueReaderAsync =
            Expression.Lambda<Func<MetadataWorkspace, DbDataReader, TypeUsage, int, CancellationToken, Task<object>>>(Expression.Call(spatialHelpersType.GetMethod("GetSpatialValueAsync", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static), asyncWorkspaceParameter, asyncReaderParameter, asyncTypeUsageParameter, asyncOrdinalParameter, asyncCancellationParameter), asyncWorkspaceParameter, asyncReaderParameter, asyncTypeUsageParameter, asyncOrdinalParameter, asyncCancellationParameter)
            .Compile();

        ParameterExpression structuralResultParameter = Expression.Parameter(typeof(object));
        UnaryExpression structuralResult = Expression.Convert(structuralResultParameter, propagatorResultType);
        PropertyInfo structuralTypeProperty = propagatorResultType.GetProperty("StructuralType", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
        // Reads the StructuralType property of a propagator result.
        structuralTypeGetter =
            Expression.Lambda<Func<object, StructuralType>>(Expression.Property(structuralResult, structuralTypeProperty), structuralResultParameter)
            .Compile();

        ParameterExpression memberResultParameter = Expression.Parameter(typeof(object));
        ParameterExpression memberOrdinalParameter = Expression.Parameter(typeof(int));
        UnaryExpression memberResult = Expression.Convert(memberResultParameter, propagatorResultType);
        // Selects the GetMemberValue overload taking a single int, so the delegate reads the
        // member at a given ordinal of the result.
        MethodInfo getMemberValueMethod = propagatorResultType.GetMethod("GetMemberValue", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public, null, new[] { typeof(int) }, null);
        ordinalValueGetter =
            Expression.Lambda<Func<object, int, object>>(Expression.Call(memberResult, getMemberValueMethod, memberOrdinalParameter), memberResultParameter, memberOrdinalParameter)
            .Compile();

        ParameterExpression pairListParameter = Expression.Parameter(typeof(object));
        ParameterExpression pairResultParameter = Expression.Parameter(typeof(object));
        ParameterExpression pairValueParameter = Expression.Parameter(typeof(object));
        UnaryExpression pairList = Expression.Convert(pairListParameter, resultPairListType);
        UnaryExpression pairResult = Expression.Convert(pairResultParameter, propagatorResultType);
        MethodInfo addMethod = resultPairListType.GetMethod("Add", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
        // KeyValuePair has one public constructor, (key, value), so index 0 is that constructor;
        // the result becomes the key and the raw object the value.
        NewExpression newPair = Expression.New(resultPairType.GetConstructors()[0], pairResult, pairValueParameter);
        // Appends a new (result, value) pair to a generated-values list. Calling it twice with the
        // same result adds two entries, because List.Add does not check for duplicates.
        valueAssigner =
            Expression.Lambda<Action<object, object, object>>(Expression.Call(pairList, addMethod, newPair), pairListParameter, pairResultParameter, pairValueParameter)
            .Compile();

        ParameterExpression identifierResultParameter = Expression.Parameter(typeof(object));
        UnaryExpression identifierResult = Expression.Convert(identifierResultParameter, propagatorResultType);
        PropertyInfo identifierProperty = propagatorResultType.GetProperty("Identifier", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
        // Reads the integer Identifier of a propagator result.
        intGetter =
            Expression.Lambda<Func<object, int>>(Expression.Property(identifierResult, identifierProperty), identifierResultParameter)
            .Compile();

        FieldInfo nullIdentifierField = propagatorResultType.GetField("NullIdentifier", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
        // Reads the static NullIdentifier field; Expression.Field with a null instance is how a
        // static field is accessed, and the value is read again on each call.
        intFactory =
            Expression.Lambda<Func<int>>(Expression.Field(null, nullIdentifierField))
            .Compile();

        ParameterExpression contextCommandParameter = Expression.Parameter(typeof(object));
        UnaryExpression contextCommand = Expression.Convert(contextCommandParameter, interceptableCommandType);
        PropertyInfo interceptionContextProperty = interceptableCommandType.GetProperty("InterceptionContext", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
        // Reads the InterceptionContext property of an interceptable command.
        contextGetter =
            Expression.Lambda<Func<object, DbInterceptionContext>>(Expression.Property(contextCommand, interceptionContextProperty), contextCommandParameter)
            .Compile();

        ParameterExpression dispatchersCommandParameter = Expression.Parameter(typeof(object));
        UnaryExpression dispatchersCommand = Expression.Convert(dispatchersCommandParameter, interceptableCommandType);
        FieldInfo dispatchersField = interceptableCommandType.GetField("_dispatchers", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
        // Reads the private _dispatchers field of an interceptable command.
        dispatcherGetter =
            Expression.Lambda<Func<object, DbDispatchers>>(Expression.Field(dispatchersCommand, dispatchersField), dispatchersCommandParameter)
            .Compile();

        ParameterExpression backPropagateTranslatorParameter = Expression.Parameter(typeof(object));
        ParameterExpression backPropagateValuesParameter = Expression.Parameter(typeof(object));
        UnaryExpression backPropagateTranslator = Expression.Convert(backPropagateTranslatorParameter, updateTranslatorType);
        UnaryExpression backPropagateValues = Expression.Convert(backPropagateValuesParameter, resultPairListType);
        MethodInfo backPropagateServerGenMethod = updateTranslatorType.GetMethod("BackPropagateServerGen", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
        // Calls BackPropagateServerGen on the translator with a generated-values list, the same
        // list type that valueAssigner fills and Execute receives.
        interceptorNotifier =
            Expression.Lambda<Action<object, object>>(Expression.Call(backPropagateTranslator, backPropagateServerGenMethod, backPropagateValues), backPropagateTranslatorParameter, backPropagateValuesParameter)
            .Compile();

        ParameterExpression acceptTranslatorParameter = Expression.Parameter(typeof(object));
        UnaryExpression acceptTranslator = Expression.Convert(acceptTranslatorParameter, updateTranslatorType);
        MethodInfo acceptChangesMethod = updateTranslatorType.GetMethod("AcceptChanges", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
        // Calls the translator's AcceptChanges. The delegate's type requires that method to return
        // int, and the int is handed back to the caller.
        indexGetter =
            Expression.Lambda<Func<object, int>>(Expression.Call(acceptTranslator, acceptChangesMethod), acceptTranslatorParameter)
            .Compile();

        ParameterExpression stateEntriesTranslatorParameter = Expression.Parameter(typeof(object));
        ParameterExpression stateEntriesCommandParameter = Expression.Parameter(typeof(object));
        UnaryExpression stateEntriesTranslator = Expression.Convert(stateEntriesTranslatorParameter, updateTranslatorType);
        UnaryExpression stateEntriesCommand = Expression.Convert(stateEntriesCommandParameter, updateCommandType);
        MethodInfo determineStateEntriesMethod = updateTranslatorType.GetMethod("DetermineStateEntriesFromSource", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
        // Calls DetermineStateEntriesFromSource(command) on the translator and returns its result
        // as object.
        stateEntriesGetter =
            Expression.Lambda<Func<object, object, object>>(Expression.Call(stateEntriesTranslator, determineStateEntriesMethod, stateEntriesCommand), stateEntriesTranslatorParameter, stateEntriesCommandParameter)
            .Compile();

        ParameterExpression contextParameter = Expression.Parameter(typeof(ObjectContext));
        MethodInfo acceptAllChangesMethod = typeof(ObjectContext).GetMethod("AcceptAllChanges", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
        // Wraps ObjectContext.AcceptAllChanges in an Action on the given context.
        contextSaveHandler =
            Expression.Lambda<Action<ObjectContext>>(Expression.Call(contextParameter, acceptAllChangesMethod), contextParameter)
            .Compile();

        ParameterExpression asyncCommandParameter = Expression.Parameter(typeof(object));
        ParameterExpression asyncIdentifierValuesParameter = Expression.Parameter(typeof(Dictionary<int, object>));
        ParameterExpression asyncGeneratedValuesParameter = Expression.Parameter(typeof(object));
        ParameterExpression asyncExecuteCancellationParameter = Expression.Parameter(typeof(CancellationToken));
        UnaryExpression asyncCommand = Expression.Convert(asyncCommandParameter, updateCommandType);
        UnaryExpression asyncGeneratedValues = Expression.Convert(asyncGeneratedValuesParameter, typeof(List<>).MakeGenericType(new[] { typeof(KeyValuePair<,>).MakeGenericType(new[] { propagatorResultType, typeof(object) }) }));
        MethodInfo executeAsyncMethod = updateCommandType.GetMethod("ExecuteAsync", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
        // Asynchronous counterpart of rowCountGetter: calls ExecuteAsync(identifierValues,
        // generatedValues, token) and returns its Task<long> without awaiting it.
        asyncRowCounter =
            Expression.Lambda<Func<object, Dictionary<int, object>, object, CancellationToken, Task<long>>>(Expression.Call(asyncCommand, executeAsyncMethod, asyncIdentifierValuesParameter, asyncGeneratedValues, asyncExecuteCancellationParameter), asyncCommandParameter, asyncIdentifierValuesParameter, asyncGeneratedValuesParameter, asyncExecuteCancellationParameter)
            .Compile();
    }
}
