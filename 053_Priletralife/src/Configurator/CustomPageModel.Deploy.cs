/*
 * Publishes a custom page by building its database structure, and can take that structure down
 * again. Deploy only starts from Ready, saves the page as Released and calls CreateTables.
 * CreateTables makes any missing tables in the CUSTOM schema for the page and for each direct
 * TableTool child, rebuilds their change-logging triggers, and then creates or updates the
 * columns. On success the page is saved as Valid; on failure it goes back to Ready. Destruct
 * reverses this through DeleteTables and returns the page to Draft. Recursive walks over the tool
 * tree move transfer values and resolve token expressions through a Tokenizer.
 */
using System;
using ViewModelBase = Raldero.Components.UI.ViewModelBase;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Priletra.life.Configurator.Tools;
using Priletra.life.data.EntityClasses;
using Priletra.life.Resources;
using Raldero.Infrastructure;
using Raldero.Components.Dialogs;
using Raldero.Tokens;
using Raldero.Types;
using Raldero.Types.Enums;
using Raldero.Infrastructure.Extensions;
using System.Windows.Threading;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Components.UI;
using Priletra.life.Managers.Permissions;
using Microsoft.Data.SqlClient;
using Priletra.life.data;
using System.Runtime.CompilerServices;

namespace Priletra.life.Configurator
{
    /// <summary>
    /// Hält die Einstellungen für benutzerdefinierte Seiten
    /// </summary>
    public partial class CustomPageModel : ViewModelBase, IContainerTool, ITreeViewable, ISupportTable
    {
        /// <summary>
        /// Walks the tool tree depth-first and calls the callback for each tool whose runtime type
        /// is exactly Tool, so subclasses of Tool do not match. A matching tool is not searched
        /// further, even if it is also a container.
        /// </summary>
        private void NotifyAllTools<Tool>(IContainerTool ParentTool, Action<Tool> ToolCallback) where Tool : ToolBase
        {
            foreach (var tool in ParentTool.Tools)
            {
                if (tool.GetType() == typeof(Tool))
                {
                    ToolCallback((Tool)tool);
                }
                else if (tool is IContainerTool)
                {
                    NotifyAllTools<Tool>((IContainerTool)tool, ToolCallback);
                }
            }
        }
        /// <summary>
        /// Reloads only PageDescription from the PageConfiguration row with this page's DbEntry.ID.
        /// Single throws if there is no such row or more than one.
        /// </summary>
        public void LoadPersonProfile()
        {
            using (QlDataContext db = ConnectionManager.NewDataContext())
            {
                var dbtool = db.PageConfiguration.Single(x => x.ID == DbEntry.ID);
                PageDescription = dbtool.PageDescription;
            }
		}
        /// <summary>
        /// Invoke blocks until the reset has run on the main window's UI thread. DataBind priority
        /// queues it behind dispatcher work of higher priority.
        /// </summary>
        internal void FixHasChanges() => MainModule.GetMainWindow().Dispatcher.Invoke(() => HasToolChanges = false, DispatcherPriority.DataBind);
		/// <summary>
		/// Copies every property selected by PropertyFlags that is not marked XmlIgnore onto the
		/// target. The target's tool list is then refilled with this page's own ToolBase instances.
		/// </summary>
		private void CopyProperties(CustomPageModel TargetPage, BindingFlags PropertyFlags)
		{
			ObjectExtensions.CopyProperties(this, TargetPage, (p) =>
				!Attribute.IsDefined(p, typeof(XmlIgnoreAttribute)),
				PropertyFlags);
            // Clearing first leaves the target with exactly this page's tools, in the same order,
            // instead of adding them to its old ones.
            TargetPage.Tools.Clear();
            foreach (ToolBase t in Tools)
            {
                TargetPage.Tools.Add(t);
            }
            // HasTools depends on the tool list, so the target is told to refresh bindings to it
            // after the list has been replaced.
            TargetPage.Changed(nameof(HasTools));
		}
        /// <summary>
        /// Counterpart of SaveTransferValues. It copies TransferValue back into Value for every
        /// leaf tool at any depth. Container tools are only descended into, so their own Value is
        /// left untouched.
        /// </summary>
        internal static void LoadTransferValues(IContainerTool Container)
        {
			foreach (ToolBase t in Container.Tools)
			{
                if (t is IContainerTool container)
                {
                    LoadTransferValues(container);
				}
				else
                {
                    t.Value = t.TransferValue;
                }
			}
		}

