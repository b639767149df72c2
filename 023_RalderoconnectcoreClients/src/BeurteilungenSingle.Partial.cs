using System;
using System.CodeDom.Compiler;
using Microsoft.OData.Client;

namespace Raldero.connect.core.Clients
{
    public class BeurteilungenSingle : DataServiceQuerySingle<Beurteilungen>
    {
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private EreignisseSingle _AntwortEreignis;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private EreignisseSingle _Ereignis;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private DokumenteSingle _Dokument;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ZielvereinbarungenSingle _Zielvereinbarung;

        public BeurteilungenSingle(DataServiceContext context, string path)
            : base(context, path)
        {
        }

        public BeurteilungenSingle(DataServiceContext context, string path, bool isComposable)
            : base(context, path, isComposable)
        {
        }

        public BeurteilungenSingle(DataServiceQuerySingle<Beurteilungen> query)
            : base(query)
        {
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual EreignisseSingle AntwortEreignis
        {
            get
            {
                if (!IsComposable)
                {
                    throw new NotSupportedException("The previous function is not composable.");
                }
                if (_AntwortEreignis == null)
                {
                    _AntwortEreignis = new EreignisseSingle(Context, GetPath("AntwortEreignis"));
                }
                return _AntwortEreignis;
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual EreignisseSingle Ereignis
        {
            get
            {
                if (!IsComposable)
                {
                    throw new NotSupportedException("The previous function is not composable.");
                }
                if (_Ereignis == null)
                {
                    _Ereignis = new EreignisseSingle(Context, GetPath("Ereignis"));
                }
                return _Ereignis;
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual DokumenteSingle Dokument
        {
            get
            {
                if (!IsComposable)
                {
                    throw new NotSupportedException("The previous function is not composable.");
                }
                if (_Dokument == null)
                {
                    _Dokument = new DokumenteSingle(Context, GetPath("Dokument"));
                }
                return _Dokument;
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual ZielvereinbarungenSingle Zielvereinbarung
        {
            get
            {
                if (!IsComposable)
                {
                    throw new NotSupportedException("The previous function is not composable.");
                }
                if (_Zielvereinbarung == null)
                {
                    _Zielvereinbarung = new ZielvereinbarungenSingle(Context, GetPath("Zielvereinbarung"));
                }
                return _Zielvereinbarung;
            }
        }
    }
}
