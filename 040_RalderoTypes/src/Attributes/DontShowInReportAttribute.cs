using System;

namespace Raldero.Types.Attributes
{

    /// <summary>
    /// Using this attribute an object/propertytype can be set to not display any information in reports or documents for indentification perposes (eg. Klientennummer)
    /// </summary>
    public class DontShowInReportAttribute : Attribute
    {
        /// <summary>
        /// The attribute carries no data, so only its presence on a type or member matters.
        /// </summary>
        public DontShowInReportAttribute()
        {

        }
    }
}
