/*
 * Attribute for fields, at most one per field, that carries icon display data: a template resource
 * key from the constructor, optional brush, background and tooltip values, and a size defaulting
 * to 16 by 16.
 */
using System;
using System.ComponentModel.DataAnnotations;

using System.Net.Http;
using System.Runtime.CompilerServices;

namespace Priletra.sdk.DataAccess
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]

    public class EnumIconAttribute : Attribute
    {
        public string TemplateRessourceKey { get; set; }
        public string IconBrushRessourceKey { get; set; }
        public string IconBackgroundRessourceKey { get; set; }

        public object IconToolTip { get; set; }
        public double IconWidth { get; set; } = 16;

        public double IconHeight { get; set; } = 16;


        public EnumIconAttribute(string TemplateRessourceKeyName)
        {
            this.TemplateRessourceKey = TemplateRessourceKeyName;
        }
    }
}
