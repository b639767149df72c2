/*
 * Exposes a country record as a report token with its name, short name, adjective, ISO codes, InGe
 * code and nationality terms. The record is fetched lazily: a property read that finds no matching
 * entity synchronously runs LoadData with the country ID given to the constructor. LoadData looks
 * the ID up in a static dictionary shared across all instances. Only on a miss does it query the
 * database, without change tracking.
 */
using Raldero.Infrastructure.Extensions;

using Priletra.life.data.EntityClasses;

using Raldero.Tokens.Attributes;


using Raldero.Types.Attributes;

using Microsoft.EntityFrameworkCore;

namespace Raldero.Tokens.TokenModel
{
    [DataType("Land", "Länder")]
    public class LandToken : TokenBase, ISupportsListToken
    {
        /// <summary>
        /// Process-wide cache keyed by country ID, guarded by locking the dictionary itself in
        /// LoadData.
        /// </summary>
        static Dictionary<int, Laender> LänderDic = new();

        private Laender land;
        private int? LandId = null;

        public LandToken(Tokenizer Tokenizer) : base(Tokenizer)
        {
        }

        public LandToken(Tokenizer Tokenizer, int? LandId) : this(Tokenizer)
        {
            this.LandId = LandId;
        }

        private Laender Land
        {
            get
            {
                // The held row is reused only while its ID equals PrimaryKeyInt. Otherwise it is
                // loaded again for LandId, and without a LandId the current field, possibly null,
                // is returned.
                if (land != null && land.ID == PrimaryKeyInt)
                    return land;
                else
                {
                    if (LandId.HasValue)
                    {
                        // LoadData runs on the thread pool and this getter waits for it, which
                        // turns the async call into a blocking property read.
                        var task = Task.Run(async () => await LoadData(LandId.Value));
                        task.Wait();
                    }
                }
                return land;
            }
        }

        [DontShowInReport]
        public override string PrimaryTokenname => "Land";
        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; }
        [DontShowInReport]
        public override bool SupportsLoadData => true;

        [DontShowInReport]
        public override bool IsRootToken => false;

        [Description("Der offizielle Name des Landes.")]
        public TextToken Name => new(Land?.Name);

        [Description("Ein gekürzter Name des Landes, soweit einer existiert.")]
        public TextToken Kurzname => new(Land?.Kurzname);

        [Description("Der Code, den das BAMF in der Inge-Online-Schnittstelle für das Land verwendet.")]
        public ZahlToken<int> InGeCode => new(Land?.InGeCode);

        [Description("Der Ländername als Adjektiv, z.B. \"polnisch\".")]
        public TextToken Adjektiv => new(Land?.Adjektiv);

        [Description("Der zweistellige ISO-Code des Landes.")]
        public TextToken Code2 => new(Land?.Code2);

        [Description("Der dreistellige ISO-Code des Landes.")]
        public TextToken Code3 => new(Land?.Code3);

        [Description("Die Bezeichnung für männliche Staatsangehörige dieses Landes, z.B. \"Pole\".")]
        public TextToken StaatsangehörigkeitM => new(Land?.StaatsangehörigkeitM);

        [Description("Die Bezeichnung für weibliche Staatsangehörige dieses Landes, z.B. \"Polin\".")]
        public TextToken StaatsangehörigkeitW => new(Land?.StaatsangehörigkeitW);

        public override async Task LoadData(object PrimaryKey)
        {
            this.PrimaryKey = PrimaryKey;

            lock (LänderDic)
            {
                // The key is cast to int, so LoadData needs an int primary key. The lock keeps two
                // callers from querying the same ID at the same time.
                land = LänderDic.GetOrAdd((int)PrimaryKey, () =>
                {
                    using var dc = Tokenizer.NewDataContext();
                    return dc.Laender.AsNoTracking().OfType<Laender>().SingleOrDefault(x => x.ID == (int)PrimaryKey);
                });
            }
            await Task.CompletedTask;
        }

        public override string ToString()
            => Land?.Name;

        public string GetListItemDisplayText()
            => ToString();

    }
}
