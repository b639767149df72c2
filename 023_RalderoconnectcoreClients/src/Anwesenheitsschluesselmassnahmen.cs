namespace Raldero.connect.core.Clients
{
    using System;

    [Microsoft.OData.Client.Key("ID")]
    public class AnwesenheitsschluesselMassnahmen : Anwesenheitsschluessel
    {
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _AuftragID;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<bool> _Untermenue;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _AnwesenheitsschluesselID;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<bool> _IstUnterrichtSchlüssel;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<bool> _IstTätigkeitSchlüssel;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<bool> _IstAUBSchlüssel;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<bool> _IstUrlaubSchlüssel;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<bool> _IstAUBFolgeSchlüssel;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<bool> _IstAUBKindkrankSchlüssel;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Auftraege _Auftrag;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Anwesenheitsschluessel _Anwesenheitsschluessel;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static AnwesenheitsschluesselMassnahmen CreateAnwesenheitsschluesselMassnahmen(int ID, string symbol, string bezeichnung, string farbeHintergrund, string farbeVordergrund, Auftraege auftrag)
        {
            AnwesenheitsschluesselMassnahmen anwesenheitsschluesselMassnahmen = new AnwesenheitsschluesselMassnahmen();
            anwesenheitsschluesselMassnahmen.ID = ID;
            anwesenheitsschluesselMassnahmen.Symbol = symbol;
            anwesenheitsschluesselMassnahmen.Bezeichnung = bezeichnung;
            anwesenheitsschluesselMassnahmen.FarbeHintergrund = farbeHintergrund;
            anwesenheitsschluesselMassnahmen.FarbeVordergrund = farbeVordergrund;
            if (auftrag == null)
            {
                throw new ArgumentNullException("auftrag");
            }
            anwesenheitsschluesselMassnahmen.Auftrag = auftrag;
            return anwesenheitsschluesselMassnahmen;
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> AuftragID
        {
            get { return _AuftragID; }
            set { _AuftragID = value; }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<bool> Untermenue
        {
            get { return _Untermenue; }
            set { _Untermenue = value; }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> AnwesenheitsschluesselID
        {
            get { return _AnwesenheitsschluesselID; }
            set { _AnwesenheitsschluesselID = value; }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<bool> IstUnterrichtSchlüssel
        {
            get { return _IstUnterrichtSchlüssel; }
            set { _IstUnterrichtSchlüssel = value; }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<bool> IstTätigkeitSchlüssel
        {
            get { return _IstTätigkeitSchlüssel; }
            set { _IstTätigkeitSchlüssel = value; }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<bool> IstAUBSchlüssel
        {
            get { return _IstAUBSchlüssel; }
            set { _IstAUBSchlüssel = value; }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<bool> IstUrlaubSchlüssel
        {
            get { return _IstUrlaubSchlüssel; }
            set { _IstUrlaubSchlüssel = value; }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<bool> IstAUBFolgeSchlüssel
        {
            get { return _IstAUBFolgeSchlüssel; }
            set { _IstAUBFolgeSchlüssel = value; }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<bool> IstAUBKindkrankSchlüssel
        {
            get { return _IstAUBKindkrankSchlüssel; }
            set { _IstAUBKindkrankSchlüssel = value; }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage = "Auftrag is required.")]
        public virtual Auftraege Auftrag
        {
            get { return _Auftrag; }
            set { _Auftrag = value; }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Anwesenheitsschluessel Anwesenheitsschluessel
        {
            get { return _Anwesenheitsschluessel; }
            set { _Anwesenheitsschluessel = value; }
        }

        public AnwesenheitsschluesselMassnahmen()
        {
        }
    }

    public class AnwesenheitsschluesselMassnahmenSingle : Microsoft.OData.Client.DataServiceQuerySingle<AnwesenheitsschluesselMassnahmen>
    {
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private AuftraegeSingle _Auftrag;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private AnwesenheitsschluesselSingle _Anwesenheitsschluessel;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Zeiterfassungsarten> _Zeiterfassungsarten;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<AnwesenheitsschluesselMandanten> _AnwesenheitsschluesselMandanten;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<AnwesenheitsschluesselMassnahmen> _AnwesenheitsschluesselMassnahmen1;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private AnwesenheitsschluesselSummenSingle _Summen;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<AnwesenheitsschluesselVorlagen> _AnwesenheitsschluesselVorlagen;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<AnwesenheitTn> _AnwesenheitTn;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<AnwesenheitTn> _AnwesenheitTnSek;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<AnwesenheitTn> _AnwesenheitTnPlanung;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<AnwesenheitTn> _PlanungTnSek;

        public AnwesenheitsschluesselMassnahmenSingle(Microsoft.OData.Client.DataServiceContext context, string path)
            : base(context, path)
        {
        }

        public AnwesenheitsschluesselMassnahmenSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
            : base(context, path, isComposable)
        {
        }

        public AnwesenheitsschluesselMassnahmenSingle(Microsoft.OData.Client.DataServiceQuerySingle<AnwesenheitsschluesselMassnahmen> query)
            : base(query)
        {
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual AuftraegeSingle Auftrag
        {
            get
            {
                if (!IsComposable)
                {
                    throw new NotSupportedException("The previous function is not composable.");
                }
                if (_Auftrag == null)
                {
                    _Auftrag = new AuftraegeSingle(Context, GetPath("Auftrag"));
                }
                return _Auftrag;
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

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Zeiterfassungsarten> Zeiterfassungsarten
        {
            get
            {
                if (!IsComposable)
                {
                    throw new NotSupportedException("The previous function is not composable.");
                }
                if (_Zeiterfassungsarten == null)
                {
                    _Zeiterfassungsarten = Context.CreateQuery<Zeiterfassungsarten>(GetPath("Zeiterfassungsarten"));
                }
                return _Zeiterfassungsarten;
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<AnwesenheitsschluesselMandanten> AnwesenheitsschluesselMandanten
        {
            get
            {
                if (!IsComposable)
                {
                    throw new NotSupportedException("The previous function is not composable.");
                }
                if (_AnwesenheitsschluesselMandanten == null)
                {
                    _AnwesenheitsschluesselMandanten = Context.CreateQuery<AnwesenheitsschluesselMandanten>(GetPath("AnwesenheitsschluesselMandanten"));
                }
                return _AnwesenheitsschluesselMandanten;
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<AnwesenheitsschluesselMassnahmen> AnwesenheitsschluesselMassnahmen1
        {
            get
            {
                if (!IsComposable)
                {
                    throw new NotSupportedException("The previous function is not composable.");
                }
                if (_AnwesenheitsschluesselMassnahmen1 == null)
                {
                    _AnwesenheitsschluesselMassnahmen1 = Context.CreateQuery<AnwesenheitsschluesselMassnahmen>(GetPath("AnwesenheitsschluesselMassnahmen"));
                }
                return _AnwesenheitsschluesselMassnahmen1;
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual AnwesenheitsschluesselSummenSingle Summen
        {
            get
            {
                if (!IsComposable)
                {
                    throw new NotSupportedException("The previous function is not composable.");
                }
                if (_Summen == null)
                {
                    _Summen = new AnwesenheitsschluesselSummenSingle(Context, GetPath("Summen"));
                }
                return _Summen;
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<AnwesenheitsschluesselVorlagen> AnwesenheitsschluesselVorlagen
        {
            get
            {
                if (!IsComposable)
                {
                    throw new NotSupportedException("The previous function is not composable.");
                }
                if (_AnwesenheitsschluesselVorlagen == null)
                {
                    _AnwesenheitsschluesselVorlagen = Context.CreateQuery<AnwesenheitsschluesselVorlagen>(GetPath("AnwesenheitsschluesselVorlagen"));
                }
                return _AnwesenheitsschluesselVorlagen;
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<AnwesenheitTn> AnwesenheitTn
        {
            get
            {
                if (!IsComposable)
                {
                    throw new NotSupportedException("The previous function is not composable.");
                }
                if (_AnwesenheitTn == null)
                {
                    _AnwesenheitTn = Context.CreateQuery<AnwesenheitTn>(GetPath("AnwesenheitTn"));
                }
                return _AnwesenheitTn;
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<AnwesenheitTn> AnwesenheitTnSek
        {
            get
            {
                if (!IsComposable)
                {
                    throw new NotSupportedException("The previous function is not composable.");
                }
                if (_AnwesenheitTnSek == null)
                {
                    _AnwesenheitTnSek = Context.CreateQuery<AnwesenheitTn>(GetPath("AnwesenheitTnSek"));
                }
                return _AnwesenheitTnSek;
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<AnwesenheitTn> AnwesenheitTnPlanung
        {
            get
            {
                if (!IsComposable)
                {
                    throw new NotSupportedException("The previous function is not composable.");
                }
                if (_AnwesenheitTnPlanung == null)
                {
                    _AnwesenheitTnPlanung = Context.CreateQuery<AnwesenheitTn>(GetPath("AnwesenheitTnPlanung"));
                }
                return _AnwesenheitTnPlanung;
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<AnwesenheitTn> PlanungTnSek
        {
            get
            {
                if (!IsComposable)
                {
                    throw new NotSupportedException("The previous function is not composable.");
                }
                if (_PlanungTnSek == null)
                {
                    _PlanungTnSek = Context.CreateQuery<AnwesenheitTn>(GetPath("PlanungTnSek"));
                }
                return _PlanungTnSek;
            }
        }
    }
}
