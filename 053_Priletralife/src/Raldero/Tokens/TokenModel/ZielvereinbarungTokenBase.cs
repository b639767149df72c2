/*
 * Exposes one Zielvereinbarung of a Teilnahme as tokens: fixed lists for Kompetenzen,
 * Aufgabengruppen and Zuordnungen, plus dynamic properties built from its form rows. The agreement
 * is either handed to the constructor or loaded on first use from the Teilnahme id in the
 * tokenizer's context, and the subclass's InternalLuvTyp chooses which kind is loaded. LoadData
 * and every IDynamicTokenProperties member first call InitializeDynamicTokenProperties, which
 * fills the property cache once. The list properties read Data directly and do not trigger
 * loading, so they are built from null until Data is set.
 */
using Microsoft.EntityFrameworkCore;
using Raldero.Tokens.Interfaces;
using Raldero.Types.Enums;
using Priletra.life;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.Extensions;
using Priletra.life.data.TypedViewClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Ziele;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;

namespace Raldero.Tokens.TokenModel
{
	#region ZvAllgmeinToken
	/// <summary>
	/// The <see cref="ZielvereinbarungTokenBase"/> like Ziele, Kompetenzen, ...
	/// </summary>
	[DataType("Zielvereinbarung", "Zielvereinbarungen")]
	[Category("Dokumentation")]
	[Description("Hiermit können Daten aus Ziele und Kompetenzen geholt und damit Zielvereinbarungen bzw. Beurteilungen ausgelesen werden.")]
	public abstract class ZielvereinbarungTokenBase : TokenBase, IDynamicTokenProperties, ISupportsListToken
	{
		/// <summary>
		/// Key looked up in Tokenizer.ContextIds, both by the guard in
		/// InitializeDynamicTokenProperties and by LoadZvData.
		/// </summary>
		public override ReferenceType PrimaryKeyType { get; set; } = ReferenceType.Teilnahme;

		/// <summary>
		/// Each subclass sets this, and LoadZvData passes it to the view model so only agreements
		/// of that LuV kind are loaded.
		/// </summary>
		internal abstract LuvTypen InternalLuvTyp { get; }

		protected ZielvereinbarungTokenBase()
			: base()
		{
		}

		protected ZielvereinbarungTokenBase(Tokenizer tokenizer)
			: base(tokenizer)
		{
		}

		/// <summary>
		/// Supplying zv means LoadZvData is skipped, but dynamic properties are still only built
		/// when the tokenizer context holds an id for PrimaryKeyType.
		/// </summary>
		protected ZielvereinbarungTokenBase(Tokenizer tokenizer, Zielvereinbarung zv, List<EntryLinkData> linkData)
			: this(tokenizer)
		{
			this.PrimaryKey = zv.Id;
			this.Data = zv;
			this.LinkData = linkData;
		}


		public override bool SupportsLoadData => true;

		public override bool IsRootToken => false;

		/// <summary>
		/// Stays null until an initialization gets past the context check; once created it is never
		/// rebuilt, even if it stays empty because no data was found.
		/// </summary>
		private Dictionary<string, DynamicPropertyToken> DynamicPropertiesCache;

		private Zielvereinbarung Data;
		private List<EntryLinkData> LinkData;

		/// <summary>
		/// The PrimaryKey argument is not used; the Teilnahme id comes from the tokenizer context
		/// instead.
		/// </summary>
		public override Task LoadData(object PrimaryKey)
		{
			this.InitializeDynamicTokenProperties();

			return Task.CompletedTask;
		}

		/// <summary>
		/// so eine wie Art wie Abschluss ist, wir von LUV angegeben, hier wird aber der echte Zeitraum genommen (aktueller Abschnit)
		/// </summary>
		protected internal ZeitraumType InternZeitraum => this.Data?.Zeitraum;

		[Description("Gibt an, ob es sich um eine Start-, Verlauf- oder Abschluss-LuV handelt.")]
		[DirectoryVisibility(false)]
		public EnumToken<LuvTypen> Typ => new EnumToken<LuvTypen>(this.Data?.LuvTyp);

		/// <summary>
		/// Only ZvDoubleRow entries with a KompetenzID become Kompetenz tokens; the row without one
		/// holds the cross-competence tasks read by CreateAufgabenToken.
		/// </summary>
		[Description("Hier wird eine Liste der Kompetenzen ausgegeben.")]
		public ListToken<ZvKompetenzToken> Kompetenzen => new ListToken<ZvKompetenzToken>(
			this.Tokenizer,
			this.Data?.KompetenzenFields
			.OfType<ZvDoubleRow>()
			.Where(x => x.KompetenzID.HasValue)
			.Select(x => new ZvKompetenzToken(this.Tokenizer, x))
			.ToArray());

