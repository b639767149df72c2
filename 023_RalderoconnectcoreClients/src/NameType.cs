using Raldero.connect.core.Clients;

namespace Raldero.connect.core.Clients {
    public class NameType : System.IComparable<NameType> {
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Anrede;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Nachname;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Titel;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Vorname;

        /// <summary>
        /// Name Format Enumeration
        /// </summary>
        public enum NameFormat {
            [System.ComponentModel.Description("Vorname Nachname")]
            VornameNachname = 0,
            [System.ComponentModel.Description("Nachname, Vorname")]
            NachnameVorname = 1,
            [System.ComponentModel.Description("Titel Vorname Nachname")]
            TitelVornameNachname = 2,
            [System.ComponentModel.Description("Anrede Nachname")]
            AnredeNachname = 3,
            [System.ComponentModel.Description("Anrede Vorname Nachname")]
            AnredeVornameNachname = 4,
            [System.ComponentModel.Description("Anrede oder Titel Nachname")]
            AnredeTitelNachname = 5
        }

        /// <summary>
        /// There are no comments for Property Anrede in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Anrede {
            get {
                return this._Anrede;
            }
            set {
                this._Anrede = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Nachname in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Nachname {
            get {
                return this._Nachname;
            }
            set {
                this._Nachname = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Titel in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Titel {
            get {
                return this._Titel;
            }
            set {
                this._Titel = value;
            }
        }

        /// <summary>
        /// There are no comments for Property Vorname in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Vorname {
            get {
                return this._Vorname;
            }
            set {
                this._Vorname = value;
            }
        }

        public override string ToString()
        {
            if (string.IsNullOrEmpty(Nachname) && string.IsNullOrEmpty(Vorname))
            {
                return "";
            }
            if (Titel == "Fall")
            {
                return (Nachname + Vorname).Trim();
            }
            return $"{Titel} {Vorname} {Nachname}".Replace("  "," ").Trim();
        }

        public string ToString(NameFormat Format)
        {
            if (string.IsNullOrEmpty(Nachname) && string.IsNullOrEmpty(Vorname))
            {
                return "";
            }
            if (Titel == "Fall")
            {
                return (Nachname + Vorname).Trim();
            }
            switch (Format)
            {
                case NameFormat.VornameNachname:
                    return $"{Vorname} {Nachname}".Trim();
                case NameFormat.NachnameVorname:
                    if (string.IsNullOrEmpty(Nachname) && string.IsNullOrEmpty(Vorname))
                    {
                        return string.Empty;
                    }
                    else if (!string.IsNullOrWhiteSpace(Nachname))
                    {
                        return !string.IsNullOrWhiteSpace(Vorname) ? $"{Nachname}, {Vorname}".Trim() : $"{Nachname}".Trim();
                    }
                    return $"{Vorname}".Trim();
                case NameFormat.TitelVornameNachname:
                    return $"{ToString()}";
                case NameFormat.AnredeTitelNachname:
                    return $"{(string.IsNullOrWhiteSpace(Titel) ? Anrede : Titel)} {Nachname}".Trim();
                case NameFormat.AnredeNachname:
                    return $"{Anrede} {Nachname}".Trim();
                case NameFormat.AnredeVornameNachname:
                    return $"{Anrede} {$"{Vorname} {Nachname}".Trim()}".Trim();
                default:
                    return null;
            }
        }

        public int CompareTo(NameType otherName)
        {
            int comp = string.Compare(Nachname, otherName.Nachname);
            if (comp == 0)
            {
                comp = string.Compare(Vorname, otherName.Vorname);
            }
            return comp;
        }
    }
}
