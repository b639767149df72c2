/*
 * Names the profiling edit state: nothing, the profile, or a form.
 */
#nullable enable

namespace Priletra.life.Content.Doku.Profiling.Models
{
    public enum ProfilingProfileEditModes
    {
        None,
        Profile,
        Form
    }
}
