using System;
using System.IO;

namespace BelveNor.Services.NorsaZaSimpleDataService.Helpers;

public class Crc32
    {

        #region private members

        private const int BUFFER_SIZE = 1024;
        private static UInt32[] _Crc32Table;

        public Crc32()
        {
            // The table is static and built by the first constructor call; later instances skip
            // this because the table is already filled.
            if (_Crc32Table == null || _Crc32Table.Length == 0)
            {
                // The reflected polynomial matches the right-shifting update, so each entry holds
                // the CRC of one byte value processed over eight bits.
                UInt32 dwPolynomial = 0xEDB88320;
                _Crc32Table = new UInt32[256];

                for (int i = 0; i < 256; i++)
                {
                    UInt32 dwCrc = (UInt32)i;

                    for (int j = 8; j > 0; j--)
                    {

                        if ((dwCrc & 1) > 0)
                        {
                            dwCrc = (dwCrc >> 1) ^ dwPolynomial;
                        }
                        else
                        {
                            dwCrc >>= 1;
                        }

                    }

                    _Crc32Table[i] = dwCrc;
                }
            }
        }
        #endregion
        public static Crc32 Instance = new Crc32();


        #region public methods
        
        /// <summary>
        /// Computes the CRC32 checksum for the specified file.
        /// </summary>
        /// <param name="filename">The full filename (including path) to file.</param>
        /// <returns>The CRC32 checksum as a long.</returns>
        /// <exception cref="Exception">
        /// The exception thrown if the <paramref name="filename"/> parameter is empty.
        /// </exception>
        public long GetLongCrc32(string filename)
        {
            return GetCrc32(filename);
        }

        /// <summary>
        /// Computes the CRC32 checksum for the specified file.
        /// </summary>
        /// <param name="filename">The full filename (including path) to file.</param>
        /// <returns>The CRC32 checksum as an int.</returns>
        /// <exception cref="Exception">
        /// The exception thrown if the <paramref name="filename"/> parameter is empty.
        /// </exception>
        public int GetIntCrc32(string filename)
        {
            // The cast keeps the 32 bits, so values of 0x80000000 and above come out negative; for
            // example 0xFFFFFFFF becomes -1.
            return (int)GetCrc32(filename);
        }

        /// <summary>
        /// Computes the CRC32 checksum for the specified file.
        /// </summary>
        /// <param name="filename">The full filename (including path) to file.</param>
        /// <returns>The CRC32 checksum as a UInt32.</returns>
        /// <exception cref="Exception">
        /// The exception thrown if the <paramref name="filename"/> parameter is empty.
        /// </exception>
        public UInt32 GetCrc32(string filename)
        {
            // Other processes may keep writing to or deleting the file while it is read, so the
            // checksum describes whatever bytes are read at that moment.
            using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read | FileShare.Write | FileShare.Delete, 8192))
            {
                UInt32 dwCrc32 = GetCrc32(fs);
                fs.Close();

                return dwCrc32;
            }
        }

        /// <summary>
        /// Computes the CRC32 checksum for the specified stream.
        /// </summary>
        /// <param name="stream">The stream for which to compute the CRC32 checksum.</param>
        /// <returns>The CRC32 checksum as a long.</returns>
        public long GetLongCrc32(Stream stream)
        {
            return GetCrc32(stream);
        }

        /// <summary>
        /// Computes the CRC32 checksum for the specified stream.
        /// </summary>
        /// <param name="stream">The stream for which to compute the CRC32 checksum.</param>
        /// <returns>The CRC32 checksum as an int.</returns>
        public int GetIntCrc32(Stream stream)
        {
            return (int)GetCrc32(stream);
        }

        /// <summary>
        /// Computes the CRC32 checksum for the specified stream.
        /// </summary>
        /// <param name="stream">
        /// The stream for which to compute the CRC32 checksum.
        /// </param>
        /// <returns>The CRC32 checksum as a UInt32.</returns>
        public UInt32 GetCrc32(Stream stream)
        {
            // Starting from all ones and inverting at the end makes leading zero bytes change the
            // result; an empty stream returns ~0xFFFFFFFF, which is 0.
            UInt32 dwCrc32 = UInt32.MaxValue;
            byte[] buffer = new byte[BUFFER_SIZE];
            int iRead = BUFFER_SIZE;
            int count = 1;

            // The loop ends only when Read returns 0, because a read may return fewer bytes than
            // the buffer holds before the end.
            while (count > 0)
            {
                count = stream.Read(buffer, 0, iRead);

                for (int i = 0; i < count; i++)
                {
                    // Only the low byte of the running CRC is mixed with the input byte, so the
                    // index always falls in 0..255 and stays inside the 256-entry table.
                    UInt32 wTableIndex = ((dwCrc32 & 0xFF) ^ buffer[i]);
                    dwCrc32 = ((dwCrc32 >> 8) ^ _Crc32Table[wTableIndex]);
                }
            }

            // The stream is rewound so a caller can read the same content again; a non-seekable
            // stream is left at its end.
            if (stream.CanSeek)
            {
                stream.Position = 0;
            }

            return ~dwCrc32;
        }

        #endregion
}
