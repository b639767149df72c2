/*
 * Message types exchanged with the Manager. CalendarData identifies a calendar by an entry id
 * followed by a backslash path; the single-string constructor splits this apart and CalendarID
 * joins it again.
 */
namespace Priletra.OutlookSync.Client.Messages;
public class CalendarData{
    public CalendarData(){}
    public CalendarData(string? EntryID,string? Path,string? Name) {
        this.EntryID=EntryID;
        this.Path=Path;
        this.Name=Name;
    }
    /// <summary>
    /// Splits at the first backslash. For example, "abc\Inbox\Cal\" gives EntryID "abc", Path
    /// "\Inbox\Cal" with the trailing backslash dropped, and Name "Cal". With no backslash, the
    /// whole string becomes EntryID; with a leading backslash, EntryID is empty.
    /// </summary>
    public CalendarData(string CalendarID) {
        int index=CalendarID.IndexOf("\\",StringComparison.Ordinal);
        if(index< 0) {
            EntryID=CalendarID;
            Path=string.Empty;
            Name=string.Empty;
        }else if(index==0) {
            EntryID=string.Empty;
            Path=CalendarID.EndsWith("\\")?CalendarID.Substring(0,CalendarID.Length-1):CalendarID;
            Name=Path.Substring(Path.LastIndexOf("\\",StringComparison.Ordinal)+1);
        }else {
            EntryID=CalendarID.Substring(0,index);
            Path=CalendarID.EndsWith("\\")?CalendarID.Substring(index,CalendarID.Length-1-index):CalendarID.Substring(index);
            Name=Path.Substring(Path.LastIndexOf("\\",StringComparison.Ordinal)+1);
        }
    }
    public string? EntryID{get;set;}
    public string? Path{get;set;}
    public string? Name{get;set;}
    public string CalendarID => EntryID+Path;
}

/// <summary>
/// Carries no data, and only its type name selects the peer's handler.
/// </summary>
public class CalendarDataRequest{}

public class RequestToken{
    public int SessionID{get;set;}
    public RequestToken(){}
    public RequestToken(int SessionID){
        this.SessionID=SessionID;
    }
}
