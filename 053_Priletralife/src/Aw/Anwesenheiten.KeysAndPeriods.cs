/*
 * Seeds each Auftrag with its own attendance keys from per-type templates, records imported
 * attendance entries on a Teilnahmeverlauf, and does day-based set arithmetic on date ranges. Key
 * seeding and import both tell the two attendance page types to reload after they change data. The
 * range helpers only work on lists, and they change the ZeitraumType objects they are given in
 * place. Seeding runs under a shared static lock and uses two static caches: one of Auftrag IDs
 * already handled and one of template lists per Auftragstyp. With these caches, repeated calls
 * reach the database at most once per ID and per type. Import changes only in-memory objects;
 * nothing in it calls SaveChanges.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.emaw.Core;
using System.Linq;
using System.Reflection;
using Microsoft.EntityFrameworkCore;

namespace Priletra.life.Aw
{
    public static partial class Anwesenheiten
	{
        /// <summary>
        /// Copies the templates of the given Auftragstyp into key rows of this Auftrag, at most
        /// once per AuftragID per process. When Auftrag is passed, the new rows go into its
        /// collection and saving is left to the caller. Otherwise they are added to the context and
        /// saved here.
        /// </summary>
        public static void SetStandardAnwesenheitsschluessel(QlDataContext db, int AuftragID, int? AuftragTypID, Auftraege Auftrag = null, bool isBamfAuftrag = false)
        {
            // dbLock serializes the use of both static caches and the context work, so two
            // concurrent callers cannot both seed the same AuftragID.
            lock (dbLock)
            {
                // Built lazily on first use from every AuftragID that already has key rows. After
                // that it is only extended in memory, so rows deleted later are not noticed.
                if (VorlageDoneCache == null)
                {
                    VorlageDoneCache = new HashSet<int>();
                    foreach (int x in db.AnwesenheitsschluesselMassnahmen.AsNoTracking().Select(x => x.AuftragID).Distinct().ToArray())
                    {
                        VorlageDoneCache.Add(x);
                    }
                }
                bool saveNecessary = false;

                // Add returns false for an ID already seen, which skips the database check through
                // short-circuiting. The ID is recorded before anything is copied, so an Auftrag
                // whose template list turns out empty is not tried again.
                if (VorlageDoneCache.Add(AuftragID) &&
                    !db.AnwesenheitsschluesselMassnahmen.AsNoTracking().Where(akey => akey.AuftragID == AuftragID).Any())
                {
                    // A missing type is treated as 0, which has no type-specific query and goes
                    // straight to the fallback list.
                    AuftragTypID ??= 0;

                    IEnumerable<AwVorlage> akeyList = Array.Empty<AwVorlage>();

                    // Cached lists are shared between all Auftraege of the same type; they are
                    // only read from here on.
                    if (VorlageCache.TryGetValue(AuftragTypID.Value, out var cachedVorlage))
                    {
                        akeyList = cachedVorlage;
                    }
                    else
                    {
                        if (AuftragTypID != 0)
                        {
                            akeyList = db.AnwesenheitsschluesselVorlagen.AsNoTracking().Include(x => x.Anwesenheitsschluessel).Where(x => x.AuftragstypID == AuftragTypID).Select(x => new AwVorlage
                            {
                                ID = x.Anwesenheitsschluessel.ID,
                                Bezeichnung = x.Anwesenheitsschluessel.Bezeichnung,
                                emawName = x.Anwesenheitsschluessel.emawName,
                                emawNamePlanung = x.Anwesenheitsschluessel.emawNamePlanung,
                                FarbeHintergrund = x.Anwesenheitsschluessel.FarbeHintergrund,
                                FarbeVordergrund = x.Anwesenheitsschluessel.FarbeVordergrund,
                                IstEmawRelevant = x.Anwesenheitsschluessel.IstEmawRelevant,
                                IstPlanung = x.Anwesenheitsschluessel.IstPlanung,
                                Reihenfolge = x.Reihenfolge,
                                Symbol = x.Anwesenheitsschluessel.Symbol,
                                Untermenue = x.Untermenue,
                                SummenID = x.Anwesenheitsschluessel.SummenID
                            }).ToArray();
                        }
                        // Fallback when the type has no templates: reuse the list cached under 0,
                        // else load the templates of the type with Kuerzel "sonstige". Example:
                        // type 7 with no rows and nothing cached yet loads "sonstige", stores it
                        // under 0 and then under 7, so later empty types reuse it without a query.
                        if (!akeyList.Any())
                        {
                            if (AuftragTypID != 0 && VorlageCache.TryGetValue(0, out var cached))
                            {
                                akeyList = cached;
                            }
                            if (!akeyList.Any())
                            {
                                akeyList = db.AnwesenheitsschluesselVorlagen.AsNoTracking().Include(x => x.Anwesenheitsschluessel).Where(x => x.Auftragstyp.Kuerzel == "sonstige").Select(x => new AwVorlage
                                {
                                    ID = x.Anwesenheitsschluessel.ID,
                                    Bezeichnung = x.Anwesenheitsschluessel.Bezeichnung,
                                    emawName = x.Anwesenheitsschluessel.emawName,
                                    emawNamePlanung = x.Anwesenheitsschluessel.emawNamePlanung,
                                    FarbeHintergrund = x.Anwesenheitsschluessel.FarbeHintergrund,
                                    FarbeVordergrund = x.Anwesenheitsschluessel.FarbeVordergrund,
                                    IstEmawRelevant = x.Anwesenheitsschluessel.IstEmawRelevant,
                                    IstPlanung = x.Anwesenheitsschluessel.IstPlanung,
                                    Reihenfolge = x.Reihenfolge,
                                    Symbol = x.Anwesenheitsschluessel.Symbol,
                                    Untermenue = x.Untermenue,
                                    SummenID = x.Anwesenheitsschluessel.SummenID
                                }).ToArray();
                                // For type 0 itself, the Add after this block stores the list
                                // under 0, so adding it here as well would add key 0 twice.
                                if (AuftragTypID != 0)
                                {
                                    VorlageCache.Add(0, akeyList);
                                }
                            }
                        }
                        VorlageCache.Add(AuftragTypID.Value, akeyList);
                    }
                    foreach (var key in akeyList)
                    {
                        // Each template becomes a row of its own for this Auftrag. emawName is
                        // normalised through Helper.GetEmawName with the template key ID. The
                        // Ist…Schlüssel flags come only from an exact match on the symbol string,
                        // so "K" and "K." set different flags.
                        AnwesenheitsschluesselMassnahmen o = new ()
                        {
                            AnwesenheitsschluesselID = key.ID,
                            AuftragID = AuftragID,
                            Bezeichnung = key.Bezeichnung,
                            emawName = Helper.GetEmawName(key.emawName, key.ID),
                            emawNamePlanung = key.emawNamePlanung,
                            FarbeHintergrund = key.FarbeHintergrund,
                            FarbeVordergrund = key.FarbeVordergrund,
                            IstEmawRelevant = key.IstEmawRelevant,
                            IstPlanung = key.IstPlanung,
                            Reihenfolge = key.Reihenfolge,
                            Symbol = key.Symbol,
                            Untermenue = key.Untermenue,
                            SummenID = key.SummenID,
                            IstUnterrichtSchlüssel = key.Symbol == "A",
                            IstAUBSchlüssel = key.Symbol == "K",
                            IstAUBFolgeSchlüssel = key.Symbol == "K.",
                            IstAUBKindkrankSchlüssel = key.Symbol == "Kk",
                            IstTätigkeitSchlüssel = key.Symbol == "P",
                            IstUrlaubSchlüssel = key.Symbol == "F"
                        };
                        // For Bamf orders, two U keys are adjusted. They are told apart by the
                        // template's raw emawName, not the normalised one set above. The first
                        // becomes a W key carrying the §14 flag and no SummenID; the second only
                        // gets a shorter Bezeichnung. Every other U key is copied unchanged.
                        if (isBamfAuftrag && key.Symbol == "U")
                        {
                            if (key.emawName == "Fehlzeit - unentschuldigtes Fehlen - Sachverhaltsaufklaerung den Grundsaetzen des §20 SGB X entsprechend erfolgt")
                            {
                                o.Symbol = "W";
                                o.Bezeichnung = "Kurswechsel nach §14 Abs. 4 IntV";
                                o.emawName = "kein Termin";
                                o.IstBamfParagraph14 = true;
                                o.SummenID = null;
                            }
                            else if (key.emawName == "Fehlzeit - unentschuldigtes Fehlen - Sachverhaltsaufklaerung den Grundsaetzen des §20 SGB X entsprechend nicht erfolgt")
                            {
                                o.Bezeichnung = "Unentschuldigt";
                            }
                        }

                        // Set as soon as one row is created; it only controls the page reload
                        // below.
                        saveNecessary = true;
                        if (Auftrag is not null)
                        {
                            Auftrag.Anwesenheitsschluessel.Add(o);
                        }
                        else
                        {
                            db.Anwesenheitsschluessel.Add(o);
                        }
                    }
                    // SaveChanges runs once for the whole batch, and only when the rows were added
                    // to the context directly.
                    if (Auftrag is null)
                    {
                        db.SaveChanges();
                    }
                }
                if (saveNecessary)
                {
                    BasePage.MustReload(typeof(AnwesenheitListPage));
                    BasePage.MustReload(typeof(TeilnehmerAnwesenheit));
                }
            }
        }
        /// <summary>
        /// Importiert eine neue Anwesenheitsinformation
        /// schreibt aber noch nicht in die DB
        /// </summary>
        /// <param name="Teilnahmeverlauf">der teilnahmeverlauf unter welchem die Anwesenheit gelegt werden soll</param>
        /// <param name="EmawKeyname">der emaw-name z.B. NEB, AUBT</param>
        /// <param name="Datum">der Tag</param>
        public static void SetAnwesenheitImport(Teilnahmeverlauf Teilnahmeverlauf,
            string EmawKeyname, DateTime Datum, bool IstPlanung)
        {
            // Case-insensitive through ToLower. Blank names and these two names return silently,
            // without an exception and without a page reload.
            if (string.IsNullOrWhiteSpace(EmawKeyname) || EmawKeyname.ToLower() == "ungeklaert"
                || EmawKeyname.ToLower() == "kein termin")
                return; //nichts zu importieren

            // Both sides are normalised by Helper.GetEmawName, the input with no ID. The query is
            // lazy and runs once, in MaxBy or FirstOrDefault.
            var akeys = Teilnahmeverlauf.Auftrag.Anwesenheitsschluessel
                .Where(a => Helper.GetEmawName(a.emawName,a.AnwesenheitsschluesselID)
                == Helper.GetEmawName(EmawKeyname, null));

            // For planning, MaxBy on IstPlanung prefers a matching key flagged as planning and
            // otherwise takes the first match. On an empty reference-type sequence MaxBy returns
            // null, as FirstOrDefault does, so both paths lead to the exception below.
            Anwesenheitsschluessel akey = IstPlanung
                ? akeys.MaxBy(o => o.IstPlanung)
                : akeys.FirstOrDefault();
            if (akey != null)
            {
                // A missing emawName is filled from an ID. For the Mandanten and Massnahmen
                // subtypes this is their AnwesenheitsschluesselID, or 0 when that is null; for any
                // other type it is the key's own ID.
                if (akey.emawName is null)
                {
                    akey.emawName = Helper.GetEmawName(akey.emawName, (object)akey is AnwesenheitsschluesselMandanten
                        ? ((AnwesenheitsschluesselMandanten)(object)akey).AnwesenheitsschluesselID.GetValueOrDefault()
                        : (object)akey is AnwesenheitsschluesselMassnahmen
                            ? ((AnwesenheitsschluesselMassnahmen)(object)akey).AnwesenheitsschluesselID.GetValueOrDefault()
                            : akey.ID);
                }
                //Sind für den Tag bereits Anwesenheiten vorhanden, dann verwenden wir die aktuellste
                var atn = Teilnahmeverlauf.Anwesenheit.Where(a => a.Datum == Datum)
                    .MaxBy(a => a.LetzteAenderung);

                if (atn == null) //keine vorhanden, dann eine neue erstellen
                {
                    atn = new AnwesenheitTn();
                    Teilnahmeverlauf.Anwesenheit.Add(atn);
                }
                // Datum is set again so a newly created entry gets its day. Only the planning key
                // or the attendance key is replaced; the other one is left as it was.
                atn.Datum = Datum;
                if (IstPlanung)
                    atn.Planungsschluessel = akey;
                else
                    atn.Anwesenheitsschluessel = akey;
                // The fresh timestamp makes this entry the latest one for the day, so the next
                // import for that date reuses it.
                atn.LetzteAenderung = DateTime.Now;
                atn.LetzteAenderungUser = MainModule.ActUser.UserId;
            }
            else
            {
                // No entry is touched when no key matches; the caller must handle this exception.
                throw new ArgumentException("Der Anwesenheitsschlüssel zum EMAW-Schlüssel \""
                    + EmawKeyname + "\" fehlt. Die Anwesenheit kann nicht gesetzt werden.");
            }
            BasePage.MustReload(typeof(AnwesenheitListPage));
            BasePage.MustReload(typeof(TeilnehmerAnwesenheit));
        }

        /// <summary>
        /// Removes from each inclusive day range of list1 the days covered by list2. Items of list1
        /// are changed in place and reused in the result, so the caller's objects see the new Von
        /// and Bis. Example: day 1–10 minus day 4–5 yields 1–3 and 6–10.
        /// </summary>
        public static IEnumerable<ZeitraumType> SubtractZeitraumList(IEnumerable<ZeitraumType> list1, IEnumerable<ZeitraumType> list2)
        {
            List<ZeitraumType> result = [];
            ZeitraumType last = null;

            foreach (var item in list1.ToArray())
            {
                var zr = item;
                // Inclusive overlap test. The .Value calls require Von and Bis to be set on both
                // ranges.
                var zeilist = list2.Where(x => x.Von.Value <= zr.Bis.Value && x.Bis.Value >= zr.Von.Value).ToArray();
                if (zeilist.Any())
                {
                    foreach (var zei in zeilist)
                    {
                        // List2 ranges are applied in their list order. Three cases: cover the
                        // start, cover the end, or lie strictly inside.
                        if (zei.Von <= zr.Von)
                        {
                            // Von only ever moves forward, to the day after the covering range.
                            if (zei.Bis.Value.AddDays(1) > zr.Von)
                            {
                                zr.Von = zei.Bis.Value.AddDays(1);
                            }
                        }
                        else if (zei.Bis >= zr.Bis)
                        {
                            // Bis only ever moves backward, to the day before the covering range.
                            if (zei.Von.Value.AddDays(-1) < zr.Bis)
                            {
                                zr.Bis = zei.Von.Value.AddDays(-1);
                            }
                        }
                        else
                        {
                            // Strictly inside: keep the left part up to the day before zei.Von,
                            // then continue with the right part starting the day after zei.Bis.
                            DateTime? addbis = zr.Bis;
                            zr.Bis = zei.Von.Value.AddDays(-1);

                            if (zr.Bis >= zr.Von)
                            {
                                // A left part that overlaps the previous result is merged into it
                                // instead of being added again.
                                if (last != null && last.Bis >= zr.Von)
                                {
                                    last.Bis = zr.Bis;
                                }
                                else
                                {
                                    last = zr;
                                    result.Add(zr);
                                }
                            }

                            // The right remainder becomes the current range for the remaining
                            // overlapping ranges and for the final check.
                            zr = new ZeitraumType(zei.Bis.Value.AddDays(1), addbis);
                        }
                    }
                    // A fully covered range ends with Von after Bis and is dropped. Example: day
                    // 1–10 minus day 1–10 sets Von to 11.
                    if (zr.Bis >= zr.Von)
                    {
                        if (last != null && last.Bis >= zr.Von)
                        {
                            last.Bis = zr.Bis;
                        }
                        else
                        {
                            last = zr;
                            result.Add(zr);
                        }
                    }
                }
                else
                {
                    // Ranges with no overlap are appended unchanged, without the merge check.
                    last = zr;
                    result.Add(zr);
                }
            }

            return result;
        }

        /// <summary>
        /// Merges two lists into one list of disjoint ranges, like the merge step of a merge sort.
        /// It only compares the current heads, so each list is expected to be ordered by Von; ties
        /// go to list1. Input objects are reused and extended in place. Example: list1 1–3 and
        /// 10–12 with list2 4–6 gives 1–6 and 10–12, because the touching days 3 and 4 merge.
        /// </summary>
        public static ZeitraumType[] CombineZeitraumList(IEnumerable<ZeitraumType> list1, IEnumerable<ZeitraumType> list2)
        {
            List<ZeitraumType> result = [];
            ZeitraumType last = null;

            var enum1 = list1.GetEnumerator();
            var enum2 = list2.GetEnumerator();

            bool next1 = enum1.MoveNext();
            bool next2 = enum2.MoveNext();
            while (next1 || next2)
            {
                if (next1 && next2)
                {
                    if (enum1.Current.Von <= enum2.Current.Von)
                    {
                        // A new range starts only when there is at least one free day after
                        // last.Bis. Overlapping or adjacent ranges extend last instead.
                        if (last == null || last.Bis.Value.AddDays(1) < enum1.Current.Von)
                        {
                            //neuen Bereich anlegen
                            last = enum1.Current;
                            result.Add(last);
                        }
                        else
                        {
                            //an vorhandenen Bereich anfügen
                            if (enum1.Current.Bis > last.Bis)
                            {
                                // Bis only grows, so a range lying entirely inside last leaves it
                                // unchanged.
                                last.Bis = enum1.Current.Bis;
                            }
                        }

                        next1 = enum1.MoveNext();

                    }
                    else  //Von  enum2.Current.Von  < enum1.Current.Von
                    {
                        if (last == null || last.Bis.Value.AddDays(1) < enum2.Current.Von)
                        {
                            //neuen Bereich anlegen
                            last = enum2.Current;
                            result.Add(last);
                        }
                        else
                        {
                            //an vorhandenen Bereich anfügen
                            if (enum2.Current.Bis > last.Bis)
                            {
                                last.Bis = enum2.Current.Bis;
                            }
                        }

                        next2 = enum2.MoveNext();
                    }
                }
                else if (next1)
                {
                    // list2 is exhausted; the rest of list1 goes through the same merge rule.
                    if (last == null || last.Bis.Value.AddDays(1) < enum1.Current.Von)
                    {
                        //neuen Bereich anlegen
                        last = enum1.Current;
                        result.Add(last);
                    }
                    else
                    {
                        //an vorhandenen Bereich anfügen
                        if (enum1.Current.Bis > last.Bis)
                        {
                            last.Bis = enum1.Current.Bis;
                        }
                    }

                    next1 = enum1.MoveNext();
                }
                else //next2
                {
                    // list1 is exhausted; the rest of list2 goes through the same merge rule.
                    if (last == null || last.Bis.Value.AddDays(1) < enum2.Current.Von)
                    {
                        //neuen Bereich anlegen
                        last = enum2.Current;
                        result.Add(last);
                    }
                    else
                    {
                        //an vorhandenen Bereich anfügen
                        if (enum2.Current.Bis > last.Bis)
                        {
                            last.Bis = enum2.Current.Bis;
                        }
                    }
                    next2 = enum2.MoveNext();
                }
            }
            return result.ToArray();
        }

        public static string GetHerkunftName(int Herkunft)
        {
            // The two high bits are tested before the enum name. If both are set, the first test
            // wins and the result is "BlockfunktionPL". A value without a matching enum member is
            // returned as its digits.
            if ((Herkunft & 0x40000000) == 0x40000000)
                return "BlockfunktionPL";
            else if ((Herkunft & 0x20000000) == 0x20000000)
                return "BlockfunktionAW";
            else
                return ((AwHerkunft)Herkunft).ToString();
        }

        public static AwHerkunftAttribute GetHerkunftAttribute(int Herkunft)
        {
            var enumType = typeof(AwHerkunft);
            var attrType = typeof(AwHerkunftAttribute);
            // Uses the same bit precedence as GetHerkunftName and reads the attribute from the
            // enum field of that name. The result is null when the field has no such attribute,
            // and the lookup relies on the value naming a real enum member.
            if ((Herkunft & 0x40000000) == 0x40000000)
                return (AwHerkunftAttribute)Attribute.GetCustomAttribute(enumType.GetField("BlockfunktionPL"), attrType);
            else if ((Herkunft & 0x20000000) == 0x20000000)
                return (AwHerkunftAttribute)Attribute.GetCustomAttribute(enumType.GetField("BlockfunktionAW"), attrType);
            else
                return (AwHerkunftAttribute)Attribute.GetCustomAttribute(enumType.GetField(((AwHerkunft)Herkunft).ToString()), attrType);
        }

    }
}
