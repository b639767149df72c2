/*
 * Exposes a participation's documentation to the placeholder engine as a tree of child tokens that
 * are built only when read. DokuToken holds a participation id as its primary key. Each property
 * creates its child token for that id on first access, loads it synchronously and caches it in a
 * private field until the key changes. Logbuch merges seven entry categories into one list ordered
 * by entry ID. The external tokens (Profiling, Fzb, ZK) are resolved through the Tokenizer and
 * also need the Teilnahmeverlauf object. The Gesprächspartner tokens list conversation partners,
 * can filter them by role, and resolve each partner to a contact, contact person or employee
 * token.
 */
using Raldero.Infrastructure.Helpers;
using Raldero.Types.Attributes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Versioning;
using System.Threading.Tasks;

namespace Raldero.Tokens.TokenModel
{
    /// <summary>
    /// Root of the Doku placeholder, which cannot be printed on its own: ToString rejects it, so a
    /// template must go on to a member such as VerlaufErfolg. SupportsLoadData is false and
    /// IsRootToken is false, so the token is only reached through a parent that passes the
    /// participation id in.
    /// </summary>
    [SupportedOSPlatform("windows")]
    [DataType("Inhalte der Dokumentation", "Doku", "Doku")]
    [Description("Bietet Zugriff Einträge in der Dokumentation. Als 'Privat' markierte Einträge werden nicht ausgegeben.")]
    public class DokuToken : TokenBase
    {
        /// <summary>
        /// Cache for the merged logbook. It is reused only while its PrimaryKeyInt still equals
        /// TnId, and it is rebuilt after the key changes.
        /// </summary>
        private EinträgeToken<EintragLogToken, Priletra.life.data.EntityClasses.EintraegeBase> uc;

        /// <summary>
        /// The key is read as a participation id, which is the id every child token below is built
        /// and loaded with.
        /// </summary>
        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.Teilnahme;

        public DokuToken(Tokenizer Tokenizer) : base(Tokenizer)
        {
        }

        /// <summary>
        /// Sets both the id and the Teilnahmeverlauf. The one-argument constructor leaves Tn null,
        /// and then Profiling, Fzb and ZK all return null while the other properties still work
        /// from the id alone.
        /// </summary>
        public DokuToken(Tokenizer Tokenizer, int TnId, Priletra.life.data.EntityClasses.Teilnahmeverlauf tn) : this(Tokenizer)
        {
            this.PrimaryKey = TnId;
            this.Tn = tn;
        }

        /// <summary>
        /// Nothing is fetched up front. LoadData only records the key, and each property loads its
        /// own data on first read.
        /// </summary>
        [DontShowInReport]
        public override bool SupportsLoadData => false;

        [DontShowInReport]
        public override string PrimaryTokenname => "Doku";

        [DontShowInReport]
        public override bool IsRootToken => false;

        private Priletra.life.data.EntityClasses.Teilnahmeverlauf Tn { get; set; }

        /// <summary>
        /// Every cache check below compares against this value. Assigning a new PrimaryKey
        /// therefore invalidates all cached children, and each one is rebuilt the next time it is
        /// read.
        /// </summary>
        private int TnId => PrimaryKeyInt;