		/// <summary>
		/// Stores each leaf tool's current Value in TransferValue, recursing through nested
		/// containers, so that LoadTransferValues can restore it later.
		/// </summary>
		internal void SaveTransferValues(IContainerTool Container)
		{
			foreach (ToolBase t in Container.Tools)
			{
				if (t is IContainerTool container)
				{
					SaveTransferValues(container);
				}
				else
				{
					t.TransferValue = t.Value;
				}
			}
		}
		private static void OnUnreferencedObject(object sender, UnreferencedObjectEventArgs e)
        {
        }
        private static void OnUnknownNode(object sender, XmlNodeEventArgs e)
        {
        }
        private static void OnUnknownElement(object sender, XmlElementEventArgs e)
        {
        }
        private static void OnUnknownAttribute(object sender, XmlAttributeEventArgs e)
        {
        }
        /// <summary>
        /// Only a Released page can lose its tables. In any other state, State is synced to
        /// CurrentState() and false is returned. Once tables have been dropped, the page is saved
        /// as Draft even when the drop reports no tables; the return value is that of DeleteTables.
        /// </summary>
        internal bool Destruct()
        {
            if (CurrentState() != CustomPageStates.Released)
            {
                State = CurrentState();
                Log.Info("Der aktuelle Zustand der Seite erlaubt keine Löschung der Datenstruktur.");
                return false;
            }
            bool result = DeleteTables();
			Save(CustomPageStates.Draft);
			State = CustomPageStates.Draft;
            return result;
        }
        /// <summary>
        /// State path: Ready, then Released (saved), then structure changes, then Valid (saved).
        /// Any exception from the structure step sends the page back to Ready, so the precondition
        /// of Deploy holds again and a retry is possible. Returns true only on success.
        /// </summary>
        internal bool Deploy()
        {
            if (CurrentState() != CustomPageStates.Ready)
            {
                State = CurrentState();
                Log.Info("Der aktuelle Zustand der Seite erlaubt keine Veröffentlichung.");
                return false;
            }
            MainModule.ActivateSplashScreen("Veröffentlichung wird vorbereitet...", true, true, SplashScreenPosition.CenterPage);
            Log.Info("Deploy with user " + MainModule.RightManager().User.Acronym);
            // Change date and user are set before Save, so they are stored together with the
            // Released state.
            DbEntry.TechDaten.GeaendertDatum = DateTime.Now;
            DbEntry.TechDaten.GeaendertUser = MainModule.RightManager().User.Acronym;
            State = CustomPageStates.Released;
            // The Released state is stored before any table is touched.
            Save(State, true);
            Log.Info($"Start deploying site {TableID} ({RibbonTitle})");
            MainModule.ActivateSplashScreen("Prüfung/Anpassung der Datenbankstruktur läuft...", true, true, SplashScreenPosition.CenterPage);
            try
            {
                // Categories listed in NoPageDesCategories skip table creation entirely but still
                // end in the Valid state.
                if (!NoPageDesCategories.Contains(DataCategory))
                {
                    CreateTables();
                }
                MainModule.ActivateSplashScreen("Veröffentlichung wird abgeschlossen...", true, true, SplashScreenPosition.CenterPage);
                Save(CustomPageStates.Valid);
				State = CustomPageStates.Valid;
                Log.Info($"Success: Deploying site {TableID} ({RibbonTitle})");
                return true;
            }
            catch (Exception ex)
            {
                // Exception messages from CreateTables carry <br/> markup, which fits the message
                // text built here.
                MainModule.ActivateSplashScreen("Fehler: Status wird korrigiert...", true, true, SplashScreenPosition.CenterPage);
                State = CustomPageStates.Ready;
                Save(State, true);
                Log.Info($"Failed: Deploying site {TableID} ({RibbonTitle})");
                MainModule.DeactivateSplashScreen();
                Msg.Show(
                    Strings.Names_SeitenKonfigurator,
                    "Fehler bei der Veröffentlichung",
                    "Bei der Datenstrukturanpassung ist ein Fehler aufgetreten:<br/>" + ex.Message + "<br/><br/>Wenden Sie sich an Ihren Administrator oder den Support.",
                    MsgButtons.OK, MsgIcons.Error, MsgResult.OK, ex);
                return false;
            }
            finally
            {
                // Runs on success, on failure and on the early-free path alike, so the property
                // grid re-reads its enabled and read-only flags after the state change.
                PageConfig.Changed(nameof(PageConfig.IsPropertyGridEnabled));
                PageConfig.Changed(nameof(PageConfig.IsPropertyGridReadOnly));
                MainModule.DeactivateSplashScreen();
            }
        }
        /// <summary>
        /// Doubles closing brackets so a name can sit inside [..]; for example "a]b" becomes
        /// "a]]b". A null name stays null.
        /// </summary>
        private static string SqlName(string Name) => Name?.Replace("]", "]]");
        /// <summary>
        /// Doubles single quotes for use inside a '...' literal; for example "O'Neil" becomes
        /// "O''Neil".
        /// </summary>
        private static string SqlText(string Text) => Text?.Replace("'", "''");
        /// <summary>
        /// Drops the page table and its child tables from the CUSTOM schema. The return value comes
        /// from the last per-table check, which is the main table's because the list is walked in
        /// reverse. For example, with [P, P.A], P.A is checked and dropped first, then P, and the
        /// method returns true if P existed. If none exist, it returns false without dropping
        /// anything.
        /// </summary>
        private bool DeleteTables()
        {
			using (DbStructureManager mgr = new())
			{
				mgr.Open();
				mgr.ActivateAppContext();
				var sqlCommand = mgr.SqlCommand;

				// Only direct TableTool children count. For example, TableID "Page1" with a
				// TableTool whose TableId is "Addr" gives ["Page1", "Page1.Addr"].
				var Tables = new[] { TableID }
					.Concat(Tools.OfType<TableTool>().Select(x => TableID + "." + x.TableId)).ToArray();
				// One placeholder per name (@T0, @T1, ...). The names are bound as parameters
				// below rather than pasted into the query text; a null name is bound as "".
				var Values = Tables.Select((x, i) => "@T" + i).ToArray();
				var sql = $"SELECT Count(*) FROM INFORMATION_SCHEMA.TABLES   \r\n\t\t\t\t\t\t\t\t  WHERE TABLE_SCHEMA = N'CUSTOM' AND TABLE_NAME IN ("
						+ string.Join(",", Values) + ")";

				sqlCommand.CommandText = sql;
				sqlCommand.Parameters.Clear();
				for (int i = 0; i < Tables.Length; i++)
				{
					sqlCommand.Parameters.Add(new SqlParameter("@T" + i, Tables[i] ?? ""));
				}
				int count;
				try
				{
					Log.Info("Execute command: " + sqlCommand.CommandText);
					// A null scalar falls back to 0 through the int? cast.
					count = (int?)sqlCommand.ExecuteScalar() ?? 0;
					Log.Debug($"Successful: {count}");
				}
				catch (SqlException ex)
				{
					// A database error while reading INFORMATION_SCHEMA is rethrown as an
					// ArgumentException whose message uses line-break markup, keeping the original
					// as the inner exception.
					throw new ArgumentException("Es trat folgender Fehler beim Lesen der INFORMATION_SCHEMA auf:<br />" + ex.Message, ex);
				}
				catch (Exception ex)
				{
					throw;
				}
				if (count > 0)
				{
					// Reverse order drops the child tables before the main table.
					foreach (var item in Tables.Reverse())
					{
						sql = @"
                        SELECT Count(*) FROM INFORMATION_SCHEMA.TABLES   
                        WHERE TABLE_SCHEMA = N'CUSTOM' AND TABLE_NAME = @TableID
                        ";
						sqlCommand.CommandText = sql;
						sqlCommand.Parameters.Clear();
						sqlCommand.Parameters.Add(new SqlParameter("@TableID", item ?? ""));
						count = (int?)sqlCommand.ExecuteScalar() ?? 0;
						// Each table is checked again on its own, so tables that are already
						// missing are skipped instead of failing the DROP.
						if (count == 1)
						{
							sql = $"DROP TABLE [CUSTOM].[{SqlName(item)}]";
							sqlCommand.CommandText = sql;
							sqlCommand.ExecuteNonQuery();
						}
					}
				}
				return count > 0;
			}
        }
        /// <summary>
        /// On the first call per page, InitializeTokens copies each token property into its cache
        /// property. Every call then reads the expressions from the cache and writes the results
        /// back into the token properties, so the original expressions survive repeated
        /// replacement. A fresh Tokenizer is built for each call.
        /// </summary>
        internal async Task ReplaceTokens(int? PersonId, int? VerlaufId, int AuftragId, DateTime? ReferenceBirthday)
        {
            if (!IsTokensInitialized)
            {
                InitializeTokens(this, PersonId, VerlaufId, AuftragId);
                IsTokensInitialized = true;
            }
            var tokenizer = new Tokenizer();
            if (HasReferenceTool)
            {
                // The reference tool's value can supply a reference date (DateTime) or a reference
                // period (IDateRangeEditValue). The two checks are independent.
                if (ReferenceTool.Value is DateTime dt)
                {
                    tokenizer.SetReferenceDate(dt);
                }
            }
            if (HasReferenceTool && ReferenceTool.Value is IDateRangeEditValue dre)
            {
                tokenizer.SetReferencePeriod(dre);
            }
            tokenizer.SetReferenceBirthday(ReferenceBirthday);
            // The Auftrag context is always set. Person and Teilnahme contexts are added only when
            // their ids are given.
            tokenizer.ContextIds.Add(ReferenceType.Auftrag, AuftragId);
            if (PersonId is not null)
            {
                tokenizer.ContextIds.Add(ReferenceType.Person, PersonId.Value);
            }
            if (VerlaufId is not null)
            {
                tokenizer.ContextIds.Add(ReferenceType.Teilnahme, VerlaufId.Value);
            }
            // Collect is called for every expression between BeginCollection and
            // ExecuteCollection. Results reach the tools only through the callbacks passed to
            // Collect.
            tokenizer.BeginCollection();
			await CollectTokens(tokenizer, this);
			await tokenizer.ExecuteCollection();
        }
        /// <summary>
        /// For each ISupportsToken tool in the container, copies each property marked with
        /// SupportsTokenAttribute into the property named by the attribute's CachePropertyName. It
        /// then recurses into nested containers; a tool that is both ISupportsToken and a container
        /// is handled by both loops.
        /// </summary>
        private void InitializeTokens(IContainerTool Tool, int? PersonId, int? VerlaufId, int AuftragId)
        {
            foreach (var TokenTool in Tool.Tools.OfType<ISupportsToken>())
            {
                foreach (var TokenPropItem in TokenTool.GetType().GetProperties().Where(p => p.GetCustomAttributes(typeof(SupportsTokenAttribute), false).Any()))
                {
                    var TokenPropAttr = (SupportsTokenAttribute)TokenPropItem.GetCustomAttributes(typeof(SupportsTokenAttribute), false).Single();
                    var TokenCalcProp = TokenTool.GetType().GetProperty(TokenPropAttr.CachePropertyName);
                    TokenCalcProp.SetValue(TokenTool, TokenPropItem.GetValue(TokenTool));
                }
            }

            foreach (var TokenTool in Tool.Tools.OfType<IContainerTool>())
            {
                InitializeTokens(TokenTool, PersonId, VerlaufId, AuftragId);
            }

		}
        /// <summary>
        /// Uses the same traversal as InitializeTokens. It reads the cached expression as a string,
        /// which is null when the cache is null, and registers a callback that writes the result
        /// into the attributed property.
        /// </summary>
        private async Task CollectTokens(Tokenizer Tokenizer, IContainerTool Tool)
        {
            foreach (var TokenTool in Tool.Tools.OfType<ISupportsToken>())
            {
                foreach (var TokenPropItem in TokenTool.GetType().GetProperties().Where(p => p.GetCustomAttributes(typeof(SupportsTokenAttribute), false).Any()))
                {
                    var TokenPropAttr = (SupportsTokenAttribute)TokenPropItem.GetCustomAttributes(typeof(SupportsTokenAttribute), false).Single();
                    var TokenCalcProp = TokenTool.GetType().GetProperty(TokenPropAttr.CachePropertyName);
                    var Expr = TokenCalcProp.GetValue(TokenTool)?.ToString();
                    Tokenizer.Collect(Expr, Result => TokenPropItem.SetValue(TokenTool, Result));
                }
            }
            foreach (var TokenTool in Tool.Tools.OfType<IContainerTool>())
            {
                await CollectTokens(Tokenizer, TokenTool);
            }
        }

