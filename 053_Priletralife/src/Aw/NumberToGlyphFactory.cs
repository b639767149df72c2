/*
 * Turns integers, decimals, value-and-percent pairs and minute counts into glyph run data by
 * picking glyph data from a fixed character set instead of shaping text. Each Build method appends
 * one entry per glyph to six parallel lists, usually least significant digit first, then reverses
 * them into reading order. The lists go into a new NumberToGlyphFactory made through the protected
 * size constructor, which copies the current instance's font settings, and BuildGlyphRunData
 * renders it at the point SizeToPos returns. The code reads indices 0 to 9 as digits and 10 to 16
 * as '.', ',', ':', ' ', '(', ')' and '%'. Here '.' groups thousands and ',' marks decimals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media.TextFormatting;

namespace Priletra.life.Aw
{
    /// <summary>
    /// Factory for dealing with numbers
    /// </summary>
    public class NumberToGlyphFactory : TextToGlyphFactory
    {
        /// <summary>
        /// Creates/Checks Identifier for font of that number
        /// </summary>
        /// <param name="Size">Size of font</param>
        /// <param name="Bold">Is font used for bold glyphs</param>
        /// <returns>Identifier as string</returns>
        new public static String                                                    NumberIdentifier(Double Size, Boolean Bold)
            => TextToGlyphFactory.CalcIdentifier("0123456789.,: ()%", Size, Bold, Double.NaN);

        /// <summary>
        /// Initiates Factory
        /// </summary>
        public                                                                      NumberToGlyphFactory(Double Size, Boolean Bold) : base("0123456789.,: ()%", Size, Bold, Double.NaN, true) { }
        /// <inheritdoc />
        protected                                                                   NumberToGlyphFactory(Size Size) : base("", Size) { }

        /// <summary>
        /// The text width of a number
        /// </summary>
        /// <param name="Number"></param>
        /// <returns></returns>
        public Double                                                               WidthOfNumberWithDot(Int32 Number)
        {
            // The result always includes the '.' glyph at index 10, so it measures the same glyphs
            // BuildNumberWithDotGlyphRun lays out. For 205 the total is width('.') + width('5') +
            // width('0') + width('2'). The '0' term is added only for zero, because the loop below
            // adds nothing when Number is 0.
            Double DefaultWidth = AdvanceWidths![10] + (Number == 0 ? AdvanceWidths![0] : 0);

            // The digits are summed in any order, so reading them least significant first is
            // enough. Zero adds the width of one '0' glyph; negative input adds no digit widths.
            while (Number > 0)
            {
                Int32 Number_Letter = Number % 10;
                DefaultWidth += AdvanceWidths![Number_Letter];
                // The loop only runs while Number is positive, so flooring the division by 10.0
                // gives the same result as integer division. 205 becomes 20, then 2, then 0.
                Number = (Int32)Math.Round(Math.Floor(Number / 10.0));
            }

            return DefaultWidth;
        }

        /// <summary>
        /// Creates a number as glyphrun data
        /// </summary>
        /// <param name="Number">Number that should get drawn</param>
        /// <param name="Color">Color of the number</param>
        /// <param name="DrawRect">The bounds of the rectangle used to draw the number. Can be used to outculate the point of beginning with SizeToPos</param>
        /// <param name="SizeToPos">Function to calculate the point of beginning. Input is the Size of the Number</param>
        /// <returns>Glyphrun data for the number</returns>
        public IGlyphtext                                                           BuildNumberWithDotGlyphRun(Int32 Number, System.Windows.Media.Brush Color, System.Windows.Rect DrawRect, Func<System.Windows.Size, System.Windows.Point> SizeToPos)
        {
            // These six lists stay parallel, so index i in each describes the same glyph. Caret
            // stops and offsets get entries only when the source instance has them, so those two
            // lists are either empty or as long as the others.
            List<Char>      Add_Characters = new List<Char>();
            List<Double>    Add_AdvanceWidths = new List<Double>();
            List<Boolean>   Add_CaretStops = new List<Boolean>();
            List<UInt16>    Add_ClusterMap = new List<UInt16>();
            List<UInt16>    Add_GlyphIndices = new List<UInt16>();
            List<Point>     Add_GlyphOffsets = new List<Point>();

            // The digit loop writes nothing for 0, so a single '0' glyph is added here. Its
            // cluster map entry is 0 because it is the first glyph.
            if (Number == 0)
            {
                Add_Characters.Add(Characters![0]);
                Add_AdvanceWidths.Add(AdvanceWidths![0]);
                if (CaretStops != null)
                    Add_CaretStops.Add(CaretStops[0]);
                Add_GlyphIndices.Add(GlyphIndices![0]);
                if (GlyphOffsets != null)
                    Add_GlyphOffsets.Add(GlyphOffsets[0]);
                Add_ClusterMap.Add(0);
            }
            else
            {
                // Digits come out least significant first, so 205 is collected as 5, 0, 2. The
                // reversal after the loop puts them back in reading order. A negative Number skips
                // this loop, leaving only the trailing dot.
                while (Number > 0)
                {
                    Int32 Number_Letter = Number % 10;
                    Add_Characters.Add(Characters![Number_Letter]);
                    Add_AdvanceWidths.Add(AdvanceWidths![Number_Letter]);
                    if (CaretStops != null)
                        Add_CaretStops.Add(CaretStops[Number_Letter]);
                    Add_GlyphIndices.Add(GlyphIndices![Number_Letter]);
                    if (GlyphOffsets != null)
                        Add_GlyphOffsets.Add(GlyphOffsets[Number_Letter]);
                    // Each glyph is its own cluster, so the entry equals the glyph's position. The
                    // map then reads 0, 1, 2, …, which is already correct in either order, so it
                    // is not reversed below.
                    Add_ClusterMap.Add((UInt16)Add_ClusterMap.Count);
                    Number = (Int32)Math.Round(Math.Floor(Number / 10.0));
                }
                // Reversing puts the most significant digit first. Reversing the caret-stop and
                // offset lists is harmless when they are empty.
                Add_Characters.Reverse();
                Add_AdvanceWidths.Reverse();
                Add_CaretStops.Reverse();
                Add_GlyphIndices.Reverse();
                Add_GlyphOffsets.Reverse();
            }

            // append "dot"
            Add_Characters.Add(Characters![10]);
            // The dot is appended after the reversal, so it lands at the end: 205 becomes "205.".
            Add_AdvanceWidths.Add(AdvanceWidths![10]);
            if (CaretStops != null)
                Add_CaretStops.Add(CaretStops[10]);
            Add_GlyphIndices.Add(GlyphIndices![10]);
            if (GlyphOffsets != null)
                Add_GlyphOffsets.Add(GlyphOffsets[10]);
            Add_ClusterMap.Add((UInt16)Add_ClusterMap.Count);

            // A separate instance holds only this run's glyphs. Its width is the sum of the
            // advances and its height is the em size. Every font setting is copied so the run
            // renders like the source. Caret stops and offsets are set to null when the source had
            // none.
            NumberToGlyphFactory Text = new NumberToGlyphFactory(new System.Windows.Size(Add_AdvanceWidths.Sum(), FontRenderingEmSize))
            {
                AdvanceWidths = Add_AdvanceWidths,
                BidiLevel = BidiLevel,
                Bold = Bold,
                CaretStops = Add_CaretStops.Any() ? Add_CaretStops : null,
                Characters = Add_Characters,
                ClusterMap = Add_ClusterMap,
                DeviceFontName = DeviceFontName,
                FontRenderingEmSize = FontRenderingEmSize,
                GlyphIndices = Add_GlyphIndices,
                GlyphOffsets = Add_GlyphOffsets.Any() ? Add_GlyphOffsets : null,
                IsSideways = IsSideways,
                Language = Language,
                LastUsed = LastUsed,
                PixelsPerDip = PixelsPerDip,
                TypeFace = TypeFace,
            };

            // SizeToPos receives the run's size and returns the point of beginning. A caller can
            // use this to align the number inside DrawRect.
            return Text.BuildGlyphRunData(Color, DrawRect, SizeToPos(Text.Size));
        }

        /// <summary>
        /// Creates a (Integer) Number as glyphrun data
        /// </summary>
        /// <param name="Number">Number that should get drawn</param>
        /// <param name="Color">Color of the number</param>
        /// <param name="DrawRect">The bounds of the rectangle used to draw the number. Can be used to outculate the point of beginning with SizeToPos</param>
        /// <param name="SizeToPos">Function to calculate the point of beginning. Input is the Size of the Number</param>
        /// <param name="DrawThousandPoint">Should Thousand-Points be drawn</param>
        /// <returns>Glyphrun data for the number</returns>
        public IGlyphtext                                                           BuildIntegerGlyphRun(Int32 Number, System.Windows.Media.Brush Color, System.Windows.Rect DrawRect, Func<System.Windows.Size, System.Windows.Point> SizeToPos, Boolean DrawThousandPoint = false)
        {
            // Same parallel lists as in BuildNumberWithDotGlyphRun: one entry per glyph, with
            // caret stops and offsets only when the source has them.
            List<Char>      Add_Characters = new List<Char>();
            List<Double>    Add_AdvanceWidths = new List<Double>();
            List<Boolean>   Add_CaretStops = new List<Boolean>();
            List<UInt16>    Add_ClusterMap = new List<UInt16>();
            List<UInt16>    Add_GlyphIndices = new List<UInt16>();
            List<Point>     Add_GlyphOffsets = new List<Point>();

            // Zero gets a single '0' glyph, since the loop below would add nothing. A negative
            // Number also skips the loop, leaving all lists empty and the run width 0.
            if (Number == 0)
            {
                Add_Characters.Add(Characters![0]);
                Add_AdvanceWidths.Add(AdvanceWidths![0]);
                if (CaretStops != null)
                    Add_CaretStops.Add(CaretStops[0]);
                Add_GlyphIndices.Add(GlyphIndices![0]);
                if (GlyphOffsets != null)
                    Add_GlyphOffsets.Add(GlyphOffsets[0]);
                Add_ClusterMap.Add(0);
            }
            else
            {
                while (Number > 0)
                {
                    Int32 Number_Letter = Number % 10;
                    Add_Characters.Add(Characters![Number_Letter]);
                    Add_AdvanceWidths.Add(AdvanceWidths![Number_Letter]);
                    if (CaretStops != null)
                        Add_CaretStops.Add(CaretStops[Number_Letter]);
                    Add_GlyphIndices.Add(GlyphIndices![Number_Letter]);
                    if (GlyphOffsets != null)
                        Add_GlyphOffsets.Add(GlyphOffsets[Number_Letter]);
                    Add_ClusterMap.Add((UInt16)Add_ClusterMap.Count);

                    // The dot is added once three digits have been collected, giving a count of 3,
                    // 7, 11 and so on. It is skipped when this was the top digit. For 1234567,
                    // dots follow 7-6-5 and 4-3-2, giving "1.234.567". For 123 the third digit is
                    // the last one, so no leading dot appears.
                    if (DrawThousandPoint && Number >= 10 && (Add_ClusterMap.Count % 4 == 3))
                    {
                        // append "dot"
                        Add_Characters.Add(Characters![10]);
                        Add_AdvanceWidths.Add(AdvanceWidths![10]);
                        if (CaretStops != null)
                            Add_CaretStops.Add(CaretStops[10]);
                        Add_GlyphIndices.Add(GlyphIndices![10]);
                        if (GlyphOffsets != null)
                            Add_GlyphOffsets.Add(GlyphOffsets[10]);
                        Add_ClusterMap.Add((UInt16)Add_ClusterMap.Count);
                    }

                    Number = (Int32)Math.Round(Math.Floor(Number / 10.0));
                }
                // Reversal turns the collected order, separators included, into reading order. The
                // identity cluster map needs no change.
                Add_Characters.Reverse();
                Add_AdvanceWidths.Reverse();
                Add_CaretStops.Reverse();
                Add_GlyphIndices.Reverse();
                Add_GlyphOffsets.Reverse();
            }

            // Same packaging as BuildNumberWithDotGlyphRun: widths summed for the run width, font
            // settings copied, empty caret-stop and offset lists passed as null.
            NumberToGlyphFactory Text = new NumberToGlyphFactory(new System.Windows.Size(Add_AdvanceWidths.Sum(), FontRenderingEmSize))
            {
                AdvanceWidths = Add_AdvanceWidths,
                BidiLevel = BidiLevel,
                Bold = Bold,
                CaretStops = Add_CaretStops.Any() ? Add_CaretStops : null,
                Characters = Add_Characters,
                ClusterMap = Add_ClusterMap,
                DeviceFontName = DeviceFontName,
                FontRenderingEmSize = FontRenderingEmSize,
                GlyphIndices = Add_GlyphIndices,
                GlyphOffsets = Add_GlyphOffsets.Any() ? Add_GlyphOffsets : null,
                IsSideways = IsSideways,
                Language = Language,
                LastUsed = LastUsed,
                PixelsPerDip = PixelsPerDip,
                TypeFace = TypeFace,
            };

            return Text.BuildGlyphRunData(Color, DrawRect, SizeToPos(Text.Size));
        }

        /// <summary>
        /// Creates a (Integer) Number with Percent(%) as glyphrun data
        /// </summary>
        /// <param name="Value">Number</param>
        /// <param name="Value_MinDezimal">Number of minimum Dezimals for Value</param>
        /// <param name="Value_MaxDezimal">Number of maximum Dezimals for Value</param>
        /// <param name="Percent">Percent</param>
        /// <param name="Percent_MinDezimal">Number of minimum Dezimals for Percent</param>
        /// <param name="Percent_MaxDezimal">Number of maximum Dezimals for Percent</param>
        /// <param name="Color">Color of the number</param>
        /// <param name="DrawRect">The bounds of the rectangle used to draw the number. Can be used to outculate the point of beginning with SizeToPos</param>
        /// <param name="SizeToPos">Function to calculate the point of beginning. Input is the Size of the Number</param>
        /// <param name="DrawThousandPoint">Should Thousand-Points be drawn</param>
        public IGlyphtext                                                           BuildNumberWithPercentGlyphRun(Double Value, Int32 Value_MinDezimal, Int32 Value_MaxDezimal, Double Percent, Int32 Percent_MinDezimal, Int32 Percent_MaxDezimal, System.Windows.Media.Brush Color, System.Windows.Rect DrawRect, Func<System.Windows.Size, System.Windows.Point> SizeToPos, Boolean DrawThousandPoint = false)
        {
            // Both pairs are validated before any glyph is built. A minimum above its maximum
            // would otherwise disable the trimming of trailing zeros.
            if (Value_MinDezimal > Value_MaxDezimal)
                throw new ArgumentException($"Value_MaxDezimal is smaller than Value_MinDezimal");
            if (Percent_MinDezimal > Percent_MaxDezimal)
                throw new ArgumentException($"Percent_MaxDezimal is smaller than Percent_MinDezimal");

            // The whole text "V (P%)" is built from its right end and reversed at the end. The
            // order of appends is ')', '%', percent decimals, ',', percent integer digits, '(', '
            // ', value decimals, ',', value integer digits.
            List<Char>      Add_Characters = new List<Char>();
            List<Double>    Add_AdvanceWidths = new List<Double>();
            List<Boolean>   Add_CaretStops = new List<Boolean>();
            List<UInt16>    Add_ClusterMap = new List<UInt16>();
            List<UInt16>    Add_GlyphIndices = new List<UInt16>();
            List<Point>     Add_GlyphOffsets = new List<Point>();

            // Prozent erstmal:
            // Create ")"
            Add_Characters.Add(Characters![15]);
            Add_AdvanceWidths.Add(AdvanceWidths![15]);
            if (CaretStops != null)
                Add_CaretStops.Add(CaretStops[15]);
            Add_GlyphIndices.Add(GlyphIndices![15]);
            if (GlyphOffsets != null)
                Add_GlyphOffsets.Add(GlyphOffsets[15]);
            Add_ClusterMap.Add((UInt16)Add_ClusterMap.Count);

            // Create "%"
            Add_Characters.Add(Characters![16]);
            Add_AdvanceWidths.Add(AdvanceWidths![16]);
            if (CaretStops != null)
                Add_CaretStops.Add(CaretStops[16]);
            Add_GlyphIndices.Add(GlyphIndices![16]);
            if (GlyphOffsets != null)
                Add_GlyphOffsets.Add(GlyphOffsets[16]);
            Add_ClusterMap.Add((UInt16)Add_ClusterMap.Count);

            // Create decimal part of Percent
            Boolean Any_Decimal = false;
            // The percent is scaled to an integer that carries Percent_MaxDezimal decimal digits.
            // Math.Round rounds midpoints to even, so 45.25 with a maximum of 1 gives 452.5, which
            // rounds to 452. The scaled value has to fit in Int32.
            Int32 Percent_buffer = (Int32)Math.Round(Percent * Math.Pow(10, Percent_MaxDezimal));
            // Trailing zero decimals are dropped, but not below Percent_MinDezimal. For 45.2 with
            // min 1 and max 3, 45200 becomes 4520 and then 452, and trimming stops because max now
            // equals min.
            while (Percent_MaxDezimal > 0 && Percent_MaxDezimal > Percent_MinDezimal && Percent_buffer % 10 == 0)
            {
                Percent_MaxDezimal--;
                Percent_buffer = (Int32)Math.Round(Math.Floor(Percent_buffer / 10.0));
            }
            // Exactly the remaining number of decimal digits is written, including zeros that the
            // minimum kept. Afterwards Percent_buffer holds only the integer part. With 452 and
            // one decimal, '2' is written and 45 remains.
            while (Percent_MaxDezimal > 0)
            {
                Int32 Number_Letter = Percent_buffer % 10;
                Percent_MaxDezimal--;
                Any_Decimal = true;

                Add_Characters.Add(Characters![Number_Letter]);
                Add_AdvanceWidths.Add(AdvanceWidths![Number_Letter]);
                if (CaretStops != null)
                    Add_CaretStops.Add(CaretStops[Number_Letter]);
                Add_GlyphIndices.Add(GlyphIndices![Number_Letter]);
                if (GlyphOffsets != null)
                    Add_GlyphOffsets.Add(GlyphOffsets[Number_Letter]);
                Add_ClusterMap.Add((UInt16)Add_ClusterMap.Count);

                Percent_buffer = (Int32)Math.Round(Math.Floor(Percent_buffer / 10.0));
            }
            // Create decimal point
            if (Any_Decimal)
            {
                // The ',' decimal mark is written only when at least one decimal digit was
                // written. With a minimum of 0 and a whole percent, no separator appears.
                Add_Characters.Add(Characters![11]);
                Add_AdvanceWidths.Add(AdvanceWidths![11]);
                if (CaretStops != null)
                    Add_CaretStops.Add(CaretStops[11]);
                Add_GlyphIndices.Add(GlyphIndices![11]);
                if (GlyphOffsets != null)
                    Add_GlyphOffsets.Add(GlyphOffsets[11]);
                Add_ClusterMap.Add((UInt16)Add_ClusterMap.Count);
            }
            // An integer part of zero is written as one '0', so 0.5 shows as "0,5" and not ",5".
            if (Percent_buffer == 0)
            {
                Add_Characters.Add(Characters![0]);
                Add_AdvanceWidths.Add(AdvanceWidths![0]);
                if (CaretStops != null)
                    Add_CaretStops.Add(CaretStops[0]);
                Add_GlyphIndices.Add(GlyphIndices![0]);
                if (GlyphOffsets != null)
                    Add_GlyphOffsets.Add(GlyphOffsets[0]);
                Add_ClusterMap.Add((UInt16)Add_ClusterMap.Count);
            }
            else
            {
                while (Percent_buffer > 0)
                {
                    Int32 Number_Letter = Percent_buffer % 10;
                    Add_Characters.Add(Characters![Number_Letter]);
                    Add_AdvanceWidths.Add(AdvanceWidths![Number_Letter]);
                    if (CaretStops != null)
                        Add_CaretStops.Add(CaretStops[Number_Letter]);
                    Add_GlyphIndices.Add(GlyphIndices![Number_Letter]);
                    if (GlyphOffsets != null)
                        Add_GlyphOffsets.Add(GlyphOffsets[Number_Letter]);
                    Add_ClusterMap.Add((UInt16)Add_ClusterMap.Count);

                    Percent_buffer = (Int32)Math.Round(Math.Floor(Percent_buffer / 10.0));
                }
            }

            // << Percent
            // >> Value
            Add_Characters.Add(Characters![14]);
            // The code reads index 14 as '(' and index 13 as the following space. After the final
            // reversal they sit between the value and the percent, as in "12,5 (45,2%)".
            Add_AdvanceWidths.Add(AdvanceWidths![14]);
            if (CaretStops != null)
                Add_CaretStops.Add(CaretStops[14]);
            Add_GlyphIndices.Add(GlyphIndices![14]);
            if (GlyphOffsets != null)
                Add_GlyphOffsets.Add(GlyphOffsets[14]);
            Add_ClusterMap.Add((UInt16)Add_ClusterMap.Count);

            // Create " "
            Add_Characters.Add(Characters![13]);
            Add_AdvanceWidths.Add(AdvanceWidths![13]);
            if (CaretStops != null)
                Add_CaretStops.Add(CaretStops[13]);
            Add_GlyphIndices.Add(GlyphIndices![13]);
            if (GlyphOffsets != null)
                Add_GlyphOffsets.Add(GlyphOffsets[13]);
            Add_ClusterMap.Add((UInt16)Add_ClusterMap.Count);

            // Create decimal part of Value
            Any_Decimal = false;
            // The value uses the same scale, trim and decimal steps as the percent. For 12.5 with
            // min 0 and max 2, 1250 trims to 125 with one decimal, giving "12,5".
            Int32 Number_buffer = (Int32)Math.Round(Value * Math.Pow(10, Value_MaxDezimal));
            while (Value_MaxDezimal > 0 && Value_MaxDezimal > Value_MinDezimal && Number_buffer % 10 == 0)
            {
                Value_MaxDezimal--;
                Number_buffer = (Int32)Math.Round(Math.Floor(Number_buffer / 10.0));
            }
            while (Value_MaxDezimal > 0)
            {
                Int32 Number_Letter = Number_buffer % 10;
                Value_MaxDezimal--;
                Any_Decimal = true;

                Add_Characters.Add(Characters![Number_Letter]);
                Add_AdvanceWidths.Add(AdvanceWidths![Number_Letter]);
                if (CaretStops != null)
                    Add_CaretStops.Add(CaretStops[Number_Letter]);
                Add_GlyphIndices.Add(GlyphIndices![Number_Letter]);
                if (GlyphOffsets != null)
                    Add_GlyphOffsets.Add(GlyphOffsets[Number_Letter]);
                Add_ClusterMap.Add((UInt16)Add_ClusterMap.Count);

                Number_buffer = (Int32)Math.Round(Math.Floor(Number_buffer / 10.0));
            }
            // Create decimal point
            if (Any_Decimal)
            {
                Add_Characters.Add(Characters![11]);
                Add_AdvanceWidths.Add(AdvanceWidths![11]);
                if (CaretStops != null)
                    Add_CaretStops.Add(CaretStops[11]);
                Add_GlyphIndices.Add(GlyphIndices![11]);
                if (GlyphOffsets != null)
                    Add_GlyphOffsets.Add(GlyphOffsets[11]);
                Add_ClusterMap.Add((UInt16)Add_ClusterMap.Count);
            }
            // Zero integer part of the value: one '0' glyph is written, as for the percent.
            if (Number_buffer == 0)
            {
                Add_Characters.Add(Characters![0]);
                Add_AdvanceWidths.Add(AdvanceWidths![0]);
                if (CaretStops != null)
                    Add_CaretStops.Add(CaretStops[0]);
                Add_GlyphIndices.Add(GlyphIndices![0]);
                if (GlyphOffsets != null)
                    Add_GlyphOffsets.Add(GlyphOffsets[0]);
                Add_ClusterMap.Add((UInt16)Add_ClusterMap.Count);
            }
            else
            {
                while (Number_buffer > 0)
                {
                    Int32 Number_Letter = Number_buffer % 10;
                    Add_Characters.Add(Characters![Number_Letter]);
                    Add_AdvanceWidths.Add(AdvanceWidths![Number_Letter]);
                    if (CaretStops != null)
                        Add_CaretStops.Add(CaretStops[Number_Letter]);
                    Add_GlyphIndices.Add(GlyphIndices![Number_Letter]);
                    if (GlyphOffsets != null)
                        Add_GlyphOffsets.Add(GlyphOffsets[Number_Letter]);
                    Add_ClusterMap.Add((UInt16)Add_ClusterMap.Count);

                    Number_buffer = (Int32)Math.Round(Math.Floor(Number_buffer / 10.0));
                }
            }

            // reverse values
            Add_Characters.Reverse();
            // The one reversal covers both numbers and all punctuation. Only the cluster map is
            // left unreversed, since 0, 1, 2, … is already correct.
            Add_AdvanceWidths.Reverse();
            Add_CaretStops.Reverse();
            Add_GlyphIndices.Reverse();
            Add_GlyphOffsets.Reverse();



            NumberToGlyphFactory Text = new NumberToGlyphFactory(new System.Windows.Size(Add_AdvanceWidths.Sum(), FontRenderingEmSize))
            {
                AdvanceWidths = Add_AdvanceWidths,
                BidiLevel = BidiLevel,
                Bold = Bold,
                CaretStops = Add_CaretStops.Any() ? Add_CaretStops : null,
                Characters = Add_Characters,
                ClusterMap = Add_ClusterMap,
                DeviceFontName = DeviceFontName,
                FontRenderingEmSize = FontRenderingEmSize,
                GlyphIndices = Add_GlyphIndices,
                GlyphOffsets = Add_GlyphOffsets.Any() ? Add_GlyphOffsets : null,
                IsSideways = IsSideways,
                Language = Language,
                LastUsed = LastUsed,
                PixelsPerDip = PixelsPerDip,
                TypeFace = TypeFace,
            };

            return Text.BuildGlyphRunData(Color, DrawRect, SizeToPos(Text.Size));
        }

        /// <summary>
        /// Creates a Time (Int32 Value) as glyphrun data
        /// </summary>
        /// <param name="Time">Time that should get drawn</param>
        /// <param name="Color">Color of the Time</param>
        /// <param name="DrawRect">The bounds of the rectangle used to draw the Time. Can be used to outculate the point of beginning with SizeToPos</param>
        /// <param name="SizeToPos">Function to calculate the point of beginning. Input is the Size of the Time</param>
        /// <param name="DrawThousandPoint">Should Thousand-Points be drawn</param>
        /// <returns>Glyphrun data for the number</returns>
        public IGlyphtext                                                           BuildTimeByMinutesGlyphRun(Int32 Time, System.Windows.Media.Brush Color, System.Windows.Rect DrawRect, Func<System.Windows.Size, System.Windows.Point> SizeToPos, Boolean DrawThousandPoint = false)
        {
            // Same parallel lists as the other builders. The leading part is collected backwards
            // and reversed, and the fixed five-glyph tail is then appended in order.
            List<Char>      Add_Characters = new List<Char>();
            List<Double>    Add_AdvanceWidths = new List<Double>();
            List<Boolean>   Add_CaretStops = new List<Boolean>();
            List<UInt16>    Add_ClusterMap = new List<UInt16>();
            List<UInt16>    Add_GlyphIndices = new List<UInt16>();
            List<Point>     Add_GlyphOffsets = new List<Point>();

            // Time / 6000 is the hour count divided by 100. Its digits are written only when it is
            // positive, ahead of the two hour digits below. For 6125 minutes (102 hours 5 minutes)
            // it is 1.
            Int32 Time_Days = (Int32)Math.Round(Math.Floor(Time / (100 * 60.0)));

            if (Time_Days > 0)
            {
                while (Time_Days > 0)
                {
                    Int32 Number_Letter = Time_Days % 10;
                    Add_Characters.Add(Characters![Number_Letter]);
                    Add_AdvanceWidths.Add(AdvanceWidths![Number_Letter]);
                    if (CaretStops != null)
                        Add_CaretStops.Add(CaretStops[Number_Letter]);
                    Add_GlyphIndices.Add(GlyphIndices![Number_Letter]);
                    if (GlyphOffsets != null)
                        Add_GlyphOffsets.Add(GlyphOffsets[Number_Letter]);
                    Add_ClusterMap.Add((UInt16)Add_ClusterMap.Count);

                    // Grouping counts only the digits of Time_Days. A dot follows every third of
                    // them, counted from its own last digit, and none is placed before the top
                    // digit.
                    if (DrawThousandPoint && Time_Days >= 10 && (Add_ClusterMap.Count % 4 == 3))
                    {
                        // append "dot"
                        Add_Characters.Add(Characters![10]);
                        Add_AdvanceWidths.Add(AdvanceWidths![10]);
                        if (CaretStops != null)
                            Add_CaretStops.Add(CaretStops[10]);
                        Add_GlyphIndices.Add(GlyphIndices![10]);
                        if (GlyphOffsets != null)
                            Add_GlyphOffsets.Add(GlyphOffsets[10]);
                        Add_ClusterMap.Add((UInt16)Add_ClusterMap.Count);
                    }

                    Time_Days = (Int32)Math.Round(Math.Floor(Time_Days / 10.0));
                }
                // Only the leading digits are reversed here. The five glyphs appended next are
                // already in reading order.
                Add_Characters.Reverse();
                Add_AdvanceWidths.Reverse();
                Add_CaretStops.Reverse();
                Add_GlyphIndices.Reverse();
                Add_GlyphOffsets.Reverse();
            }

            // The five glyphs are the hour tens, the hour ones, ':' at index 12, the minute tens
            // and the minute ones. Time % 10 is the minute ones digit because 60 is a multiple of
            // 10. For 125 this gives 0, 2, ':', 0, 5, so "02:05". For 6125 the leading "1" makes
            // it "102:05".
            Int32[] Numbers = { (Int32)Math.Round(Math.Floor(Time / (60.0 * 10)) % 10), (Int32)Math.Round(Math.Floor(Time / (60.0)) % 10), 12, (Int32)Math.Round(Math.Floor((Time % 60.0) / 10)), (Time % 10) };
            foreach (Int32 Number_Letter in Numbers)
            {
                Add_Characters.Add(Characters![Number_Letter]);
                Add_AdvanceWidths.Add(AdvanceWidths![Number_Letter]);
                if (CaretStops != null)
                    Add_CaretStops.Add(CaretStops[Number_Letter]);
                Add_GlyphIndices.Add(GlyphIndices![Number_Letter]);
                if (GlyphOffsets != null)
                    Add_GlyphOffsets.Add(GlyphOffsets[Number_Letter]);
                Add_ClusterMap.Add((UInt16)Add_ClusterMap.Count);
            }

            // The packaging is the same as the other builders, with the run width being the sum of
            // every advance written, including the leading digits.
            NumberToGlyphFactory Text = new NumberToGlyphFactory(new System.Windows.Size(Add_AdvanceWidths.Sum(), FontRenderingEmSize))
            {
                AdvanceWidths = Add_AdvanceWidths,
                BidiLevel = BidiLevel,
                Bold = Bold,
                CaretStops = Add_CaretStops.Any() ? Add_CaretStops : null,
                Characters = Add_Characters,
                ClusterMap = Add_ClusterMap,
                DeviceFontName = DeviceFontName,
                FontRenderingEmSize = FontRenderingEmSize,
                GlyphIndices = Add_GlyphIndices,
                GlyphOffsets = Add_GlyphOffsets.Any() ? Add_GlyphOffsets : null,
                IsSideways = IsSideways,
                Language = Language,
                LastUsed = LastUsed,
                PixelsPerDip = PixelsPerDip,
                TypeFace = TypeFace,
            };

            return Text.BuildGlyphRunData(Color, DrawRect, SizeToPos(Text.Size));
        }

        /// <summary>
        /// Creates a (Integer) Number as glyphrun data
        /// </summary>
        /// <param name="Number">Number that should get drawn</param>
        /// <param name="MinDezimal">The minimum number of deciaml places to write</param>
        /// <param name="MaxDezimal">The maximum number of deciaml places to write</param>
        /// <param name="Color">Color of the number</param>
        /// <param name="DrawRect">The bounds of the rectangle used to draw the number. Can be used to outculate the point of beginning with SizeToPos</param>
        /// <param name="SizeToPos">Function to calculate the point of beginning. Input is the Size of the Number</param>
        /// <param name="DrawThousandPoint">Should Thousand-Points be drawn</param>
        /// <returns>Glyphrun data for the number</returns>
        public IGlyphtext                                                           BuildDoubleGlyphRun(Double Number, Int32 MinDezimal, Int32 MaxDezimal, System.Windows.Media.Brush Color, System.Windows.Rect DrawRect, Func<System.Windows.Size, System.Windows.Point> SizeToPos, Boolean DrawThousandPoint = false)
        {
            // Rejected before building. With MinDezimal above MaxDezimal, trimming would never
            // run.
            if (MinDezimal > MaxDezimal)
                throw new ArgumentException($"{nameof(MaxDezimal)} is smaller than {nameof(MinDezimal)}");

            List<Char>      Add_Characters      = new List<Char>();
            List<Double>    Add_AdvanceWidths   = new List<Double>();
            List<Boolean>   Add_CaretStops      = new List<Boolean>();
            List<UInt16>    Add_ClusterMap      = new List<UInt16>();
            List<UInt16>    Add_GlyphIndices    = new List<UInt16>();
            List<Point>     Add_GlyphOffsets    = new List<Point>();

            // The number is scaled to an integer holding MaxDezimal decimal digits, rounding
            // midpoints to even. For example, 0.125 with max 2 gives 12.5, which rounds to 12. For
            // 1234.5 with max 2 it gives 123450. The scaled value has to fit in Int32.
            Int32 Value = (Int32)Math.Round(Number * Math.Pow(10, MaxDezimal));
            // Trailing zeros are trimmed down to MinDezimal. With 123450 and min 0, one zero goes
            // and 12345 keeps one decimal, since its last digit is 5.
            while (MaxDezimal > 0 && MaxDezimal > MinDezimal && Value % 10 == 0)
            {
                MaxDezimal--;
                Value = (Int32)Math.Round(Math.Floor(Value / 10.0));
            }
            // Decimal digits are written least significant first. Afterwards Value holds only the
            // integer part, so 12345 leaves 1234 after writing '5'.
            while (MaxDezimal > 0)
            {
                Int32 Number_Letter = Value % 10;
                MaxDezimal--;

                Add_Characters.Add(Characters![Number_Letter]);
                Add_AdvanceWidths.Add(AdvanceWidths![Number_Letter]);
                if (CaretStops != null)
                    Add_CaretStops.Add(CaretStops[Number_Letter]);
                Add_GlyphIndices.Add(GlyphIndices![Number_Letter]);
                if (GlyphOffsets != null)
                    Add_GlyphOffsets.Add(GlyphOffsets[Number_Letter]);
                Add_ClusterMap.Add((UInt16)Add_ClusterMap.Count);

                Value = (Int32)Math.Round(Math.Floor(Value / 10.0));
            }

            // Only decimal digits have been added at this point, so a non-empty list means at
            // least one was written and the ',' mark is needed.
            if (Add_ClusterMap.Count > 0)
            {
                // append decimal point
                Add_Characters.Add(Characters![11]);
                Add_AdvanceWidths.Add(AdvanceWidths![11]);
                if (CaretStops != null)
                    Add_CaretStops.Add(CaretStops[11]);
                Add_GlyphIndices.Add(GlyphIndices![11]);
                if (GlyphOffsets != null)
                    Add_GlyphOffsets.Add(GlyphOffsets[11]);
                Add_ClusterMap.Add((UInt16)Add_ClusterMap.Count);
            }

            // Zero integer part: one '0' is written, so 0.25 with two decimals shows as "0,25".
            if (Value == 0)
            {
                Add_Characters.Add(Characters![0]);
                Add_AdvanceWidths.Add(AdvanceWidths![0]);
                if (CaretStops != null)
                    Add_CaretStops.Add(CaretStops[0]);
                Add_GlyphIndices.Add(GlyphIndices![0]);
                if (GlyphOffsets != null)
                    Add_GlyphOffsets.Add(GlyphOffsets[0]);
                Add_ClusterMap.Add((UInt16)Add_ClusterMap.Count);
            }
            else
            {
                // AddedDecimal is the count of glyphs before the integer digits: the decimals plus
                // the comma. Subtracting it makes grouping count integer digits only. For 1234.5
                // it is 2; after '4', '3', '2' the count is 5, and 5 - 2 = 3 places a dot, giving
                // "1.234,5".
                Int32 AddedDecimal = Add_ClusterMap.Count;
                while (Value > 0)
                {
                    Int32 Number_Letter = Value % 10;
                    Add_Characters.Add(Characters![Number_Letter]);
                    Add_AdvanceWidths.Add(AdvanceWidths![Number_Letter]);
                    if (CaretStops != null)
                        Add_CaretStops.Add(CaretStops[Number_Letter]);
                    Add_GlyphIndices.Add(GlyphIndices![Number_Letter]);
                    if (GlyphOffsets != null)
                        Add_GlyphOffsets.Add(GlyphOffsets[Number_Letter]);
                    Add_ClusterMap.Add((UInt16)Add_ClusterMap.Count);

                    if (DrawThousandPoint && Value >= 10 && ((Add_ClusterMap.Count - AddedDecimal) % 4 == 3))
                    {
                        // append "dot"
                        Add_Characters.Add(Characters![10]);
                        Add_AdvanceWidths.Add(AdvanceWidths![10]);
                        if (CaretStops != null)
                            Add_CaretStops.Add(CaretStops[10]);
                        Add_GlyphIndices.Add(GlyphIndices![10]);
                        if (GlyphOffsets != null)
                            Add_GlyphOffsets.Add(GlyphOffsets[10]);
                        Add_ClusterMap.Add((UInt16)Add_ClusterMap.Count);
                    }

                    Value = (Int32)Math.Round(Math.Floor(Value / 10.0));
                }
            }

            // One reversal turns decimals, comma, digits and dots into reading order. The cluster
            // map stays the ascending identity.
            Add_Characters.Reverse();
            Add_AdvanceWidths.Reverse();
            Add_CaretStops.Reverse();
            Add_GlyphIndices.Reverse();
            Add_GlyphOffsets.Reverse();

            NumberToGlyphFactory Text = new NumberToGlyphFactory(new System.Windows.Size(Add_AdvanceWidths.Sum(), FontRenderingEmSize))
            {
                AdvanceWidths = Add_AdvanceWidths,
                BidiLevel = BidiLevel,
                Bold = Bold,
                CaretStops = Add_CaretStops.Any() ? Add_CaretStops : null,
                Characters = Add_Characters,
                ClusterMap = Add_ClusterMap,
                DeviceFontName = DeviceFontName,
                FontRenderingEmSize = FontRenderingEmSize,
                GlyphIndices = Add_GlyphIndices,
                GlyphOffsets = Add_GlyphOffsets.Any() ? Add_GlyphOffsets : null,
                IsSideways = IsSideways,
                Language = Language,
                LastUsed = LastUsed,
                PixelsPerDip = PixelsPerDip,
                TypeFace = TypeFace,
            };

            // As in the other builders, SizeToPos turns the run's size into its point of beginning
            // before rendering.
            return Text.BuildGlyphRunData(Color, DrawRect, SizeToPos(Text.Size));
        }

    }
}
