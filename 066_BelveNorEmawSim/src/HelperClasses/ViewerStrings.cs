using System;
using System.IO;
using System.Text.Json;

namespace BelveNor.EmawSim.HelperClasses;

/// <summary>What the event view (Templates/Ereignis.htm) shows: the event's and the participant's XML, HTML-encoded.</summary>
public class ViewerStrings
{
    public string XmlEreignis { get; set; }
    public string XmlTeilnehmer { get; set; }
}

/// <summary>Writes an object as JSON to a text writer (System.Text.Json does the work).</summary>
public sealed class NewtonJsonTextWriter(TextWriter writer) : IDisposable
{
    public void Serialize(object value) => writer.Write(JsonSerializer.Serialize(value, value?.GetType() ?? typeof(object)));

    public void Dispose() => writer.Flush();
}
