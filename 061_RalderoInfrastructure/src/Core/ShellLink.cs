using System.IO;
using System.Text;

namespace Raldero.Infrastructure.Core
{
    /// <summary>
    /// Reads the target of a Windows shortcut (.lnk) from the file itself (Shell Link binary format):
    /// the local base path of its link info, or the network share name, followed by the common path suffix.
    /// </summary>
    public static class ShellLink
    {
        private const int HeaderSize = 0x4C;
        private const int HasLinkTargetIdList = 0x1;
        private const int HasLinkInfo = 0x2;
        private const int VolumeIdAndLocalBasePath = 0x1;
        private const int CommonNetworkRelativeLinkAndPathSuffix = 0x2;

        /// <summary>
        /// Throws <see cref="InvalidDataException"/> when the file is no shortcut or holds no link info.
        /// </summary>
        public static string GetShortcutTarget(string lnkPath)
        {
            byte[] data = File.ReadAllBytes(lnkPath);
            if (data.Length < HeaderSize || BitConverter.ToInt32(data, 0) != HeaderSize)
                throw new InvalidDataException($"{lnkPath} is no shortcut file");

            int flags = BitConverter.ToInt32(data, 0x14);
            int position = HeaderSize;
            if ((flags & HasLinkTargetIdList) != 0)
                position += 2 + BitConverter.ToUInt16(data, position);
            if ((flags & HasLinkInfo) == 0)
                throw new InvalidDataException($"{lnkPath} holds no link info");

            int infoHeaderSize = BitConverter.ToInt32(data, position + 4);
            int infoFlags = BitConverter.ToInt32(data, position + 8);
            string suffix = ReadAnsi(data, position + BitConverter.ToInt32(data, position + 24));

            if ((infoFlags & VolumeIdAndLocalBasePath) != 0)
            {
                // header of 0x24 bytes or more carries the Unicode offsets as well
                if (infoHeaderSize >= 0x24)
                    return ReadUnicode(data, position + BitConverter.ToInt32(data, position + 28)) + ReadUnicode(data, position + BitConverter.ToInt32(data, position + 32));
                return ReadAnsi(data, position + BitConverter.ToInt32(data, position + 16)) + suffix;
            }
            if ((infoFlags & CommonNetworkRelativeLinkAndPathSuffix) != 0)
            {
                int network = position + BitConverter.ToInt32(data, position + 20);
                string netName = ReadAnsi(data, network + BitConverter.ToInt32(data, network + 8));
                return suffix.Length == 0 ? netName : netName + @"\" + suffix;
            }
            throw new InvalidDataException($"{lnkPath} holds no path");
        }

        private static string ReadAnsi(byte[] data, int offset)
        {
            int end = Array.IndexOf(data, (byte)0, offset);
            return Encoding.Latin1.GetString(data, offset, (end < 0 ? data.Length : end) - offset);
        }

        private static string ReadUnicode(byte[] data, int offset)
        {
            int end = offset;
            while (end + 1 < data.Length && (data[end] != 0 || data[end + 1] != 0))
                end += 2;
            return Encoding.Unicode.GetString(data, offset, end - offset);
        }
    }
}
