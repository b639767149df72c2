/*
 * Builds the job portal page's display state from App.ClientDbSettings.JobPortalInterface, which
 * every name, flag and visibility property reads again on each access instead of caching. It also
 * holds a Jobnetzwerk record and a log collection for binding.
 */
using Raldero.Components.UI;
using Raldero.Components.Extensions;
using Priletra.life.data.EntityClasses;
using System.Collections.ObjectModel;
using System.Windows;

namespace Priletra.life;

public class JobportalPageViewModel : ViewModelBase
{
    private Jobnetzwerk _JobnetzwerkData;

    public ObservableCollection<JobnetzwerkLog> Übertragungsprotokoll { get; set; } = new();

	public JobportalPageViewModel() 
	{
	}

    public string Portalname
    {
        get
        {
            // Only the exact lowercase keys "jnw" and "renvaren" are recognised; any other value,
            // including null, yields a null name.
            switch (App.ClientDbSettings.JobPortalInterface)
            {
                case "jnw":
                    return "Jobnetzwerk";
                case "renvaren":
                    return "RenvaRen";
                default:
                    return null;    
            }
        }
    }

    /// <summary>
    /// Uses the same two keys as Portalname, but only the "jnw" name gains the article, so
    /// "renvaren" returns the bare name and any other value null.
    /// </summary>
    public string PortalnameWithArtikel
    {
        get
        {
            switch (App.ClientDbSettings.JobPortalInterface)
            {
                case "jnw":
                    return "das Jobnetzwerk";
                case "renvaren":
                    return "RenvaRen";
                default:
                    return null;
            }
        }
    }

    public bool IsJnw => App.ClientDbSettings.JobPortalInterface == "jnw";

    public bool IsRenvaren => App.ClientDbSettings.JobPortalInterface == "renvaren";

    /// <summary>
    /// These follow IsJnw and IsRenvaren, so for any other setting both get whatever ToVisibility
    /// maps false to.
    /// </summary>
    public Visibility JnwVisibility => IsJnw.ToVisibility();
    public Visibility RenvarenVisibility => IsRenvaren.ToVisibility();


    public Jobnetzwerk JobnetzwerkData
	{
		get { return _JobnetzwerkData; }
		set { 
			_JobnetzwerkData = value;
            // The property name is passed as a literal, so renaming JobnetzwerkData needs this
            // string changed too.
            Changed("JobnetzwerkData");
        }
	}


    protected override bool ChangeTrackingEnabled => false;
}
