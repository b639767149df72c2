/*
 * Shows a VersionType as dotted text and writes edited text back into the same instance.
 */
using Raldero.Components.UI;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life;

public class VersionControlViewmodel : ViewModelBase
{
    private VersionType _Version { get; set; }

    public VersionType Version
    {
        get => _Version;
        set
        {
            // Both notifications are raised because VersionText is derived from Version.
            _Version = value;
            Changed(nameof(Version));
            Changed(nameof(VersionText));
        }
    }

    public string VersionText
    {
        get
        {
            // A missing version is shown as an ellipsis.
            if (Version == null)
                return "…";
            return Version.Major + "." + Version.Minor + "." + Version.Build + "." + Version.Revision;
        }
        set
        {
            // Up to four dot-separated parts fill Major, Minor, Build and Revision in that order.
            // Parts that cannot be parsed become 0 and extra parts are ignored. For example,
            // "2.x.5" sets 2, 0 and 5 and leaves Revision unchanged. Version must not be null
            // here.
            var Numbers = value.Split(".");
            var i = 0;
            foreach (var n in Numbers)
            {
                var ni = 0;
                int.TryParse(n, out ni);
                if (i == 0)
                    Version.Major = ni;
                else if (i == 1)
                    Version.Minor = ni;
                else if (i == 2)
                    Version.Build = ni;
                else if (i == 3)
                    Version.Revision = ni;
                i++;
            }

            Changed(nameof(VersionText));
        }
    }

    protected override bool ChangeTrackingEnabled => false;
}
