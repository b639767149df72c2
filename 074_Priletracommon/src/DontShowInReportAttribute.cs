/*
 * Declares an attribute with no properties or arguments, so applying it carries nothing beyond its
 * presence.
 */
using System;

namespace Priletra.common
{
    public class DontShowInReportAttribute : Attribute
    {
        public DontShowInReportAttribute()
        {
        }
    }
}
