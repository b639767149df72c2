using System.CodeDom.Compiler;
using Microsoft.OData.Client;

namespace Raldero.connect.core.Clients
{
    /// <summary>
    /// Typ mit Name und Zusatz
    /// </summary>
    public class BezeichnungTyp
    {
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Name;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Zusatz;

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Zusatz
        {
            get { return _Zusatz; }
            set { _Zusatz = value; }
        }

        public BezeichnungTyp()
        {
        }
    }
}
