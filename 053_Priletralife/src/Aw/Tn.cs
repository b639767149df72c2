/*
 * Holds one participant's attendance for up to 31 days as flat, individually named properties
 * rather than collections, and extends TnBase. Every property carries Is(Kopie = true) and one
 * marker attribute naming its role (text value, background colour, foreground colour, duration,
 * absence) together with a display type (Primar, Sekundär or Tag). Code that reads these
 * attributes can select, say, all primary background colours without listing names. The day number
 * exists only in each name's suffix. The class declares 341 properties, 11 role/type pairs times
 * 31 days, and no methods.
 */
using Priletra.life.Aw;
using Priletra.life.Aw.Model;
using Priletra.life.Aw.ViewModel;
using Priletra.life.data.EntityClasses;
using static Priletra.life.Aw.AnwesenheitsPanel;

namespace Priletra.life.Aw;

/// <summary>
/// Adds only properties; everything else comes from TnBase.
/// </summary>
public class Tn : TnBase
{
   /// <summary>
   /// Day 1 of the primary block. Each day is a triple in a fixed order, text value then _BG then
   /// _FG, with a two-digit suffix from 01 to 31.
   /// </summary>
   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Primar)]
   public string AW1_Tag01 { get; set; }

   /// <summary>
   /// Colours are plain ints, so a Tn that is never assigned keeps 0 here.
   /// TnAwAusprägung.Hintergrundfarbe, by contrast, starts from ColorHelper.ToListLabelRgb(255,
   /// 255, 255).
   /// </summary>
   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Primar)]
   public int    AW1_Tag01_BG { get; set; }

   /// <summary>
   /// This also defaults to 0, not to the ColorHelper.ToListLabelRgb(0, 0, 0) that
   /// TnAwAusprägung.Fordergrundfarbe starts with.
   /// </summary>
   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Primar)]
   public int    AW1_Tag01_FG { get; set; }

   /// <summary>
   /// The attribute arguments are the same for all 31 days of the block, so only the name suffix
   /// distinguishes Tag02 from Tag01.
   /// </summary>
   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Primar)]
   public string AW1_Tag02 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Primar)]
   public int AW1_Tag02_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Primar)]
   public int AW1_Tag02_FG { get; set; }

   /// <summary>
   /// The value strings have no initializer, so an unset day reads null rather than an empty
   /// string.
   /// </summary>
   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Primar)]
   public string AW1_Tag03 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Primar)]
   public int AW1_Tag03_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Primar)]
   public int AW1_Tag03_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Primar)]
   public string AW1_Tag04 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Primar)]
   public int AW1_Tag04_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Primar)]
   public int AW1_Tag04_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Primar)]
   public string AW1_Tag05 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Primar)]
   public int AW1_Tag05_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Primar)]
   public int AW1_Tag05_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Primar)]
   public string AW1_Tag06 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Primar)]
   public int AW1_Tag06_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Primar)]
   public int AW1_Tag06_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Primar)]
   public string AW1_Tag07 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Primar)]
   public int AW1_Tag07_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Primar)]
   public int AW1_Tag07_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Primar)]
   public string AW1_Tag08 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Primar)]
   public int AW1_Tag08_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Primar)]
   public int AW1_Tag08_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Primar)]
   public string AW1_Tag09 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Primar)]
   public int AW1_Tag09_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Primar)]
   public int AW1_Tag09_FG { get; set; }

   /// <summary>
   /// Zero padding keeps ordinal name order equal to day order, so AW1_Tag09 sorts before
   /// AW1_Tag10.
   /// </summary>
   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Primar)]
   public string AW1_Tag10 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Primar)]
   public int AW1_Tag10_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Primar)]
   public int AW1_Tag10_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Primar)]
   public string AW1_Tag11 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Primar)]
   public int AW1_Tag11_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Primar)]
   public int AW1_Tag11_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Primar)]
   public string AW1_Tag12 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Primar)]
   public int AW1_Tag12_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Primar)]
   public int AW1_Tag12_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Primar)]
   public string AW1_Tag13 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Primar)]
   public int AW1_Tag13_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Primar)]
   public int AW1_Tag13_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Primar)]
   public string AW1_Tag14 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Primar)]
   public int AW1_Tag14_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Primar)]
   public int AW1_Tag14_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Primar)]
   public string AW1_Tag15 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Primar)]
   public int AW1_Tag15_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Primar)]
   public int AW1_Tag15_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Primar)]
   public string AW1_Tag16 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Primar)]
   public int AW1_Tag16_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Primar)]
   public int AW1_Tag16_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Primar)]
   public string AW1_Tag17 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Primar)]
   public int AW1_Tag17_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Primar)]
   public int AW1_Tag17_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Primar)]
   public string AW1_Tag18 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Primar)]
   public int AW1_Tag18_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Primar)]
   public int AW1_Tag18_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Primar)]
   public string AW1_Tag19 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Primar)]
   public int AW1_Tag19_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Primar)]
   public int AW1_Tag19_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Primar)]
   public string AW1_Tag20 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Primar)]
   public int AW1_Tag20_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Primar)]
   public int AW1_Tag20_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Primar)]
   public string AW1_Tag21 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Primar)]
   public int AW1_Tag21_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Primar)]
   public int AW1_Tag21_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Primar)]
   public string AW1_Tag22 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Primar)]
   public int AW1_Tag22_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Primar)]
   public int AW1_Tag22_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Primar)]
   public string AW1_Tag23 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Primar)]
   public int AW1_Tag23_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Primar)]
   public int AW1_Tag23_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Primar)]
   public string AW1_Tag24 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Primar)]
   public int AW1_Tag24_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Primar)]
   public int AW1_Tag24_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Primar)]
   public string AW1_Tag25 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Primar)]
   public int AW1_Tag25_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Primar)]
   public int AW1_Tag25_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Primar)]
   public string AW1_Tag26 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Primar)]
   public int AW1_Tag26_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Primar)]
   public int AW1_Tag26_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Primar)]
   public string AW1_Tag27 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Primar)]
   public int AW1_Tag27_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Primar)]
   public int AW1_Tag27_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Primar)]
   public string AW1_Tag28 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Primar)]
   public int AW1_Tag28_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Primar)]
   public int AW1_Tag28_FG { get; set; }

   /// <summary>
   /// Days 29 to 31 exist on every instance whatever the month length. In a 28-day month their
   /// triples stay at null, 0 and 0 unless something sets them.
   /// </summary>
   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Primar)]
   public string AW1_Tag29 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Primar)]
   public int AW1_Tag29_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Primar)]
   public int AW1_Tag29_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Primar)]
   public string AW1_Tag30 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Primar)]
   public int AW1_Tag30_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Primar)]
   public int AW1_Tag30_FG { get; set; }

   /// <summary>
   /// This is the last primary day. The block holds 93 properties: 31 days times value, _BG and
   /// _FG.
   /// </summary>
   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Primar)]
   public string AW1_Tag31 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Primar)]
   public int AW1_Tag31_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Primar)]
   public int AW1_Tag31_FG { get; set; }

   /// <summary>
   /// The secondary block uses the same names with AW2 and the same triple order, but every
   /// attribute takes Sekundär instead of Primar.
   /// </summary>
   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public string AW2_Tag01 { get; set; }

   /// <summary>
   /// Secondary colours are ints separate from the primary ones, so one day can carry different
   /// colours in each block.
   /// </summary>
   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public int AW2_Tag01_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public int AW2_Tag01_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public string AW2_Tag02 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public int AW2_Tag02_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public int AW2_Tag02_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public string AW2_Tag03 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public int AW2_Tag03_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public int AW2_Tag03_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public string AW2_Tag04 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public int AW2_Tag04_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public int AW2_Tag04_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public string AW2_Tag05 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public int AW2_Tag05_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public int AW2_Tag05_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public string AW2_Tag06 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public int AW2_Tag06_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public int AW2_Tag06_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public string AW2_Tag07 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public int AW2_Tag07_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public int AW2_Tag07_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public string AW2_Tag08 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public int AW2_Tag08_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public int AW2_Tag08_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public string AW2_Tag09 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public int AW2_Tag09_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public int AW2_Tag09_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public string AW2_Tag10 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public int AW2_Tag10_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public int AW2_Tag10_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public string AW2_Tag11 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public int AW2_Tag11_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public int AW2_Tag11_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public string AW2_Tag12 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public int AW2_Tag12_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public int AW2_Tag12_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public string AW2_Tag13 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public int AW2_Tag13_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public int AW2_Tag13_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public string AW2_Tag14 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public int AW2_Tag14_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public int AW2_Tag14_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public string AW2_Tag15 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public int AW2_Tag15_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public int AW2_Tag15_FG { get; set; }

   /// <summary>
   /// All 31 days of this block carry identical attributes. A day given a different argument would
   /// drop out of any set selected by that argument.
   /// </summary>
   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public string AW2_Tag16 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public int AW2_Tag16_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public int AW2_Tag16_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public string AW2_Tag17 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public int AW2_Tag17_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public int AW2_Tag17_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public string AW2_Tag18 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public int AW2_Tag18_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public int AW2_Tag18_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public string AW2_Tag19 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public int AW2_Tag19_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public int AW2_Tag19_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public string AW2_Tag20 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public int AW2_Tag20_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public int AW2_Tag20_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public string AW2_Tag21 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public int AW2_Tag21_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public int AW2_Tag21_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public string AW2_Tag22 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public int AW2_Tag22_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public int AW2_Tag22_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public string AW2_Tag23 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public int AW2_Tag23_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public int AW2_Tag23_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public string AW2_Tag24 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public int AW2_Tag24_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public int AW2_Tag24_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public string AW2_Tag25 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public int AW2_Tag25_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public int AW2_Tag25_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public string AW2_Tag26 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public int AW2_Tag26_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public int AW2_Tag26_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public string AW2_Tag27 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public int AW2_Tag27_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public int AW2_Tag27_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public string AW2_Tag28 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public int AW2_Tag28_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public int AW2_Tag28_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public string AW2_Tag29 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public int AW2_Tag29_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public int AW2_Tag29_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public string AW2_Tag30 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public int AW2_Tag30_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public int AW2_Tag30_FG { get; set; }

   /// <summary>
   /// This is the last secondary day; the block holds 93 properties, mirroring AW1.
   /// </summary>
   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public string AW2_Tag31 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public int AW2_Tag31_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public int AW2_Tag31_FG { get; set; }

   /// <summary>
   /// These are primary durations, marked TnTagDauer, which appears only with Primar. Using double?
   /// lets null mean no value as distinct from 0.0, so an unset day reads null.
   /// </summary>
   [Is(Kopie = true), TnTagDauer(AnwesenheitTnTagAnzeigeType.Primar)]
   public double? AW1_TagAW01 { get; set; }

   /// <summary>
   /// The suffix is again the day number. AW1_TagAW02 belongs with AW1_Tag02 only because the
   /// digits match; no property links the two.
   /// </summary>
   [Is(Kopie = true), TnTagDauer(AnwesenheitTnTagAnzeigeType.Primar)]
   public double? AW1_TagAW02 { get; set; }

   [Is(Kopie = true), TnTagDauer(AnwesenheitTnTagAnzeigeType.Primar)]
   public double? AW1_TagAW03 { get; set; }

   [Is(Kopie = true), TnTagDauer(AnwesenheitTnTagAnzeigeType.Primar)]
   public double? AW1_TagAW04 { get; set; }

   [Is(Kopie = true), TnTagDauer(AnwesenheitTnTagAnzeigeType.Primar)]
   public double? AW1_TagAW05 { get; set; }

   [Is(Kopie = true), TnTagDauer(AnwesenheitTnTagAnzeigeType.Primar)]
   public double? AW1_TagAW06 { get; set; }

   [Is(Kopie = true), TnTagDauer(AnwesenheitTnTagAnzeigeType.Primar)]
   public double? AW1_TagAW07 { get; set; }

   [Is(Kopie = true), TnTagDauer(AnwesenheitTnTagAnzeigeType.Primar)]
   public double? AW1_TagAW08 { get; set; }

   [Is(Kopie = true), TnTagDauer(AnwesenheitTnTagAnzeigeType.Primar)]
   public double? AW1_TagAW09 { get; set; }

   [Is(Kopie = true), TnTagDauer(AnwesenheitTnTagAnzeigeType.Primar)]
   public double? AW1_TagAW10 { get; set; }

   [Is(Kopie = true), TnTagDauer(AnwesenheitTnTagAnzeigeType.Primar)]
   public double? AW1_TagAW11 { get; set; }

   [Is(Kopie = true), TnTagDauer(AnwesenheitTnTagAnzeigeType.Primar)]
   public double? AW1_TagAW12 { get; set; }

   [Is(Kopie = true), TnTagDauer(AnwesenheitTnTagAnzeigeType.Primar)]
   public double? AW1_TagAW13 { get; set; }

   [Is(Kopie = true), TnTagDauer(AnwesenheitTnTagAnzeigeType.Primar)]
   public double? AW1_TagAW14 { get; set; }

   [Is(Kopie = true), TnTagDauer(AnwesenheitTnTagAnzeigeType.Primar)]
   public double? AW1_TagAW15 { get; set; }

   [Is(Kopie = true), TnTagDauer(AnwesenheitTnTagAnzeigeType.Primar)]
   public double? AW1_TagAW16 { get; set; }

   [Is(Kopie = true), TnTagDauer(AnwesenheitTnTagAnzeigeType.Primar)]
   public double? AW1_TagAW17 { get; set; }

   [Is(Kopie = true), TnTagDauer(AnwesenheitTnTagAnzeigeType.Primar)]
   public double? AW1_TagAW18 { get; set; }

   [Is(Kopie = true), TnTagDauer(AnwesenheitTnTagAnzeigeType.Primar)]
   public double? AW1_TagAW19 { get; set; }

   [Is(Kopie = true), TnTagDauer(AnwesenheitTnTagAnzeigeType.Primar)]
   public double? AW1_TagAW20 { get; set; }

   [Is(Kopie = true), TnTagDauer(AnwesenheitTnTagAnzeigeType.Primar)]
   public double? AW1_TagAW21 { get; set; }

   [Is(Kopie = true), TnTagDauer(AnwesenheitTnTagAnzeigeType.Primar)]
   public double? AW1_TagAW22 { get; set; }

   [Is(Kopie = true), TnTagDauer(AnwesenheitTnTagAnzeigeType.Primar)]
   public double? AW1_TagAW23 { get; set; }

   [Is(Kopie = true), TnTagDauer(AnwesenheitTnTagAnzeigeType.Primar)]
   public double? AW1_TagAW24 { get; set; }

   [Is(Kopie = true), TnTagDauer(AnwesenheitTnTagAnzeigeType.Primar)]
   public double? AW1_TagAW25 { get; set; }

   [Is(Kopie = true), TnTagDauer(AnwesenheitTnTagAnzeigeType.Primar)]
   public double? AW1_TagAW26 { get; set; }

   [Is(Kopie = true), TnTagDauer(AnwesenheitTnTagAnzeigeType.Primar)]
   public double? AW1_TagAW27 { get; set; }

   [Is(Kopie = true), TnTagDauer(AnwesenheitTnTagAnzeigeType.Primar)]
   public double? AW1_TagAW28 { get; set; }

   [Is(Kopie = true), TnTagDauer(AnwesenheitTnTagAnzeigeType.Primar)]
   public double? AW1_TagAW29 { get; set; }

   [Is(Kopie = true), TnTagDauer(AnwesenheitTnTagAnzeigeType.Primar)]
   public double? AW1_TagAW30 { get; set; }

   /// <summary>
   /// This is the last duration. The block has no colour properties and holds 31 values in all.
   /// </summary>
   [Is(Kopie = true), TnTagDauer(AnwesenheitTnTagAnzeigeType.Primar)]
   public double? AW1_TagAW31 { get; set; }

   /// <summary>
   /// These are absence values. The names start with AW1 like the durations, but the argument is
   /// Sekundär, and TnTagFehlzeit appears only with Sekundär.
   /// </summary>
   [Is(Kopie = true), TnTagFehlzeit(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public double? AW1_TagFZ01 { get; set; }

   /// <summary>
   /// Nullable like the durations, so a day without an absence entry stays null rather than 0.
   /// </summary>
   [Is(Kopie = true), TnTagFehlzeit(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public double? AW1_TagFZ02 { get; set; }

   [Is(Kopie = true), TnTagFehlzeit(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public double? AW1_TagFZ03 { get; set; }

   [Is(Kopie = true), TnTagFehlzeit(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public double? AW1_TagFZ04 { get; set; }

   [Is(Kopie = true), TnTagFehlzeit(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public double? AW1_TagFZ05 { get; set; }

   [Is(Kopie = true), TnTagFehlzeit(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public double? AW1_TagFZ06 { get; set; }

   [Is(Kopie = true), TnTagFehlzeit(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public double? AW1_TagFZ07 { get; set; }

   [Is(Kopie = true), TnTagFehlzeit(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public double? AW1_TagFZ08 { get; set; }

   [Is(Kopie = true), TnTagFehlzeit(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public double? AW1_TagFZ09 { get; set; }

   [Is(Kopie = true), TnTagFehlzeit(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public double? AW1_TagFZ10 { get; set; }

   [Is(Kopie = true), TnTagFehlzeit(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public double? AW1_TagFZ11 { get; set; }

   [Is(Kopie = true), TnTagFehlzeit(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public double? AW1_TagFZ12 { get; set; }

   [Is(Kopie = true), TnTagFehlzeit(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public double? AW1_TagFZ13 { get; set; }

   [Is(Kopie = true), TnTagFehlzeit(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public double? AW1_TagFZ14 { get; set; }

   [Is(Kopie = true), TnTagFehlzeit(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public double? AW1_TagFZ15 { get; set; }

   [Is(Kopie = true), TnTagFehlzeit(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public double? AW1_TagFZ16 { get; set; }

   [Is(Kopie = true), TnTagFehlzeit(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public double? AW1_TagFZ17 { get; set; }

   [Is(Kopie = true), TnTagFehlzeit(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public double? AW1_TagFZ18 { get; set; }

   [Is(Kopie = true), TnTagFehlzeit(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public double? AW1_TagFZ19 { get; set; }

   [Is(Kopie = true), TnTagFehlzeit(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public double? AW1_TagFZ20 { get; set; }

   [Is(Kopie = true), TnTagFehlzeit(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public double? AW1_TagFZ21 { get; set; }

   [Is(Kopie = true), TnTagFehlzeit(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public double? AW1_TagFZ22 { get; set; }

   [Is(Kopie = true), TnTagFehlzeit(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public double? AW1_TagFZ23 { get; set; }

   [Is(Kopie = true), TnTagFehlzeit(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public double? AW1_TagFZ24 { get; set; }

   [Is(Kopie = true), TnTagFehlzeit(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public double? AW1_TagFZ25 { get; set; }

   [Is(Kopie = true), TnTagFehlzeit(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public double? AW1_TagFZ26 { get; set; }

   [Is(Kopie = true), TnTagFehlzeit(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public double? AW1_TagFZ27 { get; set; }

   [Is(Kopie = true), TnTagFehlzeit(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public double? AW1_TagFZ28 { get; set; }

   [Is(Kopie = true), TnTagFehlzeit(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public double? AW1_TagFZ29 { get; set; }

   [Is(Kopie = true), TnTagFehlzeit(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public double? AW1_TagFZ30 { get; set; }

   /// <summary>
   /// This is the last absence day; the block holds 31 properties.
   /// </summary>
   [Is(Kopie = true), TnTagFehlzeit(AnwesenheitTnTagAnzeigeType.Sekundär)]
   public double? AW1_TagFZ31 { get; set; }

   /// <summary>
   /// This is the third block, with display type Tag. The names have no zero padding, so ordinal
   /// string order runs Tag1, Tag10, Tag11 … Tag19, Tag2, Tag20, unlike the padded AW names.
   /// </summary>
   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Tag)]
   public string Tag1 { get; set; }

   /// <summary>
   /// The colour suffixes follow the same _BG/_FG pattern as the AW blocks.
   /// </summary>
   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Tag)]
   public int    Tag1_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Tag)]
   public int    Tag1_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Tag)]
   public string Tag2 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Tag)]
   public int Tag2_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Tag)]
   public int Tag2_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Tag)]
   public string Tag3 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Tag)]
   public int Tag3_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Tag)]
   public int Tag3_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Tag)]
   public string Tag4 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Tag)]
   public int Tag4_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Tag)]
   public int Tag4_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Tag)]
   public string Tag5 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Tag)]
   public int Tag5_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Tag)]
   public int Tag5_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Tag)]
   public string Tag6 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Tag)]
   public int Tag6_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Tag)]
   public int Tag6_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Tag)]
   public string Tag7 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Tag)]
   public int Tag7_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Tag)]
   public int Tag7_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Tag)]
   public string Tag8 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Tag)]
   public int Tag8_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Tag)]
   public int Tag8_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Tag)]
   public string Tag9 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Tag)]
   public int Tag9_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Tag)]
   public int Tag9_FG { get; set; }

   /// <summary>
   /// When a name is built from a day number, it is "Tag" plus the plain number here but "AW1_Tag"
   /// plus two digits in the primary block. For example, day 7 gives Tag7 and AW1_Tag07.
   /// </summary>
   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Tag)]
   public string Tag10 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Tag)]
   public int Tag10_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Tag)]
   public int Tag10_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Tag)]
   public string Tag11 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Tag)]
   public int Tag11_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Tag)]
   public int Tag11_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Tag)]
   public string Tag12 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Tag)]
   public int Tag12_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Tag)]
   public int Tag12_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Tag)]
   public string Tag13 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Tag)]
   public int Tag13_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Tag)]
   public int Tag13_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Tag)]
   public string Tag14 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Tag)]
   public int Tag14_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Tag)]
   public int Tag14_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Tag)]
   public string Tag15 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Tag)]
   public int Tag15_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Tag)]
   public int Tag15_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Tag)]
   public string Tag16 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Tag)]
   public int Tag16_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Tag)]
   public int Tag16_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Tag)]
   public string Tag17 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Tag)]
   public int Tag17_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Tag)]
   public int Tag17_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Tag)]
   public string Tag18 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Tag)]
   public int Tag18_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Tag)]
   public int Tag18_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Tag)]
   public string Tag19 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Tag)]
   public int Tag19_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Tag)]
   public int Tag19_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Tag)]
   public string Tag20 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Tag)]
   public int Tag20_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Tag)]
   public int Tag20_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Tag)]
   public string Tag21 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Tag)]
   public int Tag21_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Tag)]
   public int Tag21_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Tag)]
   public string Tag22 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Tag)]
   public int Tag22_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Tag)]
   public int Tag22_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Tag)]
   public string Tag23 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Tag)]
   public int Tag23_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Tag)]
   public int Tag23_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Tag)]
   public string Tag24 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Tag)]
   public int Tag24_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Tag)]
   public int Tag24_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Tag)]
   public string Tag25 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Tag)]
   public int Tag25_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Tag)]
   public int Tag25_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Tag)]
   public string Tag26 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Tag)]
   public int Tag26_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Tag)]
   public int Tag26_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Tag)]
   public string Tag27 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Tag)]
   public int Tag27_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Tag)]
   public int Tag27_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Tag)]
   public string Tag28 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Tag)]
   public int Tag28_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Tag)]
   public int Tag28_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Tag)]
   public string Tag29 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Tag)]
   public int Tag29_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Tag)]
   public int Tag29_FG { get; set; }

   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Tag)]
   public string Tag30 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Tag)]
   public int Tag30_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Tag)]
   public int Tag30_FG { get; set; }

   /// <summary>
   /// This is the last Tag day; like each AW block, this block holds 93 properties.
   /// </summary>
   [Is(Kopie = true), TnTagWert(AnwesenheitTnTagAnzeigeType.Tag)]
   public string Tag31 { get; set; }

   [Is(Kopie = true), TnTagFarbeBg(AnwesenheitTnTagAnzeigeType.Tag)]
   public int Tag31_BG { get; set; }

   [Is(Kopie = true), TnTagFarbeFg(AnwesenheitTnTagAnzeigeType.Tag)]
   public int Tag31_FG { get; set; }
}