		/// <summary>
		/// Stand-alone task tables take precedence: when any exist, the tasks nested in the
		/// Kompetenz rows are not used.
		/// </summary>
		[Description("Beinhaltet die kompetenzübergreifenden Aufgabengruppen (Beteiligte) und die Aufgaben.")]
		public ListToken<ZvAufgabeZustToken> Aufgabengruppen => new ListToken<ZvAufgabeZustToken>(
			this.Tokenizer,  
			this.HasZvStandAloneRows ? 
				this.CreateStandAloneAufgabenToken() 
				: this.CreateAufgabenToken());

		/// <summary>
		/// Takes the first ZvDoubleRow without a KompetenzID and keeps only task groups with at
		/// least one non-blank Aufgabe. Each row token is unwrapped through
		/// DynamicPropertyToken.GetValue, and a value that is not a ZvAufgabeZustToken becomes a
		/// null entry. Returns null when Data or that row is missing.
		/// </summary>
		private ZvAufgabeZustToken[] CreateAufgabenToken()
		{
			return this.Data?.KompetenzenFields
				 .OfType<ZvDoubleRow>()
				 .Where(x => x.KompetenzID.HasValue == false)    //kompetenzübergreifende Aufgaben, deswegen ohne Kompetenzbezug.
				 .FirstOrDefault()?.Aufgaben?
				 .Where(x => x.SubItems.Any(a => string.IsNullOrWhiteSpace(a.Aufgabe) == false))
				 .Select(x => (x.CreateToken(this.Tokenizer) as DynamicPropertyToken).GetValue() as ZvAufgabeZustToken)
				 .ToArray();
		}

		/// <summary>
		/// Dereferences Data without a null check; it is only reached through Aufgabengruppen after
		/// HasZvStandAloneRows returned true, which requires Data to be set.
		/// </summary>
		private ZvAufgabeZustToken[] CreateStandAloneAufgabenToken()
		{
			return this.Data.ZielvereinbarungFields
				.Concat(this.Data.AfterZielvereinbarungFields)//Weil es ist wie bei Kompetenzen geschachtelt.
				.OfType<ZvStandAloneAufgabenTableRow>()
				.Where(x => x.SubItems.Any(a => string.IsNullOrWhiteSpace(a.Aufgabe) == false))
				.Select(x => (x.CreateToken(this.Tokenizer) as DynamicPropertyToken).GetValue() as ZvAufgabeZustToken)
				.ToArray();
		}

		/// <summary>
		/// Looks only at ZielvereinbarungFields and AfterZielvereinbarungFields, the same sources
		/// CreateStandAloneAufgabenToken reads; KompetenzenFields is not checked.
		/// </summary>
		private bool HasZvStandAloneRows
			=> this.Data != null &&
			   (this.Data.ZielvereinbarungFields.OfType<ZvStandAloneAufgabenTableRow>().Any()
				|| this.Data.AfterZielvereinbarungFields.OfType<ZvStandAloneAufgabenTableRow>().Any());

		[Description("Die Liste der Zielzuordnungen.")]
		public ListToken<EntryLinkToken> Zuordnungen => new ListToken<EntryLinkToken>(
			this.Tokenizer,
			this.LinkData?.Select(x => new EntryLinkToken(this.Tokenizer, x))
			.ToArray());

