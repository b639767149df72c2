using System;

namespace Raldero.Types.Attributes
{
    /// <summary>
    /// Display attribute with optional name and description. Group name and short name are set only
    /// as named properties, since no constructor takes them.
    /// </summary>
    public class Display2Attribute : Attribute
    {
        public Display2Attribute()
        {
        }

        public Display2Attribute(string name)
        {
            Name = name;
        }

        /// <summary>
        /// Two-argument form used where a label and an explanatory text belong together, as in the
        /// page modes.
        /// </summary>
        public Display2Attribute(string name, string description)
        {
            Name = name;
            Description = description;
        }

        public string Name { get; set; }

        /// <summary>
        /// fügt zu jedem Element ein Kürzel hinzu, wenn eine Gruppe ausgegeben wird. (Ausgabe: gruppe|kürzel)
        /// </summary>
        public string GroupName { get; set; }

        /// <summary>
        /// wird eine Gruppe ausgegeben, dann wird das Kürzel dem Element vorangestellt. (Ausgabe: kürzel|element?)
        /// </summary>
        public string ShortName { set; get; }

        public string? Description { set; get; }
    }

    public class PayAttribute : Attribute
    {
        /// <summary>
        /// Without an argument the extra condition is "1=1", which adds a condition that is always
        /// true, so the filter keeps every row.
        /// </summary>
        public PayAttribute(string additionalFilterCondition = "1=1")
        {
            AdditionalFilterCondition = additionalFilterCondition;
        }

        /// <summary>
        ///     zusätzliche Abfragebedingung (die Spaltennamen können wie folgt übergeben werden:
        ///     {Spaltenname})
        /// </summary>
        public string AdditionalFilterCondition { get; set; }

        /// <summary>
        ///     Spalte einer Objekt in der die Prüfung der Gültigkeit des Eintrags durchgeführt werden soll (z.B. BezID)
        /// </summary>
        public string EntityAbsicherung { get; set; } = "ID";
    }

    public class EnumIconAttribute : Attribute
    {
        /// <summary>
        /// Brush key defaults to "QlBlueDark" when a member names only the icon file.
        /// </summary>
        public EnumIconAttribute(string iconFile, string iconBrushRessourceKey = "QlBlueDark")
        {
            IconFile = iconFile;
            IconBrushRessourceKey = iconBrushRessourceKey;
        }

        public string IconFile
        {
            get;
            set;
        }

        public string IconBrushRessourceKey
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Marker attribute with no data. Its meaning lies wholly in the code that checks for it.
    /// </summary>
    public class EnumFilterAttribute : Attribute
    {
        public EnumFilterAttribute()
        {
        }
    }

    /// <summary>
    /// Marker attribute. Members carrying it are flagged to be left out wherever the enum values
    /// are listed.
    /// </summary>
    public class EnumExcludeAttribute : Attribute
    {
        public EnumExcludeAttribute()
        {
        }
    }
}
