/*
 * Client-side handle for one tenant record that sends requests to tenant-scoped URLs built from
 * the owning DatenbankAccess and then attaches itself to the returned access objects, so they can
 * build their own URLs and reuse its credentials. Most operations come as a pair: a blocking
 * method that runs the async one through SyncAsync.RunSync, and an async method that sends a
 * request model through Essentials.ApiRequestAsJson with the database's proxy and token, then
 * deserializes the reply into a response model. Datenbank must be set before any request, because
 * the URL, proxy and token all come from it. Reload refreshes this object's fields from the
 * database's tenant list. GetRessourcenZuweisungenAsync makes a second, batched request so that
 * resources can be joined onto the allocations.
 */
using Newtonsoft.Json;
using Priletra.sdk.DataAccess.Models.Common;
using Priletra.sdk.DataAccess.Models.Priletra.life.Models;
using Priletra.sdk.DataAccess.Models.Priletra.life.RequestModels;
using Priletra.sdk.DataAccess.Models.Priletra.text;
using Priletra.sdk.DataAccess.Models.Priletra.text.RequestModels;
using Priletra.sdk.DataAccess.Models.RequestModels;
using Priletra.sdk.DataAccess.Models.Ressourcen.RequestModels;
using Priletra.sdk.DataAccess.Models.Ressources.Models;
using Priletra.sdk.DataAccess.Models.ResponseModels;
using Priletra.sdk.DataAccess.Models.ValueTypes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Priletra.sdk.DataAccess
{
    public class MandantAccess: Models.Priletra.life.Models.MandantModel, BaseAccess
    {
        #region Properties

        /// <summary>
        /// Owning database connection. ApiUrl, Connector.Proxy and Token are read from it on every
        /// request.
        /// </summary>
        private DatenbankAccess _Datenbank { get; set; }
        public string ApiUrl
        {
            get
            {
                // Example: a database URL "B/" and ID 7 give "B/Mandant/7/". The result ends with
                // a slash, so suffixes such as "GetZuweisungen" can be appended directly.
                return $"{_Datenbank.ApiUrl}Mandant/{ID}/";
            }
        }

        public DatenbankAccess Datenbank
        {
            get
            {
                return _Datenbank;
            }
            set
            {
                _Datenbank = value;
            }
        }
        #endregion Properties
        #region Methods
        /// <summary>
        /// An empty Bezeichnung is passed on as the filter. The default token means the call cannot
        /// be cancelled.
        /// </summary>
        public MultiResponseModel<AuftragAccess> GetAufträge(string Bezeichnung = "")
        {
            return SyncAsync.RunSync(() => GetAufträgeAsync(Bezeichnung, default(CancellationToken)));
        }
        public async Task<MultiResponseModel<AuftragAccess>> GetAufträgeAsync(string Bezeichnung, CancellationToken CancelToken)
        {
            var Models = new AufträgeRequestModel()
            {
                Bezeichnung = Bezeichnung,
                RequestedFields = AufträgeRequestModel.Fields.Standard
            };

            MultiResponseModel<AuftragAccess> Response = null;
            // Posts the filter, asking for the Standard field set; the raw reply is converted to a
            // string and deserialized into Response.
            Essentials.TryDeserializeResponse(Convert.ToString(await Essentials.ApiRequestAsJson<string>(_Datenbank.Connector.Proxy, ApiUrl + "/GetAuftraege", Datenbank.Token, Essentials.Method._POST, Models, CancelToken)), out Response);

            if (Response.Count > 0)
            {
                // The back-reference lets each order reach this tenant's URL and token for its own
                // requests.
                foreach (AuftragAccess Item in Response)
                {
                    Item.Mandant = this;
                }
            }

            return Response;
        }

        public ErrorCodes Reload()
        {
            return SyncAsync.RunSync(() => ReloadAsync());
        }
        public async Task<ErrorCodes> ReloadAsync()
        {
            // Without a database or token, the method returns None without contacting the server,
            // so this object's fields stay unchanged; a None result does not prove that a refresh
            // took place.
            if (Datenbank == null || Datenbank.Token == null)
            {
                return ErrorCodes.None;
            }

            // Fetches the full tenant list and then picks this tenant by ID.
            var Response = await Datenbank.GetMandantenAsync(CancellationToken.None);
            if(Response == null || !Response.OK)
            {
                // A missing response maps to NoSuchEntry; otherwise the server's own error code is
                // passed through.
                return Response == null ? ErrorCodes.NoSuchEntry : Response.ErrorCode;
            }

            // If no tenant in the list has this ID, for example because it is no longer visible
            // with this token, the result is NoSuchEntry.
            var Item = Response.Where(obj => obj.ID.Equals(this.ID)).FirstOrDefault();
            if (Item == null)
            {
                return ErrorCodes.NoSuchEntry;
            }

            // Only these four fields are copied from the fresh entry.
            this.ID = Item.ID;
            this.Name = Item.Name;
            this.Unternehmensbezeichnung = Item.Unternehmensbezeichnung;
            this.IstBieterGemeinschaft = Item.IstBieterGemeinschaft;
            // On success this is the error code carried by the OK list response.
            return Response.ErrorCode;
        }
        public MultiResponseModel<TeilnehmerGruppeAccess> GetTnGruppen(TeilnehmerGruppenRequestModel Model = null)
        {
            return SyncAsync.RunSync(() => GetTnGruppenAsync(Model, default(CancellationToken)));
        }
        public async Task<MultiResponseModel<TeilnehmerGruppeAccess>> GetTnGruppenAsync(TeilnehmerGruppenRequestModel Model, CancellationToken CancelToken)
        {
            // Gruppenart is always forced to Teilnehmer. A model supplied by the caller is changed
            // in place, so the caller sees the new value afterwards.
            if (Model == null)
            {
                Model = new TeilnehmerGruppenRequestModel()
                {
                    Gruppenart = Priletra.sdk.DataAccess.Models.Types.GruppenartType.Teilnehmer
                };
            }
            else
            {
                Model.Gruppenart = Priletra.sdk.DataAccess.Models.Types.GruppenartType.Teilnehmer;
            }

            MultiResponseModel<TeilnehmerGruppeAccess> Response = null;
            Essentials.TryDeserializeResponse(Convert.ToString(await Essentials.ApiRequestAsJson<string>(Datenbank.Connector.Proxy, ApiUrl + "/TeilnehmerGruppen", Datenbank.Token, Essentials.Method._GET, Model, CancellationToken.None)), out Response);

            // Every returned group is linked to this tenant so that its own calls can build their
            // URLs.
            foreach (TeilnehmerGruppeAccess Item in Response)
            {
                Item.Mandant = this;
            }

            return Response;
        }

        public MultiResponseModel<KategorieAccess> GetTextbausteinKategorien(TextBausteinKategorienListeRequestModel model)
        {
            return SyncAsync.RunSync(() => GetTextbausteinKategorienAsync(model, default(CancellationToken)));
        }
        public async Task<MultiResponseModel<KategorieAccess>> GetTextbausteinKategorienAsync(TextBausteinKategorienListeRequestModel model, CancellationToken CancelToken)
        {
            MultiResponseModel<KategorieAccess> Response = null;
            // Text-block categories live under the "/Qualliterm/" path of the tenant URL.
            Essentials.TryDeserializeResponse(Convert.ToString(await Essentials.ApiRequestAsJson<string>(Datenbank.Connector.Proxy, ApiUrl + "/Qualliterm/TextBausteinKategorien", Datenbank.Token, Essentials.Method._GET, model, CancellationToken.None)), out Response);
            if (Response.Count > 0)
            {
                foreach (KategorieAccess Item in Response)
                {
                    // Categories use MandantAccess as their back-reference property, not Mandant.
                    Item.MandantAccess = this;
                }
            }
            return Response;
        }
        public SingleResponseModel<KategorieAccess> AddTextBausteinKategorie(TextbausteinKategorieModel model)
        {
            return SyncAsync.RunSync(() => AddTextBausteinKategorieAsync(model, default(CancellationToken)));
        }
        public async Task<SingleResponseModel<KategorieAccess>> AddTextBausteinKategorieAsync(TextbausteinKategorieModel model, CancellationToken CancelToken)
        {
            SingleResponseModel<KategorieAccess> Response = null;

            Essentials.TryDeserializeResponse(Convert.ToString(await Essentials.ApiRequestAsJson<string>(Datenbank.Connector.Proxy, ApiUrl + "/Qualliterm/AddTextBausteinKategorie", Datenbank.Token, Essentials.Method._POST, model, CancellationToken.None)), out Response);
            // The new category is linked only when the reply is OK; a failed response is returned
            // unchanged.
            if (Response != null && Response.OK)
            {
                Response.Result.MandantAccess = this;
            }

            return Response;
        }

        public MultiResponseModel<TextbausteinAccess> GetTextbausteine(TextBausteineAnfordernRequestModel model)
        {
            return SyncAsync.RunSync(() => GetTextbausteineAsync(model, default(CancellationToken)));
        }
        public async Task<MultiResponseModel<TextbausteinAccess>> GetTextbausteineAsync(Models.Priletra.text.RequestModels.TextBausteineAnfordernRequestModel model, CancellationToken CancelToken)
        {
            // A null filter becomes an empty request model, so the server applies its defaults.
            if (model == null)
            {
                model = new TextBausteineAnfordernRequestModel();
            }

            MultiResponseModel<TextbausteinAccess> Response = null;
            Essentials.TryDeserializeResponse(Convert.ToString(await Essentials.ApiRequestAsJson<string>(Datenbank.Connector.Proxy, ApiUrl + "/Qualliterm/TextBauSteine", Datenbank.Token, Essentials.Method._POST, model, CancelToken)), out Response);
            if (Response.Count > 0)
            {
                foreach (TextbausteinAccess Item in Response)
                {
                    Item.MandantAccess = this;
                }
            }
            return Response;
        }
        public SingleResponseModel<TextbausteinAccess> AddTextBaustein(TextbausteinModel model)
        {
            return SyncAsync.RunSync(() => AddTextBausteinAsync(model, default(CancellationToken)));
        }
        public async Task<SingleResponseModel<TextbausteinAccess>> AddTextBausteinAsync(TextbausteinModel model, CancellationToken CancelToken)
        {
            SingleResponseModel<TextbausteinAccess> Response = null;

            Essentials.TryDeserializeResponse(Convert.ToString(await Essentials.ApiRequestAsJson<string>(Datenbank.Connector.Proxy, ApiUrl + "/Qualliterm/AddTextBauStein", Datenbank.Token, Essentials.Method._POST, model, CancelToken)), out Response);
            if (Response != null && Response.OK)
            {
                // As with categories, the created text block is linked only on success.
                Response.Result.MandantAccess = this;
            }

            return Response;
        }
        public MultiResponseModel<RessourceAccess> GetRessources(RessourcenRequestModel Model)
        {
            return SyncAsync.RunSync(() => GetRessourcesAsync(Model, default(CancellationToken)));
        }
        public async Task<MultiResponseModel<RessourceAccess>> GetRessourcesAsync(RessourcenRequestModel Model, CancellationToken CancelToken)
        {
            // A null filter becomes an empty RessourcenRequestModel.
            if (Model == null)
            {
                Model = new RessourcenRequestModel();
            }

            MultiResponseModel<RessourceAccess> Response = null;
            Essentials.TryDeserializeResponse(Convert.ToString(await Essentials.ApiRequestAsJson<string>(Datenbank.Connector.Proxy, ApiUrl + "/GetRessources", Datenbank.Token, Essentials.Method._POST, Model, CancelToken)), out Response);
            if (Response.Any())
            {
                foreach (RessourceAccess Item in Response)
                {
                    // The link is needed because RessourceAccess derives its ApiUrl and Datenbank
                    // from MandantAccess.
                    Item.MandantAccess = this;
                }
            }
            return Response;
        }

        public MultiResponseModel<RessourceZuweisungsAccess> GetRessourcenZuweisungen(RessourceZuweisungenRequestModel Model)
        {
            return SyncAsync.RunSync(() => GetRessourcenZuweisungenAsync(Model, default(CancellationToken)));
        }
        public async Task<MultiResponseModel<RessourceZuweisungsAccess>> GetRessourcenZuweisungenAsync(RessourceZuweisungenRequestModel Model, CancellationToken CancelToken)
        {
            MultiResponseModel<RessourceZuweisungsAccess> Response = null;

            // No leading slash here, because ApiUrl already ends with one.
            Essentials.TryDeserializeResponse(Convert.ToString(await Essentials.ApiRequestAsJson<string>(Datenbank.Connector.Proxy, ApiUrl + "GetZuweisungen", Datenbank.Token, Essentials.Method._POST, Model, CancelToken)), out Response);
            // The resource join runs only for an OK, non-empty allocation list; otherwise the
            // reply is returned as it came.
            if (Response.OK && Response.Any())
            {
                using (var Item = Response.GetEnumerator())
                {
                    // Holds the single batched lookup for all allocations, made once before the
                    // loop instead of one request per allocation.
                    MultiResponseModel<RessourceAccess> Ressources = null;
                    // Only allocations that carry a resource ID contribute to the batch request.
                    Essentials.TryDeserializeResponse(Convert.ToString(await Essentials.ApiRequestAsJson<string>(Datenbank.Connector.Proxy, ApiUrl + "GetRessources", Datenbank.Token, Essentials.Method._POST, new RessourcenRequestModel()
                    {
                        IDs = Response.Where(x => x.RessourceID.HasValue).Select(x => x.RessourceID.Value).ToArray()
                    }, CancelToken)), out Ressources);

                    // After the loop, every allocation has a RessourceAccess: the fetched resource
                    // when one matches, or otherwise a placeholder that holds only the ID and this
                    // tenant.
                    while (Item.MoveNext())
                    {
                        if (Ressources.OK)
                        {
                            // Allocations without a RessourceID never match and get a placeholder
                            // with a null ID. Example: IDs 4, 4 and null give a batch of [4, 4];
                            // both 4s receive the same fetched instance, and the null one gets a
                            // placeholder.
                            RessourceAccess Ressource = Ressources.FirstOrDefault(x => Item.Current.RessourceID.HasValue && x.ID == Item.Current.RessourceID);
                            if (Ressource == null)
                            {
                                Item.Current.RessourceAccess = new RessourceAccess()
                                {
                                    ID = Item.Current.RessourceID,
                                    MandantAccess = this
                                };
                            }
                            else
                            {
                                // A fetched resource is shared, so allocations that point to the
                                // same ID hold the same object.
                                Ressource.MandantAccess = this;
                                Item.Current.RessourceAccess = Ressource;
                            }
                        }
                        else
                        {
                            // Copies the lookup's errors onto the allocation response, and a
                            // bitwise OR merges both error codes, so the caller sees that the join
                            // failed even though the allocations loaded.
                            Response.ErrorInfo = Response.ErrorInfo.Concat(Ressources.ErrorInfo).ToList();
                            Response.ErrorCode |= Ressources.ErrorCode;

                            // Even when the lookup fails, each allocation still gets a
                            // placeholder, so RessourceAccess is not left null.
                            Item.Current.RessourceAccess = new RessourceAccess()
                            {
                                ID = Item.Current.RessourceID,
                                MandantAccess = this
                            };
                        }
                    }
                }
            }

            return Response;
        }
        public SingleResponseModel<ResourcesResponseModel> CheckReservation(int ZuweisungsID)
        {
            return SyncAsync.RunSync(() => CheckReservationAsync(ZuweisungsID, default(CancellationToken)));
        }
        public async Task<SingleResponseModel<ResourcesResponseModel>> CheckReservationAsync(int ZuweisungsID, CancellationToken CancelToken)
        {
            SingleResponseModel<ResourcesResponseModel> Response = null;

            // The allocation ID is sent as an anonymous object with a single ID property on a GET
            // request.
            Essentials.TryDeserializeResponse(Convert.ToString(await Essentials.ApiRequestAsJson<string>(Datenbank.Connector.Proxy, ApiUrl + "CheckReservation", Datenbank.Token, Essentials.Method._GET, new
            {
                ID = ZuweisungsID
            }, CancelToken)), out Response);

            return Response;
        }

        public MultiResponseModel<RessourcenZuweisungsQuelleModel> GetRessourcenZuweisungsQuelle(IEnumerable<AllgemeinesMerkmalType> Merkmale)
        {
            return SyncAsync.RunSync(() => GetRessourcenZuweisungsQuelleAsync(Merkmale, default(CancellationToken)));
        }
        public async Task<MultiResponseModel<RessourcenZuweisungsQuelleModel>> GetRessourcenZuweisungsQuelleAsync(IEnumerable<AllgemeinesMerkmalType> Merkmale, CancellationToken CancelToken)
        {
            MultiResponseModel<RessourcenZuweisungsQuelleModel> Response = null;

            // The characteristics are wrapped in a request model and posted. The results are
            // returned without being linked to this tenant.
            Essentials.TryDeserializeResponse(Convert.ToString(await Essentials.ApiRequestAsJson<string>(Datenbank.Connector.Proxy, ApiUrl + "FindeRessourcenZuweisungsQuelleViaMerkmale", Datenbank.Token, Essentials.Method._POST, new RessourcenZuweisungsQuelleRequestModel()
            {
                Merkmale = Merkmale
            }, CancelToken)), out Response);

            return Response;
        }

        /// <summary>
        /// Makes no request; it only wraps this tenant for the club-specific calls.
        /// </summary>
        public ClubAccess GetClubAccess()
        {
            return new ClubAccess()
            {
                MandantAccess = this
            };
        }

        /// <summary>
        /// Like GetClubAccess, this only creates a wrapper linked to this tenant.
        /// </summary>
        public BRARIBEXAccess GetBRARIBEXAccess()
        {
            return new BRARIBEXAccess()
            {
                MandantAccess = this
            };
        }
        #endregion Methods
    }
}
