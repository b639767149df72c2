using Raldero.Tokens.Providers;
using Raldero.Tokens.TokenModel;
using System;

namespace Raldero.Tokens.TokenModel
{
    /// <summary>
    /// Metadata for a single token. The members with internal setters can only be filled in within
    /// this assembly; other callers can only read them.
    /// </summary>
    public class TokenSettings
    {
        /// <summary>
        /// Liefert oder belegt ein Flag, ob das Token ein root-Token ist.
        /// </summary>
        /// <remarks>Ein Root-Token einführendes Wort für alle Referenz-Tokens. Dadurch kann es bei gleichen Tokennamen in der Hierarchie nicht zu Verwechselungen kommen. 
        /// (z.B. Teilnahme.Teilnehmer.Person und Teilnahme.Person.Nachname)</remarks>
        public bool IsRoot
        {
            get;
            set;
        }

        /// <summary>
        /// Liefert oder belegt ein Flag, ob das Token einen alias hat.
        /// </summary>
        /// <value><c>true</c> if this instance is alias; otherwise, <c>false</c>.</value>
        public bool IsAlias
        {
            get;
            set;
        }

        /// <summary>
        /// Liefert oder belegt den Datentyp der vom Token geliefert wird.
        /// </summary>
        public Type Type
        {
            get;
            set;
        }

        /// <summary>
        /// Gets a flag if the token is a function taking parameters
        /// </summary>
        public bool IsTokenFunction { get; set; }

        /// <summary>
        /// Gets a flag, if the token is a property returning a other token.
        /// </summary>
        public bool IsTokenProperty { get; set; }

        /// <summary>
        /// Gets the Tokenname that will be used in internal corresponse eg. with Groups
        /// </summary>
        public string Tokenname { get; internal set; }
        /// <summary>
        /// Gets the Tokenname that will be used in internal corresponse eg. with Groups for the primary key of a reference type token.
        /// </summary>
        public string PrimaryTokenname { get; internal set; }
        /// <summary>
        /// Gets the primary key type addressed by this token.
        /// </summary>
        public ReferenceType PrimaryKeyType { get; internal set; }
        /// <summary>
        /// Gets the flag if the token/function supports load data (LoadData() / async Task LoadData())
        /// </summary>
        public bool SupportsLoadData { get; internal set; }
        /// <summary>
        /// Returns the type array of the parameter types for the this token (only for IsTokenFunction == true) .
        /// </summary>
        public Type[] TokenFunctionParamTypes { get; internal set; }
    }
}
