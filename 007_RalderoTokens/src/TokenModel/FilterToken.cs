/*
 * Filters a token list with a DevExpress criteria string such as Status='Aktiv' and returns a new
 * list of the same kind that holds the matching tokens. The expression is parsed into a
 * CriteriaOperator and evaluated against each item through a context descriptor built from the
 * property descriptors of TToken. Those descriptors are cached per type in a static dictionary
 * shared by all instances. Parse and evaluation errors are written to the console and then either
 * rethrown or turned into null, depending on the tokenizer's SuppressExceptions setting.
 */
using Raldero.Tokens.Providers;

using System.Collections.Concurrent;
using System.ComponentModel;

using Raldero.Tokens.Attributes;

using DevExpress.Data.Filtering;
using DevExpress.Data.Filtering.Exceptions;
using DevExpress.Data.Filtering.Helpers;

using Raldero.Types.Attributes;
using System.Runtime.Versioning;

using C = System.Collections;

namespace Raldero.Tokens.TokenModel
{
    /// <summary>
    /// Bietet die Möglichkeit, Listen aufgrund der Eigenschaften ihrer Inhalte zu filtern; z.B. .Filter("Status='Aktiv)
    /// </summary>
    [DataType("Filter", "Filter")]
    [Description("Bietet die Möglichkeit, Listen aufgrund der Eigenschaften ihrer Inhalte zu filtern; z.B. .Filter(\"Status='Aktiv')")]
    public class FilterToken<TTokenList, TToken> : TokenBase, IStringParameter1<ITokenList<TToken>>
        where TTokenList : ITokenList<TToken>
        where TToken : TokenBase
    {
        private readonly TTokenList data;

        public FilterToken(Tokenizer tokenizer) : base(tokenizer)
        {
        }
        public FilterToken(Tokenizer tokenizer, TTokenList entryList) : base(tokenizer)
        {
            this.data = entryList;
        }

        public override string PrimaryTokenname => "Filter";
        public override ReferenceType PrimaryKeyType { get; set; }
        public override bool SupportsLoadData => false;
        public override bool IsRootToken => false;


        // Eigenschaften als Properties ausgeben, auf die per Reflection zugegriffen werden soll

        private static readonly ConcurrentDictionary<Type, PropertyDescriptorCollection> propertyCache = new ConcurrentDictionary<Type, PropertyDescriptorCollection>();

        public override Task LoadData(object PrimaryKey)
        {
            throw new NotSupportedException();
        }

        public ITokenList<TToken> GetValue(string FilterExpression)
        {
            // The literal "Param" is answered with null and is not parsed.
            if (FilterExpression == "Param")
                return null;

            try
            {
                CriteriaOperator criteria = CriteriaOperator.Parse(FilterExpression);
                var expressionEvaluator = new ExpressionEvaluator(new TokenUnwrapEvaluatorContextDescriptor(GetProperties()), criteria, false);

                var filteredList = expressionEvaluator.Filter(data).OfType<TToken>().ToList();
                // The result list is built through the source list's CreateInstance. It reuses the
                // source's primary key when the source is a TokenBase, otherwise null.
                return data.CreateInstance(Tokenizer, filteredList, (data as TokenBase)?.PrimaryKey);
            }
            catch (CriteriaParserException ex)
            {
                Console.WriteLine(ex);
                if (Tokenizer.SuppressExceptions)
                    return null;
                throw;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                if (Tokenizer.SuppressExceptions)
                    return null;
                throw;
            }
        }
        private PropertyDescriptorCollection GetProperties()
        {
            // TryAdd keeps only the first collection stored for a type, and the indexer below
            // reads that stored one.
            if (!propertyCache.ContainsKey(typeof(TToken)))
                propertyCache.TryAdd(typeof(TToken), TypeDescriptor.GetProperties(typeof(TToken)));

            return propertyCache[typeof(TToken)];
        }
        public override string ToString() => "Der Filter-Platzhalter benötigt Parameter.";

        /// <summary>
        /// Without a parameter, the always-true criterion 1=1 is used, so the whole list comes back
        /// as a new instance.
        /// </summary>
        public object GetValue()
                    => GetValue("1=1");
    }

}