        [Description("Einträge aus dem 'Doku-Logbuch'. Die Liste umfasst die Einträge aus VerlaufErfolg, SozPäd, AusbDoku, Gespräche, PsychBetreuung, TherapBetreuung und Notizen.")]
        [LazyLoading]
        public EinträgeToken<EintragLogToken, Priletra.life.data.EntityClasses.EintraegeBase> Logbuch
        {
            get
            {
                // A null uc makes the comparison false, so the first read always builds the list.
                if (uc?.PrimaryKeyInt == this.TnId) return uc;

                // Reading each category property here triggers that category's own synchronous
                // load if it is not cached yet. A first read of Logbuch therefore loads all seven
                // categories.
                var logbuch = new List<EintragLogToken>();
                foreach (var item in this.VerlaufErfolg)
                    logbuch.Add(new EintragLogToken(Tokenizer, item.Entry));
                foreach (var item in this.SozPäd)
                    logbuch.Add(new EintragLogToken(Tokenizer, item.Entry));
                foreach (var item in this.AusbDoku)
                    logbuch.Add(new EintragLogToken(Tokenizer, item.Entry));
                foreach (var item in this.Gespräche)
                    logbuch.Add(new EintragLogToken(Tokenizer, item.Entry));
                foreach (var item in this.Notizen)
                    logbuch.Add(new EintragLogToken(Tokenizer, item.Entry));
                foreach (var item in this.PsychBetreuung)
                    logbuch.Add(new EintragLogToken(Tokenizer, item.Entry));
                foreach (var item in this.TherapBetreuung)
                    logbuch.Add(new EintragLogToken(Tokenizer, item.Entry));
                // OrderBy is stable, so entries from different categories that share an ID keep
                // the order in which they were added above, with VerlaufErfolg first. For example,
                // VerlaufErfolg IDs 5 and 9 plus a Notizen ID of 7 come out as 5, 7, 9. The new
                // token is keyed to TnId, so the cache check at the top matches on later reads.
                return uc = new EinträgeToken<EintragLogToken, Priletra.life.data.EntityClasses.EintraegeBase>(Tokenizer, logbuch.OrderBy(x => x.Entry.ID).ToArray(), this.TnId);
            }
        }

        private EinträgeToken<EintragVeToken, Priletra.life.data.EntityClasses.EintraegeVerlaufsErfolgskontrolle> ud;

        [Description("Einträge aus der Verlaufs- und Erfolgskontrolle")]
        [LazyLoading]
        public EinträgeToken<EintragVeToken, Priletra.life.data.EntityClasses.EintraegeVerlaufsErfolgskontrolle> VerlaufErfolg
        {
            get
            {
                // This cache-or-load pattern repeats in every list property below. The property
                // returns the cached token while its key matches TnId. Otherwise it creates a new
                // token for TnId and blocks until LoadData has finished, so the caller gets a
                // filled token.
                if (ud?.PrimaryKeyInt == this.TnId) return ud;
                this.ud = new EinträgeToken<EintragVeToken, Priletra.life.data.EntityClasses.EintraegeVerlaufsErfolgskontrolle>(Tokenizer, TnId);

                // AsyncHelper.RunSync makes the getter wait for the asynchronous load. A property
                // read can therefore take as long as the database access.
                AsyncHelper.RunSync(() => this.ud.LoadData(this.TnId));
                return ud;
            }
        }

        /// <summary>
        /// Cache for the social-pedagogical entries, also read by Logbuch.
        /// </summary>
        private EinträgeToken<EintragSbToken, Priletra.life.data.EntityClasses.EintraegeSozpaedBetreuung> ue;

        [Description("Einträge aus der sozialpädagogischen Betreuung")]
        [LazyLoading]
        public EinträgeToken<EintragSbToken, Priletra.life.data.EntityClasses.EintraegeSozpaedBetreuung> SozPäd
        {
            get
            {
                if (ue?.PrimaryKeyInt == this.TnId) return ue;
                ue = new EinträgeToken<EintragSbToken, Priletra.life.data.EntityClasses.EintraegeSozpaedBetreuung>(Tokenizer, this.TnId);

                AsyncHelper.RunSync(() => this.ue.LoadData(this.TnId));
                return ue;
            }
        }

        /// <summary>
        /// Cache for the training documentation entries, also read by Logbuch.
        /// </summary>
        private EinträgeToken<EintragAuToken, Priletra.life.data.EntityClasses.EintraegeAusbildungsdoku> uf;

        [Description("Einträge aus der Ausbildungsdokumentation")]
        [LazyLoading]
        public EinträgeToken<EintragAuToken, Priletra.life.data.EntityClasses.EintraegeAusbildungsdoku> AusbDoku
        {
            get
            {
                if (uf?.PrimaryKeyInt == this.TnId) return uf;
                uf = new EinträgeToken<EintragAuToken, Priletra.life.data.EntityClasses.EintraegeAusbildungsdoku>(Tokenizer, this.TnId);

                AsyncHelper.RunSync(() => this.uf.LoadData(this.TnId));
                return uf;
            }
        }

