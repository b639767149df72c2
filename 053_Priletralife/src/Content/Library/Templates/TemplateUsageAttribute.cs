using System;
using System.Linq;

namespace Priletra.life.Content.Library.Templates
{
    /// <summary>
    /// Mittels dieses Attributes kann man Enums markieren, die festlegen, für welche Vorlagen sich eine Eigenschaft eignet.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class TemplateUsageAttribute
    :Attribute
    {

        #region Konstruktoren
        /// <summary>
        /// With no arguments _Types is an empty array and ContainsType is always false.
        /// </summary>
        public TemplateUsageAttribute(params TemplateType[] Types)
        {
            this._Types = Types;
        }
        #endregion

        #region Felder
        private TemplateType[] _Types;
        #endregion

        #region Methoden

        public bool ContainsType(TemplateType templateType)
        {
            return _Types.Contains(templateType);
        }
        #endregion

    }
}