		/// <summary>
		/// Uses the same table list as DeleteTables. When the number of existing tables differs
		/// from the list length, each missing table is created. Triggers are then rebuilt for every
		/// table, and columns are created or updated for the main table and each TableTool table.
		/// Returns true; failures surface as exceptions for Deploy to catch.
		/// </summary>
		internal bool CreateTables()
		{
			using (DbStructureManager mgr = new())
			{
				mgr.Open();
				mgr.ActivateAppContext();
				var sqlCommand = mgr.SqlCommand;
				var Tables = new[] { TableID }
					.Concat(Tools.OfType<TableTool>().Select(x => TableID + "." + x.TableId)).ToArray();
				var Values = Tables.Select((x, i) => "@T" + i);
				var sql = $"SELECT Count(*) FROM INFORMATION_SCHEMA.TABLES   \r\n\t\t\t\t\t\t\t\t\t\t   WHERE TABLE_SCHEMA = N'CUSTOM' AND TABLE_NAME IN ("
						+ string.Join(",", Values) + ")";
				sqlCommand.CommandText = sql;
				sqlCommand.Parameters.Clear();
				for (int i = 0; i < Tables.Length; i++)
				{
					sqlCommand.Parameters.Add(new SqlParameter("@T" + i, Tables[i] ?? ""));
				}
				int count;
				try
				{
					Log.Info("Execute command: " + sqlCommand.CommandText);
					count = (int?)sqlCommand.ExecuteScalar() ?? 0;
					Log.Debug($"Successful: {count}");
				}
				catch (SqlException ex)
				{
					throw new ArgumentException("Es trat folgender Fehler beim Lesen der INFORMATION_SCHEMA auf:<br/>" + ex.Message, ex);
				}
				catch (Exception ex)
				{
					throw;
				}
				// When every listed table already exists, creation is skipped, but triggers and
				// columns are still processed below.
				if (count != Tables.Length)
				{
					// The foreign-key column, if any, becomes an extra NOT NULL int column in the
					// main table only. For example, "PersonID" becomes "[PersonID] [int] NOT
					// NULL,". A null name inserts nothing, leaving only ID.
					var IdentityColumn = GetForeignKeyFieldName();
					if (IdentityColumn != null)
					{
						IdentityColumn = "[" + IdentityColumn + "] [int] NOT NULL,";
					}
					foreach (var item in Tables)
					{
						sql = @"SELECT Count(*) 
                                         FROM INFORMATION_SCHEMA.TABLES   
					     WHERE TABLE_SCHEMA = N'CUSTOM' AND TABLE_NAME = @TableID";
						var sqlFirst = $@"CREATE TABLE [CUSTOM].[{SqlName(item)}](
							    [ID] [int] IDENTITY(1,1) NOT NULL,
							    {IdentityColumn}
					           CONSTRAINT [PK_CT_{SqlName(item)}] PRIMARY KEY CLUSTERED 
					           (
						           [ID] ASC
					           )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
					           ) ON [PRIMARY]";
						// Child tables get a PrimaryID column instead of the foreign-key column.
						var sqlOthers = $@"CREATE TABLE [CUSTOM].[{SqlName(item)}](
							    [ID] [int] IDENTITY(1,1) NOT NULL,
							    [PrimaryID] [int] NOT NULL
					          CONSTRAINT [PK_CT_{SqlName(item)}] PRIMARY KEY CLUSTERED 
					          (
						  	    [ID] ASC
					          )WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
					          ) ON [PRIMARY]";
						sqlCommand.CommandText = sql;
						sqlCommand.Parameters.Clear();
						sqlCommand.Parameters.Add(new SqlParameter("@TableID", item));
						try
						{
							Log.Info("Execute command: " + sqlCommand.CommandText);
							count = (int?)sqlCommand.ExecuteScalar() ?? 0;
							Log.Debug($"Successful: {count}");
						}
						catch (SqlException ex)
						{
							throw new ArgumentException("Es trat folgender Fehler beim Lesen der INFORMATION_SCHEMA auf:<br/>" + ex.Message, ex);
						}
						catch (Exception ex)
						{
							throw;
						}
						if (count == 0)
						{
							// The CREATE statement takes no parameters, so the @TableID binding
							// from the check is removed.
							sqlCommand.Parameters.Clear();
							// Only the main table name equals Tables.First(), because child names
							// always carry the "TableID." prefix.
							sqlCommand.CommandText = item == Tables.First() ? sqlFirst : sqlOthers;
							try
							{
								Task.Yield();
								Log.Info("Execute command: " + sqlCommand.CommandText);
								sqlCommand.ExecuteNonQuery();
								Log.Debug("Successful");
							}
							catch (SqlException ex)
							{
								throw new ArgumentException("Es trat folgender Fehler beim Erstellen der Tabelle auf:<br/>" + ex.Message, ex);
							}
							catch (Exception ex)
							{
								throw;
							}
						}
					}
				}
				// Triggers are rebuilt for every table on each run, existing tables included, so
				// all of them carry the current trigger definition.
				foreach (var item in Tables)
				{
					// Here the name sits inside a bracketed identifier that is itself inside an
					// N'...' string literal. It therefore passes through SqlName and then SqlText.
					var sqlClearTrigger = $@"IF EXISTS (SELECT * FROM sys.triggers WHERE object_id = OBJECT_ID(N'[CUSTOM].[Custom_{SqlText(SqlName(item))}Trigger]'))
                                               DROP TRIGGER [CUSTOM].[Custom_{SqlName(item)}Trigger]";
					// Logs every UPDATE and DELETE as the deleted rows in XML form into
					// Common.LogChanges. The & of character references that XML cannot hold is
					// rewritten as &amp;, so that the conversion to xml does not fail. Conversion
					// errors are written to Common.Log, and the triggering statement is not
					// aborted.
					var sqlCreateTrigger = $@"CREATE TRIGGER [CUSTOM].[Custom_{SqlName(item)}Trigger] ON [CUSTOM].[{SqlName(item)}] 
FOR UPDATE, DELETE AS
	BEGIN
	SET XACT_ABORT OFF;

	DECLARE @XMLText xml;
	DECLARE @Index INT, @XMLString NVARCHAR(MAX);

	SET @XMLString = (SELECT * FROM deleted as D FOR XML AUTO, root('R'));

	SELECT @Index = PATINDEX ('%&#x[0-9a-f];%', @XMLString)

	WHILE @Index <> 0
	BEGIN
		SELECT @XMLString = STUFF(@XMLString, @Index, 1, '&amp;')
		SELECT @Index = PATINDEX ('%&#x[0-9a-f];%', @XMLString)
	END

    SELECT @Index = PATINDEX ('%&#x0[0-9a-f];%', @XMLString)

    WHILE @Index <> 0
    BEGIN
        SELECT @XMLString = STUFF(@XMLString, @Index, 1, '&amp;')
        SELECT @Index = PATINDEX ('%&#x0[0-9a-f];%', @XMLString)
    END
       
	SELECT @Index = PATINDEX ('%&#x1[0-9a-f];%', @XMLString)

	WHILE @Index <> 0
	BEGIN
		SELECT @XMLString = STUFF(@XMLString, @Index, 1, '&amp;')
		SELECT @Index = PATINDEX ('%&#x1[0-9a-f];%', @XMLString)
	END
       
	SELECT @Index = PATINDEX ('%&#x7f;%', @XMLString)

	WHILE @Index <> 0
	BEGIN
		SELECT @XMLString = STUFF(@XMLString, @Index, 1, '&amp;')
		SELECT @Index = PATINDEX ('%&#x7f;%', @XMLString)
	END

	BEGIN TRY
        SET @XMLText = convert(xml, REPLACE(@XMLString, '&#x00;', ''));

		-- Detect deletes
		IF EXISTS (select * from deleted) AND NOT EXISTS (select * from inserted)
		BEGIN
			INSERT [Common].[LogChanges] ([CHG_TYPE], [SCHEMA_NAME], [OBJECT_NAME], [XML_RECSET])
			SELECT 'DELETE', 'Custom', '{SqlText(item)}', @XMLText
			RETURN;
		END

		-- Update inserts
		IF EXISTS (select * from inserted) AND EXISTS (select * from deleted)
		BEGIN
		INSERT [Common].[LogChanges] ([CHG_TYPE], [SCHEMA_NAME], [OBJECT_NAME], [XML_RECSET])
		SELECT 'UPDATE', 'Custom', '{SqlText(item)}', @XMLText
		RETURN;
		END
	END TRY
	BEGIN CATCH
		INSERT INTO Common.Log
		(
			Datum,
			Details
		)
		VALUES
		(   GETDATE(),
			ERROR_MESSAGE()
		)

		RETURN;
	END CATCH
END;";
					// Enables the new trigger by name after it has been created.
					var sqlEableTrigger = $@"ALTER TABLE [CUSTOM].[{SqlName(item)}] ENABLE TRIGGER [Custom_{SqlName(item)}Trigger]";
					sqlCommand.Parameters.Clear();
					// CREATE TRIGGER fails if a trigger with that name already exists, so the old
					// one is dropped first.
					sqlCommand.CommandText = sqlClearTrigger;
					try
					{
						Log.Info("Execute command: " + sqlCommand.CommandText);
						sqlCommand.ExecuteNonQuery();
						Log.Debug("Successful");
					}
					catch (SqlException ex)
					{
						throw new ArgumentException("Es trat folgender Fehler beim Entfernen der Änderungsüberwachung der Tabelle auf:<br/>" + ex.Message, ex);
					}
					catch (Exception ex)
					{
						throw;
					}
					sqlCommand.CommandText = sqlCreateTrigger;
					try
					{
						Log.Info("Execute command: " + sqlCommand.CommandText);
						sqlCommand.ExecuteNonQuery();
						Log.Debug("Successful");
					}
					catch (SqlException ex)
					{
						throw new ArgumentException("Es trat folgender Fehler beim Erstellen der Änderungsüberwachung der Tabelle auf:<br/>" + ex.Message, ex);
					}
					catch (Exception ex)
					{
						throw;
					}
					sqlCommand.CommandText = sqlEableTrigger;
					try
					{
						Log.Info("Execute command: " + sqlCommand.CommandText);
						sqlCommand.ExecuteNonQuery();
						Log.Debug("Successful");
					}
					catch (SqlException ex)
					{
						throw new ArgumentException("Es trat folgender Fehler beim Aktivieren der Änderungsüberwachung der Tabelle auf:<br/>" + ex.Message, ex);
					}
					catch (Exception ex)
					{
						throw;
					}
				}
				try
				{
					// Columns are handled only after all tables and triggers exist: first the
					// page's own table, then each TableTool table under its "TableID.TableId"
					// name.
					CreateAndUpdateColumns(this, sqlCommand, TableID, "");
					foreach (var item in this.Tools.OfType<TableTool>())
					{
						CreateAndUpdateColumns(item, sqlCommand, TableID + "." + item.TableId, "");
					}
				}
				catch (Exception)
				{
					throw;
				}
				return true;
			}
		}
	}
}