        /// <summary>
        /// Cache for the conversation notes, also read by Logbuch.
        /// </summary>
        private EinträgeToken<EintragGeToken, Priletra.life.data.EntityClasses.EintraegeGespraechsnotizen> ug;

        [Description("Einträge aus der Gesprächsdokumentation")]
        [LazyLoading]
        public EinträgeToken<EintragGeToken, Priletra.life.data.EntityClasses.EintraegeGespraechsnotizen> Gespräche
        {
            get
            {
                if (ug?.PrimaryKeyInt == this.TnId) return ug;
                ug = new EinträgeToken<EintragGeToken, Priletra.life.data.EntityClasses.EintraegeGespraechsnotizen>(Tokenizer, this.TnId);

                AsyncHelper.RunSync(() => this.ug.LoadData(this.TnId));
                return ug;
            }
        }

        /// <summary>
        /// Cache for the general notes, also read by Logbuch.
        /// </summary>
        private EinträgeToken<EintragAnToken, Priletra.life.data.EntityClasses.EintraegeNotizen> uh;

        [Description("Einträge aus den allgemeinen Notizen")]
        [LazyLoading]
        public EinträgeToken<EintragAnToken, Priletra.life.data.EntityClasses.EintraegeNotizen> Notizen
        {
            get
            {
                if (uh?.PrimaryKeyInt == this.TnId) return uh;
                uh = new EinträgeToken<EintragAnToken, Priletra.life.data.EntityClasses.EintraegeNotizen>(Tokenizer, this.TnId);

                AsyncHelper.RunSync(() => this.uh.LoadData(this.TnId));
                return uh;
            }
        }

        /// <summary>
        /// Cache for psychological care entries, also read by Logbuch.
        /// </summary>
        private EinträgeToken<EintragPsToken, Priletra.life.data.EntityClasses.MedDatPBetreuung> ui;

        [Description("Einträge aus der psychologischen Betreuung")]
        [LazyLoading]
        public EinträgeToken<EintragPsToken, Priletra.life.data.EntityClasses.MedDatPBetreuung> PsychBetreuung
        {
            get
            {
                if (ui?.PrimaryKeyInt == this.TnId) return ui;
                ui = new EinträgeToken<EintragPsToken, Priletra.life.data.EntityClasses.MedDatPBetreuung>(Tokenizer, this.TnId);

                AsyncHelper.RunSync(() => this.ui.LoadData(this.TnId));
                return ui;
            }
        }

        /// <summary>
        /// Cache for therapeutic care entries, also read by Logbuch.
        /// </summary>
        private EinträgeToken<EintragThToken, Priletra.life.data.EntityClasses.MedDatTBetreuung> uj;

        [Description("Einträge aus der therapeutischen Betreuung")]
        [LazyLoading]
        public EinträgeToken<EintragThToken, Priletra.life.data.EntityClasses.MedDatTBetreuung> TherapBetreuung
        {
            get
            {
                if (uj?.PrimaryKeyInt == this.TnId) return uj;
                uj = new EinträgeToken<EintragThToken, Priletra.life.data.EntityClasses.MedDatTBetreuung>(Tokenizer, this.TnId);

                AsyncHelper.RunSync(() => this.uj.LoadData(this.TnId));
                return uj;
            }
        }

        /// <summary>
        /// The tokens from here on are not part of Logbuch. They are loaded only when a template
        /// reads them directly.
        /// </summary>
        private PraktikaToken uk;

        [Description("Einträge aus den praktischen Tätigkeiten")]
        [LazyLoading]
        public PraktikaToken Praktische
        {
            get
            {
                // Same pattern as VerlaufErfolg: the token is rebuilt only when TnId differs from
                // the cached token's key.
                if (uk?.PrimaryKeyInt == this.TnId) return uk;
                uk = new PraktikaToken(Tokenizer, this.TnId);

                AsyncHelper.RunSync(() => this.uk.LoadData(this.TnId));
                return uk;
            }
        }

