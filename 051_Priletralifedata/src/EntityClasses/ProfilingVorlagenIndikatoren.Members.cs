using System.Collections.Generic;

namespace Priletra.life.data.EntityClasses
{
    public partial class ProfilingVorlagenIndikatoren
    {
        /// <summary>
        /// Creates the collections of the class, so a new instance never exposes a null list.
        /// </summary>
        private void InitClassMembers()
        {
            this.ProfilingTnWerte = new List<ProfilingTnWerte>();
            this.ProfilingVorlagenFormulareIndikatoren = new List<ProfilingVorlagenFormulareIndikatoren>();
        }
    }
}
