/*
 * Exposes a person's set of vaccination records as one token that, given a string parameter, picks
 * a single record and wraps it in a MedDatImpfungToken. The records arrive through the constructor
 * rather than being loaded. GetValue either matches by administration date or ranks the records by
 * name similarity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Raldero.Types;
using Raldero.Infrastructure.Algorithms;
using Priletra.life.data.EntityClasses;
using System.ComponentModel;

namespace Raldero.Tokens.TokenModel
{
    [DataType("Medizinische Impfung")]
    [Description("Enthält Angaben zur Impfung.")]
    public class MedDatImpfungErwToken : MedDatImpfungToken, IStringParameter1<MedDatImpfungToken>, IStringParameter0
    {

        [Raldero.Types.Attributes.DontShowInReport()]
        public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.Person;

        /// <summary>
        /// Full vaccination list from the constructor; it stays null with the single-argument
        /// constructor, and GetValue then returns null.
        /// </summary>
        private IEnumerable<MedDatImpfungen> Data;

        public MedDatImpfungErwToken(Tokenizer tokenizer)
            : base(tokenizer)
        { }


        public MedDatImpfungErwToken(Tokenizer tokenizer, IEnumerable<MedDatImpfungen> data)
            : this(tokenizer)
        {
            Data = data;
        }


        [Raldero.Types.Attributes.DontShowInReport()]
        public override string PrimaryTokenname => "MedDatI2";
        [Raldero.Types.Attributes.DontShowInReport()]
        public override bool SupportsLoadData => false;
        [Raldero.Types.Attributes.DontShowInReport()]
        public override bool IsRootToken => false;

        object IStringParameter0.GetValue() => GetValue(null);

        public MedDatImpfungToken GetValue(string Param)
        {
            if (Data == null)
                return null;
            // A parameter that parses as a date selects the first record given on that calendar
            // day, ignoring time of day; records without VerabreichtAm never match, and with no
            // match the token wraps a null entry.
            if (DateTime.TryParse(Param, out DateTime ImpfDate))
            { return new MedDatImpfungToken(Tokenizer, Data.FirstOrDefault(x => x.VerabreichtAm?.Date == ImpfDate.Date)); }
            // Otherwise the record whose Bezeichnung has the smallest Levenshtein distance to the
            // parameter wins, so a misspelt name still finds the closest vaccination; OrderBy is
            // stable, so ties keep list order, and the parameterless call lands here because null
            // never parses as a date.
            var dataJ = Data.OrderBy(x => Levenshtein.ComputeDistance(x.Bezeichnung, Param)).FirstOrDefault();

            return new MedDatImpfungToken(Tokenizer, dataJ);
        }
        public override string ToString()
        {
            return $"{Data?.Count()} Impfungen";
        }
    }
}
