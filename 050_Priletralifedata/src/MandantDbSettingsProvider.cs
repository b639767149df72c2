using System.Configuration;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.data;

/// <summary>
/// Settings provider for per-tenant values; all instances share one static context and tenant id,
/// so both must be set before the first use.
/// </summary>
public class MandantDbSettingsProvider : SettingsProvider
{
    public static QlDataContext db = null!;
    public static int? MandantID = null;

    /// <summary>
    /// Serialises reads and writes because the shared static context is not meant for concurrent
    /// use.
    /// </summary>
    private static readonly Lock LockObject = new();

    IEnumerable<Config>? actConfig = null;
    #region implement SettingsProvider
    /// <summary>
    /// Initializes the provider.
    /// db and MandantID must be set before this method is called.
    /// </summary>
    /// <param name="name">Provider name.</param>
    /// <param name="config">Configuration collection.</param>
    public override void Initialize(string name, System.Collections.Specialized.NameValueCollection config)
    {
        if (db == null)
        {
            throw new ArgumentNullException("db", "initialize datacontext before using this class.");
        }
        if (MandantID == null)
        {
            throw new ArgumentNullException("MandantID", "initialize MandantID before using this class.");
        }
        // Parent class
        base.Initialize("Settings", config);
    }

    /// <summary>
    /// Loads the list of <see cref="System.Configuration.SettingsPropertyValue"/> instances.
    /// Each <see cref="System.Configuration.SettingsPropertyValue"/> represents a property of the Settings class.
    /// </summary>
    /// <param name="context">Instance of <see cref="System.Configuration.SettingsContext"/> that contains additional information about the event.</param>
    /// <param name="collection">Instance of <see cref="System.Configuration.SettingsPropertyCollection"/> containing all the loaded properties.</param>
    /// <returns>A <see cref="System.Configuration.SettingsPropertyValueCollection"/> containing all the <see cref="System.Configuration.SettingsPropertyValue"/> instances.</returns>
    public override SettingsPropertyValueCollection? GetPropertyValues(SettingsContext context, SettingsPropertyCollection collection)
    {
        lock (LockObject)
        {
            SettingsPropertyValueCollection retVal = new SettingsPropertyValueCollection();

            // Rows are filtered by MandantID and limited to tenant-wide rows, so rows with a UserID
            // under the same tenant are excluded.
            actConfig = QlDataContext.ExecuteFunction(db, db => db.Config.OfType<Config>().Where(c => c.MandantID == MandantID && c.UserID == null).ToArray());
            foreach (SettingsProperty collectionSetting in collection)
            {
                // Retrieve the set of parameters from database
                SettingsPropertyValue retValItem = new SettingsPropertyValue(collectionSetting)
                {
                    // Mark them as being UNDIRTY
                    // thus not needing to stream them back into the database since their value has not been altered
                    IsDirty = false,

                    SerializedValue = actConfig!.OfType<Config>().Where(a => a.Name == collectionSetting.Name && a.MandantID == MandantID).Select(a => a.Value).SingleOrDefault()
                };

                //  Use the default value if the setting does not exist in the database
                if (retValItem.SerializedValue == null)
                {
                    // A stored null value falls back to the default exactly like a missing row.
                    retValItem.SerializedValue = collectionSetting.DefaultValue;
                }

                retVal.Add(retValItem);
            }
            return retVal;
        }
    }

    /// <summary>
    /// Persist the application settings into storage.
    /// </summary>
    /// <param name="context">Instance of <see cref="System.Configuration.SettingsContext"/> that contains additional information about the event.</param>
    /// <param name="collection"><see cref="System.Configuration.SettingsPropertyValue"/> instances that contain the properties of the application settings class which need to be stored.</param>
    public override void SetPropertyValues(SettingsContext context, SettingsPropertyValueCollection collection)
    {
        lock (LockObject)
        {
            // Captured once so the query and any newly added rows use the same tenant even if
            // MandantID changes meanwhile.
            var mandantID = MandantID;

            actConfig = QlDataContext.ExecuteFunction(db, db => db.Config.Where(c => c.MandantID == mandantID && c.UserID == null).ToArray());

            // Iterate through the settings we're given
            foreach (SettingsPropertyValue collectionSetting in collection)
            {
                // see if we can find a database setting 
                Config? config = actConfig.Where(a => a.Name == collectionSetting.Name).SingleOrDefault();
                // Assumes every serialized value is a string; any other serialized type throws an
                // invalid cast here.
                string? val = (string?)collectionSetting.SerializedValue;
                // doesn't exist, add it to the db
                if ((config == null) && (!collectionSetting.UsingDefaultValue))
                {
                    // Settings still on their default are not inserted, so defaults stay implicit
                    // until changed.
                    config = new Config
                    {
                        Name = collectionSetting.Name!,
                        ChangeDate = DateTime.Now,
                        MandantID = mandantID,
                        Value = val
                    };
                    db.Config.Add(config);
                }
                // update the value
                else if (config != null && config.Value != val)
                {
                    // An existing row is updated even when the setting reverted to its default, so
                    // the stored value keeps overriding.
                    config.Value = val;
                    config.ChangeDate = DateTime.Now;
                }
            }

            // save out the settings
            db.SaveChanges();
        }
    }
    /// <summary>
    /// Name of the application whose settings are handled.
    /// </summary>
    public override string ApplicationName
    {
        get;
        set;
    }
    #endregion
}
