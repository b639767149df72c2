/*
 * Text module held in this object's inherited fields, sent to the server under the "/Qualliterm"
 * path of its MandantAccess URL with the Datenbank proxy and token. UpdateTextBausteinAsync posts
 * the object and, on success, adopts the server's KategorieID, Text, TextFormated and Titel where
 * they differ, returning in Result only the previous local values of the changed fields.
 * RemoveTextBausteinAsync posts the same body and returns the response as is. MandantAccess must
 * be set first, since Datenbank is null without it.
 */
using Priletra.sdk.DataAccess.Models.Priletra.text;
using Priletra.sdk.DataAccess.Models.ResponseModels;
using System;
using System.Linq;
using System.Threading;

namespace Priletra.sdk.DataAccess
{
    public class TextbausteinAccess : TextbausteinModel, BaseAccess
    {
        MandantAccess _MandantAccess;
        public MandantAccess MandantAccess
        {
            set { _MandantAccess = value; }
            get { return _MandantAccess; }
        }

        public DatenbankAccess Datenbank => _MandantAccess?.Datenbank;

        public string ApiUrl => _MandantAccess?.ApiUrl + "/Qualliterm";

        public SingleResponseModel<TextbausteinModel> UpdateTextBaustein() => SyncAsync.RunSync(() => UpdateTextBausteinAsync(CancellationToken.None));
        public async System.Threading.Tasks.Task<SingleResponseModel<TextbausteinModel>> UpdateTextBausteinAsync(CancellationToken CancelToken)
        {
            SingleResponseModel<TextbausteinModel> rtn = null;
            var Response = await Essentials.ApiRequestAsJson<string>(Datenbank.Connector.Proxy, ApiUrl + "/UpdateTextbaustein", Datenbank.Token, Essentials.Method._POST, Essentials.Upcast<TextbausteinModel, TextbausteinAccess>(this), CancelToken);
            Essentials.TryDeserializeResponse(Convert.ToString(Response), out rtn);

            if (!rtn.OK) return rtn;

            #region --- möglicherweise geänderte Informationen übernehmen
            // ToArray copies, so sorting below leaves the model's own lists in their order, and
            // both KategorieID lists must be non-null.
            var KatTest = KategorieID.ToArray();
            var KatTestNew = rtn.Result.KategorieID.ToArray();

            // Collects the old local value of each field the server changed, and the others stay
            // default.
            var x = new TextbausteinModel();

            Array.Sort(KatTest);
            Array.Sort(KatTestNew);

            // The comparison ignores order: local {3,1} and server {1,3} both sort to {1,3}, so
            // KategorieID counts as unchanged.
            if (!KatTest.SequenceEqual(KatTestNew))
            {
                x.KategorieID = KategorieID;
                KategorieID = rtn.Result.KategorieID;
            }

            if (Text != rtn.Result.Text)
            {
                x.Text = Text;
                Text = Convert.ToString(rtn.Result.Text);
            }

            if (TextFormated != rtn.Result.TextFormated)
            {
                x.TextFormated = TextFormated;
                TextFormated = Convert.ToString(rtn.Result.TextFormated);
            }

            if (Titel != rtn.Result.Titel)
            {
                x.Titel = Titel;
                Titel = Convert.ToString(rtn.Result.Titel);
            }

            // The caller sees what changed locally, not the server's model.
            rtn.Result = x;
            #endregion

            return rtn;
        }

        public ResponseModel RemoveTextBaustein() => SyncAsync.RunSync(() => RemoveTextBausteinAsync(CancellationToken.None));
        public async System.Threading.Tasks.Task<ResponseModel> RemoveTextBausteinAsync(CancellationToken CancelToken)
        {
            ResponseModel rtn = null;

            var Response = await Essentials.ApiRequestAsJson<string>(Datenbank.Connector.Proxy, ApiUrl + "/RemoveTextBauStein", Datenbank.Token, Essentials.Method._POST, Essentials.Upcast<TextbausteinModel, TextbausteinAccess>(this), CancelToken);
            Essentials.TryDeserializeResponse(Convert.ToString(Response), out rtn);

            return rtn;
        }
    }

}
