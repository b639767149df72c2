/*
 * Geocodes a customer location's address through the public Photon API. It stores the result as
 * latitude, longitude and a flat projection measured in roughly metre-sized units. Lookups go
 * through a caller-supplied cache shared across calls, a semaphore that lets one request run at a
 * time, and a timestamp that keeps 250 ms between request starts. Timeouts are retried with
 * growing timeouts and pauses. German matches are narrowed by FilterMostEqual, and nearby leading
 * matches are averaged into one position.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using System.Web;

namespace Priletra.life
{
    /// <summary>
    /// Eigenschaften der Position
    /// </summary>
    public struct KundenStatistikStandortPositionDataModel
    {
        public readonly double Latitude;
        public readonly double Longitude;
        public readonly double FlatMapX;
        public readonly double FlatMapY;
        /// <summary>
        /// Millisecond timestamp of the last request start. It is shared by all calls and updated
        /// with compare-exchange.
        /// </summary>
        private static long TotalSeconds;

        private KundenStatistikStandortPositionDataModel(double Latitude, double Longitude, double FlatMapX, double FlatMapY) { this.Latitude = Latitude; this.Longitude = Longitude; this.FlatMapX = FlatMapX; this.FlatMapY = FlatMapY; }
        /// <summary>
        /// Projects degrees onto a plane at about 111111 units per degree, with longitude shrunk by
        /// cos(latitude). At latitude 50 and longitude 10, X ≈ 714,000 and Y ≈ 5,555,550.
        /// </summary>
        private KundenStatistikStandortPositionDataModel(double Latitude, double Longitude) : this(Latitude, Longitude, Longitude * 111111 * Math.Cos((Math.PI / 180) * Latitude), Latitude * 111111) { }
        /// <summary>
        /// Abstand zu einer anderen Position in einer Masseinheit, von der FlatMapXWert wie eine Entfernungsmeßeinheit
        /// ist, der komplett falsch ist! --- Es hätte komplex sein können, aber man hat sich für die nicht komplexe variante entschieden.
        /// </summary>
        public double Distance(KundenStatistikStandortPositionDataModel? Position)
            => Position.HasValue ? Math.Sqrt(Math.Pow(Position.Value.FlatMapX - FlatMapX, 2) + Math.Pow(Position.Value.FlatMapY - FlatMapY, 2)) : double.PositiveInfinity;

        /// <summary>
        /// Liefert asynchron eine Ortsposition eines Strasse+Nr, Plz+Ort über den PhotonAPI...
        /// </summary>
        public static async Task<KundenStatistikStandortPositionDataModel?> GetPositionByPhoton(KundenStatistikStandortDataModel Standort, CancellationToken CancelationToken, Dictionary<string, double[]> Cache)
        {
            KundenStatistikStandortPositionDataModel? pos = null;
            // Cache key made of the street, the house number reduced to its digit groups, the
            // postal code padded to five digits, and the town. For example, the house number
            // "12a-14" becomes "12 14".
            string Adresse = $"{Standort.Strasse} {ToNumbersOnly(Standort.HausNr)} {Standort.PlzNumber:00000} {Standort.Ort}".Trim();

            double[]? p = null;
            // An empty cached array marks an address that earlier found no position, so it is not
            // requested again. Four values mean latitude, longitude, X and Y.
            lock (Cache) if (Cache.ContainsKey(Adresse)) p = Cache[Adresse];
            if (p != null)
            {
                if (p.Any()) pos = new KundenStatistikStandortPositionDataModel(p[0], p[1], p[2], p[3]);
            }
            else
            {
                try
                {
                    photonJSONObject? JsonObject = null;
                    // Only one request runs at a time across all calls. The finally below releases
                    // the slot even on an early return.
                    await OneRequest.WaitAsync();
                    try
                    {
                        // Up to ten attempts, counted down only by timeouts. Any other
                        // WebException ends the loop without a result.
                        int trycount = 10;
                        while (trycount > 0)
                        {
                            int WaitTime = 0;
                            try
                            {
                                HttpWebRequest? myReq;
                                myReq = WebRequest.Create("http://photon.komoot.io/api/?q=" + HttpUtility.UrlEncode(Adresse)) as HttpWebRequest;
                                while (true)
                                {
                                    // Waits until 250 ms have passed since the last request start,
                                    // then claims the slot by swapping in the current time. If
                                    // another call swapped first, the loop checks again.
                                    long ac = TotalSeconds;
                                    long dt = (long)Math.Round((DateTime.Now - DateTime.MinValue).TotalMilliseconds);
                                    long dif = dt - ac;
                                    // Returning here leaves nothing in the cache.
                                    if (CancelationToken.IsCancellationRequested) return null;
                                    // A cancelled delay throws, and the outer catch turns that
                                    // into the general position error.
                                    if (dif < 250) await Task.Delay(250 - (int)dif, CancelationToken);
                                    else if (Interlocked.CompareExchange(ref TotalSeconds, dt, ac) == ac) break;
                                }
                                // The timeout grows with each timed-out attempt: 10000 ms first,
                                // then 12000, up to 28000 on the tenth.
                                myReq!.Timeout = 30000 - trycount * 2000;
                                myReq.ReadWriteTimeout = 30000 - trycount * 2000;
                                using (HttpWebResponse? res = myReq!.GetResponse() as HttpWebResponse)
                                {
                                    // A non-OK status leaves JsonObject null but still ends the
                                    // loop, so the address is cached as not found.
                                    if (res!.StatusCode == HttpStatusCode.OK && !CancelationToken.IsCancellationRequested)
                                        using (StreamReader reader = new StreamReader(res.GetResponseStream()))
                                            JsonObject = JsonConvert.DeserializeObject<photonJSONObject>(reader.ReadToEnd());
                                }
                                break;
                            }
                            catch (WebException ex)
                            {
                                if (ex.Status == WebExceptionStatus.Timeout)
                                {
                                    trycount--;
                                    // Pause before the next attempt: 15000 ms after the first
                                    // timeout, 20000 after the second, up to 55000 after the
                                    // ninth, and none after the tenth.
                                    if (trycount > 0) WaitTime = 60000 - trycount * 5000;
                                }
                                else break;
                            }
                            if (WaitTime > 0) await Task.Delay(WaitTime);
                        }
                    }
                    finally { OneRequest.Release(); }
                    

                    if (JsonObject != null && !CancelationToken.IsCancellationRequested)
                    {
                        // Only features whose country is Germany, in English or German, are kept.
                        // Photon lists coordinates as longitude, latitude, so index 1 is the
                        // latitude.
                        int Cnt = 1;
                        double Latitude = 0, Longitude = 0;
                        //Nur Features aus Deutschland
                        KundenStatistikStandortDataModel[] f = JsonObject!.Features.Where(f => f.Properties.Land.ToLower() == "germany" || f.Properties.Land.ToLower() == "deutschland").Select(f => new KundenStatistikStandortDataModel(f.Properties.Ort, f.Properties.Plz, f.Properties.Strasse ?? f.Properties.Name, f.Properties.HausNr, Standort.Kunde) { Position = new KundenStatistikStandortPositionDataModel(f.Geometry.Coordinates[1], f.Geometry.Coordinates[0]) }).ToArray();
                        // The first candidate sets pos. Later candidates within 100 units of that
                        // first one are summed with it, and the first candidate farther away ends
                        // the search.
                        foreach (KundenStatistikStandortDataModel s in Standort.FilterMostEqual(f))
                        {
                            Standort = s;
                            if (pos == null) pos = Standort.Position;
                            else if (pos.Value.Distance(Standort.Position) < 100)
                            {
                                //Stadtmitte (falls nötig)
                                if (Cnt == 1)
                                {
                                    Latitude = pos.Value.Latitude;
                                    Longitude = pos.Value.Longitude;
                                }
                                Cnt++;
                                Latitude += Standort.Position!.Value.Latitude;
                                Longitude += Standort.Position!.Value.Longitude;
                            }
                            else break;
                        }
                        // The average of the close candidates replaces the first. For example,
                        // latitudes 50.0000 and 50.0006 (about 67 units apart) give 50.0003, which
                        // is then projected anew.
                        if (Cnt > 1) pos = new KundenStatistikStandortPositionDataModel(Latitude / Cnt, Longitude / Cnt);
                    }
                }
                catch (Exception)
                {
                    // Any failure, including a cancelled wait, becomes this one message and skips
                    // the cache.
                    throw new Exception("Fehler beim ermitteln der Position des Standortes!");
                }
                // Another call may have cached the same address in the meantime, in which case its
                // entry is kept.
                lock (Cache) if (!Cache.ContainsKey(Adresse)) Cache.Add(Adresse, pos == null ? [] : [pos.Value.Latitude, pos.Value.Longitude, pos.Value.FlatMapX, pos.Value.FlatMapY]);
            }
            return pos;
        }
        /// <summary>
        /// Keeps runs of digits and puts one space after each run that is followed by another
        /// character, so "3b" gives "3 ".
        /// </summary>
        private static string ToNumbersOnly(string HausNr)
        {
            StringBuilder Result = new StringBuilder();
            bool getNumber = false;
            foreach (char c in HausNr)
            {
                if (c >= '0' && c <= '9') { Result.Append(c); getNumber = true; }
                else if (getNumber) { Result.Append(" "); getNumber = false; }
            }
            return Result.ToString();
        }
        /// <summary>
        /// Shared by every call, so lookups from parallel callers run one after another.
        /// </summary>
        private static SemaphoreSlim OneRequest = new SemaphoreSlim(1);
        /// <summary>
        /// Wertet die Response vom PhotonAPI aus...
        /// </summary>
        public class photonJSONObject
        {
            /// <summary>
            /// Newtonsoft, which does the deserialization, ignores this System.Text.Json attribute.
            /// "features" still maps to Features because Newtonsoft's name matching ignores case.
            /// </summary>
            [JsonPropertyName("features")]
            public List<photonJSONFeature> Features { get; set; }
            /// <summary>
            /// Einen einzelnen Eintrag...
            /// </summary>
            public class photonJSONFeature
            {
                [JsonProperty("geometry")]
                public photonJSONGeometry Geometry { get; set; }
                [JsonProperty("properties")]
                public photonJSONProperty Properties { get; set; }
                /// <summary>
                /// Positionsdaten des Eintrags...
                /// </summary>
                public class photonJSONGeometry
                {
                    /// <summary>
                    /// GeoJSON order: longitude first, then latitude.
                    /// </summary>
                    [JsonProperty("coordinates")]
                    public List<double>? Coordinates { get; set; }
                }
                /// <summary>
                /// Beschreibung des Eintrags...
                /// </summary>
                public class photonJSONProperty
                {
                    [JsonProperty("country")]
                    public string Land { get; set; }
                    [JsonProperty("housenumber")]
                    public string HausNr { get; set; }
                    [JsonProperty("city")]
                    public string Ort { get; set; }
                    /// <summary>
                    /// When street is missing, the feature's name is used as the street.
                    /// </summary>
                    [JsonProperty("street")]
                    public string Strasse { get; set; }
                    [JsonProperty("postcode")]
                    public string Plz { get; set; }
                    [JsonProperty("name")]
                    public string Name { get; set; }
                }
            }
        }
    }
}
