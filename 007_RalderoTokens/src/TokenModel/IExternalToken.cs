/*
 * Contract for tokens that asynchronously load data for a primary key and expose that key and its
 * kind.
 */
using System.Threading.Tasks;
using Raldero.Types.Attributes;

namespace Raldero.Tokens.TokenModel
{
    public interface IExternalToken
    {
        Task LoadData(object PrimaryKey);
        object PrimaryKey { get; }
        [DontShowInReport]
        Raldero.Tokens.ReferenceType PrimaryKeyType { get; set; }
    }
}
