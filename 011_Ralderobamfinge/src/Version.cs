/*
 * Maps each outbound message type to the versioned service client to use on a given day, with
 * separate timelines for the test and the productive environment. A static constructor fills the
 * shared IngeHistory table once, and every GetVersion overload then reads it; nothing in this
 * class changes it afterwards. The overloads without a date pass today's date. The enum overload
 * translates to the generic overload, and the Type and generic overloads do the actual search.
 * Among the rows for the message type whose start day in the chosen environment is not after the
 * reference day, the one with the latest start wins.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Raldero.bamf.inge.InputMessages;
using System.Linq;

namespace Raldero.bamf.inge
{
	/// <summary>
	/// A static lookup class with no instance state. Because the class is itself named Version, the
	/// rows below must write System.Version in full to build version numbers.
	/// </summary>
	public class Version
	{
		/// <summary>
		/// One row per message type and service version. Each row carries the client class plus
		/// start and end days for both environments. It begins as an empty list from the collection
		/// expression and is filled only by InitializeIngeHistory. Every GetVersion overload
		/// depends on it being populated before it runs.
		/// </summary>
		[XmlIgnore]
		internal static readonly List<IngeHistoryType> IngeHistory = [];

		#region Static constructor

		/// <summary>
		/// The runtime runs a static constructor once, before the first access to any static
		/// member, so the table is complete by the time any GetVersion overload reads it.
		/// </summary>
		static Version ()
		{
			InitializeIngeHistory ();
		}

		private static void InitializeIngeHistory ()
		{
			// Returns early if rows are already present, so a repeated call cannot append the
			// whole table a second time and grow the list with duplicate rows.
			if (IngeHistory.Any ())
				return;

			// These are shared switch-over days, each reused by several rows below, so message
			// types that move to a new service version together stay in step. Separate Test and
			// Productive values let the test environment switch on its own day.
			var testFament = new DateTime (2017, 7, 1);
			var bridgeTakeoffDate = new DateTime (2017, 11, 1);
			var majorReleaseProductive = new DateTime (2018, 11, 1);
			var majorReleaseTest = new DateTime (2018, 9, 7);
			var eigenmessagingTakeoff = new DateTime (2019, 1, 1);
			var plusOneReleaseProductive = new DateTime (2019, 5, 1);
			var jplProductive9 = new DateTime (2022, 3, 9);
			var plusTwoReleaseProductive = new DateTime (2022, 5, 1);
			var plusTwoReleaseTest = new DateTime (2023, 3, 1);
			var plusTwoPointThreeReleaseProductive = new DateTime (2023, 5, 1);

			// Each ValidTo is the successor's start minus one day via AddDays(-1), which makes the
			// end inclusive and leaves no gap or overlap. For example,
			// AnmeldungBeimTrägerErstverfahren 1.1 ends in test on the day before
			// majorReleaseTest, and 2.0 begins on majorReleaseTest. The lookups here read only
			// ValidFrom and MessageType, so a row is displaced solely by a later-starting row of
			// the same type. List order matters only between rows of one type with equal start
			// days, because the stable descending sort keeps list order.
			IngeHistory.AddRange ([
				new IngeHistoryType { MessageType = typeof(AnmeldungBeimTrägerErstverfahren), ClientDataType = typeof(AnmeldungBeimTraegerErstverfahrenService11.AnmeldungBeimTraegerErstverfahrenClient), ValidFromProductive = new DateTime (2017, 8, 1), ValidFromTest = testFament, ValidToProductive = majorReleaseProductive.AddDays (-1), ValidToTest = majorReleaseTest.AddDays (-1), Version = new System.Version("1.1") },
				new IngeHistoryType { MessageType = typeof(AnmeldungBeimTrägerErstverfahren), ClientDataType = typeof(AnmeldungBeimTraegerErstverfahrenService20.AnmeldungBeimTraegerErstverfahrenClient),  ValidFromProductive = majorReleaseProductive, ValidFromTest = majorReleaseTest, Version = new System.Version("2.0") },
				new IngeHistoryType { MessageType = typeof(AnmeldungBeimTrägerErstverfahren), ClientDataType = typeof(AnmeldungBeimTraegerErstverfahrenService23.AnmeldungBeimTraegerErstverfahrenClient),  ValidFromProductive = plusTwoPointThreeReleaseProductive, ValidFromTest = plusTwoReleaseTest, Version = new System.Version("2.3") },
				
				new IngeHistoryType { MessageType = typeof(AnmeldungBeimTrägerWiederholerverfahren), ClientDataType = typeof(AnmeldungBeimTraegerWiederholerverfahrenService10.AnmeldungBeimTraegerWiederholerverfahrenClient),  ValidFromProductive = DateTime.Parse ("2014-01-01"), ValidFromTest = DateTime.Parse ("2014-01-01"), ValidToProductive = majorReleaseProductive.AddDays (-1), ValidToTest = majorReleaseTest.AddDays (-1), Version = new System.Version("1.0") },
				new IngeHistoryType { MessageType = typeof(AnmeldungBeimTrägerWiederholerverfahren), ClientDataType = typeof(AnmeldungBeimTraegerWiederholerverfahrenService20.AnmeldungBeimTraegerWiederholerverfahrenClient),  ValidFromProductive = majorReleaseProductive, ValidFromTest = majorReleaseTest, Version = new System.Version("2.0") },
				new IngeHistoryType { MessageType = typeof(AnmeldungBeimTrägerWiederholerverfahren), ClientDataType = typeof(AnmeldungBeimTraegerWiederholerverfahrenService23.AnmeldungBeimTraegerWiederholerverfahrenClient),  ValidFromProductive = plusTwoPointThreeReleaseProductive, ValidFromTest = plusTwoReleaseTest, Version = new System.Version("2.3") },
				
				
				new IngeHistoryType { MessageType = typeof(KursbeginnMelden), ClientDataType = typeof(KursbeginnMeldenService12.KursbeginnMeldenClient),  ValidFromProductive = new DateTime (2017, 8, 1), ValidFromTest = testFament, ValidToProductive = new DateTime (2018, 1, 31), ValidToTest = bridgeTakeoffDate.AddDays (-1), Version = new System.Version("1.2") },
				new IngeHistoryType { MessageType = typeof(KursbeginnMelden), ClientDataType = typeof(KursbeginnMeldenService13.KursbeginnMeldenClient),  ValidFromProductive = new DateTime (2018, 2, 1), ValidFromTest = bridgeTakeoffDate, ValidToProductive = majorReleaseProductive.AddDays (-1), ValidToTest = majorReleaseTest.AddDays (-1), Version = new System.Version("1.3") },
				new IngeHistoryType { MessageType = typeof(KursbeginnMelden), ClientDataType = typeof(KursbeginnMeldenService20.KursbeginnMeldenClient),  ValidFromProductive = majorReleaseProductive, ValidFromTest = majorReleaseTest, ValidToProductive = plusOneReleaseProductive.AddDays (-1), ValidToTest = eigenmessagingTakeoff.AddDays (-1), Version = new System.Version("2.0") },
				new IngeHistoryType { MessageType = typeof(KursbeginnMelden), ClientDataType = typeof(KursbeginnMeldenService21.KursbeginnMeldenClient),  ValidFromProductive = plusOneReleaseProductive, ValidFromTest = eigenmessagingTakeoff, ValidToProductive = plusTwoReleaseProductive.AddDays (-1), ValidToTest = jplProductive9.AddDays (-1), Version = new System.Version("2.1") },
				new IngeHistoryType { MessageType = typeof(KursbeginnMelden), ClientDataType = typeof(KursbeginnMeldenService22.KursbeginnMeldenClient),  ValidFromProductive = plusTwoReleaseProductive, ValidFromTest = jplProductive9, Version = new System.Version("2.2") },
				new IngeHistoryType { MessageType = typeof(KursbeginnMelden), ClientDataType = typeof(KursbeginnMeldenService23.KursbeginnMeldenClient),  ValidFromProductive = plusTwoPointThreeReleaseProductive, ValidFromTest = plusTwoReleaseTest, Version = new System.Version("2.3") },

				
				new IngeHistoryType { MessageType = typeof(SprachtestMelden), ClientDataType = typeof(SprachtestMeldenService10.SprachtestMeldenClient),  ValidFromProductive = DateTime.Parse ("2015-04-01"), ValidFromTest = DateTime.Parse ("2015-01-01"), ValidToProductive = majorReleaseProductive.AddDays (-1), ValidToTest = majorReleaseTest.AddDays (-1), Version = new System.Version("1.0") },
				new IngeHistoryType { MessageType = typeof(SprachtestMelden), ClientDataType = typeof(SprachtestMeldenService20.SprachtestMeldenClient),  ValidFromProductive = majorReleaseProductive, ValidFromTest = majorReleaseTest, Version = new System.Version("2.0") },
				
				new IngeHistoryType { MessageType = typeof(TeilnehmerAuskunft), ClientDataType = typeof(TeilnehmerAuskunftService12.TeilnehmerAuskunftClient),  ValidFromProductive = new DateTime (2017, 8, 1), ValidFromTest = testFament, ValidToProductive = majorReleaseProductive.AddDays (-1), ValidToTest = majorReleaseTest.AddDays (-1), Version = new System.Version("1.2") },
				new IngeHistoryType { MessageType = typeof(TeilnehmerAuskunft), ClientDataType = typeof(TeilnehmerAuskunftService20.TeilnehmerAuskunftClient),  ValidFromProductive = majorReleaseProductive, ValidFromTest = majorReleaseTest, Version = new System.Version("2.0") },
				
				new IngeHistoryType { MessageType = typeof(KursplanungErfassen), ClientDataType = typeof(KursplanungErfassenService10.KursplanungErfassenClient),  ValidFromProductive = new DateTime (2017, 11, 1), ValidFromTest = bridgeTakeoffDate, ValidToProductive = majorReleaseProductive.AddDays (-1), ValidToTest = majorReleaseTest.AddDays (-1), Version = new System.Version("1.0") },
				new IngeHistoryType { MessageType = typeof(KursplanungErfassen), ClientDataType = typeof(KursplanungErfassenService20.KursplanungErfassenClient),  ValidFromProductive = majorReleaseProductive, ValidFromTest = majorReleaseTest, ValidToProductive = plusTwoReleaseProductive.AddDays (-1), ValidToTest = jplProductive9.AddDays (-1), Version = new System.Version("2.0") },
				new IngeHistoryType { MessageType = typeof(KursplanungErfassen), ClientDataType = typeof(KursplanungErfassenService22.KursplanungErfassenClient),  ValidFromProductive = plusTwoReleaseProductive, ValidFromTest = jplProductive9, Version = new System.Version("2.2") },
				new IngeHistoryType { MessageType = typeof(KursplanungErfassen), ClientDataType = typeof(KursplanungErfassenService23.KursplanungErfassenClient),  ValidFromProductive = plusTwoPointThreeReleaseProductive, ValidFromTest = plusTwoReleaseTest, Version = new System.Version("2.3") },
				
				new IngeHistoryType { MessageType = typeof(KursplanungAktualisieren), ClientDataType = typeof(KursplanungAktualisierenService10.KursplanungAktualisierenClient),  ValidFromProductive = new DateTime (2017, 11, 1), ValidFromTest = bridgeTakeoffDate, ValidToProductive = majorReleaseProductive.AddDays (-1), ValidToTest = majorReleaseTest.AddDays (-1), Version = new System.Version("1.0") },
				new IngeHistoryType { MessageType = typeof(KursplanungAktualisieren), ClientDataType = typeof(KursplanungAktualisierenService20.KursplanungAktualisierenClient),  ValidFromProductive = majorReleaseProductive, ValidFromTest = majorReleaseTest, ValidToProductive = plusTwoReleaseProductive.AddDays (-1), ValidToTest = jplProductive9.AddDays (-1), Version = new System.Version("2.0") },
				new IngeHistoryType { MessageType = typeof(KursplanungAktualisieren), ClientDataType = typeof(KursplanungAktualisierenService22.KursplanungAktualisierenClient),  ValidFromProductive = plusTwoReleaseProductive, ValidFromTest = jplProductive9, Version = new System.Version("2.2") },
				new IngeHistoryType { MessageType = typeof(KursplanungAktualisieren), ClientDataType = typeof(KursplanungAktualisierenService23.KursplanungAktualisierenClient),  ValidFromProductive = plusTwoPointThreeReleaseProductive, ValidFromTest = plusTwoReleaseTest, Version = new System.Version("2.3") },

				new IngeHistoryType { MessageType = typeof(KursplanungAuskunft), ClientDataType = typeof(KursplanungAuskunftService10.KursplanungAuskunftClient),  ValidFromProductive = new DateTime (2017, 11, 1), ValidFromTest = bridgeTakeoffDate, ValidToProductive = majorReleaseProductive.AddDays (-1), ValidToTest = majorReleaseTest.AddDays (-1), Version = new System.Version("1.0") },
				new IngeHistoryType { MessageType = typeof(KursplanungStornieren), ClientDataType = typeof(KursplanungStornierenService10.KursplanungStornierenClient),  ValidFromProductive = new DateTime (2017, 11, 1), ValidFromTest = bridgeTakeoffDate, Version = new System.Version("1.0") },
				new IngeHistoryType { MessageType = typeof(KursplanungStornieren), ClientDataType = typeof(KursplanungStornierenService20.KursplanungStornierenClient),  ValidFromProductive = majorReleaseProductive, ValidFromTest = majorReleaseTest, Version = new System.Version("2.0") },
				
				new IngeHistoryType { MessageType = typeof(KursabschnittbeginnMelden), ClientDataType = typeof(KursabschnittbeginnMeldenService20.KursabschnittbeginnMeldenClient),  ValidFromProductive = majorReleaseProductive, ValidFromTest = majorReleaseTest, Version = new System.Version("2.0") },
				new IngeHistoryType { MessageType = typeof(KursabschnittbeginnMelden), ClientDataType = typeof(KursabschnittbeginnMeldenService21.KursabschnittbeginnMeldenClient),  ValidFromProductive = plusOneReleaseProductive, ValidFromTest = eigenmessagingTakeoff, ValidToProductive = plusTwoReleaseProductive.AddDays (-1), ValidToTest = jplProductive9.AddDays (-1), Version = new System.Version("2.1") },
				new IngeHistoryType { MessageType = typeof(KursabschnittbeginnMelden), ClientDataType = typeof(KursabschnittbeginnMeldenService22.KursabschnittbeginnMeldenClient),  ValidFromProductive = plusTwoReleaseProductive, ValidFromTest = jplProductive9, Version = new System.Version("2.2") },
				new IngeHistoryType { MessageType = typeof(KursabschnittbeginnMelden), ClientDataType = typeof(KursabschnittbeginnMeldenService23.KursabschnittbeginnMeldenClient),  ValidFromProductive = plusTwoPointThreeReleaseProductive, ValidFromTest = plusTwoReleaseTest, Version = new System.Version("2.3") },
				
				new IngeHistoryType { MessageType = typeof(KursabschnittAktualisieren), ClientDataType = typeof(KursabschnittAktualisierenService20.KursabschnittAktualisierenClient),  ValidFromProductive = majorReleaseProductive, ValidFromTest = majorReleaseTest, Version = new System.Version("2.0") },
				new IngeHistoryType { MessageType = typeof(KursabschnittAktualisieren), ClientDataType = typeof(KursabschnittAktualisierenService21.KursabschnittAktualisierenClient),  ValidFromProductive = plusOneReleaseProductive, ValidFromTest = eigenmessagingTakeoff, ValidToProductive = plusTwoReleaseProductive.AddDays (-1), ValidToTest = jplProductive9.AddDays (-1), Version = new System.Version("2.1") },
				new IngeHistoryType { MessageType = typeof(KursabschnittAktualisieren), ClientDataType = typeof(KursabschnittAktualisierenService22.KursabschnittAktualisierenClient),  ValidFromProductive = plusTwoReleaseProductive, ValidFromTest = jplProductive9, Version = new System.Version("2.2") },
				new IngeHistoryType { MessageType = typeof(KursabschnittAktualisieren), ClientDataType = typeof(KursabschnittAktualisierenService23.KursabschnittAktualisierenClient),  ValidFromProductive = plusTwoPointThreeReleaseProductive, ValidFromTest = plusTwoReleaseTest, Version = new System.Version("2.3") },

				new IngeHistoryType { MessageType = typeof(KursortAenderungenMelden), ClientDataType = typeof(KursortAenderungenMeldenService20.KursortAenderungenMeldenClient),  ValidFromProductive = majorReleaseProductive, ValidFromTest = majorReleaseTest, Version = new System.Version("2.0") },
				
				new IngeHistoryType { MessageType = typeof(KursAuskunft), ClientDataType = typeof(KursAuskunftService20.KursAuskunftClient),  ValidFromProductive = majorReleaseProductive, ValidFromTest = majorReleaseTest, Version = new System.Version("2.0") },
				new IngeHistoryType { MessageType = typeof(KursAuskunft), ClientDataType = typeof(KursAuskunftService21.KursAuskunftClient),  ValidFromProductive = plusOneReleaseProductive, ValidFromTest = eigenmessagingTakeoff, ValidToProductive = plusTwoReleaseProductive.AddDays (-1), ValidToTest = jplProductive9.AddDays (-1), Version = new System.Version("2.1") },
				new IngeHistoryType { MessageType = typeof(KursAuskunft), ClientDataType = typeof(KursAuskunftService22.KursAuskunftClient),  ValidFromProductive = plusTwoReleaseProductive, ValidFromTest = jplProductive9, Version = new System.Version("2.2") },
				new IngeHistoryType { MessageType = typeof(KursAuskunft), ClientDataType = typeof(KursAuskunftService23.KursAuskunftClient),  ValidFromProductive = plusTwoPointThreeReleaseProductive, ValidFromTest = plusTwoReleaseTest, Version = new System.Version("2.3") },
				
				new IngeHistoryType { MessageType = typeof(LiDPruefungErfassen), ClientDataType = typeof(LiDPruefungErfassenService23.LiDPruefungErfassenClient),  ValidFromProductive = plusTwoPointThreeReleaseProductive, ValidFromTest = plusTwoReleaseTest, Version = new System.Version("2.3") },
				new IngeHistoryType { MessageType = typeof(LiDPruefungAktualisieren), ClientDataType = typeof(LiDPruefungAktualisierenService23.LiDPruefungAktualisierenClient),  ValidFromProductive = plusTwoPointThreeReleaseProductive, ValidFromTest = plusTwoReleaseTest, Version = new System.Version("2.3") },
				new IngeHistoryType { MessageType = typeof(LiDPruefungTeilnehmendeMelden), ClientDataType = typeof(LiDPruefungTeilnehmendeMeldenService23.LiDPruefungTeilnehmendeMeldenClient), ValidFromProductive = plusTwoPointThreeReleaseProductive, ValidFromTest = plusTwoReleaseTest, Version = new System.Version("2.3") },
				new IngeHistoryType { MessageType = typeof(LiDPruefungAuskunft), ClientDataType = typeof(LiDPruefungAuskunftService23.LiDPruefungAuskunftAnfordernClient),  ValidFromProductive = plusTwoPointThreeReleaseProductive, ValidFromTest = plusTwoReleaseTest, Version = new System.Version("2.3") },
				new IngeHistoryType { MessageType = typeof(LiDPruefungStornieren), ClientDataType = typeof(LiDPruefungStornierenService23.LiDPruefungStornierenClient),  ValidFromProductive = plusTwoPointThreeReleaseProductive, ValidFromTest = plusTwoReleaseTest, Version = new System.Version("2.3") },
				new IngeHistoryType { MessageType = typeof(AbrechnungAbschnittMelden), ClientDataType = typeof(AbrechnungAbschnittMeldenService23.AbrechnungAbschnittMeldenClient),  ValidFromProductive = plusTwoPointThreeReleaseProductive, ValidFromTest = plusTwoReleaseTest, Version = new System.Version("2.3") }
			   ]);
		}
		#endregion

		/// <summary>
		/// Uses today's local date as the reference day, with the time of day cut off by Date, and
		/// delegates to the Type overload.
		/// </summary>
		public static IngeHistoryType GetVersion (bool UseTestEnvironment, Type MessageType)
		{
			return GetVersion (DateTime.Now.Date, UseTestEnvironment, MessageType);
		}

		/// <summary>
		/// Uses today's local date with the time cut off, then goes through the enum overload, so
		/// unsupported enum values throw instead of returning a row.
		/// </summary>
		public static IngeHistoryType GetVersion (bool UseTestEnvironment, BamfDatentypen MessageType)
		{
			return GetVersion (DateTime.Now.Date, UseTestEnvironment, MessageType);
		}

		/// <summary>
		/// The core search for a runtime Type. Unlike the generic overload, MessageType is not
		/// constrained to InputMessageBase. A type with no rows, or a reference day before the
		/// type's first start, yields FirstOrDefault's default. The comparison is &lt;=, so a row
		/// already applies on its start day. A ReferenceDate with a time of day still matches rows
		/// starting that same day, because the stored start days are midnight values.
		/// </summary>
		public static IngeHistoryType GetVersion (DateTime ReferenceDate, bool UseTestEnvironment, Type MessageType)
		{
			// Sorting by the chosen environment's start day and then taking the first eligible row
			// yields the latest row that has already begun. Example in productive for
			// KursbeginnMelden, on a day between plusTwoReleaseProductive and
			// plusTwoPointThreeReleaseProductive: rows 1.2, 1.3, 2.0, 2.1 and 2.2 have started and
			// 2.3 has not. Descending order puts 2.3 first, the filter rejects it, and 2.2 is
			// returned. The whole table is sorted on every call before filtering.
			return IngeHistory
			    .OrderByDescending (y => UseTestEnvironment ? y.ValidFromTest : y.ValidFromProductive)
				.FirstOrDefault (x => ((UseTestEnvironment && x.ValidFromTest <= ReferenceDate) || (!UseTestEnvironment && x.ValidFromProductive <= ReferenceDate)) && x.MessageType == MessageType);
		}

		/// <summary>
		/// Translates the enum into its message class and runs the generic overload. The enum is
		/// linked to message classes only through this switch, so a new enum value needs its own
		/// arm here as well as rows in IngeHistory, or the lookup throws or returns default.
		/// </summary>
		public static IngeHistoryType GetVersion (DateTime ReferenceDate, bool UseTestEnvironment, BamfDatentypen MessageType)
		{
			// Alle has its own arm and message but throws the same NotSupportedException as the
			// discard arm. Any value without an arm, including an integer cast to the enum that
			// names no member, reaches the discard arm and throws rather than returning default.
			return MessageType switch {
				BamfDatentypen.AnmeldungErstverfahren => GetVersion<AnmeldungBeimTrägerErstverfahren> (ReferenceDate, UseTestEnvironment),
				BamfDatentypen.AnmeldungWiederholverfahren => GetVersion<AnmeldungBeimTrägerWiederholerverfahren> (ReferenceDate, UseTestEnvironment),
				BamfDatentypen.Kursbeginn => GetVersion<KursbeginnMelden> (ReferenceDate, UseTestEnvironment),
				BamfDatentypen.Teilnehmerauskunft => GetVersion<TeilnehmerAuskunft> (ReferenceDate, UseTestEnvironment),
				BamfDatentypen.Sprachtest => GetVersion<SprachtestMelden> (ReferenceDate, UseTestEnvironment),
				BamfDatentypen.KursplanErfassen => GetVersion<KursplanungErfassen> (ReferenceDate, UseTestEnvironment),
				BamfDatentypen.KursplanAktualisieren => GetVersion<KursplanungAktualisieren> (ReferenceDate, UseTestEnvironment),
				BamfDatentypen.KursplanStornieren => GetVersion<KursplanungStornieren> (ReferenceDate, UseTestEnvironment),
				BamfDatentypen.KursplanAuskunft => GetVersion<KursplanungAuskunft> (ReferenceDate, UseTestEnvironment),
				BamfDatentypen.Kursabschnittsbeginn => GetVersion<KursabschnittbeginnMelden> (ReferenceDate, UseTestEnvironment),
				BamfDatentypen.Kursabschnittsaktualisierung => GetVersion<KursabschnittAktualisieren> (ReferenceDate, UseTestEnvironment),
				BamfDatentypen.Kursortänderung => GetVersion<KursortAenderungenMelden> (ReferenceDate, UseTestEnvironment),
				BamfDatentypen.Kursauskunft => GetVersion<KursAuskunft> (ReferenceDate, UseTestEnvironment),
				BamfDatentypen.LiDPruefungErfassen => GetVersion<LiDPruefungErfassen> (ReferenceDate, UseTestEnvironment),
				BamfDatentypen.LiDPruefungAktualisieren => GetVersion<LiDPruefungAktualisieren> (ReferenceDate, UseTestEnvironment),
				BamfDatentypen.LiDPruefungStornieren => GetVersion<LiDPruefungStornieren> (ReferenceDate, UseTestEnvironment),
				BamfDatentypen.LiDPruefungTeilnehmendeMelden => GetVersion<LiDPruefungTeilnehmendeMelden> (ReferenceDate, UseTestEnvironment),
				BamfDatentypen.LiDPruefungAuskunft => GetVersion<LiDPruefungAuskunft> (ReferenceDate, UseTestEnvironment),
				BamfDatentypen.AbrechnungAbschnittMelden => GetVersion<AbrechnungAbschnittMelden> (ReferenceDate, UseTestEnvironment),
				BamfDatentypen.Alle => throw new NotSupportedException ("'Alle' ist nicht erlaubt."),
				_ => throw new NotSupportedException ($"Der Datentyp '{MessageType}' ist nicht erlaubt oder nicht implementiert.")
			};
		}



		/// <summary>
		/// The same search as the Type overload, with the message type fixed at compile time. The
		/// constraint admits only InputMessageBase subclasses, yet a subclass absent from
		/// IngeHistory still yields default. Matching is by exact type equality, so a class derived
		/// from a listed message type does not match its parent's rows.
		/// </summary>
		public static IngeHistoryType GetVersion<TMessageType> (DateTime ReferenceDate, bool UseTestEnvironment)
			where TMessageType : InputMessageBase
		{
			// Example in test for KursAuskunft, on a day between eigenmessagingTakeoff and
			// jplProductive9: rows 2.0 and 2.1 have ValidFromTest on or before that day. Row 2.1
			// starts later and comes first after sorting, so it is returned. On a day before
			// majorReleaseTest, no KursAuskunft row has begun and default comes back.
			return IngeHistory
			    .OrderByDescending (y => UseTestEnvironment ? y.ValidFromTest : y.ValidFromProductive)
				.FirstOrDefault (x => ((UseTestEnvironment && x.ValidFromTest <= ReferenceDate) || (!UseTestEnvironment && x.ValidFromProductive <= ReferenceDate)) && x.MessageType == typeof(TMessageType));
		}

		/// <summary>
		/// A convenience form of the generic overload for callers that know the message class at
		/// compile time and want today's version.
		/// </summary>
		public static IngeHistoryType GetVersion<TMessageType> (bool UseTestEnvironment)
			where TMessageType : InputMessageBase
		{
			// The date is taken at call time, so two calls that straddle midnight, or a start day
			// in the table, can return different rows for the same message type.
			return GetVersion<TMessageType> (DateTime.Now.Date, UseTestEnvironment);
		}
	}
}
