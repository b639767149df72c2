/*
 * Reads and writes document payloads and a per-tenant config flag through data contexts from
 * NewDataContext. CompressData and DeCompressData wrap a zip-stream helper with a CRC32 checksum,
 * and both return the input unchanged when metaData is given. LoadData finds the newest
 * non-deleted version of a document, copies its metadata into the ref parameters and decompresses
 * the payload only if it was stored compressed. HasFreeSpaceWarning keeps the "LIBShowWarn" config
 * value in a field for a minute between reads, and its setter writes it back or creates the row.
 */
using System;
using System.Linq;
using Priletra.life.data;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace Priletra.life.drive
{
	public partial class QLDbInterface
	{
        internal static byte[] DeCompressData(byte[] data, ref int length, string passwort, ref int crc, DatenCache.CacheData metaData = null)
        {
            // A cache entry means the bytes are already raw, so they pass through with no
            // decompression and no CRC check.
            if (metaData != null)
                return data;
            else
            {
                using (var memStream = new System.IO.MemoryStream(data, false))
                {
                    memStream.Seek(0, System.IO.SeekOrigin.Begin);
                    var ublob = CompressionHelper.DecompressLibZipStream(memStream).ToArray();
                    var tcrc = DatenCache.GetCrc32(ublob, ublob.Length);
                    // The checksum is compared against the decompressed bytes, the same way
                    // Priletra.life and CompressData compute it.
                    if (crc!=tcrc)
                        throw new QLDbInterface.DataException("CRC-Fehler: Die Checksumme der Daten ist verkehrt.", ublob, ublob.Length);
                    return ublob;
                };
            };
        }

        internal static byte[] CompressData(byte[] data, string filename, ref int length, string passwort, ref int crc, DatenCache.CacheData metaData = null)
        {
            if (metaData != null)
                return data;
            else
            {
                using (System.IO.MemoryStream memIn = new System.IO.MemoryStream(data, false))
                {
                    memIn.Seek(0, System.IO.SeekOrigin.Begin);
                    var cdata = CompressionHelper.CompressLibZipStream(memIn).ToArray();
					// The checksum is taken over the uncompressed input and handed back through crc
					// for storing with the row.
					crc = DatenCache.GetCrc32(data, Math.Min(length, data.Length));
					return cdata;
				}
            }
        }

        public byte[] LoadData(int ID, ref int CRC, ref int Size, ref int Version,
				ref DateTime LetztesSpeichern, ref DateTime LetzterZugriff)
		{
            using (var dc = NewDataContext("Daten lesen.", dbConnectionString))
            {
                // The subquery picks the meta row ID with the highest Version among the document's
                // non-deleted rows; with versions 1, 2 and 3 where 3 is deleted, the data row of
                // version 2 is read.
                var d = (
                    from daten in dc.DokumenteDaten
                    where (daten.ID == dc.DokumenteMeta.Where(meta => meta.TechDaten.Geloescht == false && meta.DokumentID == ID)
                            .OrderByDescending(x => x.Version).Select(x => x.ID).FirstOrDefault())
                    select new
                {
                    // IsZip holds only when the compressed size is strictly below the raw size;
                    // equal sizes mean the bytes were stored raw.
                    daten.Daten,
                    IsZip = daten.Metadaten.GroesseCompressed < daten.Metadaten.Groesse,
			        Size = daten.Metadaten.Groesse,
			        CRC = daten.Metadaten.CRCwert,
			        Version = daten.Metadaten.Version,
			        VersionTime = daten.Metadaten.TechDaten.ErstelltDatum,
			        Time = daten.Metadaten.TechDaten.GeaendertDatum
                }
                    ).FirstOrDefault();
                CRC = d.CRC;
                Size = d.Size;
                Version = d.Version;
                LetztesSpeichern = d.VersionTime;
                // With no change date stored, the access time falls back to the version's creation
                // date.
                LetzterZugriff = d.Time ?? d.VersionTime;
                // Size and CRC go by reference to DeCompressData, which checks the unpacked bytes
                // against the stored CRC and throws DataException on a mismatch.
                if (d.IsZip)
                    return DeCompressData(d.Daten, ref Size, "PASSWORD_PLACEHOLDER", ref CRC);
                else
                    return d.Daten;
            }
        }

		public bool HasFreeSpaceWarning
		{
			get
			{
				// The compare is negative once a minute has passed since the last read; a read at
				// 10:00:00 serves the cached value at 10:00:45 and queries again at 10:01:05.
				if (DateTime.Compare(_HasFreeSpaceWarningLast.AddMinutes(1d), DateAndTime.Now) < 0)
				{
					// The timestamp is set before the query, so even a failed query holds off the
					// next database read for a minute.
					_HasFreeSpaceWarningLast = DateAndTime.Now;
					using var dc = NewDataContext("HasFreeSpaceWarning Read",dbConnectionString);
					{
						// CompareString with false compares the name case-sensitively, and
						// DefaultIfEmpty turns a missing row into false.
						_HasFreeSpaceWarning = (
						    from c in dc.Config.OfType<Priletra.life.data.EntityClasses.Config>()
						    where (c.MandantID == MandantID
						               && Microsoft.VisualBasic.CompilerServices.Operators.CompareString(c.Name, "LIBShowWarn", false) == 0)
						    select Conversions.ToBoolean(c.Value)).AsEnumerable().DefaultIfEmpty().FirstOrDefault();
					}
				}
				return _HasFreeSpaceWarning;
			}
			set
			{
				using var dc = NewDataContext("HasFreeSpaceWarning Write",dbConnectionString);
				{
					var c = (
						from config in dc.Config.OfType<Priletra.life.data.EntityClasses.Config>()
						where (config.MandantID == MandantID
								   && Microsoft.VisualBasic.CompilerServices.Operators.CompareString(config.Name, "LIBShowWarn", false) == 0)
						select config
					).FirstOrDefault();
					if (c != null)
					{
						// Value is assigned only when it differs, so an unchanged setting leaves
						// nothing modified for SaveData.
						if (Conversions.ToBoolean(c.Value) != value)
						{
							c.Value = Conversions.ToString(value);
						}
					}
					else
					{
						dc.Config.AddObject(new Priletra.life.data.EntityClasses.Config {ChangeDate = DateAndTime.Now, ChangeUser = Kürzel, MandantID = MandantID, Name = "LIBShowWarn", Value = Conversions.ToString(value) });
					}
					// This one call saves either the updated row or the newly added one.
					dc.SaveData();
				}
			}
		}
	}
}
