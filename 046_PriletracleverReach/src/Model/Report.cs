using System.Text.Json.Serialization;
using Priletra.cleverReach.Converter;
using static Priletra.cleverReach.Extensions;

namespace Priletra.cleverReach.Model;

/// <summary>
/// A formular report representation.
/// </summary>
public class Report
{
    /// <summary>
    /// Set by the code that loads the report; GetReceiversAsync and GetAdvancedStatsAsync send its
    /// token, and with none set they send a null token.
    /// </summary>
    internal Client? Client;

    /// <summary>
    /// Id of the report
    /// </summary>
    public int id { get; set; }
    /// <summary>
    /// ... external reference if given
    /// </summary>
    public string? external_id { get; set; }
    public string? category_id { get; set; }
    /// <summary>
    /// Name of the report
    /// </summary>
    public string? name { get; set; }
    public string? subject { get; set; }
    /// <summary>
    /// Sender name
    /// </summary>
    public string? sender_name { get; set; }
    /// <summary>
    /// Sender email address
    /// </summary>
    public string? sender_email { get; set; }
    /// <summary>
    /// Date when the report was created
    /// </summary>
    [JsonConverter(typeof(TimeStampToDateConverter))]
    public DateTime? date { get; set; }
    /// <summary>
    /// Date when the report was ready to send
    /// </summary>
    [JsonConverter(typeof(TimeStampToDateConverter))]
    public DateTime? ready { get; set; }
    /// <summary>
    /// Date when the report was started 
    /// </summary>
    [JsonConverter(typeof(TimeStampToDateConverter))]
    public DateTime? started { get; set; }
    /// <summary>
    /// Date when the report was finished
    /// </summary>
    [JsonConverter(typeof(TimeStampToDateConverter))]
    public DateTime? finished { get; set; }
    /// <summary>
    /// Set date when the report should be send
    /// </summary>
    [JsonConverter(typeof(TimeStampToDateConverter))]
    public DateTime? send_on { get; set; }
    [JsonConverter(typeof(TimeStampToDateConverter))]
    public DateTime? generated { get; set; }
    /// <summary>
    /// ... type of via given report generation (api)
    /// </summary>
    public string? report_type { get; set; }
    [JsonConverter(typeof(EmptyListIsFalseConverter<Link>))]
    public Link[]? links { get; set; }

    /// <summary>
    /// Send report to the receivers from the given groups (ID or name).  ... both via given if it's enough to identify the receiver
    /// </summary>
    public string? groups { get; set; }
    /// <summary>
    /// Send report to the receivers from the IDs for the given groups 
    /// </summary>
    [JsonConverter(typeof(EmptyListIsFalseConverter<GroupID>))]
    public GroupID[]? groups_id { get; set; }
    /// <summary>
    /// rules for group selection 
    /// </summary>
    [JsonConverter(typeof(EmptyListIsFalseConverter<Rule>))]
    public Rule[]? filter { get; set; }
    /// <summary>
    /// Number of the receivers the report was sent to
    /// </summary>
    public int reciver_count { get; set; }
    /// <summary>
    /// Total number of receivers in the active and bounce status
    /// </summary>
    public int total_reciver_count { get; set; }
    /// <summary>
    /// Report HTML source code  ... example: <html>...</html>
    /// </summary>
    public string? html { get; set; }
    /// <summary>
    /// Text of the report
    /// </summary>
    public string? text { get; set; }
    /// <summary>
    /// Tracking URL configuration (domain-config)
    /// </summary>
    public string? tracking_url { get; set; }
    /// <summary>
    /// Unsuscribe form
    /// </summary>
    public string? unsuscribe_form { get; set; }
    /// <summary>
    /// Enable/disable open tracking
    /// </summary>
    public bool track_openings { get; set; }
    /// <summary>
    /// Enable/disable click tracking
    /// </summary>
    public bool track_clicks { get; set; }
    /// <summary>
    /// Enable/disable Google analytics
    /// </summary>
    public bool analytics_enabled { get; set; }
    /// <summary>
    /// Enable/disable connectlink 
    /// </summary>
    public bool connectlink_enabled { get; set; }
    /// <summary>
    /// report statistics
    /// </summary>
    public ReportStats? stats { get; set; }
    public bool is_static { get; set; }
    public bool is_trackable { get; set; }
    public bool is_html { get; set; }
    public bool is_text { get; set; }
    public string? editor_type { get; set; }