        private PlanungToken ul;

        [Description("Einträge aus den methodisch-didaktischen Planungsschritten")]
        [LazyLoading]
        public PlanungToken Planung
        {
            get
            {
                // Same cache-or-load pattern, keyed on TnId.
                if (ul?.PrimaryKeyInt == this.TnId) return ul;
                ul = new PlanungToken(Tokenizer, this.TnId);

                AsyncHelper.RunSync(() => this.ul.LoadData(this.TnId));
                return ul;
            }
        }

        private FeinzieleToken um;

        [Description("Einträge aus den Feinzielen")]
        [LazyLoading]
        public FeinzieleToken Feinziele
        {
            get
            {
                // Same cache-or-load pattern, keyed on TnId.
                if (um?.PrimaryKeyInt == this.TnId) return um;
                um = new FeinzieleToken(Tokenizer, this.TnId);

                AsyncHelper.RunSync(() => this.um.LoadData(this.TnId));
                return um;
            }
        }

        private BausteineToken un;

        [Description("Einträge aus Bausteine und Abschnitte")]
        [LazyLoading]
        public BausteineToken Bausteine
        {
            get
            {
                // Same cache-or-load pattern, keyed on TnId.
                if (un?.PrimaryKeyInt == this.TnId) return un;
                un = new BausteineToken(Tokenizer, this.TnId);

                AsyncHelper.RunSync(() => this.un.LoadData(this.TnId));
                return un;
            }
        }

        private TestergebnisseToken uo;

        [Description("Einträge aus Testergebnisse")]
        [LazyLoading]
        public TestergebnisseToken Testergebnisse
        {
            get
            {
                // Same cache-or-load pattern, keyed on TnId.
                if (uo?.PrimaryKeyInt == this.TnId) return uo;
                uo = new TestergebnisseToken(Tokenizer, this.TnId);

                AsyncHelper.RunSync(() => this.uo.LoadData(this.TnId));
                return uo;
            }
        }

        private TnUnterrichteToken up;

        [Description("Einträge aus durchgeführten Unterrichten")]
        [LazyLoading]
        public TnUnterrichteToken Unterrichte
        {
            get
            {
                // Same cache-or-load pattern, keyed on TnId.
                if (up?.PrimaryKeyInt == this.TnId) return up;
                up = new TnUnterrichteToken(Tokenizer, this.TnId);

                AsyncHelper.RunSync(() => this.up.LoadData(this.TnId));
                return up;
            }
        }

        private TnUnterrichtePlanToken uq;

        [Description("Einträge aus geplanten Unterrichten")]
        [LazyLoading]
        public TnUnterrichtePlanToken Unterrichtsplanung
        {
            get
            {
                // Same cache-or-load pattern, keyed on TnId.
                if (uq?.PrimaryKeyInt == this.TnId) return uq;
                uq = new TnUnterrichtePlanToken(Tokenizer, this.TnId);

                AsyncHelper.RunSync(() => this.uq.LoadData(this.TnId));
                return uq;
            }
        }

        /// <summary>
        /// Cache for the external profiling token. It stays null when the Tokenizer cannot resolve
        /// an implementation.
        /// </summary>
        private IExternalProfilingToken profiling;

        [Description("Abruf einer Stärken-/Schwächenanalyse")]
        [LazyLoading]
        public IExternalProfilingToken Profiling
        {
            get
            {
                // Without the Teilnahmeverlauf object the external token is not even resolved.
                if (this.Tn == null) return null;

                // The cache check compares the token's key with Tn.ID using object equality. A key
                // stored as a different numeric type than Tn.ID would not match, and the token
                // would be resolved and loaded again.
                if (this.profiling != null && Equals(this.profiling.PrimaryKey, this.Tn.ID))
                    return this.profiling;

                // When no implementation is registered, the token is null: nothing is loaded and
                // null is stored. The next read tries to resolve it again.
                var token = Tokenizer.ResolveExternalToken<IExternalProfilingToken>();
                if (token != null)
                    Task.Run(async () => await token.LoadData(this.TnId)).Wait();

                return this.profiling = token;
            }
        }

