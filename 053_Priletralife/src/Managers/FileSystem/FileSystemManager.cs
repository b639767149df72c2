/*
 * Stateless directory helpers that either fall back to a caller-given default when a directory is
 * missing or create it on demand.
 */
using System.IO;
using DevExpress.Xpf.Core;

namespace Priletra.life.Managers.FileSystem;

public class FileSystemManager
{

    public static string? GetDirectoryIfExists(string? Directory, string DefaultDirectory = null)
    {
        if(Directory is null || !System.IO.Directory.Exists(Directory))
            return DefaultDirectory;
        return Directory;
    }

    public static string EnsurePath(string Path, string DefaultPath)
    {
        // Unlike GetDirectoryIfExists, this also replaces empty or whitespace-only paths with the
        // default.
        if (string.IsNullOrWhiteSpace(Path) || !Directory.Exists(Path))
            return DefaultPath;
        return Path;
    }

    public static void EnsureDirectory(string Path)
    {
        if(!Directory.Exists(Path))
        {
            Directory.CreateDirectory(Path);
        }
    }

    public static string EnsureDirectory(params string[] PathSegments)
    {
        // Segments are joined first, so ("data", "cache") yields data\cache on Windows;
        // CreateDirectory also builds any missing parent folders.
        var path=Path.Combine(PathSegments);
        if(!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }

        return path;
    }
}
