/*
 * Holds a file's id, name, size, Crc value, version and content stream, each set once through the
 * constructor and exposed through get-only properties.
 */
using System;
using System.IO;

namespace BelveNor.Services.NorsaZaSimpleDataService.Files;

public class ReadOnlySimpleFile : IReadOnlySimpleFile
{
    public ReadOnlySimpleFile(int id, String Filename, int Size, int crc ,int Version, DateTime LastChange, Stream Data)
    {
        this.Filename = Filename;
        this.Version = Version;
        this.Data = Data;
        this.Size = Size;
        Crc = crc;
        Id = id;
    }

    public int Id { get;  }
    public int Crc { get;}
    public int Size { get; }
    public int Version { get;}
    public string Filename { get; }
    /// <summary>
    /// This keeps the caller's stream reference, so reading it moves that same stream, and this
    /// class never disposes it.
    /// </summary>
    public Stream Data { get;}
}
