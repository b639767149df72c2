/*
 * Contract for file loaders, where static abstract members let each loader type state its
 * extensions and priority without an instance.
 */
using Priletra.clip.Common;

namespace Priletra.clip.Interfaces;

public interface IFileLoader
{
    static abstract string[] Extensions { get; }
    static abstract int Priority { get; }
    VirtualFileDataObject.FileData OrgFileData { get; }

    void SetPath(string filepath);
    void SetFileData(VirtualFileDataObject.FileData fileData);
    string SetTempFile(string filename);
}
