/*
 * Two tokens that expose configured fields as dynamic properties. ContainerToken wraps an
 * IContainerTool and turns its tools that have UseAsToken set into DynamicPropertyToken instances,
 * but cannot be loaded or rendered on its own. SeitenToken resolves a page from a navigation
 * string: a cached internal name, a Guid string, or a database lookup by PageInternalName. It
 * writes the page id into the tokenizer's ContextIds under ReferenceType.Seite, then loads the
 * page model through Tokenizer.CustomPageCache. Each property call first runs
 * InitializeDynamicTokenProperties, which reuses the loaded page only while its id and referenced
 * person or order still match the context.
 */
namespace Raldero.Tokens.TokenModel
{
    using Raldero.Tokens;
    using Raldero.Infrastructure.Extensions;
    using Priletra.life.Configurator;
    using Priletra.life.Configurator.Data;
    using Priletra.life.Configurator.Tools;
    using Priletra.life.data.Extensions;
    using Priletra.life.TokenConfig;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Raldero.Tokens.Interfaces;


	public class ContainerToken : TokenBase, IDynamicTokenProperties
	{
		/// <summary>
		/// Set only by the three-argument constructor; without it the property methods return false
		/// or null.
		/// </summary>
		protected Priletra.life.Configurator.Tools.IContainerTool ContainerTool;

        public ContainerToken()
            : base()
        { }

        public ContainerToken(Tokenizer tokenizer)
            : base(tokenizer)
        { }

        public ContainerToken(Tokenizer tokenizer, Priletra.life.Configurator.Tools.IContainerTool containerTool)
            : base(tokenizer)
        {
            this.ContainerTool = containerTool;
        }

        public override string PrimaryTokenname
        {
            get { return "PageConfigContainer"; }
        }

        public override ReferenceType PrimaryKeyType { get; set; }

        public override bool SupportsLoadData
        {
            get { return false; }
        }

        public override bool IsRootToken
        {
            get { return false; }
        }

        public override Task LoadData(object PrimaryKey)
        {
            throw new NotSupportedException();
        }

        public override string ToString()
        {
            // A bare container token without a field has no value, so rendering it is an error
            // unless the tokenizer suppresses exceptions, in which case null is returned.
            if (this.Tokenizer?.SuppressExceptions == true)
                return null;

            throw new ArgumentException("Der Container-Platzhalter muss mit einem Parameter versehen werden, der u.a. den Feldnamen enthält.");
        }

        public bool HasTokenProperty(string name)
		{
			// Compares FieldName exactly against every tool of the container and yields false when
			// no ContainerTool is set.
			return ContainerTool?.Tools.Any(x => x.FieldName == name) == true;
		}

		public DynamicPropertyToken GetTokenProperty(string name)
		{
			// The null-conditional chain returns null when ContainerTool is missing; otherwise
			// Single throws if no token-enabled tool, or more than one, carries this FieldName.
			return
				ContainerTool?
					.Tools
					.OfType<ISupportsTokenTool>()
					.Where(x => x.UseAsToken)
					.Where(x => x.FieldName == name)
					.Single()
					.CreateToken(this.Tokenizer);
		}

		public (string, DynamicPropertyToken)[] GetTokenProperties()
		{
			// Each call creates new tokens, paired with their FieldName; returns null when
			// ContainerTool is missing.
			return
				ContainerTool?
					.Tools
					.OfType<ISupportsTokenTool>()
					.Where(x => x.UseAsToken)
					.Select(t => (t.FieldName, t.CreateToken(this.Tokenizer)))
					.ToArray();
		}
	}