    /// <summary>
    /// Gets a list of all receivers for this report
    /// </summary>
    /// <param name="state">The recievers assignment state for the report</param>
    /// <param name="pagesize">Number of receivers to return</param>
    /// <param name="page">Number of page requested</param>
    /// <returns>A list of recivers</returns>
    public async Task<IEnumerable<Receiver>> GetReceiversAsync(ReportReceiverState state, int pagesize, int page = 0)
    {
        // The empty array is the fallback result, so an empty or missing reply gives an empty list
        // rather than null.
        var recievers = await Connector.GET<Receiver[]>($"/v2/reports.json/{id}/receivers", Client?.Token, new {
            state = state.ToString(),
            number = pagesize,
            page = page,
        }, Array.Empty<Receiver>());
        // Each receiver gets this report's client so it can make its own calls, and its e-mail
        // address is corrected before it is handed out.
        foreach (var r in recievers) {
            r.Client = Client;
            r.CorrectEmailAddress();
        }
        return recievers;
    }

    /// <summary>
    /// Gets the advanced statistics for this report
    /// </summary>
    public async Task<ReportStats> GetAdvancedStatsAsync(ReportStatsDetail mode = ReportStatsDetail.full)
    {
        // Every detail mode uses the same endpoint; only the detail argument and the shape of the
        // reply differ.
        var url = $"/v2/reports.json/{id}/stats";
        var token = Client?.Token;
        var args = new { detail = mode.ToString() };
        // Apart from full, each mode fills just one property of a new ReportStats and leaves all
        // the others null.
        switch (mode) {
            case ReportStatsDetail.clients:
                return new() {
                    clients = await Connector.GET<ReportClientStats[]>(url, token, args, Array.Empty<ReportClientStats>())
                };
            case ReportStatsDetail.conversion:
                return new() {
                    conversion = await Connector.GET<ReportCountStats>(url, token, args)
                };
            case ReportStatsDetail.countries:
                return new() {
                    countries = await Connector.GET<ReportCountryStats[]>(url, token, args, Array.Empty<ReportCountryStats>())
                };
            case ReportStatsDetail.custom:
                return new() {
                    custom = await Connector.GET<Dictionary<string, string>>(url, token, args)
                };
            // The array is keyed by stamp; two entries with the same stamp make ToDictionary
            // throw.
            case ReportStatsDetail.daily:
                return new() {
                    daily = (await Connector.GET<ReportDayStats[]>(url, token, args, Array.Empty<ReportDayStats>())).ToDictionary(x => x.stamp, x => x)
                };
            // Keyed by stamp in the same way as daily, so a duplicate hour throws.
            case ReportStatsDetail.firsthours:
                return new() {
                    firsthours = (await Connector.GET<ReportHourStats[]>(url, token, args, Array.Empty<ReportHourStats>())).ToDictionary(x => x.stamp, x => x)
                };
            // Only full deserializes the whole ReportStats, so its lists and dictionaries go
            // through the property converters.
            case ReportStatsDetail.full:
                return await Connector.GET<ReportStats>(url, token, args);
            case ReportStatsDetail.links:
                return new() {
                    links = await Connector.GET<ReportLinkStats[]>(url, token, args, Array.Empty<ReportLinkStats>())
                };
            case ReportStatsDetail.mediaclients:
                return new() {
                    mediaclients = await Connector.GET<ReportMediaClientStats>(url, token, args)
                };
            case ReportStatsDetail.orders:
                return new() {
                    orders = await Connector.GET<ReportCountStats>(url, token, args)
                };
            case ReportStatsDetail.quality:
                return new() {
                    quality = await Connector.GET<ReportQualityStats>(url, token, args)
                };
            case ReportStatsDetail.traffic:
                return new() {
                    traffic = await Connector.GET<ReportTrafficStats>(url, token, args)
                };
            // Reached only by a value cast to ReportStatsDetail that is not one of its named
            // members.
            default:
                throw new ArgumentOutOfRangeException(nameof(mode));
        }

    }
}

/// <summary>
/// Counts are whole numbers; the rate and quota fields are kept as decimal so the service's
/// fractions stay exact.
/// </summary>
public class ReportBasicStats
{
    public int recivers { get; set; }
    public int unique_opened { get; set; }
    public int total_opened { get; set; }
    public int total_clicks { get; set; }
    public int unique_clicks { get; set; }
    public int spam { get; set; }
    public int bounced { get; set; }
    public int dropouts { get; set; }
    public int delivered { get; set; }
    public int not_opened { get; set; }
    public decimal spam_rate { get; set; }
    public decimal bounced_rate { get; set; }
    public decimal opened_rate { get; set; }
    public decimal dropout_rate { get; set; }
    public decimal delivered_quota { get; set; }
    public decimal dropouts_rate { get; set; }
    public decimal not_opened_rate { get; set; }
    public decimal delivered_rate { get; set; }
    public decimal click_rate { get; set; }
    public int not_clicked { get; set; }
    public decimal click_quota { get; set; }
    public decimal not_clicked_quota { get; set; }
}

