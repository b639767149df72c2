namespace Raldero.connect.core.Clients
{
    using System;

    [Microsoft.OData.Client.Key("ID")]
    public class AnwesenheitsschluesselSummen : Microsoft.OData.Client.BaseEntityType
    {
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Summe;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Bezeichnung;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Eigenschaften;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static AnwesenheitsschluesselSummen CreateAnwesenheitsschluesselSummen(int ID, string summe)
        {
            AnwesenheitsschluesselSummen anwesenheitsschluesselSummen = new AnwesenheitsschluesselSummen();
            anwesenheitsschluesselSummen.ID = ID;
            anwesenheitsschluesselSummen.Summe = summe;
            return anwesenheitsschluesselSummen;
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "ID is required.")]
        public virtual int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "Summe is required.")]
        public virtual string Summe
        {
            get { return _Summe; }
            set { _Summe = value; }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Bezeichnung
        {
            get { return _Bezeichnung; }
            set { _Bezeichnung = value; }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Eigenschaften
        {
            get { return _Eigenschaften; }
            set { _Eigenschaften = value; }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Anwesenheitsschluessel> Anwesenheitsschluessel
        {
            get { return _Anwesenheitsschluessel; }
            set { _Anwesenheitsschluessel = value; }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<Anwesenheitsschluessel> _Anwesenheitsschluessel = new System.Collections.ObjectModel.Collection<Anwesenheitsschluessel>();

        public AnwesenheitsschluesselSummen()
        {
        }
    }

    public class AnwesenheitsschluesselSummenSingle : Microsoft.OData.Client.DataServiceQuerySingle<AnwesenheitsschluesselSummen>
    {
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Anwesenheitsschluessel> _Anwesenheitsschluessel;

        public AnwesenheitsschluesselSummenSingle(Microsoft.OData.Client.DataServiceContext context, string path)
            : base(context, path)
        {
        }

        public AnwesenheitsschluesselSummenSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
            : base(context, path, isComposable)
        {
        }

        public AnwesenheitsschluesselSummenSingle(Microsoft.OData.Client.DataServiceQuerySingle<AnwesenheitsschluesselSummen> query)
            : base(query)
        {
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Anwesenheitsschluessel> Anwesenheitsschluessel
        {
            get
            {
                if (!IsComposable)
                {
                    throw new NotSupportedException("The previous function is not composable.");
                }
                if (_Anwesenheitsschluessel == null)
                {
                    _Anwesenheitsschluessel = Context.CreateQuery<Anwesenheitsschluessel>(GetPath("Anwesenheitsschluessel"));
                }
                return _Anwesenheitsschluessel;
            }
        }
    }
}
