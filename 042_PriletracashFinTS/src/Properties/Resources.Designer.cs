namespace Priletra.cash.fints.Properties
{

    using System;


    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um einen Member hinzuzufügen oder zu entfernen, bearbeiten Sie die .ResX-Datei und führen Sie dann ResGen
    // mit der Option /str erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    public partial class Resources
    {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources()
        {
        }

        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Priletra.cash.fints.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Überschreibt die CurrentUICulture-Eigenschaft des aktuellen Threads für alle
        ///   Ressourcenzuordnungen, die diese stark typisierte Ressourcenklasse verwenden.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Sucht eine Symbolressource vom Typ System.Drawing.Icon.
        /// </summary>
        public static global::System.Drawing.Icon Bullet
        {
            get
            {
                object obj = ResourceManager.GetObject("Bullet", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine Symbolressource vom Typ System.Drawing.Icon.
        /// </summary>
        public static global::System.Drawing.Icon Critical
        {
            get
            {
                object obj = ResourceManager.GetObject("Critical", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine Symbolressource vom Typ System.Drawing.Icon.
        /// </summary>
        public static global::System.Drawing.Icon FinAdmin
        {
            get
            {
                object obj = ResourceManager.GetObject("FinAdmin", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine Byte[]-Ressource.
        /// </summary>
        public static byte[] FinBanks
        {
            get
            {
                object obj = ResourceManager.GetObject("FinBanks", resourceCulture);
                return ((byte[])(obj));
            }
        }

        /// <summary>
        ///   Sucht eine Symbolressource vom Typ System.Drawing.Icon.
        /// </summary>
        public static global::System.Drawing.Icon FinDocketForm
        {
            get
            {
                object obj = ResourceManager.GetObject("FinDocketForm", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine Byte[]-Ressource.
        /// </summary>
        public static byte[] FinLicense
        {
            get
            {
                object obj = ResourceManager.GetObject("FinLicense", resourceCulture);
                return ((byte[])(obj));
            }
        }

        /// <summary>
        ///   Sucht eine Symbolressource vom Typ System.Drawing.Icon.
        /// </summary>
        public static global::System.Drawing.Icon FinTraceForm
        {
            get
            {
                object obj = ResourceManager.GetObject("FinTraceForm", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine Symbolressource vom Typ System.Drawing.Icon.
        /// </summary>
        public static global::System.Drawing.Icon HbciCard
        {
            get
            {
                object obj = ResourceManager.GetObject("HbciCard", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine Symbolressource vom Typ System.Drawing.Icon.
        /// </summary>
        public static global::System.Drawing.Icon Info
        {
            get
            {
                object obj = ResourceManager.GetObject("Info", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine Byte[]-Ressource.
        /// </summary>
        public static byte[] IniLetter
        {
            get
            {
                object obj = ResourceManager.GetObject("IniLetter", resourceCulture);
                return ((byte[])(obj));
            }
        }

        /// <summary>
        ///   Sucht eine Symbolressource vom Typ System.Drawing.Icon.
        /// </summary>
        public static global::System.Drawing.Icon Interval
        {
            get
            {
                object obj = ResourceManager.GetObject("Interval", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine Symbolressource vom Typ System.Drawing.Icon.
        /// </summary>
        public static global::System.Drawing.Icon RdhFile
        {
            get
            {
                object obj = ResourceManager.GetObject("RdhFile", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine Symbolressource vom Typ System.Drawing.Icon.
        /// </summary>
        public static global::System.Drawing.Icon RdhKey
        {
            get
            {
                object obj = ResourceManager.GetObject("RdhKey", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine Symbolressource vom Typ System.Drawing.Icon.
        /// </summary>
        public static global::System.Drawing.Icon Rotate
        {
            get
            {
                object obj = ResourceManager.GetObject("Rotate", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine Symbolressource vom Typ System.Drawing.Icon.
        /// </summary>
        public static global::System.Drawing.Icon Success
        {
            get
            {
                object obj = ResourceManager.GetObject("Success", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine Symbolressource vom Typ System.Drawing.Icon.
        /// </summary>
        public static global::System.Drawing.Icon TanList
        {
            get
            {
                object obj = ResourceManager.GetObject("TanList", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }

        /// <summary>
        ///   Sucht eine Symbolressource vom Typ System.Drawing.Icon.
        /// </summary>
        public static global::System.Drawing.Icon Warning
        {
            get
            {
                object obj = ResourceManager.GetObject("Warning", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
    }
}
