/*
 * Round-trips a settings class holding the Priletra serializable dictionary types through an
 * XmlSerializer obtained from ManagedXmlSerializer. It also checks the bit-flag helpers on the
 * integer-to-integer dictionary. RoundTrip writes to a string and reads it back with the same
 * serializer instance, so each test sees exactly what that serializer emits and accepts.
 */
using System.Xml.Serialization;
using Priletra.common;

namespace BackEnd.Tests.Part074;

public class SerializableDictionaryTests
{
    public class Settings
    {
        public SerializableIntegerIntegerDictionary Flags { get; set; } = new();
        public SerializableIntegerStringDictionary Names { get; set; } = new();
        public SerializableStringDictionary Texts { get; set; } = new();
        public string Owner { get; set; }
    }

    private static Settings RoundTrip(Settings settings)
    {
        XmlSerializer serializer = ManagedXmlSerializer.ManagedFromType(typeof(Settings));
        var writer = new StringWriter();
        serializer.Serialize(writer, settings);
        return (Settings)serializer.Deserialize(new StringReader(writer.ToString()));
    }

    [Fact]
    public void Dictionaries_RoundTripThroughXml()
    {
        var settings = new Settings { Owner = "Anna" };
        settings.Flags.Add(3, 5);
        settings.Flags.Add(-7, 0);
        settings.Names.Add(1, "eins");
        // The ampersand checks that reserved XML characters in values are escaped on writing and
        // restored on reading.
        settings.Names.Add(2, "zwei & drei");
        settings.Texts.Add("Farbe", "blau");

        var back = RoundTrip(settings);

        Assert.Equal(new Dictionary<int, int> { [3] = 5, [-7] = 0 }, back.Flags);
        Assert.Equal(new Dictionary<int, string> { [1] = "eins", [2] = "zwei & drei" }, back.Names);
        // The key was added as Farbe but is read as farbe, so the string dictionary is expected to
        // compare keys without regard to case.
        Assert.Equal("blau", back.Texts["farbe"]);
        Assert.Equal("Anna", back.Owner);
    }

    [Fact]
    public void EmptyDictionaries_RoundTripThroughXml()
    {
        var back = RoundTrip(new Settings { Owner = "Ben" });

        Assert.Empty(back.Flags);
        Assert.Empty(back.Names);
        Assert.Equal(0, back.Texts.Count);
        Assert.Equal("Ben", back.Owner);
    }

    /// <summary>
    /// A read tests every bit of flag against the stored value, or against defaultFlags when
    /// nothing is stored. For example, 5 is binary 101, so it holds flag 4 but not 6 (110); with
    /// nothing stored, default 6 holds 4 but not 1.
    /// </summary>
    [Theory]
    [InlineData(5, 4, 0, true)]
    [InlineData(5, 6, 0, false)]
    [InlineData(null, 4, 6, true)]
    [InlineData(null, 1, 6, false)]
    public void FlagAccess_TestsAllBitsOfTheFlag(int? stored, int flag, int defaultFlags, bool set)
    {
        var flags = new SerializableIntegerIntegerDictionary();
        flags.set_SecureAccess(1, stored);
        Assert.Equal(set, flags.get_SecureAccessFlag1(1, flag, defaultFlags));
    }

    [Fact]
    public void FlagWrite_SetsAndClearsBitsFromTheDefault()
    {
        var flags = new SerializableIntegerIntegerDictionary();
        // A write starts from defaultFlags because the key is absent: 3 with bit 4 set gives 7,
        // and 3 with bit 1 cleared gives 2.
        flags.set_SecureAccessFlag1(1, 4, 3, true);
        flags.set_SecureAccessFlag1(2, 1, 3, false);

        Assert.Equal(7, flags[1]);
        Assert.Equal(2, flags[2]);
    }
}
