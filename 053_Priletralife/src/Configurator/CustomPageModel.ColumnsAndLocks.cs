/*
 * Keeps a custom page's database side in step with its configuration: it soft-deletes rows, brings
 * the page's CUSTOM-schema table columns in line with the configured tools, moves the page between
 * its Published, Locked, Editing and Draft states, maps the data category to a foreign key, and
 * fills tools with their default values. CreateAndUpdateColumns walks the tool tree, names unnamed
 * SQL mappings, and then for each column runs, on the caller's command, a schema lookup followed
 * by add, drop-default, add-default, backfill and alter statements in a fixed order. The state
 * methods share one pattern: check CurrentState(), stamp the change date and user on DbEntry, call
 * Save with the target state, set State, and notify PageConfig.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Microsoft.Data.SqlClient;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Raldero.Components.UI;
using Raldero.Infrastructure.Extensions;
using Priletra.life.Configurator.Data;
using Priletra.life.Configurator.Tools;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Identity;
using Priletra.life.Configurator.Models;
using Priletra.life.Resources;
using Priletra.life.Managers.Permissions;
using Raldero.Types.Enums;
using Microsoft.EntityFrameworkCore;
using System.Diagnostics;
using Priletra.life.Reporting.Models;
using Priletra.life.Images.ImageResources;
using Priletra.life.Reporting.CustomPage;

namespace Priletra.life.Configurator
{
	public partial class CustomPageModel : ViewModelBase, IContainerTool, ITreeViewable, ISupportTable
	{
		/// <summary>
		/// Soft-deletes one row by setting its TechDatenGeloescht flag, the server time and the
		/// current user's acronym, rather than removing the row.
		/// </summary>
		internal void MarkAsDeleted(IContainerTool Container, int DatasetId)
		{
			
			using QlDataContext context = ConnectionManager.NewDataContext("MarkAsDeleted");
			
			QlDataContext.ExecuteFunction(context, (context) =>
			{
				// Verbindung noch nicht vorhanden, eröffnen
				DbConnection conn = context.Database.GetDbConnection();
				DbCommand commdand = conn.CreateCommand();

				// The table name comes from the container. For a TableTool whose parent has
				// TableID "Page1" and TableId "Sub", the result is "Page1.Sub", so the statement
				// targets [CUSTOM].[Page1.Sub]. Without a parent it is just "Sub". Any other
				// container is cast to CustomPageModel.
				string tableId = Container is TableTool tbl ? (tbl.Parent != null ? ((CustomPageModel)tbl.Parent).TableID + "." : "") + tbl.TableId : ((CustomPageModel)Container).TableID;

				// The connection is opened here only if it is not already open.
				if (conn.State != ConnectionState.Open)
				{
					conn.Open();
				}

				// The user acronym is passed as a parameter; the integer DatasetId is formatted
				// directly into the statement text.
				commdand.CommandText = $"UPDATE [CUSTOM].[{tableId}] SET TechDatenGeloescht=1, TechDatenGeloeschtDatum=GetDate(), TechDatenGeloeschtUser=@User WHERE ID={DatasetId}";
				DbParameter userParameter = commdand.CreateParameter();
				userParameter.ParameterName = "@User";
				// A null acronym is stored as an empty string.
				userParameter.Value = MainModule.ActUser.Acronym ?? string.Empty;
				commdand.Parameters.Add(userParameter);

				try
				{
					Priletra.life.Configurator.CustomPageModel.Log.Info("Execute command: " + commdand.CommandText);
					commdand.ExecuteNonQuery();
					Priletra.life.Configurator.CustomPageModel.Log.Debug("Successful");
				}
				catch (SqlException ex)
				{
					// SQL errors are rewrapped with a German message, joined to the server text by
					// a <br/> marker, and the original is kept as the inner exception.
					throw new ArgumentException("Es trat folgender Fehler beim Löschen des Datensatzes auf:<br/>" + ex.Message, ex);
				}
				catch (Exception)
				{
					throw;
				}

				// This is reached only after the command succeeded, because every catch above
				// rethrows.
				context.Database.CloseConnection();
				return true;
			}
			);
			
		}

		/// <summary>
		/// Die Spalten für eine Tabelle aus der Konfiguration erstellen.
		/// </summary>
		internal void CreateAndUpdateColumns(IContainerTool Parent, SqlCommand? SqlCommand, string TableID, string Prefix = "")
		{
			// Only the direct tools are handled in the loop below. Expanders are handled by the
			// recursion at the end of the method, and table tools are skipped here.
			ToolCollection ToolCollection = Parent.Tools;
			IEnumerable<ToolBase> Tools = ToolCollection.Where(x => x is not ExpanderTool && x is not TableTool);

			foreach (ToolBase Tool in Tools)
			{
				// The column list is rebuilt for each tool, so each tool's columns are synced to
				// the database before the next tool is read.
				List<SqlColumn> SetupColumns = new List<SqlColumn>();

				string CheckCommandTextBase = "SELECT Count(*) FROM [CUSTOM].[" + TableID + "] ";
				string UpdateCommandTextBase = "UPDATE [CUSTOM].[" + TableID + "] ";
				string AddColumnCommandTextBase = "ALTER TABLE [CUSTOM].[" + TableID + "] ADD ";
				string AlterColumnCommandTextBase = "ALTER TABLE [CUSTOM].[" + TableID + "] ALTER COLUMN ";
				// Default constraints are named DF_{TableID}_{field}. The inline add, the drop and
				// the later add all depend on this same name.
				string AddDefaultContraintValueBase = $"ALTER TABLE [CUSTOM].[{TableID}] ADD CONSTRAINT DF_{TableID}_";
				string DropDefaultContraintValueBase = $"ALTER TABLE [CUSTOM].[{TableID}] DROP CONSTRAINT DF_{TableID}_";

				// This is a 1-based index of the mapping within the tool. It becomes the name
				// suffix when a tool has several mappings and no postfix.
				int TempCount = 0;
				foreach (SqlFieldDescription SqlMappedField in Tool.SqlMapping)
				{
					TempCount++;

					if (string.IsNullOrWhiteSpace(SqlMappedField.SqlFieldName))
					{
						// Example with Prefix "Grp" and FieldName "Name": two mappings without a
						// postfix give "GrpName1" and "GrpName2", a single mapping gives
						// "GrpName", and a postfix "_X" gives "GrpName_X". The name is written
						// back into the mapping, so later runs skip this block.
						SqlMappedField.SqlFieldName = Prefix + Tool.FieldName + (string.IsNullOrWhiteSpace(SqlMappedField.SqlFieldNamePostFix) ? (Tool.SqlMapping.Length > 1 ? TempCount.ToString() : "") : SqlMappedField.SqlFieldNamePostFix);
						SqlMappedField.SqlFieldName = SqlMappedField.SqlFieldName.AsVariableName(true, false);

						if (Tool is TextTool txt)
						{
							// A newly named text mapping takes its length from MaxLength, and null
							// becomes 0.
							SqlMappedField.Length = txt.MaxLength ?? 0;
						}
					}

					if (Tool is TextTool TextTool)
					{
						// The length only grows, except that an explicit 0 resets it. For a stored
						// Length of 50, MaxLength 100 gives 100, MaxLength 30 keeps 50, MaxLength
						// 0 gives 0, and a null MaxLength changes nothing.
						if ((TextTool.MaxLength.HasValue && TextTool.MaxLength.Value == 0) || TextTool.MaxLength.HasValue && TextTool.MaxLength.Value > SqlMappedField.Length)
						{
							SqlMappedField.Length = TextTool.MaxLength ?? 0;
						}
					}

					try
					{
						object? DefaultValue = GetDefaultValue(SqlMappedField.SqlFieldName);
						// Values ending in "()" are kept unquoted as SQL function calls, such as
						// GetDate(). Anything else becomes a quoted literal with inner quotes
						// doubled, so O'Neil becomes 'O''Neil'.
						if (DefaultValue != null && !(DefaultValue.ToString()!.EndsWith("()")))
						{
							DefaultValue = $"'{DefaultValue.ToString()!.Replace("'", "''")}'";
						}
						SetupColumns.Add(new SqlColumn(Tool, SqlMappedField.SqlFieldName, true, DefaultValue, SqlMappedField.GetSqlDataTypeString(), SqlMappedField.Length));
					}
					catch (Exception ex)
					{
						// Any failure while reading the default or building the column is reported
						// as a duplicate field name, with the cause kept as the inner exception.
						throw new NotSupportedException("Das Feld mit dem Namen \"" + SqlMappedField.SqlFieldName + "\" kann nicht gemappt werden, da es bereits vorhanden ist. Jeder Feldname muss eindeutig sein.", ex);
					}
				}

				// When no command is given, only the mapping names and lengths are updated. The
				// recursion into groups still runs, also without a command.
				if (SqlCommand != null)
				{
					// The TechDaten columns are appended for every tool, so they are checked again
					// on each pass.
					foreach (SqlColumn SupsetColumn in SetupColumns.Concat(TechDatenColumns))
					{

						// The schema lookup uses parameters for the table and column names, and it
						// returns at most the one row for that column.
						SqlCommand.CommandText = @"SELECT COLUMN_DEFAULT, IS_NULLABLE, DATA_TYPE, CHARACTER_MAXIMUM_LENGTH 
											  FROM INFORMATION_SCHEMA.COLUMNS   
											  WHERE TABLE_SCHEMA = N'CUSTOM' AND TABLE_NAME = @TableID AND COLUMN_NAME= @ColumnName";
						SqlCommand.Parameters.Clear();
						SqlCommand.Parameters.Add(new SqlParameter("@TableID", TableID));
						SqlCommand.Parameters.Add(new SqlParameter("@ColumnName", SupsetColumn.SqlFieldName));

						SqlDataReader Reader = SqlCommand.ExecuteReader();
						// A single Read is enough. When HasRows is false, the column does not
						// exist yet.
						Reader.Read();
						bool HasRows = Reader.HasRows;
						bool HasDifferences = false;
						bool HasNewDefaultValue = false;
						bool HasDefaultValueWasRemoved = false;
						if (HasRows)
						{
							string? CurrentDefaultValue = Reader.IsDBNull(0) ? null : Reader.GetString(0);
							// A stored default of ('Null') is treated as having no default at all.
							if (CurrentDefaultValue == "('Null')")
							{
								CurrentDefaultValue = null;
							}

							bool SupsetColumnIsNullableFromDB = Reader.GetString(1) != "NO";
							string SubsetColumnDataType = Reader.GetString(2);
							// CHARACTER_MAXIMUM_LENGTH is NULL for non-character types and -1 for
							// SQL Server max types. Both become 0, which matches a configured
							// length of 0.
							int SubsetColumnMaxLength = Reader.IsDBNull(3) ? 0 : Reader.GetInt32(3);
							if (SubsetColumnMaxLength < 0)
							{
								SubsetColumnMaxLength = 0;
							}

							// The types count as equal when the configured type string begins with
							// the stored DATA_TYPE name.
							if (SupsetColumnIsNullableFromDB != SupsetColumn.IsNullable || SubsetColumnMaxLength != SupsetColumn.MaxLength || !SupsetColumn.DataType.StartsWith(SubsetColumnDataType))
							{
								HasDifferences = true;
							}

							// SQL Server stores defaults wrapped in parentheses, so the comparison
							// below adds them and ignores case. A stored ('abc') equals a
							// configured 'abc' and nothing happens, while a configured 'xyz' leads
							// to a drop and then an add.
							if (CurrentDefaultValue == null && SupsetColumn.DefaultValue != null)
							{
								HasNewDefaultValue = true;
							}
							else if ((CurrentDefaultValue != null && SupsetColumn.DefaultValue == null))
							{
								HasDefaultValueWasRemoved = true;
							}
							else if (CurrentDefaultValue != null && SupsetColumn.DefaultValue != null && CurrentDefaultValue.ToLower() != "(" + SupsetColumn.DefaultValue.ToString().ToLower() + ")")
							{
								HasDefaultValueWasRemoved = true;
								HasNewDefaultValue = true;
							}
						}

						// The reader must be closed before the same connection runs the next
						// command below.
						Reader.Close();
						SqlCommand.Parameters.Clear();

						if (!HasRows)
						{
							// A missing column is added together with its named default
							// constraint. The column's own text supplies the column definition.
							SqlCommand.CommandText = AddColumnCommandTextBase + SupsetColumn + (SupsetColumn.DefaultValue != null ? $" CONSTRAINT [DF_{TableID}_{SupsetColumn.SqlFieldName}] DEFAULT ({SupsetColumn.DefaultValue})" : "");

							try
							{
								Priletra.life.Configurator.CustomPageModel.Log.Info("Execute command: " + SqlCommand.CommandText);
								SqlCommand.ExecuteNonQuery();
								Priletra.life.Configurator.CustomPageModel.Log.Debug("Successful");
							}
							catch (SqlException ex)
							{
								throw new System.ArgumentException("Es trat folgender Fehler beim Erstellen des Feldes " + (SupsetColumn.Tool?.FieldName ?? SupsetColumn.SqlFieldName) + " auf:<br />" + ex.Message, ex);
							}
							catch (Exception)
							{
								throw;
							}

							// A freshly added column already matches the configuration, so the
							// drop, re-add and alter steps are skipped.
							HasDefaultValueWasRemoved = false;
							HasDifferences = false;
							HasNewDefaultValue = false;
						}

						// Remove old default value
						if (HasDefaultValueWasRemoved)
						{
							// The drop runs before the add below, because both use the same
							// constraint name, and adding first would collide with the existing
							// constraint.
							SqlCommand.CommandText = DropDefaultContraintValueBase + SupsetColumn.SqlFieldName;

							try
							{
								Priletra.life.Configurator.CustomPageModel.Log.Info("Execute command: " + SqlCommand.CommandText);
								SqlCommand.ExecuteNonQuery();
								Priletra.life.Configurator.CustomPageModel.Log.Debug("Successful");
							}
							catch (SqlException ex)
							{
								throw new System.ArgumentException("Es trat folgender Fehler beim Löschen der Standardwerteinschränkung des Feldes " + (SupsetColumn.Tool?.FieldName ?? SupsetColumn.SqlFieldName) + " auf:<br />" + ex.Message, ex);
							}
							catch (Exception)
							{
								throw;
							}
						}

						// Set new default value
						if (HasNewDefaultValue)
						{
							// The default is attached to the existing column with FOR, and the
							// name DF_{TableID}_{field} is reused.
							SqlCommand.CommandText = $"{AddDefaultContraintValueBase}{SupsetColumn.SqlFieldName} DEFAULT ({SupsetColumn.DefaultValue}) FOR {SupsetColumn.SqlFieldName}";

							try
							{
								Priletra.life.Configurator.CustomPageModel.Log.Info("Execute command: " + SqlCommand.CommandText);
								SqlCommand.ExecuteNonQuery();
								Priletra.life.Configurator.CustomPageModel.Log.Debug("Successful");
							}
							catch (SqlException ex)
							{
								throw new System.ArgumentException("Es trat folgender Fehler beim Erstellen der Standardwerteinschränkung des Feldes " + (SupsetColumn.Tool?.FieldName ?? SupsetColumn.SqlFieldName) + " auf:<br />" + ex.Message, ex);
							}
							catch (Exception)
							{
								throw;
							}
						}

						if (HasDifferences)
						{

							// 1. Evtl. keine Nullwerte umschreiben, falls DefaultValue vorhanden
							if (!SupsetColumn.IsNullable && SupsetColumn.DefaultValue != null)
							{
								// NULL rows are counted first, so the backfill runs only when
								// needed before the column is altered to its configured
								// nullability.
								SqlCommand.CommandText = CheckCommandTextBase + "WHERE " + SupsetColumn.SqlFieldName + " IS NULL";

								int Count;
								try
								{
									// COUNT returns an int. A null scalar is treated as 0.
									Count = (int?)SqlCommand.ExecuteScalar() ?? 0;
								}
								catch (SqlException ex)
								{
									throw new System.ArgumentException("Es trat folgender Fehler beim Abfragen des Feldes " + (SupsetColumn.Tool?.FieldName ?? SupsetColumn.SqlFieldName) + " auf:<br />" + ex.Message, ex);
								}
								catch (Exception)
								{
									throw;
								}

								// The NULL rows are filled before the ALTER below, because making
								// a column NOT NULL fails while NULLs remain.
								if (Count > 0)
								{
									SqlCommand.CommandText = $"{UpdateCommandTextBase}SET {SupsetColumn.SqlFieldName} = {SupsetColumn.DefaultValue} WHERE {SupsetColumn.SqlFieldName} IS NULL";
									// DefaultValue here is the already quoted SQL text, e.g. 'abc'
									// or GetDate(). It is written into the statement as an
									// expression.

									try
									{
										Priletra.life.Configurator.CustomPageModel.Log.Info("Execute command: " + SqlCommand.CommandText);
										SqlCommand.ExecuteNonQuery();
										Priletra.life.Configurator.CustomPageModel.Log.Debug("Successful");
									}
									catch (SqlException ex)
									{
										throw new System.ArgumentException("Es trat folgender Fehler beim Setzen des Standardwerts im Feld " + (SupsetColumn.Tool?.FieldName ?? SupsetColumn.SqlFieldName) + " auf:<br />" + ex.Message, ex);
									}
									catch (Exception)
									{
										throw;
									}
								}
							}

							// 2. dann column schreiben
							SqlCommand.CommandText = AlterColumnCommandTextBase + SupsetColumn;

							try
							{
								Priletra.life.Configurator.CustomPageModel.Log.Info("Execute command: " + SqlCommand.CommandText);
								SqlCommand.ExecuteNonQuery();
								Priletra.life.Configurator.CustomPageModel.Log.Debug("Successful");
							}
							catch (SqlException ex)
							{
								// This wraps a failed ALTER COLUMN, for example on a type or
								// length change the stored data cannot take, with the tool's field
								// name when there is one.
								throw new System.ArgumentException("Es trat folgender Fehler beim Aktualisieren des Feldes " + (SupsetColumn.Tool?.FieldName ?? SupsetColumn.SqlFieldName) + " auf:<br />" + ex.Message, ex);
							}
							catch (Exception)
							{
								throw;
							}
						}
					}
				}
			}

			// Lookup group items
			foreach (ExpanderTool GroupTool in ToolCollection.OfType<ExpanderTool>())
			{
				// Each group's FieldName is added to the prefix, so nested groups add up their
				// prefixes: "Grp" inside "Outer" prefixes its fields with "OuterGrp". The same
				// table and command are used throughout.
				CreateAndUpdateColumns(GroupTool, SqlCommand, TableID, Prefix + GroupTool.FieldName);
			}
		}

		/// <summary>
		/// Unsperren der Seite
		/// </summary>
		internal bool Unlock()
		{
			// Unlocking is allowed only from Locked. Otherwise State is refreshed from the stored
			// state and the method returns false without saving.
			if (CurrentState() != CustomPageStates.Locked)
			{
				State = CurrentState();
				Log.Info("Der aktuelle Zustand der Seite erlaubt keine Entsperrung der Seite.");
				return false;
			}

			MainModule.ActivateSplashScreen("Seite wird entsperrt...", true, true);
			Log.Info("Start lock page with user " + MainModule.RightManager().User.Acronym);

			// The change date and user are set on DbEntry before Save is called with the new
			// state.
			DbEntry.TechDaten.GeaendertDatum = DateTime.Now;
			DbEntry.TechDaten.GeaendertUser = MainModule.RightManager().User.Acronym;

			// Save runs before State is updated, and the notifications below make the property
			// grid re-read its enabled and read-only flags.
			Save(CustomPageStates.Published);
			State = CustomPageStates.Published;

			PageConfig.Changed(nameof(ConfiguratorPageViewModel.IsPropertyGridEnabled));
			PageConfig.Changed(nameof(ConfiguratorPageViewModel.IsPropertyGridReadOnly));

			MainModule.DeactivateSplashScreen();
			return true;
		}

		/// <summary>
		/// Sperren der Seite
		/// </summary>
		internal bool Lock()
		{
			// Locking is allowed only from Published. Any other stored state is copied into State
			// and the method returns false.
			if (CurrentState() != CustomPageStates.Published)
			{
				State = CurrentState();
				Log.Info("Der aktuelle Zustand der Seite erlaubt keine Sperrung der Seite.");
				return false;
			}

			MainModule.ActivateSplashScreen("Seite wird gesperrt...", true, true);
			Log.Info("Start lock page with user " + MainModule.RightManager().User.Acronym);

			DbEntry.TechDaten.GeaendertDatum = DateTime.Now;
			DbEntry.TechDaten.GeaendertUser = MainModule.RightManager().User.Acronym;

			// The page is saved as Locked, and then State follows.
			Save(CustomPageStates.Locked);
			State = CustomPageStates.Locked;

			PageConfig.Changed(nameof(ConfiguratorPageViewModel.IsPropertyGridEnabled));
			PageConfig.Changed(nameof(ConfiguratorPageViewModel.IsPropertyGridReadOnly));

			MainModule.DeactivateSplashScreen();
			return true;
		}

		/// <summary>
		/// Edit-Mode starts
		/// </summary>
		internal bool BeginEdit()
		{
			bool IgnoreStatechange = false;
			// Client admins, global admins and users with the support flag may bypass the state
			// check after confirming a dialog.
			if (IdentityManager.User.IsClientAdmin || IdentityManager.User.IsGlobalAdmin || IdentityManager.User.IsSeltaniaSupport)
			{
				if (!EditableStates.Contains(CurrentState()))
				{
					// Answering Yes sets the override. Any other answer ends the method with
					// false.
					if (Raldero.Components.Dialogs.Msg.Show(Strings.Names_SeitenKonfigurator, "Status nicht zugelassen", $"Der aktuelle Status ({CurrentState()}) der Seite gestattet keine Aktivierung des Bearbeiten-Modus." +
					"<br /><br />Ihnen als Administrator ist es gestattet, diese Warnung zu ignorieren. Dies sollte ausschließlich zur Fehlerbehebung gemacht werden." +
					"<br /><br />Fortfahren?") == Raldero.Components.Dialogs.MsgResult.Yes)
					{
						IgnoreStatechange = true;
						Raldero.Components.UI.ViewModelBase.Log.Info($"Seiten-Konfigurator: Admin-State-Change  to end Edit-Mode accepted.");
					}
					else
					{
						return false;
					}
				}
			}

			// This blocks non-admins in non-editable states. Admins reach this point only after
			// accepting the override.
			if (!IgnoreStatechange && !EditableStates.Contains(CurrentState()))
			{
				State = CurrentState();
				Log.Info("Der aktuelle Zustand der Seite erlaubt keine Umschaltung in den Bearbeiten-Modus.");
				return false;
			}

			MainModule.ActivateSplashScreen("Bearbeitung wird gestartet...", true, true);
			Log.Info("Start page edit mode with user " + MainModule.RightManager().User.Acronym);

			DbEntry.TechDaten.GeaendertDatum = DateTime.Now;
			DbEntry.TechDaten.GeaendertUser = MainModule.RightManager().User.Acronym;

			// The page is saved in the Editing state. EndEdit later checks the last change user
			// that is stamped just above.
			Save(CustomPageStates.Editing);
			State = CustomPageStates.Editing;

			PageConfig.Changed(nameof(ConfiguratorPageViewModel.IsPropertyGridEnabled));
			PageConfig.Changed(nameof(ConfiguratorPageViewModel.IsPropertyGridReadOnly));

			MainModule.DeactivateSplashScreen();
			return true;
		}

		/// <summary>
		/// Edit-Mode ends, Changes are lost
		/// </summary>
		internal bool EndEdit()
		{
			bool IgnoreStatechange = false;
			// This uses the same admin override as BeginEdit, but it checks EditingStates.
			if (IdentityManager.User.IsClientAdmin || IdentityManager.User.IsGlobalAdmin || IdentityManager.User.IsSeltaniaSupport)
			{
				if (!EditingStates.Contains(CurrentState()))
				{
					if (Raldero.Components.Dialogs.Msg.Show(Strings.Names_SeitenKonfigurator, "Status nicht zugelassen", $"Der aktuelle Status ({CurrentState()}) der Seite gestattet keine Beendigung des Bearbeiten-Modus." +
					"<br /><br />Ihnen als Administrator ist es gestattet, diese Warnung zu ignorieren. Dies sollte ausschließlich zur Fehlerbehebung gemacht werden." +
					"<br /><br />Fortfahren?") == Raldero.Components.Dialogs.MsgResult.Yes)
					{
						IgnoreStatechange = true;
						Raldero.Components.UI.ViewModelBase.Log.Info($"Seiten-Konfigurator: Admin-State-Change to end Edit-Mode accepted.");
					}
					else
					{
						return false;
					}
				}
			}

			// Only the user who last changed the page may end editing, unless the state override
			// was already accepted. Only administrators are offered the confirmation; answering
			// Yes lets them continue.
			if (!IgnoreStatechange && CurrentChangedUser() != MainModule.ActUser.Acronym)
			{
				if ((IdentityManager.User.IsClientAdmin || IdentityManager.User.IsGlobalAdmin || IdentityManager.User.IsSeltaniaSupport) && Raldero.Components.Dialogs.Msg.Show(Strings.Names_SeitenKonfigurator, "Falscher Benutzer", $"Aktuelle wird diese Seite von Benutzer '{CurrentChangedUser()}' bearbeitet. Dadurch ist die Beendigung des Bearbeiten-Modus für Sie nicht gestattet." +
					"<br /><br />Ihnen als Administrator ist es gestattet, diese Warnung zu ignorieren und damit die Bearbeitung zu übernehmen. Dies sollte ausschließlich zur Fehlerbehebung gemacht werden." +
					"<br /><br />Fortfahren?") == Raldero.Components.Dialogs.MsgResult.Yes)
				{
					Raldero.Components.UI.ViewModelBase.Log.Info($"Seiten-Konfigurator: Admin-User-Override to end Edit-Mode accepted.");
				}
				else
				{
					return false;
				}
			}

			// Without an accepted override, the state must still be in EditingStates, even after a
			// user override.
			if (!IgnoreStatechange && !EditingStates.Contains(CurrentState()))
			{
				State = CurrentState();
				Log.Info("Der aktuelle Zustand der Seite erlaubt keine Beendingung des Bearbeiten-Modus.");
				return false;
			}

			MainModule.ActivateSplashScreen("Bearbeitung wird abgeschlossen...", true, true);
			Log.Info("End page edit mode with user " + MainModule.RightManager().User.Acronym);

			// Only this method checks DbEntry for null before stamping it.
			if (DbEntry != null)
			{
				DbEntry.TechDaten.GeaendertDatum = DateTime.Now;
				DbEntry.TechDaten.GeaendertUser = MainModule.RightManager().User.Acronym;
			}

			Save(CustomPageStates.Draft, false);
			State = CustomPageStates.Draft;

			PageConfig.Changed(nameof(ConfiguratorPageViewModel.IsPropertyGridEnabled));
			PageConfig.Changed(nameof(ConfiguratorPageViewModel.IsPropertyGridReadOnly));

			MainModule.DeactivateSplashScreen();
			return true;
		}

		/// <summary>
		/// Veröffentlichung wieder aufheben.
		/// </summary>
		internal bool Undeploy()
		{
			// Undeploying is allowed only from Published, and it moves the page back to Draft.
			if (CurrentState() != CustomPageStates.Published)
			{
				State = CurrentState();
				Log.Info("Der aktuelle Zustand der Seite erlaubt keine Aufhebung der Veröffentlichung.");
				return false;
			}

			MainModule.ActivateSplashScreen("Veröffentlichung wird aufgehoben...", true, true);
			Log.Info("Undeploy with user " + MainModule.RightManager().User.Acronym);

			DbEntry.TechDaten.GeaendertDatum = DateTime.Now;
			DbEntry.TechDaten.GeaendertUser = MainModule.RightManager().User.Acronym;

			Save(CustomPageStates.Draft);
			State = CustomPageStates.Draft;

			PageConfig.Changed(nameof(ConfiguratorPageViewModel.IsPropertyGridEnabled));
			PageConfig.Changed(nameof(ConfiguratorPageViewModel.IsPropertyGridReadOnly));

			MainModule.DeactivateSplashScreen();
			return true;
		}

		/// <summary>
		/// Returns the key column that links custom rows to their owner. Fall, Mitarbeiter and
		/// Teilnehmer map to PersonID, the two MitAuftrag categories map to TnvID, and any other
		/// category returns null, so callers must handle null.
		/// </summary>
		internal string GetForeignKeyFieldName()
		{
			string? ForeignKeyFieldName = null;
			switch (DataCategory)
			{
				case DataCategories.Auftrag:
					{
						ForeignKeyFieldName = "AuftragID";
						break;
					}
				case DataCategories.Fall:
					{
						ForeignKeyFieldName = "PersonID";
						break;
					}
				case DataCategories.FälleMitAuftrag:
					{
						ForeignKeyFieldName = "TnvID";
						break;
					}
				case DataCategories.Mandant:
					{
						ForeignKeyFieldName = "MandantID";
						break;
					}

				case DataCategories.Mitarbeiter:
					{
						ForeignKeyFieldName = "PersonID";
						break;
					}

				case DataCategories.Mitglied:
					{
						ForeignKeyFieldName = "MitgliedID";
						break;
					}

				case DataCategories.Teilnehmer:
					{
						ForeignKeyFieldName = "PersonID";
						break;
					}
				case DataCategories.TeilnehmerMitAuftrag:
					{
						ForeignKeyFieldName = "TnvID";
						break;
					}
				default:
					{
						ForeignKeyFieldName = null;
						break;
					}
			}

			return ForeignKeyFieldName;
		}

		/// <summary>
		/// This matches GetForeignKeyFieldName category by category. Auftrag uses AuftragId,
		/// Mandant ignores the arguments and uses the current client ID, and the person categories,
		/// Mitglied included, require PersonId. The MitAuftrag categories require VerlaufId. An
		/// unlisted category throws here, while the name method returns null.
		/// </summary>
		internal int GetForeignKeyValue(int? PersonId, int? VerlaufId, int AuftragId)
		{
			int ForeignKeyValue;

			switch (DataCategory)
			{
				case DataCategories.Auftrag:
					{
						ForeignKeyValue = AuftragId;
						break;
					}
				case DataCategories.Fall:
					{
						if (!PersonId.HasValue)
						{
							throw new InvalidOperationException(
								"If DataCategories=Fall, a PersonID needed.");
						}
						else
						{
							ForeignKeyValue = PersonId.Value;
						}

						break;
					}
				case DataCategories.FälleMitAuftrag:
					{
						if (!VerlaufId.HasValue)
						{
							throw new InvalidOperationException(
								"If DataCategories=FälleMitAuftrag, a VerlaufID needed.");
						}
						else
						{
							ForeignKeyValue = VerlaufId.Value;
						}

						break;
					}
				case DataCategories.Mandant:
					{
						ForeignKeyValue = IdentityManager.ClientId;
						break;
					}

				case DataCategories.Mitarbeiter:
					{
						if (!PersonId.HasValue)
						{
							throw new InvalidOperationException(
								"If DataCategories=Mitarbeiter, a PersonID needed.");
						}
						else
						{
							ForeignKeyValue = PersonId.Value;
						}

						break;
					}

				case DataCategories.Mitglied:
					{
						if (!PersonId.HasValue)
						{
							throw new InvalidOperationException(
								"If DataCategories=Mitglied, a PersonID needed.");
						}
						else
						{
							ForeignKeyValue = PersonId.Value;
						}

						break;
					}

				case DataCategories.Teilnehmer:
					{
						if (!PersonId.HasValue)
						{
							throw new InvalidOperationException(
								"If DataCategories=Teilnehmer, a PersonID needed.");
						}
						else
						{
							ForeignKeyValue = PersonId.Value;
						}

						break;
					}
				case DataCategories.TeilnehmerMitAuftrag:
					{
						if (!VerlaufId.HasValue)
						{
							throw new InvalidOperationException(
								"If DataCategories=TeilnehmerMitAuftrag, a VerlaufID needed.");
						}
						else
						{
							ForeignKeyValue = VerlaufId.Value;
						}

						break;
					}
				default:
					{
						throw new ArgumentException("DataCategory is not supported.");
					}
			}

			return ForeignKeyValue;
		}

		/// <summary>
		/// This starts the recursive walk at this page. Callers get no Task to await, and the walk
		/// keeps running after the first await.
		/// </summary>
		internal async void ApplyDefaultValues()
		{
			await ApplyDefaultValues(this);
		}

		/// <summary>
		/// The view condition update stays open for the whole walk, and each recursion opens its
		/// own nested one.
		/// </summary>
		internal async Task ApplyDefaultValues(IContainerTool Tool)
		{
			using System.IDisposable viewConditionUpdate = BeginViewConditionUpdate();

			// Only leaf tools with at least one SQL mapping get a default.
			foreach (ToolBase Item in Tool.Tools.Where(t => t is not IContainerTool && t.SqlMapping.Any()))
			{
				// A "getdate()" default, in any letter case, on a date-compatible first mapping is
				// set to the current local time instead of the literal text.
				if (Item.DefaultValue?.ToString()?.ToLower() == "getdate()" && SqlGetDateCompatibleDbTypes.Contains(Item.SqlMapping.First().SqlDataType))
				{
					Item.Value = DateTime.Now;
				}
				else
				{
					try
					{
						if (Item is ISupportsToken)
						{
							if (Item.DefaultValue is string newValue && newValue.Contains("#"))
							{
								// A '#' in a token-capable tool's default triggers token
								// replacement across the whole page, using its person,
								// participant, order and birthday data. The raw DefaultValue is
								// then assigned.
								await this.ReplaceTokens(PersonId, TnId, AuftragId, PersonBirthday);
							}
						}
						// If the token replacement or this assignment throws, the exception is
						// swallowed and the item keeps its previous value.
						Item.Value = Item.DefaultValue;
					}
					catch (Exception) { }
				}
			}

			foreach (IContainerTool ContainingTool in Tool.Tools.OfType<IContainerTool>())
			{
				// Nested containers are handled after the leaves at this level, so the order is
				// depth-first.
				await ApplyDefaultValues(ContainingTool);
			}
		}
		
	}
}
