using System.Configuration;
using System.Linq.Expressions;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.data;

/// <summary>
/// Settings provider for global values: only rows with neither MandantID nor UserID set are read or
/// written.
/// </summary>
public class DbSettingsProvider : SettingsProvider
{
    public static Func<QlDataContext>? NewDataContextFunction;

    #region implement SettingsProvider
    /// <summary>
    /// Initializes the provider.
    /// NewDataContextFunction must be set before this method is called.
    /// </summary>
    /// <param name="name">Provider name.</param>
    /// <param name="config">Configuration collection.</param>
    public override void Initialize(string name, System.Collections.Specialized.NameValueCollection config)
    {
        // Fails early here so that GetPropertyValues and SetPropertyValues can rely on the factory
        // being set.
        if (NewDataContextFunction == null)
        {
            throw new ArgumentNullException("NewDataContextFunction", "Initialize NewDataContextFunction before using this class.");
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
        SettingsPropertyValueCollection retVal = new SettingsPropertyValueCollection();

        using var db2 = NewDataContextFunction!();

        // Loads all global rows once, so each property is matched in memory instead of with one
        // query per setting.
        IEnumerable<Config> configs = QlDataContext.ExecuteFunction(db2,
        (db) => db.Config.Where(c => c.MandantID == null && c.UserID == null).ToArray());

        // Retrieve the set of parameters from the database
        foreach (SettingsProperty collectionSetting in collection)
        {
            // SingleOrDefault throws if two global rows share the same name, so names must be
            // unique among global rows.
            SettingsPropertyValue retValItem = new SettingsPropertyValue(collectionSetting)
            {
                // Mark them as being UNDIRTY
                // thus not needing to stream them back into the database since their value has not been altered
                IsDirty = false,
                SerializedValue = configs.Where(a => a.Name == collectionSetting.Name).Select(a => a.Value)
                        .SingleOrDefault()
            };

            //  Use the default value if the setting does not exist in the database
            if (retValItem.SerializedValue == null)
            {
                // A stored null value is indistinguishable from a missing row and also falls back
                // to the default.
                retValItem.SerializedValue = collectionSetting.DefaultValue;
            }

            retVal.Add(retValItem);
        }
        return retVal;
    }

    /// <summary>
    /// Persist the application settings into storage.
    /// </summary>
    /// <param name="context">Instance of <see cref="System.Configuration.SettingsContext"/> that contains additional information about the event.</param>
    /// <param name="collection"><see cref="System.Configuration.SettingsPropertyValue"/> instances that contain the properties of the application settings class which need to be stored.</param>
    public override void SetPropertyValues(SettingsContext context, SettingsPropertyValueCollection collection)
    {
        using var db = NewDataContextFunction!();

        IEnumerable<Config> configs = QlDataContext.ExecuteFunction(db,
        (db) => db.Config.Where(c => c.MandantID == null && c.UserID == null).ToArray());

        // Iterate through the settings we're given
        foreach (SettingsPropertyValue collectionSetting in collection)
        {
            // see if we can find a database setting 
            Config? config = configs
                .Where(a => (a.Name == collectionSetting.Name) && (a.MandantID==null) && (a.UserID == null))
                .SingleOrDefault();

            // doesn't exist, add it to the db
            if (config == null)
            {
                // New rows get no MandantID or UserID, which keeps them in the global scope this
                // provider reads from.
                config = new Config
                {
                    Name = collectionSetting.Name!,
                    ChangeDate = DateTime.Now
                };

                db.Config.Add(config);
            }

            // update the value
            if (config.Value != collectionSetting.SerializedValue?.ToString())
            {
                // ChangeDate moves only when the value actually differs, so saving unchanged
                // settings leaves timestamps alone.
                config.Value = collectionSetting.SerializedValue?.ToString();
                config.ChangeDate = DateTime.Now;
            }
        }

        // save out the settings
        db.SaveChanges();
    }

    /// <summary>
    /// Name of the application whose settings are handled.
    /// </summary>
    public override string ApplicationName
    {
        get
        {
            return _AppName;
        }
        set
        {
            _AppName = value;
        }
    }
    private string? _AppName;
    #endregion
}