        private IExternalFörderzielbereicheToken ur;

        [Description("Hiermit können Sie Angaben zu erfassten Förderzielbereichen abrufen.")]
        [LazyLoading]
        public IExternalFörderzielbereicheToken Fzb
        {
            get
            {
                // Like Profiling, this needs Tn and returns null without it.
                if (this.Tn == null) return null;

                if (this.ur != null && Equals(this.ur.PrimaryKey, this.Tn.ID))
                    return this.ur;

                this.ur = Tokenizer.ResolveExternalToken<IExternalFörderzielbereicheToken>();
                if (this.ur != null)
                {
                    // The key type is set before loading so the external token reads Tn.ID as a
                    // participation id.
                    ur.PrimaryKeyType = ReferenceType.Teilnahme;
                    Task.Run(async () => await ur.LoadData(this.Tn.ID)).Wait();
                }
                return ur;
            }
        }

        private SozialanalyseToken us;

        [Description("Abruf einer Sozialanalyse")]
        [LazyLoading]
        public SozialanalyseToken Sozialanalyse
        {
            get
            {
                if (us?.PrimaryKeyInt == this.TnId) return us;
                us = new SozialanalyseToken(Tokenizer, this.TnId);

                AsyncHelper.RunSync(() => this.us.LoadData(this.TnId));
                return us;
            }
        }

        private IExternalZvToken ut;

        [Description("Abruf der Zielvereinbarungen und LuV aus Ziele und Kompetenzen")]
        [LazyLoading]
        public IExternalZvToken ZK
        {
            get
            {
                // Like Profiling, this needs Tn and resolves the token through the Tokenizer. It
                // does not set a key type before loading.
                if (this.Tn == null) return null;

                if (this.ut != null && Equals(this.ut.PrimaryKey, this.Tn.ID))
                    return this.ut;

                this.ut = Tokenizer.ResolveExternalToken<IExternalZvToken>();

                if (this.ut != null)
                    Task.Run(async () => await ut.LoadData(this.Tn.ID)).Wait();
                return ut;
            }
        }

        /// <summary>
        /// Only stores the key and fetches nothing. Cached child tokens keyed to an older id are
        /// replaced lazily the next time each property is read.
        /// </summary>
        public override async Task LoadData(object PrimaryKey)
        {
            this.PrimaryKey = PrimaryKey;
            await Task.CompletedTask;
        }

        public override string ToString()
        {
            // With SuppressExceptions the bare placeholder renders as null. Otherwise the
            // ArgumentException tells the template author to add a member.
            if (Tokenizer?.SuppressExceptions == true) return null;
            throw new ArgumentException("Der Platzhalter 'Doku' muss erweitert werden, z.B. mit .VerlaufErfolg");
        }
    }

    /// <summary>
    /// Token for one general-notes entry. The id constructor sets only the key, while the entity
    /// constructor also sets Entry from the given entity.
    /// </summary>
    [DataType("Allgemeine Notizen")]
    public class EintragAnToken : EintragTokenBase<Priletra.life.data.EntityClasses.EintraegeNotizen>
    {
        public EintragAnToken()
        {
        }

        public EintragAnToken(Tokenizer Tokenizer) : base(Tokenizer)
        {
        }

        public EintragAnToken(Tokenizer Tokenizer, long EintragId) : this(Tokenizer)
        {
            this.PrimaryKey = EintragId;
        }

        /// <summary>
        /// Data must not be null, because Data.ID is read before anything else.
        /// </summary>
        public EintragAnToken(Tokenizer Tokenizer, Priletra.life.data.EntityClasses.EintraegeNotizen Data) : this(Tokenizer)
        {
            this.PrimaryKey = Data.ID;
            this.Entry = Data;
        }

        [DontShowInReport]
        public override string PrimaryTokenname => "DokuAN";
    }