public class ReportClientStats
{
    public string? agent { get; set; }
    public int count { get; set; }
    public decimal quota { get; set; }
}

public class ReportCountryStats
{
    public int count { get; set; }
    public decimal percentage { get; set; }
    public string? country_name { get; set; }
    public string? iso { get; set; }
    public int pos { get; set; }
    public decimal? x { get; set; }
    public decimal? y { get; set; }
}

public class ReportCountStats
{
    public int count { get; set; }
    public int total { get; set; }
    public decimal conversion { get; set; }
}

/// <summary>
/// Only stamp goes through the timestamp converter; the filter date fields use the default DateTime
/// parsing.
/// </summary>
public class ReportDayStats
{
    [JsonConverter(typeof(TimeStampToDateConverter))]
    public DateTime stamp { get; set; }
    public DateTime? filter_stamp { get; set; }
    public DateTime? filter_begin { get; set; }
    public DateTime? filter_end { get; set; }
    public int total_opened { get; set; }
    public int unique_opened { get; set; }
    public int total_clicks { get; set; }
    public int unique_clicks { get; set; }
    public DateTime? filter_time { get; set; }
}

public class ReportHourStats
{
    [JsonConverter(typeof(TimeStampToDateConverter))]
    public DateTime stamp { get; set; }
    public int click_total { get; set; }
    public int click_unq { get; set; }
    public int open_total { get; set; }
    public int open_unq { get; set; }
}

public class ReportLinkStats
{
    public int position { get; set; }
    public int id { get; set; }
    public string? name { get; set; }
    public string? link { get; set; }
    public string? url { get; set; }
    public int unique_clicks { get; set; }
    public int total_clicks { get; set; }
    public decimal quota { get; set; }
}

/// <summary>
/// Either list may come back as a boolean instead of an array, and is then read as empty.
/// </summary>
public class ReportMediaClientStats
{
    [JsonConverter(typeof(EmptyListIsFalseConverter<ReportClientStats>))]
    public ReportClientStats[]? mobile { get; set; }
    [JsonConverter(typeof(EmptyListIsFalseConverter<ReportClientStats>))]
    public ReportClientStats[]? desktop { get; set; }
}

public class ReportQualityStats
{
    public int opened { get; set; }
    public int clicks { get; set; }
    public int average { get; set; }
    public decimal open_rate { get; set; }
    public decimal clicks_rate { get; set; }
    public decimal average_rate { get; set; }
}



/// <summary>
/// Holds the reply for full, or just one filled property for a single detail mode; with a single
/// mode, null means not requested.
/// </summary>
public class ReportStats
{
    public ReportBasicStats? basic { get; set; }
    [JsonConverter(typeof(EmptyListIsFalseConverter<ReportClientStats>))]
    public ReportClientStats[]? clients { get; set; }
    public ReportMediaClientStats? mediaclients { get; set; }
    [JsonConverter(typeof(EmptyListIsFalseConverter<ReportCountryStats>))]
    public ReportCountryStats[]? countries { get; set; }
    public ReportQualityStats? quality { get; set; }
    public ReportTrafficStats? traffic { get; set; }
    /// <summary>
    /// hourly and daily share ReportDayStats; firsthours uses ReportHourStats.
    /// </summary>
    [JsonConverter(typeof(TimeStampArrayToDateDictConverter<ReportDayStats>))]
    public Dictionary<DateTime, ReportDayStats>? hourly { get; set; }
    [JsonConverter(typeof(TimeStampArrayToDateDictConverter<ReportHourStats>))]
    public Dictionary<DateTime, ReportHourStats>? firsthours { get; set; }
    [JsonConverter(typeof(TimeStampArrayToDateDictConverter<ReportDayStats>))]
    public Dictionary<DateTime, ReportDayStats>? daily { get; set; }
    [JsonConverter(typeof(EmptyListIsFalseConverter<ReportLinkStats>))]
    public ReportLinkStats[]? links { get; set; }
    public ReportCountStats? orders { get; set; }
    public ReportCountStats? conversion { get; set; }
    public Dictionary<string, string>? custom { get; set; }
}

public class ReportTrafficStats
{
    public decimal html_size { get; set; }
    public decimal text_size { get; set; }
    public decimal total_size { get; set; }
    public decimal total_traffic { get; set; }
}