		private void InitializeDynamicTokenProperties()
		{
			if (Tokenizer.ContextIds.Contains(this.PrimaryKeyType) == false)
			{
				return;
			}

			if (this.DynamicPropertiesCache != null)
			{
				//Wichtig, damit sich der Abschnitt nicht dauerhaft ändert.
				//Es spielt keine Rolle ob eine weitere Zv. im Datenkontext erstellt wird.
				//Daten für OF u.ä. sind dann abhängig davon, wie soll es anders möglich sein?
				return;
			}

			// The cache is created before the data load, so a load that returns null leaves an
			// empty cache and is not retried on later calls.
			this.DynamicPropertiesCache = new Dictionary<string, DynamicPropertyToken>();

			//Wenn kommt von MDR.FunctionValueLoader, dann hat keine Daten.
			Data ??= this.LoadZvData();

			if (Data == null)
			{
				return;
			}

			Data.EvaluateCurrentAbschnitt();

			//Die Zeiträume müssen ja ausgerechnet werden. Ist wichtig, weil wird für die Suche nach Formular benötigt.
			this.DynamicPropertiesCache.TryAdd("AbschnittDyn", new DynamicPropertyToken<TextToken>(new TextToken(Data.CurrentAbschnitt?.DisplayText),
				"Abschnitt anhand des Zeitraums zur Zielvereinbarung."
			)
			{
				ToolReference = "AbschnittDyn"
			});

			var allrows = this.Data.ZielvereinbarungFields
				.Concat(this.Data.KompetenzenFields)
				.Concat(this.Data.AfterZielvereinbarungFields)
				.ToArray();

			// Stand-alone task tables are left out of the dynamic properties; they are exposed
			// through Aufgabengruppen instead.
			var stand_alone_rows = allrows.OfType<ZvStandAloneAufgabenTableRow>().ToArray();
			allrows = allrows.Except(stand_alone_rows).ToArray();

			// Collects rows reachable through yes/no switch rows. The loop below extends this list
			// in place, so rows added during iteration are visited too and nested switches are
			// followed to any depth.
			var rowsToAdd = allrows.OfType<ZvYesNoSwitchInhaltRow>()
				.SelectMany(x => x.GetAllRelevantRows())
				.ToList();

			var rowsToAddHash = rowsToAdd.ToHashSet();

			for (int i = 0; i < rowsToAdd.Count; i++)
			{
				var row = rowsToAdd[i] as ZvYesNoSwitchInhaltRow;

				if (row != null)
				{
					//Rekursiv durchlaufen.
					foreach (var subrow in row.GetAllRelevantRows())
					{
						// The hash set stops duplicates and prevents endless looping when switch
						// rows refer to each other. Example: switch S yields [B, C] and C is a
						// switch yielding [D]; the list grows to [B, C, D] and D is visited at
						// index 2.
						if (rowsToAddHash.Add(subrow))
						{
							rowsToAdd.Add(subrow);
						}
					}
				}
			}

			// Moves switch-reachable rows to the end, and Except also drops duplicates. Continuing
			// the example with allrows [A, S, B], the result is [A, S, B, C, D]. Because TryAdd
			// keeps the first entry per TokenFieldName, earlier rows win name clashes.
			allrows = allrows.Except(rowsToAdd).Concat(rowsToAdd).ToArray();


			foreach (var row in allrows)
			{
				var token = row.CreateToken(this.Tokenizer);

				// Rows that yield no token get no dynamic property.
				if (token != null)
				{
					this.DynamicPropertiesCache.TryAdd(row.TokenFieldName, token);
				}
			}
		}

		/// <summary>
		/// Single throws unless exactly one non-deleted Teilnahmeverlauf has the context id.
		/// Returns null when the Teilnahme has no Auftrag or no agreement of InternalLuvTyp exists;
		/// otherwise the first agreement is configured and returned. The view model's async calls
		/// are run synchronously.
		/// </summary>
		private Zielvereinbarung LoadZvData()
		{
			int? tnId = this.Tokenizer.ContextIds.GetIntValue(this.PrimaryKeyType);

			using (var context = ConnectionManager.NewDataContext("LoadZvData"))
			{
				//Zwischenschub, Prüfung, ob Truhe vorhanden ist.
				var tn = context.Teilnahmeverlauf
					.WhereNotDeleted()
					.Include(x => x.Auftrag).ThenInclude(x => x.Typ)
					.AsNoTracking()
					.Single(x => x.ID == tnId);

				if (tn.AuftragID.HasValue == false)
				{
					//Absicht, weil es solche Daten in der DB gibt, die einen Evaluierungsfehler erzeugen würden.
					//Bei der Truhe ist aber sichergestellt, dass AuftragID vorhanden ist.
					return null;
				}

				var ZkViewModel = new Priletra.life.Ziele.ZieleKompetenzenPageViewModel();

				ZkViewModel.InitTeilnahmeverlauf(tn);

				AsyncHelper.RunSync(async () => await ZkViewModel.LoadZielvereinbarungenAsync(this.InternalLuvTyp, false, false));

				//Wähle erste WF. aus.
				var firstOfType = ZkViewModel.Zielvereinbarungen.FirstOrDefault();

				if (firstOfType == null)
				{
					return null;
				}

				AsyncHelper.RunSync(async () => await ZkViewModel.ConfigureZvAsync(firstOfType));

				return firstOfType;
			}
		}

		public bool HasTokenProperty(string name)
		{
			this.InitializeDynamicTokenProperties();

			// False when the context check stopped initialization before the cache was created.
			return this.DynamicPropertiesCache?.ContainsKey(name) ?? false;
		}

		public DynamicPropertyToken GetTokenProperty(string name)
		{
			this.InitializeDynamicTokenProperties();

			// A name that is not in the cache throws KeyNotFoundException; HasTokenProperty can be
			// checked first.
			return this.DynamicPropertiesCache[name];
		}

		public (string, DynamicPropertyToken)[] GetTokenProperties()
		{
			this.InitializeDynamicTokenProperties();

			// Returns null rather than an empty array when the cache was never created.
			return this.DynamicPropertiesCache?.Select(x => (x.Key, x.Value)).ToArray();
		}

		public string GetListItemDisplayText()
			=> this.Typ.ToString();
	}
	#endregion
}
