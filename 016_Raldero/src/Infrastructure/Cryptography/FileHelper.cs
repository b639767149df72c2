using System;
using System.IO;
using System.Security.Cryptography;
using System.Threading.Tasks;

namespace Raldero.Infrastructure.Cryptography
{
    public class FileHelper
    {
		/// <summary>
		/// Berechnet den SHA256-Hash als Lowercase Hex-String.
		/// </summary>
		public static string ComputeSHA256(string filePath)
		{
			// File.Exists also returns false for a null, malformed or inaccessible path, so all of
			// those surface as FileNotFoundException rather than an argument error.
			if (!File.Exists(filePath))
				throw new FileNotFoundException("Die Datei wurde nicht gefunden.", filePath);

			using var stream = File.OpenRead(filePath);
			return ComputeSHA256(stream);
		}

		/// <summary>
		/// Berechnet den SHA256-Hash asynchron als Lowercase Hex-String.
		/// </summary>
		public static async Task<string> ComputeSHA256Async(string filePath)
		{
			if (!File.Exists(filePath))
				throw new FileNotFoundException("Die Datei wurde nicht gefunden.", filePath);

			await using var stream = File.OpenRead(filePath);
			return await ComputeSHA256Async(stream);
		}

		/// <summary>
		/// Berechnet den SHA256-Hash aus einem Stream als Lowercase Hex-String.
		/// </summary>
		public static string ComputeSHA256(Stream stream)
		{
			using var sha256 = SHA256.Create();
			var hash = sha256.ComputeHash(stream);
			// Dashes are stripped from BitConverter output, e.g. bytes 0xAB, 0x01 become "AB-01"
			// and then "ab01". A SHA-256 hash always yields 64 characters.
			return BitConverter.ToString(hash).Replace("-", "").ToLowerInvariant();
		}

		/// <summary>
		/// Berechnet den SHA256-Hash asynchron aus einem Stream als Lowercase Hex-String.
		/// </summary>
		public static async Task<string> ComputeSHA256Async(Stream stream)
		{
			// Hashes from the stream's current position to its end. The stream is neither rewound
			// nor disposed, so the caller keeps ownership.
			using var sha256 = SHA256.Create();
			var hash = await sha256.ComputeHashAsync(stream);
			return BitConverter.ToString(hash).Replace("-", "").ToLowerInvariant();
		}
	}
}
