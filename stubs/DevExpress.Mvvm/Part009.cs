// Stand-in for DevExpress.Mvvm, not served here: the enum source and layout serialization service that 009
// (Priletra.clip) uses. The enum source lists the enum's members; the service keeps the layout text it is given.
using System;
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.Mvvm
{
    public static class EnumSourceHelper
    {
        public static IEnumerable<EnumMemberInfo> GetEnumSource(Type enumType) =>
            Enum.GetValues(enumType).Cast<object>().Select(x => new EnumMemberInfo(Enum.GetName(enumType, x), null, x, null)).ToArray();
    }
}

namespace DevExpress.Mvvm.UI
{
    public interface ILayoutSerializationService
    {
        string Serialize();
        void Deserialize(string state);
    }

    public class LayoutSerializationService : ServiceBase, ILayoutSerializationService
    {
        private string State;

        /// <summary>The layout as it was when the service was attached.</summary>
        public string InitialState { get; private set; } = "";

        public string Serialize() => State ?? InitialState;

        public void Deserialize(string state) => State = state;
    }
}
