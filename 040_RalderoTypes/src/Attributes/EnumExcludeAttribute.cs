/*
 * Marker attribute without data; only its presence on a target matters.
 */
using System;

namespace Raldero.Types.Attributes
{
    public class EnumExcludeAttribute : Attribute
    {
        public EnumExcludeAttribute()
        {
            
        }
    }
    
}
