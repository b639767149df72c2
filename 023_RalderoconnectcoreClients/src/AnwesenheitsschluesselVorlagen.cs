namespace Raldero.connect.core.Clients
{
    using System;

    [Microsoft.OData.Client.Key("ID")]
    public class AnwesenheitsschluesselVorlagen : Microsoft.OData.Client.BaseEntityType
    {
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _AuftragstypID;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _AnwesenheitsschluesselID;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _Reihenfolge;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<bool> _Untermenue;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Eigenschaften;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private AuftraegeTypen _Auftragstyp;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Anwesenheitsschluessel _Anwesenheitsschluessel;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static AnwesenheitsschluesselVorlagen CreateAnwesenheitsschluesselVorlagen(int ID, int anwesenheitsschluesselID, AuftraegeTypen auftragstyp, Anwesenheitsschluessel anwesenheitsschluessel)
        {
            AnwesenheitsschluesselVorlagen anwesenheitsschluesselVorlagen = new AnwesenheitsschluesselVorlagen();
            anwesenheitsschluesselVorlagen.ID = ID;
            anwesenheitsschluesselVorlagen.AnwesenheitsschluesselID = anwesenheitsschluesselID;
            if (auftragstyp == null)
            {
                throw new ArgumentNullException("auftragstyp");
            }
            anwesenheitsschluesselVorlagen.Auftragstyp = auftragstyp;
            if (anwesenheitsschluessel == null)
            {
                throw new ArgumentNullException("anwesenheitsschluessel");
            }
            anwesenheitsschluesselVorlagen.Anwesenheitsschluessel = anwesenheitsschluessel;
            return anwesenheitsschluesselVorlagen;
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "ID is required.")]
        public virtual int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> AuftragstypID
        {
            get { return _AuftragstypID; }
            set { _AuftragstypID = value; }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "AnwesenheitsschluesselID is required.")]
        public virtual int AnwesenheitsschluesselID
        {
            get { return _AnwesenheitsschluesselID; }
            set { _AnwesenheitsschluesselID = value; }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> Reihenfolge
        {
            get { return _Reihenfolge; }
            set { _Reihenfolge = value; }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<bool> Untermenue
        {
            get { return _Untermenue; }
            set { _Untermenue = value; }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Eigenschaften
        {
            get { return _Eigenschaften; }
            set { _Eigenschaften = value; }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "Auftragstyp is required.")]
        public virtual AuftraegeTypen Auftragstyp
        {
            get { return _Auftragstyp; }
            set { _Auftragstyp = value; }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "Anwesenheitsschluessel is required.")]
        public virtual Anwesenheitsschluessel Anwesenheitsschluessel
        {
            get { return _Anwesenheitsschluessel; }
            set { _Anwesenheitsschluessel = value; }
        }

        public AnwesenheitsschluesselVorlagen()
        {
        }
    }

    public class AnwesenheitsschluesselVorlagenSingle : Microsoft.OData.Client.DataServiceQuerySingle<AnwesenheitsschluesselVorlagen>
    {
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private AuftraegeTypenSingle _Auftragstyp;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private AnwesenheitsschluesselSingle _Anwesenheitsschluessel;

        public AnwesenheitsschluesselVorlagenSingle(Microsoft.OData.Client.DataServiceContext context, string path)
            : base(context, path)
        {
        }

        public AnwesenheitsschluesselVorlagenSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
            : base(context, path, isComposable)
        {
        }

        public AnwesenheitsschluesselVorlagenSingle(Microsoft.OData.Client.DataServiceQuerySingle<AnwesenheitsschluesselVorlagen> query)
            : base(query)
        {
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual AuftraegeTypenSingle Auftragstyp
        {
            get
            {
                if (!IsComposable)
                {
                    throw new NotSupportedException("The previous function is not composable.");
                }
                if (_Auftragstyp == null)
                {
                    _Auftragstyp = new AuftraegeTypenSingle(Context, GetPath("Auftragstyp"));
                }
                return _Auftragstyp;
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual AnwesenheitsschluesselSingle Anwesenheitsschluessel
        {
            get
            {
                if (!IsComposable)
                {
                    throw new NotSupportedException("The previous function is not composable.");
                }
                if (_Anwesenheitsschluessel == null)
                {
                    _Anwesenheitsschluessel = new AnwesenheitsschluesselSingle(Context, GetPath("Anwesenheitsschluessel"));
                }
                return _Anwesenheitsschluessel;
            }
        }
    }
}
