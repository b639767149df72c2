namespace Xceed.GZip
{
  internal enum GZipOperatingSystem : byte
  {
    Fat = 0, // FAT filesystem (MS-DOS, OS/2, NT/Win32)
    Amiga = 1, // Amiga
    Vms = 2, // VMS (or OpenVMS)
    Unix = 3, // Unix
    VmCms = 4, // VM/CMS
    Atari = 5, // Atari TOS
    Hpfs = 6, // HPFS filesystem (OS/2, NT)
    Macintosh = 7, // Macintosh
    ZSystem = 8, // Z-System
    CPM = 9, // CP/M
    Tops20 = 10, // TOPS-20
    Ntfs = 11, // NTFS filesystem (NT)
    QDos = 12, // QDOS
    Risk = 13, // Acorn RISCOS
    /// <summary>
    /// Codes 14 to 254 have no member, so a cast from a header byte may yield an unnamed value.
    /// </summary>
    Unknown = 255 // unknown
  }
}