    /// <summary>
    /// Stellt den Seiten-Token zur Verfügung<br/>
    /// </summary>
    [DataType("Eigene Seite", "Eigene Seiten"), Category("Eigene Seiten")]
    [Description(@"Hiermit können Daten aus 'Eigenen Seiten' abgerufen werden.
Einsatz: #Seite(Seitenname).Feldname oder #Seite(Seitenname).Containerelement.Feldname")]
    public class SeitenToken : TokenBase, IStringParameter2<TokenBase>, IStringParameter0, IDynamicTokenProperties, Raldero.Tokens.TokenModel.IExternalSeiteToken
    {
        [Raldero.Types.Attributes.DontShowInReport]
        public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.Seite;

        /// <summary>
        /// Last page model loaded by InitializeDynamicTokenProperties, kept so repeated property
        /// lookups skip reloading.
        /// </summary>
        private Priletra.life.Configurator.CustomPageModel CustomPage;

        /// <summary>
        /// Per-instance map from PageInternalName to page id, filled only after a unique database
        /// match; keys are compared case-sensitively.
        /// </summary>
        private Dictionary<string, string> InternalPageNameMapping = new Dictionary<string, string>();

        public SeitenToken(Tokenizer tokenizer) : base(tokenizer) { }

        [Raldero.Types.Attributes.DontShowInReport]
        public override string PrimaryTokenname
        {
            get { return "Seite"; }
        }

        [Raldero.Types.Attributes.DontShowInReport]
        public override bool SupportsLoadData
        {
            get { return true; }
        }

        [Raldero.Types.Attributes.DontShowInReport]
        public override bool IsRootToken
        {
            get { return true; }
        }

        public override System.Threading.Tasks.Task LoadData(object PrimaryKey)
        {
            // PrimaryKey is ignored; the page must already be identified in the tokenizer's
            // ContextIds.
            InitializeDynamicTokenProperties();
            return Task.CompletedTask;
        }

        object IStringParameter0.GetValue()
        {
            // The parameterless form uses the page already in context, or null when none is set.
            return GetValue(
                this.Tokenizer.ContextIds.Contains(Raldero.Tokens.ReferenceType.Seite)
                    ? this.Tokenizer.ContextIds.GetStringValue(Raldero.Tokens.ReferenceType.Seite)
                    : null,
                null
            );
        }

        /// <summary>
        /// Setzt den Parameter<br/>
        /// </summary>
        public TokenBase GetValue(string NavigationString, string ReferenceDateFieldName)
        {
            // Navigation paths such as "Name.Feld" or "Name>Feld", or any reference date field,
            // are stored in Parameter and resolved by GetEigeneSeite; a plain "Name" continues
            // below.
            if (NavigationString?.Contains(">") == true || NavigationString?.Contains(".") == true || !string.IsNullOrWhiteSpace(ReferenceDateFieldName))
            {
                this.Parameter = new[] { NavigationString, ReferenceDateFieldName };
                return Priletra.life.TokenManager.GetEigeneSeite(this, this.Tokenizer);
            }

            // Without an explicit page, the page id already present in the context is reused.
            if (NavigationString == null && this.Tokenizer.ContextIds.Contains(Raldero.Tokens.ReferenceType.Seite))
            {
                NavigationString = this.Tokenizer.ContextIds.GetStringValue(ReferenceType.Seite);
            }

            if (NavigationString == null)
            {
                // No page is known, so the token returns itself without touching the context.
                return this;
            }

            string customPageId = null;

            // Wert nach Schlüssel holen oder hinzufügen
            if (this.InternalPageNameMapping.TryGetValue(NavigationString, out string pageId))
            {
                // Wert gefunden
                customPageId = pageId;
            }
            else
            {
                // Wert nicht gefunden
                if (Guid.TryParse(NavigationString, out Guid pageGuid))
                {
                    // kann bereits ein Guid-String sein (verbesserte Tokenauflösung)
                    customPageId = pageGuid.ToString();
                }
                else
                {
                    // sonst war es der PageInternalName -> Guid laden
                    Log.Debug($"SEITE TOKEN: Load PageId from NavigationString");
                    // The data context is disposed right after the lookup; deleted page
                    // configurations are filtered out.
                    using (var db = Priletra.life.ConnectionManager.NewDataContext("GetValue"))
                    {
                        string[] Ids = db.PageConfiguration.WhereNotDeleted().Where(x => x.PageInternalName == NavigationString).Select(x => x.ID).ToArray();
                        // The number of non-deleted pages with this exact internal name decides
                        // the outcome.
                        switch (Ids.Length)
                        {
                            // With suppressed exceptions customPageId stays null and is still
                            // written to the context below.
                            case 0:
                                if (!this.Tokenizer.SuppressExceptions)
                                    throw new ArgumentException("Seite nicht gefunden");
                                break;

                            case 1:
                                // Only a unique match is cached, so failed or ambiguous names are
                                // queried again on the next call.
                                customPageId = Ids.Single();

                                // für die Tokenauflösung beim nächsten Token-Aufruf speichern wir den Wert hier lokal
                                this.InternalPageNameMapping.Add(NavigationString, customPageId);
                                break;

                            // Two or more pages sharing the internal name count as ambiguous.
                            default:
                                if (!this.Tokenizer.SuppressExceptions)
                                    throw new ArgumentException("Seite nicht eindeutig");
                                break;
                        }
                    }
                }
            }

            // The shared context is what later tokens and InitializeDynamicTokenProperties read,
            // so this must happen before initialization.
            this.Tokenizer.ContextIds.AddOrUpdate(Raldero.Tokens.ReferenceType.Seite, customPageId);

            // Loads the page model for the id just stored.
            this.InitializeDynamicTokenProperties();

            return this;
        }

        public override string ToString()
        {
            if (this.Tokenizer?.SuppressExceptions == true)
                return null;

            throw new ArgumentException("Der Seiten-Platzhalter muss mit einem Parameter versehen werden, der u.a. den Seiten- und Feldnamen enthält.");
        }

        /// <summary>
        /// Loads or reuses the page model for the context page, binds it to the current person and
        /// order, and applies the matching data version.
        /// </summary>
        private void InitializeDynamicTokenProperties()
        {
            if (!this.Tokenizer.ContextIds.Contains(Raldero.Tokens.ReferenceType.Seite))
                return;
            var customPageId = this.Tokenizer.ContextIds.GetStringValue(Raldero.Tokens.ReferenceType.Seite);
            // Reload is skipped only if the cached model is for the same page and
            // CheckReferenceData confirms its person or order ids.
            if (this.CustomPage != null && this.CustomPage.DbEntry.ID == customPageId && this.CheckReferenceData(this.CustomPage))
                return;
            // The cache is shared through the tokenizer and keyed by page id; its factory uses
            // Single, so an id without a configuration throws here.
            var cm = (Priletra.life.Configurator.CustomPageModel)this.Tokenizer.CustomPageCache.GetOrAdd(customPageId, () =>
            {
                using (var db = Priletra.life.ConnectionManager.NewDataContext("InitializeDynamicTokenProperties"))
                {
                    var pageConfig = db.PageConfiguration.Single(x => x.ID == customPageId);
                    Log.Info("SEITE-TOKEN: Load Page Config");
                    return CustomPageModel.Load(pageConfig, null, false);
                }
            });
            // The context person id is passed twice and as a one-element array, with 0 in the
            // array when no person is set.
            cm.SetReferences(
                this.Tokenizer.ContextIds.GetIntValue(ReferenceType.Person),
                this.Tokenizer.ContextIds.GetIntValue(ReferenceType.Person),
                new int[] { this.Tokenizer.ContextIds.GetIntValue(ReferenceType.Person) ?? 0 },
                this.Tokenizer.ContextIds.GetIntValue(ReferenceType.Auftrag),
                this.Tokenizer.ReferenceBirthday
            );
            // The model is kept even if the data load below fails.
            this.CustomPage = cm;
            // Errors while loading data are only logged, and the model keeps whatever Data it
            // already had.
            try
            {
                var refDate = this.Tokenizer.ReferenceDate;

                /// WORKAROUND: Handelt es sich um eine einfache Seite, kann die DataTable auch gleich direkt hier gesetzt werden.
                /// Sobald man die DataTable erst im Fenster-Thread lädt, gibt es Probleme wegen falschem Dispatcher.
                var data = cm.LoadUserData(null, this.Tokenizer.IsInLlContext);
                // Only a DataTable result replaces cm.Data; any other result leaves it unchanged.
                switch (data)
                {
                    case DataTable resultDataTable:
                        cm.Data = resultDataTable;
                        break;
                }

                // With a preset reference the version with that Reference is applied; otherwise
                // the newest version not after the reference date, e.g. versions at day 10 and day
                // 20 with reference day 15 select day 10. If none qualifies, null is passed.
                if (cm.Data != null)
                {
                    if (cm.PresetReferenceId != null)
                        cm.ApplyDataVersion(cm.ValueVersions.FirstOrDefault(x => object.Equals(x.Reference, cm.PresetReferenceId)));
                    else
                        cm.ApplyDataVersion(cm.ValueVersions.OrderByDescending(x => x.ReferenceDate).FirstOrDefault(x => x.ReferenceDate <= refDate));
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex);
            }
        }

        /// <summary>
        /// Tells whether the cached model still belongs to the current context; categories not
        /// listed return false and force a reload.
        /// </summary>
        private bool CheckReferenceData(CustomPageModel customPage)
        {
            switch (customPage.DataCategory)
            {
                case Priletra.life.Configurator.DataCategories.TeilnehmerMitAuftrag:
                case Priletra.life.Configurator.DataCategories.FälleMitAuftrag:
                    // Order-bound categories compare the participant id TnId with the context
                    // person.
                    return customPage.TnId == this.Tokenizer.ContextIds.GetIntValue(ReferenceType.Person);
                case Priletra.life.Configurator.DataCategories.Teilnehmer:
                case Priletra.life.Configurator.DataCategories.Mitarbeiter:
                case Priletra.life.Configurator.DataCategories.Fall:
                    return customPage.PersonId == this.Tokenizer.ContextIds.GetIntValue(ReferenceType.Person);
                case Priletra.life.Configurator.DataCategories.Auftrag:
                    return customPage.AuftragId == this.Tokenizer.ContextIds.GetIntValue(ReferenceType.Auftrag);
                default:
                    return false;
            }
        }

        /// <summary>
        /// Form layouts offer each token tool by name, ignoring case; every other layout offers
        /// only the single property "Daten".
        /// </summary>
        public bool HasTokenProperty(string name)
        {
            this.InitializeDynamicTokenProperties();
            if (this.CustomPage?.PageLayout == Priletra.life.Configurator.PageLayouts.Formular)
                return this.CustomPage?.TokenTools.Any(x => string.Compare(x.FieldName, name, StringComparison.OrdinalIgnoreCase) == 0) == true;
            else
                return string.Compare(name, "Daten", StringComparison.OrdinalIgnoreCase) == 0;
        }

        public DynamicPropertyToken GetTokenProperty(string name)
        {
            this.InitializeDynamicTokenProperties();
            // Form layouts resolve the one tool whose name matches case-insensitively; Single
            // throws on zero or several matches.
            if (CustomPage.PageLayout == Priletra.life.Configurator.PageLayouts.Formular)
            {
                return CustomPage
                    .TokenTools
                    .Single(x => string.Compare(x.FieldName, name, StringComparison.OrdinalIgnoreCase) == 0)
                    .CreateToken(this.Tokenizer);
            }
            else if (string.Compare(name, "Daten", StringComparison.OrdinalIgnoreCase) != 0)
            {
                // Non-form layouts know no property other than "Daten".
                return null;
            }
            else
            {
                // Lade die Eigenschaften (sowohl existierende, als auch zukünftige) in ein Array
                var PropContainers =
                    this.CustomPage
                        .TokenTools
                        .Select(t => t.CreateToken(this.Tokenizer))
                        .ToArray();

                // Erzeuge das DataTable-Objekt
                var resultObject =
                    new DynamicPropertyToken<DataTableToken>(
                        new DataTableToken(
                            this.Tokenizer,
                            PropContainers,
                            this.CustomPage
                                .Data
                                .Rows
                                .Select(d => new DataTableRowToken(
                                    this.Tokenizer,
                                    PropContainers,
                                    CustomPage
                                        .TokenTools
                                        .Select(c =>
                                        {
                                            // Each cell gets a new tool instance, so assigning the
                                            // row's Value and DisplayText leaves the page's own
                                            // tool, which also backs the column tokens, unchanged.
                                            var sourceTool = (ToolBase)c;
                                            var tool = sourceTool.CreateInstance(sourceTool.FieldName, sourceTool.Parent);
                                            tool.Value = d[sourceTool].DataBaseValue;
                                            tool.DisplayText = d[sourceTool].DisplayText?.ToString();
                                            return ((ISupportsTokenTool)tool).CreateToken(this.Tokenizer);
                                        })
                                        .ToArray()
                                ))
                                .ToArray()
                        )
                    );

                // The result wraps a DataTableToken holding one column token per token tool and
                // one row token per data row.
                return resultObject;
            }
        }

        /// <summary>
        /// Returns every token tool regardless of layout, or null when no page model is loaded.
        /// </summary>
        public (string, DynamicPropertyToken)[] GetTokenProperties()
        {
            this.InitializeDynamicTokenProperties();
            return
                this
                    .CustomPage?
                    .TokenTools
                    .Select(t => (t.FieldName, t.CreateToken(this.Tokenizer)))
                    .ToArray();
        }

        public bool IsPageLayoutTabelle
        {
            // False when no page model is loaded.
            get => (this.CustomPage?.PageLayout == Priletra.life.Configurator.PageLayouts.Tabelle);
        }

        object IExternalToken.PrimaryKey
        { 
            // Exposes the base PrimaryKey through the IExternalToken interface.
            get => this.PrimaryKey;
        }
    }
}
