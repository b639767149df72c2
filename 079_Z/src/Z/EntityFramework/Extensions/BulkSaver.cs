/*
 * Builds a set of compiled delegates that read and write non-public members of Entity Framework's
 * internal update pipeline, so later code can call that pipeline without paying reflection costs
 * on each use. BuildAccessors looks up each internal type by full name in the assembly that
 * defines the object context's type. For each member it needs, it builds an expression tree whose
 * parameters are typed as object or as a public type, casts them to the internal type inside the
 * tree, and compiles the tree. The results are stored in fields of this partial class. Those
 * fields stay unassigned until BuildAccessors runs, and it reads the objectContext field, so that
 * field must be set first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.Core;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.EntityClient;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Z.EntityFramework.Extensions;

namespace Z.EntityFramework.Extensions
{
    internal partial class BulkSaver
    {
        #pragma warning disable SA1312
        /// <summary>
        /// Each delegate is built in the same way: look up the member with reflection, wrap a cast
        /// plus a field, property, call or constructor in an expression tree, then compile it.
        /// Assembly.GetType and the GetField, GetProperty and GetMethod lookups return null when
        /// nothing matches, and the Expression factory then throws. A renamed internal member
        /// therefore stops the method at that point, and only the fields assigned before it are
        /// set.
        /// </summary>
        public void BuildAccessors()
        {
            // Types are resolved from the assembly of the context's actual runtime type, so the
            // internal types always come from the same Entity Framework assembly that the context
            // itself was loaded from.
            var frameworkAssembly = DbContextExtensions.GetRealType(objectContext).Assembly;

            var objectContextType = frameworkAssembly.GetType("System.Data.Entity.Core.Objects.ObjectContext");
            var entityAdapterInterface = frameworkAssembly.GetType("System.Data.Entity.Core.EntityClient.Internal.IEntityAdapter");
            var entityAdapterType = frameworkAssembly.GetType("System.Data.Entity.Core.EntityClient.Internal.EntityAdapter");
            var updateTranslatorType = frameworkAssembly.GetType("System.Data.Entity.Core.Mapping.Update.Internal.UpdateTranslator");
            var entityEntryType = frameworkAssembly.GetType("System.Data.Entity.Core.Objects.EntityEntry");
            var dynamicUpdateCommandType = frameworkAssembly.GetType("System.Data.Entity.Core.Mapping.Update.Internal.DynamicUpdateCommand");

            var typeHelpersType = frameworkAssembly.GetType("System.Data.Entity.Core.Common.TypeHelpers");
            var propagatorResultType = frameworkAssembly.GetType("System.Data.Entity.Core.Mapping.Update.Internal.PropagatorResult");
            // The plus sign is the reflection syntax for a nested type, here a class nested inside
            // PropagatorResult.
            var unmodifiedValueType = frameworkAssembly.GetType("System.Data.Entity.Core.Mapping.Update.Internal.PropagatorResult+UnmodifiedStructuralValue");
            // Closes KeyValuePair over the internal PropagatorResult type. The list of these pairs
            // is the shape that Execute and BackPropagateServerGen take for generated values, and
            // it can only be named through reflection.
            var resultPairType = typeof(KeyValuePair<,>).MakeGenericType(propagatorResultType, typeof(object));
            var resultPairListType = typeof(List<>).MakeGenericType(resultPairType);
            var constraintValidatorType = frameworkAssembly.GetType("System.Data.Entity.Core.Mapping.Update.Internal.UpdateTranslator+RelationshipConstraintValidator");

            var keyManagerType = frameworkAssembly.GetType("System.Data.Entity.Core.Mapping.Update.Internal.KeyManager");
            var commandOrdererType = frameworkAssembly.GetType("System.Data.Entity.Core.Mapping.Update.Internal.UpdateCommandOrderer");
            var updateCommandType = frameworkAssembly.GetType("System.Data.Entity.Core.Mapping.Update.Internal.UpdateCommand");
            // The open generic type is named with a backtick and its arity, then closed over
            // UpdateCommand so that the graph's fields can be looked up on the concrete type.
            var commandGraphType = frameworkAssembly.GetType("System.Data.Entity.Core.Mapping.Update.Internal.Graph`1").MakeGenericType(updateCommandType);
            // Assigns a field rather than a local, so the FunctionUpdateCommand type stays
            // available after this method returns.
            entityType = frameworkAssembly.GetType("System.Data.Entity.Core.Mapping.Update.Internal.FunctionUpdateCommand");
            // IEnumerable of UpdateCommand is the parameter type of the command orderer's
            // constructor and of DependencyOrderingError, so casts later in the method target this
            // type.
            var updateCommandSequenceType = typeof(IEnumerable<>).MakeGenericType(updateCommandType);

            var enumerableType = typeof(Enumerable);
            var contextParameter = Expression.Parameter(typeof(IObjectContextAdapter));
            // The argument is typed as the public IObjectContextAdapter, but the cast to
            // ObjectContext means the caller must pass the ObjectContext itself. Any other
            // implementer, such as a DbContext, fails the cast with InvalidCastException when the
            // delegate runs.
            var contextCast = Expression.Convert(contextParameter, objectContextType);
            // Every lookup passes Public and NonPublic together, so a member is found whichever
            // visibility it has.
            var stateManagerField = objectContextType.GetField("_objectStateManager", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
            // Reads the context's private _objectStateManager field directly instead of going
            // through a public accessor.
            ObjectStateManagerResolver = Expression.Lambda<Func<IObjectContextAdapter, ObjectStateManager>>(Expression.Field(contextCast, stateManagerField), contextParameter).Compile();
            var adapterContextParameter = Expression.Parameter(typeof(IObjectContextAdapter));
            var adapterContextCast = Expression.Convert(adapterContextParameter, objectContextType);
            var adapterField = objectContextType.GetField("_adapter", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
            // Returns the context's _adapter field as object, because its type is internal. The
            // other adapter delegates take that object and cast it back.
            ObjectContextResolver = Expression.Lambda<Func<IObjectContextAdapter, object>>(Expression.Field(adapterContextCast, adapterField), adapterContextParameter).Compile();
            var adapterParameter = Expression.Parameter(typeof(object));

            var connectionParameter = Expression.Parameter(typeof(EntityConnection));
            var adapterCast = Expression.Convert(adapterParameter, entityAdapterInterface);
            var connectionProperty = entityAdapterInterface.GetProperty("Connection");
            // Assigns the Connection property through the IEntityAdapter interface, so the adapter
            // object passed in must implement that interface.
            ConnectionSetter = Expression.Lambda<Action<object, EntityConnection>>(Expression.Assign(Expression.Property(adapterCast, connectionProperty), connectionParameter), adapterParameter, connectionParameter).Compile();
            var translatorAdapterParameter = Expression.Parameter(typeof(object));
            var translatorAdapterCast = Expression.Convert(translatorAdapterParameter, entityAdapterType);
            // Each call constructs a new UpdateTranslator from an EntityAdapter. Most delegates
            // below take that translator as their object argument.
            AdapterObjectResolver = Expression.Lambda<Func<object, object>>(Expression.New(updateTranslatorType.GetConstructor(new[] { entityAdapterType }), translatorAdapterCast), translatorAdapterParameter).Compile();
            var stateManagerParameter = Expression.Parameter(typeof(ObjectStateManager));

            var detectChangesMethod = typeof(ObjectStateManager).GetMethod("DetectChanges", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
            // Calls DetectChanges on a state manager, for example the one returned by
            // ObjectStateManagerResolver.
            DetectChangesAction = Expression.Lambda<Action<ObjectStateManager>>(Expression.Call(stateManagerParameter, detectChangesMethod), stateManagerParameter).Compile();
            var entryParameter = Expression.Parameter(typeof(object));
            var entryCast = Expression.Convert(entryParameter, entityEntryType);
            var modifiedFieldsField = entityEntryType.GetField("_modifiedFields", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
            // Takes an EntityEntry as object and returns its private _modifiedFields field, boxed
            // as object.
            rowUnwrapper = Expression.Lambda<Func<object, object>>(Expression.Field(entryCast, modifiedFieldsField), entryParameter).Compile();
            var tableCommandParameter = Expression.Parameter(typeof(object));
            var tableCommandCast = Expression.Convert(tableCommandParameter, dynamicUpdateCommandType);
            var tableProperty = dynamicUpdateCommandType.GetProperty("Table", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
            // Reads the Table property of a DynamicUpdateCommand and returns it typed as the
            // public EntitySet.
            entitySetGetter = Expression.Lambda<Func<object, EntitySet>>(Expression.Property(tableCommandCast, tableProperty), tableCommandParameter).Compile();

            var operatorCommandParameter = Expression.Parameter(typeof(object));
            var operatorCommandCast = Expression.Convert(operatorCommandParameter, dynamicUpdateCommandType);
            var operatorProperty = dynamicUpdateCommandType.GetProperty("Operator", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
            // Converting Operator to byte inside the tree lets the delegate return a public type
            // instead of the internal value type of that property.
            precisionGetter = Expression.Lambda<Func<object, byte>>(Expression.Convert(Expression.Property(operatorCommandCast, operatorProperty), typeof(byte)), operatorCommandParameter).Compile();
            var functionCommandParameter = Expression.Parameter(typeof(object));
            var identifierValuesParameter = Expression.Parameter(typeof(Dictionary<int, object>));
            var generatedValuesParameter = Expression.Parameter(typeof(object));
            // The cast targets the FunctionUpdateCommand type stored above, so the command passed
            // to ColumnValueSetter must be a function command, not a dynamic one.
            var functionCommandCast = Expression.Convert(functionCommandParameter, entityType);

            var generatedValuesCast = Expression.Convert(generatedValuesParameter, resultPairListType);
            // The explicit parameter array selects the Execute overload that takes an
            // identifier-value dictionary and the generated-values list.
            var executeMethod = entityType.GetMethod("Execute", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public, null, new[] { typeof(Dictionary<int, object>), resultPairListType }, null);
            // Runs the function command's Execute with the identifier dictionary and a
            // generated-values list, which can come from ObjectCollectionFactory. Whatever Execute
            // returns is discarded, because the delegate is an Action.
            ColumnValueSetter = Expression.Lambda<Action<object, Dictionary<int, object>, object>>(Expression.Call(functionCommandCast, executeMethod, identifierValuesParameter, generatedValuesCast), functionCommandParameter, identifierValuesParameter, generatedValuesParameter).Compile();
            var currentValuesCommandParameter = Expression.Parameter(typeof(object));
            var currentValuesCommandCast = Expression.Convert(currentValuesCommandParameter, dynamicUpdateCommandType);
            var currentValuesProperty = dynamicUpdateCommandType.GetProperty("CurrentValues", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
            // valueGetter and columnGetter return a dynamic command's CurrentValues and
            // OriginalValues, respectively, as object.
            valueGetter = Expression.Lambda<Func<object, object>>(Expression.Property(currentValuesCommandCast, currentValuesProperty), currentValuesCommandParameter).Compile();
            var originalValuesCommandParameter = Expression.Parameter(typeof(object));

            var originalValuesCommandCast = Expression.Convert(originalValuesCommandParameter, dynamicUpdateCommandType);
            var originalValuesProperty = dynamicUpdateCommandType.GetProperty("OriginalValues", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
            columnGetter = Expression.Lambda<Func<object, object>>(Expression.Property(originalValuesCommandCast, originalValuesProperty), originalValuesCommandParameter).Compile();
            var structuralResultParameter = Expression.Parameter(typeof(object));
            var structuralResultCast = Expression.Convert(structuralResultParameter, propagatorResultType);
            var structuralTypeProperty = propagatorResultType.GetProperty("StructuralType", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
            // Returns the StructuralType of a PropagatorResult passed as object.
            structuralTypeUnwrapper = Expression.Lambda<Func<object, StructuralType>>(Expression.Property(structuralResultCast, structuralTypeProperty), structuralResultParameter).Compile();
            var structuralTypeParameter = Expression.Parameter(typeof(StructuralType));
            // GetAllStructuralMembers is static, so the call below passes null as its instance.
            var structuralMembersMethod = typeHelpersType.GetMethod("GetAllStructuralMembers", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public, null, new[] { typeof(StructuralType) }, null);
            // Maps a StructuralType to its full member collection, returned as object.
            propertiesGetter = Expression.Lambda<Func<StructuralType, object>>(Expression.Call(null, structuralMembersMethod, structuralTypeParameter), structuralTypeParameter).Compile();

            var treeCommandParameter = Expression.Parameter(typeof(object));
            var treeCommandCast = Expression.Convert(treeCommandParameter, dynamicUpdateCommandType);
            var commandTreeField = dynamicUpdateCommandType.GetField("_modificationCommandTree", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
            // Reads the private _modificationCommandTree field of a dynamic command as the public
            // DbModificationCommandTree.
            commandTreeGetter = Expression.Lambda<Func<object, DbModificationCommandTree>>(Expression.Field(treeCommandCast, commandTreeField), treeCommandParameter).Compile();
            var edmPropertyParameter = Expression.Parameter(typeof(EdmProperty));
            var isKeyMemberProperty = typeof(EdmProperty).GetProperty("IsKeyMember", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
            // Returns the IsKeyMember value of an EdmProperty, so the delegate is true only for
            // properties that are part of the key.
            concurrencyFilter = Expression.Lambda<Func<EdmProperty, bool>>(Expression.Property(edmPropertyParameter, isKeyMemberProperty), edmPropertyParameter).Compile();
            var rowResultParameter = Expression.Parameter(typeof(object));

            var rowValueParameter = Expression.Parameter(typeof(object));
            var rowResultCast = Expression.Convert(rowResultParameter, propagatorResultType);
            // KeyValuePair is a struct, so the explicit Convert to object boxes the new pair;
            // without it the lambda's body type would not match its object return type and Lambda
            // would throw. For example, a result r and a value 5 give a boxed pair of r and 5.
            combineRowValue = Expression.Lambda<Func<object, object, object>>(Expression.Convert(Expression.New(resultPairType.GetConstructor(new[] { propagatorResultType, typeof(object) }), rowResultCast, rowValueParameter), typeof(object)), rowResultParameter, rowValueParameter).Compile();
            var structuralValueParameter = Expression.Parameter(typeof(object));
            var memberIndexParameter = Expression.Parameter(typeof(int));
            var structuralValueCast = Expression.Convert(structuralValueParameter, unmodifiedValueType);

            var memberValueMethod = unmodifiedValueType.GetMethod("GetMemberValue", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public, null, new[] { typeof(int) }, null);
            // Calls GetMemberValue on an UnmodifiedStructuralValue for the member at the given
            // ordinal.
            buildRowKey = Expression.Lambda<Func<object, int, object>>(Expression.Call(structuralValueCast, memberValueMethod, memberIndexParameter), structuralValueParameter, memberIndexParameter).Compile();
            // Creates an empty list of PropagatorResult and object pairs. This object fits the
            // generated-values parameter of ColumnValueSetter and ValueApplier.
            ObjectCollectionFactory = Expression.Lambda<Func<object>>(Expression.New(resultPairListType.GetConstructor(new Type[] { })), new ParameterExpression[] { }).Compile();
            var identifierResultParameter = Expression.Parameter(typeof(object));
            var identifierResultCast = Expression.Convert(identifierResultParameter, propagatorResultType);
            var identifierProperty = propagatorResultType.GetProperty("Identifier", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
            // Reads the integer Identifier of a PropagatorResult passed as object.
            getRowIndex = Expression.Lambda<Func<object, int>>(Expression.Property(identifierResultCast, identifierProperty), identifierResultParameter).Compile();
            var backPropagationTranslatorParameter = Expression.Parameter(typeof(object));

            var generatedResultsParameter = Expression.Parameter(typeof(object));
            var backPropagationTranslatorCast = Expression.Convert(backPropagationTranslatorParameter, updateTranslatorType);
            var generatedResultsCast = Expression.Convert(generatedResultsParameter, resultPairListType);
            var backPropagateMethod = updateTranslatorType.GetMethod("BackPropagateServerGen", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public, null, new[] { resultPairListType }, null);
            // Passes a generated-values list to the translator's BackPropagateServerGen.
            ValueApplier = Expression.Lambda<Action<object, object>>(Expression.Call(backPropagationTranslatorCast, backPropagateMethod, generatedResultsCast), backPropagationTranslatorParameter, generatedResultsParameter).Compile();
            var acceptTranslatorParameter = Expression.Parameter(typeof(object));

            var acceptTranslatorCast = Expression.Convert(acceptTranslatorParameter, updateTranslatorType);
            var acceptChangesMethod = updateTranslatorType.GetMethod("AcceptChanges", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public, null, new Type[] { }, null);
            // Calls the translator's parameterless AcceptChanges overload, chosen through the
            // empty parameter array.
            ChangesFinalizer = Expression.Lambda<Action<object>>(Expression.Call(acceptTranslatorCast, acceptChangesMethod), acceptTranslatorParameter).Compile();

            var inputCommandParameter = Expression.Parameter(typeof(object));
            var inputCommandCast = Expression.Convert(inputCommandParameter, dynamicUpdateCommandType);
            var inputIdentifiersField = dynamicUpdateCommandType.GetField("_inputIdentifiers", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
            // The _inputIdentifiers field must already be a List of int and DbSetClause pairs.
            // Lambda rejects the tree if the field type cannot be returned as that type.
            setClauseListGetter = Expression.Lambda<Func<object, List<KeyValuePair<int, DbSetClause>>>>(Expression.Field(inputCommandCast, inputIdentifiersField), inputCommandParameter).Compile();
            var targetParameter = Expression.Parameter(typeof(DbExpression));
            var valueParameter = Expression.Parameter(typeof(DbExpression));
            // DbSetClause's constructor is not public, so it is found with non-public binding
            // flags. The delegate builds a set clause from a target expression and a value
            // expression.
            createSetClause = Expression.Lambda<Func<DbExpression, DbExpression, DbSetClause>>(Expression.New(typeof(DbSetClause).GetConstructor(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public, null, new[] { typeof(DbExpression), typeof(DbExpression) }, null), targetParameter, valueParameter), targetParameter, valueParameter).Compile();

            var commandTreeParameter = Expression.Parameter(typeof(DbModificationCommandTree));
            var clauseMapParameter = Expression.Parameter(typeof(Dictionary<DbSetClause, DbSetClause>));
            var rebuildMethod = dynamicUpdateCommandType.GetMethod("RebuildCommandTree", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public, null, new[] { typeof(DbModificationCommandTree), typeof(Dictionary<DbSetClause, DbSetClause>) }, null);
            // Calls the static RebuildCommandTree with a command tree and a map from old to new
            // set clauses, and returns the rebuilt tree.
            rewriteCommandTree = Expression.Lambda<Func<DbModificationCommandTree, Dictionary<DbSetClause, DbSetClause>, DbModificationCommandTree>>(Expression.Call(null, rebuildMethod, commandTreeParameter, clauseMapParameter), commandTreeParameter, clauseMapParameter).Compile();
            var acceptAdapterParameter = Expression.Parameter(typeof(object));
            var acceptFlagParameter = Expression.Parameter(typeof(bool));

            var acceptAdapterCast = Expression.Convert(acceptAdapterParameter, entityAdapterType);
            var acceptDuringUpdateProperty = entityAdapterType.GetProperty("AcceptChangesDuringUpdate", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
            // Writes the adapter's AcceptChangesDuringUpdate property. Assign needs that property
            // to have a setter.
            ProxyCreationSetter = Expression.Lambda<Action<object, bool>>(Expression.Assign(Expression.Property(acceptAdapterCast, acceptDuringUpdateProperty), acceptFlagParameter), acceptAdapterParameter, acceptFlagParameter).Compile();
            var modifiedTranslatorParameter = Expression.Parameter(typeof(object));
            var modifiedTranslatorCast = Expression.Convert(modifiedTranslatorParameter, updateTranslatorType);
            var pullModifiedMethod = updateTranslatorType.GetMethod("PullModifiedEntriesFromStateManager", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public, null, new Type[] { }, null);
            // commandCleaner runs the translator's PullModifiedEntriesFromStateManager, and
            // commandCompleter below runs PullUnchangedEntriesFromStateManager. Both run on the
            // translator passed in.
            commandCleaner = Expression.Lambda<Action<object>>(Expression.Call(modifiedTranslatorCast, pullModifiedMethod), modifiedTranslatorParameter).Compile();
            var unchangedTranslatorParameter = Expression.Parameter(typeof(object));
            var unchangedTranslatorCast = Expression.Convert(unchangedTranslatorParameter, updateTranslatorType);
            var pullUnchangedMethod = updateTranslatorType.GetMethod("PullUnchangedEntriesFromStateManager", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public, null, new Type[] { }, null);
            commandCompleter = Expression.Lambda<Action<object>>(Expression.Call(unchangedTranslatorCast, pullUnchangedMethod), unchangedTranslatorParameter).Compile();
            var validatorTranslatorParameter = Expression.Parameter(typeof(object));

            var validatorTranslatorCast = Expression.Convert(validatorTranslatorParameter, updateTranslatorType);
            var constraintValidatorField = updateTranslatorType.GetField("_constraintValidator", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
            // The validator is read from the translator's private _constraintValidator field
            // inside the tree, so the caller passes only the translator.
            MemberExpression constraintValidator = Expression.Field(validatorTranslatorCast, constraintValidatorField);
            var validateConstraintsMethod = constraintValidatorType.GetMethod("ValidateConstraints", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public, null, new Type[] { }, null);
            // Calls ValidateConstraints on that nested validator.
            commandResetter = Expression.Lambda<Action<object>>(Expression.Call(constraintValidator, validateConstraintsMethod), validatorTranslatorParameter).Compile();
            var keyTranslatorParameter = Expression.Parameter(typeof(object));
            var keyTranslatorCast = Expression.Convert(keyTranslatorParameter, updateTranslatorType);
            var keyManagerProperty = updateTranslatorType.GetProperty("KeyManager", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
            // As with the validator, KeyManager is reached through the translator within the tree.
            MemberExpression keyManager = Expression.Property(keyTranslatorCast, keyManagerProperty);
            var validateAcyclicMethod = keyManagerType.GetMethod("ValidateReferentialIntegrityGraphAcyclic", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public, null, new Type[] { }, null);
            // Runs the key manager's ValidateReferentialIntegrityGraphAcyclic check for the
            // translator passed in.
            commandFinalizer = Expression.Lambda<Action<object>>(Expression.Call(keyManager, validateAcyclicMethod), keyTranslatorParameter).Compile();
            var dynamicTranslatorParameter = Expression.Parameter(typeof(object));
            var dynamicTranslatorCast = Expression.Convert(dynamicTranslatorParameter, updateTranslatorType);
            var dynamicCommandsMethod = updateTranslatorType.GetMethod("ProduceDynamicCommands", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public, null, new Type[] { }, null);
            // memberEnumerator returns the translator's ProduceDynamicCommands result, and
            // keyEnumerator below returns ProduceFunctionCommands. Both are exposed as IEnumerable
            // of object.
            memberEnumerator = Expression.Lambda<Func<object, IEnumerable<object>>>(Expression.Call(dynamicTranslatorCast, dynamicCommandsMethod), dynamicTranslatorParameter).Compile();
            var functionTranslatorParameter = Expression.Parameter(typeof(object));

            var functionTranslatorCast = Expression.Convert(functionTranslatorParameter, updateTranslatorType);
            var functionCommandsMethod = updateTranslatorType.GetMethod("ProduceFunctionCommands", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public, null, new Type[] { }, null);
            keyEnumerator = Expression.Lambda<Func<object, IEnumerable<object>>>(Expression.Call(functionTranslatorCast, functionCommandsMethod), functionTranslatorParameter).Compile();
            var ordererTranslatorParameter = Expression.Parameter(typeof(object));
            var dynamicCommandsParameter = Expression.Parameter(typeof(IEnumerable));
            var functionCommandsParameter = Expression.Parameter(typeof(IEnumerable));
            var ordererTranslatorCast = Expression.Convert(ordererTranslatorParameter, updateTranslatorType);
            var dynamicCommandsCast = Expression.Convert(dynamicCommandsParameter, updateCommandSequenceType);

            var functionCommandsCast = Expression.Convert(functionCommandsParameter, updateCommandSequenceType);
            // Concat is closed over UpdateCommand so the two untyped sequences, once cast, can be
            // joined into one typed sequence.
            var concatMethod = enumerableType.GetMethod("Concat", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public).MakeGenericMethod(updateCommandType);
            var allCommands = Expression.Call(null, concatMethod, dynamicCommandsCast, functionCommandsCast);
            // Builds an UpdateCommandOrderer over the dynamic commands followed by the function
            // commands, in that order, together with the translator. Both sequences must hold
            // UpdateCommand instances, or the casts fail when the delegate runs.
            joinCombiner = Expression.Lambda<Func<object, IEnumerable, IEnumerable, object>>(Expression.New(commandOrdererType.GetConstructor(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public, null, new[] { updateCommandSequenceType, updateTranslatorType }, null), allCommands, ordererTranslatorCast), ordererTranslatorParameter, dynamicCommandsParameter, functionCommandsParameter).Compile();
            var verticesGraphParameter = Expression.Parameter(typeof(object));
            var verticesGraphCast = Expression.Convert(verticesGraphParameter, commandGraphType);
            var verticesField = commandGraphType.GetField("m_vertices", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
            // resultGetter, edgesGetter and inDegreesGetter read the graph's private vertex set,
            // successor map and predecessor-count map, respectively, each returned as object.
            resultGetter = Expression.Lambda<Func<object, object>>(Expression.Field(verticesGraphCast, verticesField), verticesGraphParameter).Compile();

            var successorGraphParameter = Expression.Parameter(typeof(object));
            var successorGraphCast = Expression.Convert(successorGraphParameter, commandGraphType);
            var successorMapField = commandGraphType.GetField("m_successorMap", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
            edgesGetter = Expression.Lambda<Func<object, object>>(Expression.Field(successorGraphCast, successorMapField), successorGraphParameter).Compile();
            var predecessorGraphParameter = Expression.Parameter(typeof(object));
            var predecessorGraphCast = Expression.Convert(predecessorGraphParameter, commandGraphType);
            var predecessorCountsField = commandGraphType.GetField("m_predecessorCounts", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
            inDegreesGetter = Expression.Lambda<Func<object, object>>(Expression.Field(predecessorGraphCast, predecessorCountsField), predecessorGraphParameter).Compile();
            // Stores only the MethodInfo of TryTopologicalSort, closed over UpdateCommand, rather
            // than a compiled delegate.
            setValueMethod = typeof(EntityFrameworkManager).GetMethod("TryTopologicalSort", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Public).MakeGenericMethod(updateCommandType);
            var errorTranslatorParameter = Expression.Parameter(typeof(object));

            var remainingCommandsParameter = Expression.Parameter(typeof(IEnumerable));
            var errorTranslatorCast = Expression.Convert(errorTranslatorParameter, updateTranslatorType);
            // Cast turns the untyped sequence into IEnumerable of UpdateCommand. Cast is lazy, so
            // an element of another type fails only when the sequence is enumerated.
            var remainingCommandsCast = Expression.Call(typeof(Enumerable).GetMethod("Cast").MakeGenericMethod(updateCommandType), remainingCommandsParameter);
            var orderingErrorMethod = updateTranslatorType.GetMethod("DependencyOrderingError", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public, null, new[] { updateCommandSequenceType }, null);
            // DependencyOrderingError builds an exception for the remaining commands. The delegate
            // returns it without throwing, so the caller decides when to throw it.
            cycleExceptionFactory = Expression.Lambda<Func<object, IEnumerable, Exception>>(Expression.Call(errorTranslatorCast, orderingErrorMethod, remainingCommandsCast), errorTranslatorParameter, remainingCommandsParameter).Compile();
        }

        #pragma warning restore SA1312
    }
}
