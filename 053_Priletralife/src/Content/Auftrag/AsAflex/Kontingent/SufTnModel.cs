/*
 * An SuF participant row. Both constructors create eight group buckets for sizes 1 to 8, each with
 * a count of zero. SetGroupCount writes a value into the bucket whose Size matches.
 */
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Linq;

namespace Priletra.life.Content.Auftrag.AsAflex.Kontingent
{
    public class SufTnModel : EvaluationTnModelBase
    {
        public SufTnModel() => InitializeGroups();

        public SufTnModel(Guid AbrechnungId, int TeilnahmeverlaufId, NameType Name, ZeitraumType Zeitraum, DateTime? Birthday, string ClientNumber) : base(AbrechnungId, TeilnahmeverlaufId, Name, Zeitraum, Birthday, ClientNumber) => 
            InitializeGroups();

        private void InitializeGroups()
            => Groups = new[]
            {
                new SufTnGroupModel(1),
                new SufTnGroupModel(2),
                new SufTnGroupModel(3),
                new SufTnGroupModel(4),
                new SufTnGroupModel(5),
                new SufTnGroupModel(6),
                new SufTnGroupModel(7),
                new SufTnGroupModel(8),
            };


        /// <summary>
        /// Uses Single, so it throws an InvalidOperationException for a size outside 1 to 8. It
        /// also throws if Groups is replaced by a set with no match or with duplicate sizes.
        /// </summary>
        public void SetGroupCount(int Size, decimal Value)
            => Groups.Single(x => x.Size == Size).Count = Value;


        /// <summary>
        /// Is publicly settable, so replacing it bypasses the eight buckets that InitializeGroups
        /// set up.
        /// </summary>
        public System.Collections.Generic.IEnumerable<SufTnGroupModel> Groups { get; set; }
    }
}
