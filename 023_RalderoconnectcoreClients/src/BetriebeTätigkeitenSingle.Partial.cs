using System;
using System.CodeDom.Compiler;
using Microsoft.OData.Client;

namespace Raldero.connect.core.Clients
{
    public class BetriebeTätigkeitenSingle : DataServiceQuerySingle<BetriebeTätigkeiten>
    {
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private BetriebeSingle _Betrieb;

        public BetriebeTätigkeitenSingle(DataServiceContext context, string path)
            : base(context, path)
        {
        }

        public BetriebeTätigkeitenSingle(DataServiceContext context, string path, bool isComposable)
            : base(context, path, isComposable)
        {
        }

        public BetriebeTätigkeitenSingle(DataServiceQuerySingle<BetriebeTätigkeiten> query)
            : base(query)
        {
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual BetriebeSingle Betrieb
        {
            get
            {
                if (!IsComposable)
                {
                    throw new NotSupportedException("The previous function is not composable.");
                }
                if (_Betrieb == null)
                {
                    _Betrieb = new BetriebeSingle(Context, GetPath("Betrieb"));
                }
                return _Betrieb;
            }
        }
    }
}