    /// <summary>
    /// Token for one training-documentation entry. It follows the same constructor scheme as
    /// EintragAnToken.
    /// </summary>
    [DataType("Ausbildungsdokumentation")]
    public class EintragAuToken : EintragTokenBase<Priletra.life.data.EntityClasses.EintraegeAusbildungsdoku>
    {
        public EintragAuToken()
        {
        }

        public EintragAuToken(Tokenizer Tokenizer) : base(Tokenizer)
        {
        }

        public EintragAuToken(Tokenizer Tokenizer, long EintragId) : this(Tokenizer)
        {
            this.PrimaryKey = EintragId;
        }

        /// <summary>
        /// Data must not be null, because its ID becomes the key.
        /// </summary>
        public EintragAuToken(Tokenizer Tokenizer, Priletra.life.data.EntityClasses.EintraegeAusbildungsdoku Data) : this(Tokenizer)
        {
            this.PrimaryKey = Data.ID;
            this.Entry = Data;
        }

        [DontShowInReport]
        public override string PrimaryTokenname => "DokuAU";
    }

    /// <summary>
    /// List of conversation partners. Its string parameter selects either an item by position or
    /// the partners that have a given role.
    /// </summary>
    [DataType("Liste der Gesprächspartner")]
    [Description("Beinhaltet die Liste der Gesprächspartner zu Gesprächsnotizen in der Dokumentation. Die Liste kann über den Rolle-Parameter eingeschränkt werden.")]
    public class EintragGeGpListToken : ListToken<EintragGeGpToken>, IStringParameter1<TokenBase>, IStringParameter0
    {
        [DontShowInReport]
        public override string PrimaryTokenname => "DokuGpList";

        public EintragGeGpListToken(EintragGeGpToken[] DataList) : base(DataList)
        {
        }

        public EintragGeGpListToken(EintragGeGpToken[] DataList, string DefaultDelimiter) : base(DataList, DefaultDelimiter)
        {
        }

        public EintragGeGpListToken(Tokenizer Tokenizer) : base(Tokenizer)
        {
        }

        public EintragGeGpListToken(Tokenizer Tokenizer, EintragGeGpToken[] DataList) : base(Tokenizer, DataList)
        {
        }

        public EintragGeGpListToken(Tokenizer Tokenizer, EintragGeGpToken[] DataList, string DefaultDelimiter) : base(Tokenizer, DataList, DefaultDelimiter)
        {
        }

        /// <summary>
        /// A positive integer is treated as a position and handed to the base list lookup. Any
        /// other text filters by role: null or empty returns every partner, and other text compares
        /// case-insensitively, so "leitung" matches "Leitung". "0" or "-1" are not positions here
        /// and are compared as role text.
        /// </summary>
        public TokenBase GetValue(string Rolle)
        {
            if (int.TryParse(Rolle, out var index) && index > 0)
                return this.GetValue(this.DefaultDelimiter, Rolle);

            // The role comes from the partner entity when there is one, otherwise from the role
            // given to the constructor. The result is a plain ListToken, not another
            // EintragGeGpListToken.
            return new ListToken<EintragGeGpToken>(this.Tokenizer, this.Data.Where(x => string.IsNullOrEmpty(Rolle) || string.Compare(Rolle, x.Data?.Rolle ?? x.DataRolle, StringComparison.OrdinalIgnoreCase) == 0).ToArray());
        }
    }

    /// <summary>
    /// One conversation partner, built either from a partner entity or from a plain role and name.
    /// Where both are set, the entity's values win.
    /// </summary>
    [DataType("Gesprächspartner")]
    [Description("Beinhaltet den Gesprächspartner zu Gesprächsnotizen in der Dokumentation.")]
    public class EintragGeGpToken : TokenBase, ISupportsListToken
    {
        /// <summary>
        /// Partner entity. When it is set, Kontakt, Typ and DsInfo are derived from it.
        /// </summary>
        internal Priletra.life.data.EntityClasses.EinträgeGesprächsnotizenPartner Data;
        /// <summary>
        /// Role and name used only when no entity is given.
        /// </summary>
        internal string DataRolle;
        string DataName;

