/*
 * Computes a relative path between two files or directories with Uri.MakeRelativeUri, then turns
 * the result back into a file-system path.
 */
using System.IO;
using System;

namespace Raldero.Components.Extensions
{
    public static class RelativePathExtensions
    {
        /// <summary>
        /// Swaps the argument order of RelativePathTo, so that a.RelativePathFrom(b) equals
        /// b.RelativePathTo(a).
        /// </summary>
        public static string RelativePathFrom(this FileSystemInfo TargetPath, FileSystemInfo SourcePath)
        {
            return RelativePathTo(SourcePath, TargetPath);
        }


        /// <summary>
        /// Determines the path between two files or directories
        /// </summary>
        public static string RelativePathTo(this FileSystemInfo SourcePath, FileSystemInfo TargetPath)
        {
            // A directory gets exactly one trailing separator so that the Uri treats it as a
            // folder. Without it, the path would be resolved relative to the directory's parent.
            var stringSourcePath = new Func<FileSystemInfo, string>((fsi) => fsi is DirectoryInfo ? fsi.FullName.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar : fsi.FullName);


            var A = stringSourcePath(SourcePath);
            var B = stringSourcePath(TargetPath);

            var uA = new Uri(A);
            var uB = new Uri(B);


            var uriRelativeTo = uA.MakeRelativeUri(uB);

            // Reverses URI escaping, for example %20 back to a space. With source folder C:\a\b\
            // and target C:\a\c\x.txt, "../c/x.txt" becomes "..\c\x.txt" on Windows.
            var result = Uri.UnescapeDataString(uriRelativeTo.ToString());

            return result.Replace('/', Path.DirectorySeparatorChar);
        }

    }
}
