/*
 * Wraps one vaccination record as a report token whose properties expose its date, protection end,
 * active status, name and remarks, each yielding an empty value when no record is set. It loads
 * nothing itself: LoadData only stores the key, and the record comes in through the constructor
 * from the token that holds the person's vaccination list.
 */
using System;
using Raldero.Types;
using Priletra.life.data.EntityClasses;
using Microsoft.EntityFrameworkCore;
using System.Threading.Tasks;
using System.ComponentModel;

namespace Raldero.Tokens.TokenModel
{
    [DataType("Medizinische Impfung")]
    [Description("Enthält Angaben zur Impfung.")]
    public class MedDatImpfungToken : EntryTokenBase<MedDatImpfungen>, ISupportsListToken
    {
        [Raldero.Types.Attributes.DontShowInReport()]
        public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.Person;

        public MedDatImpfungToken(Tokenizer tokenizer)
            : this(tokenizer, null)
        { }

        public MedDatImpfungToken(Tokenizer tokenizer, MedDatImpfungen data)
            : base(tokenizer, data)
        { }

        [Raldero.Types.Attributes.DontShowInReport()]
        public override string PrimaryTokenname => "MedDatI";
        [Raldero.Types.Attributes.DontShowInReport()]
        public override bool SupportsLoadData => false;
        [Raldero.Types.Attributes.DontShowInReport()]
        public override bool IsRootToken => false;

        public override long RequestPrimaryKey(MedDatImpfungen Entry) => Entry.MedDatTeilnehmerID;

        [Description("Der Tag der Impfung.")]
        public DatumToken Datum => new DatumToken(Tokenizer, Entry?.VerabreichtAm, "d");
        [Description("Der Tag, bis zu dem der Impfschutz gegeben ist.")]
        public DatumToken SchutzBis => new DatumToken(Tokenizer, Entry?.SchutzBis, "d");
        /// <summary>
        /// A missing SchutzBis counts as DateTime.MaxValue, so a vaccination without an end date,
        /// or no record at all, is reported as active for any reference date; otherwise protection
        /// is active while SchutzBis is on or after Tokenizer.ReferenceDate.
        /// </summary>
        [Description("Gibt an, ob der Schutz zum Referenzdatum aktiv ist oder nicht.")]
        public BoolToken SchutzAktiv => new BoolToken((Entry?.SchutzBis ?? DateTime.MaxValue) >= Tokenizer.ReferenceDate);
        [Description("Name der Impfung.")]
        public TextToken Bezeichnung => new TextToken(Entry?.Bezeichnung);
        [Description("Bemerkungen zur Impfung.")]
        public TextToken Bemerkungen => new TextToken(Entry?.Bemerkungen);


        /// <summary>
        /// Only stores the key, matching SupportsLoadData being false; the entry itself is supplied
        /// through the constructor.
        /// </summary>
        public override Task LoadData(object PrimaryKey)
        {
            this.PrimaryKey = PrimaryKey;
            return Task.CompletedTask;

        }
        /// <summary>
        /// Renders for example "&lt;date&gt;: Tetanus (Schutz bis &lt;date&gt;)", dropping the
        /// bracketed part when SchutzBis is null; without a record the result is just ": ".
        /// </summary>
        public override string ToString() => Entry?.VerabreichtAm?.ToString("d") + ": " + Entry?.Bezeichnung + (Entry?.SchutzBis == null ? "" : $" (Schutz bis {Entry?.SchutzBis:d})");
    }
}