        public EintragGeGpToken(Tokenizer tokenizer) : base(tokenizer)
        {
            this.Tokenizer = this.Tokenizer;
        }

        public EintragGeGpToken(Tokenizer tokenizer, Priletra.life.data.EntityClasses.EinträgeGesprächsnotizenPartner Data) : this(tokenizer)
        {
            this.Data = Data;
        }

        public EintragGeGpToken(Tokenizer tokenizer, string Rolle, string Name) : this(tokenizer)
        {
            this.DataRolle = Rolle;
            this.DataName = Name;
        }

        [DontShowInReport]
        public override string PrimaryTokenname => "DokuGeGp";

        [DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; }

        [DontShowInReport]
        public override bool SupportsLoadData => false;

        [DontShowInReport]
        public override bool IsRootToken => false;

        /// <summary>
        /// Falls back to the constructor's role when there is no entity.
        /// </summary>
        [Description("Gibt die Rolle des Gesprächspartners an.")]
        public TextToken Rolle => new TextToken(this.Data?.Rolle ?? this.DataRolle);

        /// <summary>
        /// Built from the entity's Quelle, and gets a null source when the token was created from
        /// role and name.
        /// </summary>
        [Description("Die Art des Gesprächspartners.")]
        public EnumToken<Raldero.Types.Enums.EintragGespächspartnerArt> Typ => new EnumToken<Raldero.Types.Enums.EintragGespächspartnerArt>(this.Data?.Quelle);

        /// <summary>
        /// Cache for Kontakt, matched against the entity's QuelleId.
        /// </summary>
        TokenBase vl;

        [Description("Gibt die Daten des Gesprächspartners aus. Diese sind abhängig von dem Typen.")]
        [LazyLoading]
        public TokenBase Kontakt
        {
            get
            {
                // A token with neither an entity nor a name has no contact to show.
                if (Data == null && DataName == null)
                    return null;

                if (Data != null)
                {
                    if (this.vl?.PrimaryKeyInt == this.Data.QuelleId)
                        return this.vl;

                    // Quelle selects the kind of token, and that token is then loaded with
                    // QuelleId. An unknown kind yields null, which is cached and returned.
                    vl = (Raldero.Types.Enums.EintragGespächspartnerArt)this.Data.Quelle switch
                    {
                        Raldero.Types.Enums.EintragGespächspartnerArt.Kontakt => new KontaktToken(this.Tokenizer),
                        Raldero.Types.Enums.EintragGespächspartnerArt.Ansprechpartner => new AnsprechpartnerToken(this.Tokenizer),
                        Raldero.Types.Enums.EintragGespächspartnerArt.Mitarbeiter => new MitarbeiterToken(this.Tokenizer),
                        _ => null
                    };
                    // Only tokens that support LoadData are loaded. A null token skips loading
                    // because of the ?? false.
                    if (this.vl?.SupportsLoadData ?? false)
                        AsyncHelper.RunSync(() => this.vl.LoadData(this.Data.QuelleId));
                    return this.vl;
                }

                // Partners given only by name get a new TextToken on each read, with no caching.
                return new TextToken(this.DataName);
            }
        }

        [Description("Stellt allgemeine Angaben zum Datensatz zur Verfügung.")]
        [DirectoryVisibility(false, false)]
        public TechDatenToken DsInfo => new TechDatenToken(this.Data?.TechDaten);

        /// <summary>
        /// Nothing to load: all data comes in through the constructors.
        /// </summary>
        public override Task LoadData(object PrimaryKey) => Task.CompletedTask;

        /// <summary>
        /// Renders the contact followed by the role in parentheses. A null Kontakt interpolates as
        /// empty text, so only the parenthesised role remains.
        /// </summary>
        public override string ToString() => $"{Kontakt} ({Rolle.GetValue()})";

        /// <summary>
        /// List items show the same text as ToString.
        /// </summary>
        public string GetListItemDisplayText()
        {
            return ToString();
        }
    }
}
