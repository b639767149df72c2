/*
 * An attribute that carries four separate arrays of needed license modules, plus an InaktiveUser
 * flag.
 */
using System;

namespace Priletra.life
{
    public class LicenseData : Attribute
    {
        public Licensing.Modules[] NeededModule { get; set; }
        public Licensing.Modules[] TnNeededModule { get; set; }
        public Licensing.Modules[] MaNeededModule { get; set; }
        public Licensing.Modules[] MglNeededModule { get; set; }
        public bool InaktiveUser { get; set; }

    }
}
