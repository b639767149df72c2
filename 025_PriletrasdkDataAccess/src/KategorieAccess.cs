/*
 * Sends a text module category, held in this object's own inherited fields, to the server under
 * the "/Qualliterm" path of the MandantAccess API URL, using the Datenbank proxy and token. The
 * update call posts the object and, on success, takes over the server's values for ParentID,
 * MandantID, Name and Color, handing back in Result only the local values those fields had before.
 * The remove call posts the same body and returns the response unchanged. Each synchronous method
 * runs its async twin through SyncAsync.RunSync with no cancellation.
 */
using Priletra.sdk.DataAccess.Models.Common;
using Priletra.sdk.DataAccess.Models.Priletra.text;
using Priletra.sdk.DataAccess.Models.Priletra.text.RequestModels;
using Priletra.sdk.DataAccess.Models.ResponseModels;
using System;
using System.Threading;

namespace Priletra.sdk.DataAccess
{
    public class KategorieAccess : TextbausteinKategorieModel, BaseAccess
    {
        MandantAccess _MandantAccess;
        public MandantAccess MandantAccess
        {
            set { _MandantAccess = value; }
            get { return _MandantAccess; }
        }

        /// <summary>
        /// Null while no MandantAccess is set, so both requests need MandantAccess assigned first.
        /// </summary>
        public DatenbankAccess Datenbank => _MandantAccess?.Datenbank;

        /// <summary>
        /// With no MandantAccess the null concatenates as an empty string, leaving just
        /// "/Qualliterm".
        /// </summary>
        public string ApiUrl => _MandantAccess?.ApiUrl + "/Qualliterm";

        public SingleResponseModel<TextbausteinKategorieModel> UpdateTextBausteinKategorie() => SyncAsync.RunSync(() => UpdateTextBausteinKategorieAsync(CancellationToken.None));
        public async System.Threading.Tasks.Task<SingleResponseModel<TextbausteinKategorieModel>> UpdateTextBausteinKategorieAsync(CancellationToken CancelToken)
        {
            SingleResponseModel<TextbausteinKategorieModel> rtn = null;
            var Response = await Essentials.ApiRequestAsJson<string>(Datenbank.Connector.Proxy, ApiUrl + "/UpdateTextBausteinKategorie", Datenbank.Token, Essentials.Method._POST, Essentials.Upcast<TextbausteinKategorieModel, KategorieAccess>(this), CancelToken);
            Essentials.TryDeserializeResponse(Convert.ToString(Response),out rtn);

            if (!rtn.OK) return rtn;

            #region --- möglicherweise geänderte Informationen übernehmen
            // x gathers the pre-update local value of each field the server changed, and unchanged
            // fields stay at their defaults. Example: local Name "A" and server Name "B" leave
            // this.Name as "B" and x.Name as "A".
            var x = new TextbausteinKategorieModel();

            if (ParentID != rtn.Result.ParentID)
            {
                x.ParentID = ParentID;
                ParentID = rtn.Result.ParentID;
            }

            if (MandantID != rtn.Result.MandantID)
            {
                x.MandantID = MandantID;
                MandantID = rtn.Result.MandantID;
            }

            if (Name != rtn.Result.Name)
            {
                x.Name = Name;
                Name = Convert.ToString(rtn.Result.Name);
            }
            if(Color != rtn.Result.Color)
            {
                x.Color = Color;
                Color = Convert.ToString(rtn.Result.Color);
            }

            rtn.Result = x;
            #endregion

            return rtn;
        }

        public ResponseModel RemoveKategorie() => SyncAsync.RunSync(() => RemoveKategorieAsync(CancellationToken.None));
        public async System.Threading.Tasks.Task<ResponseModel> RemoveKategorieAsync(CancellationToken CancelToken)
        {
            ResponseModel rtn = null;

            var Response = await Essentials.ApiRequestAsJson<string>(Datenbank.Connector.Proxy, ApiUrl + "/RemoveTextBausteinKategorie", Datenbank.Token, Essentials.Method._POST, Essentials.Upcast<TextbausteinKategorieModel, KategorieAccess>(this), CancelToken);
            Essentials.TryDeserializeResponse(Convert.ToString(Response) ,out rtn);

            return rtn;
        }
    }
}
