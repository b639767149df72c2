namespace Priletra.life.Aw;

/// <summary>Which line of the day grid a print-record property belongs to: day header, primary or secondary code.</summary>
public enum AnwesenheitTnTagAnzeigeType
{
    Tag,
    Primar,
    Sekundär
}

/// <summary>Marks a print-record property; Kopie: its value is copied into the record.</summary>
[AttributeUsage(AttributeTargets.Property)]
public class IsAttribute : Attribute
{
    public bool Kopie { get; set; }
}

/// <summary>Binds a print-record property to a day-grid line; the derived attribute names what it carries.</summary>
[AttributeUsage(AttributeTargets.Property)]
public abstract class TnTagAttribute(AnwesenheitTnTagAnzeigeType Typ) : Attribute
{
    public AnwesenheitTnTagAnzeigeType Typ { get; } = Typ;
}

/// <summary>The day's displayed value.</summary>
public class TnTagWertAttribute(AnwesenheitTnTagAnzeigeType Typ) : TnTagAttribute(Typ);

/// <summary>The day's background colour.</summary>
public class TnTagFarbeBgAttribute(AnwesenheitTnTagAnzeigeType Typ) : TnTagAttribute(Typ);

/// <summary>The day's foreground colour.</summary>
public class TnTagFarbeFgAttribute(AnwesenheitTnTagAnzeigeType Typ) : TnTagAttribute(Typ);

/// <summary>The day's missed time.</summary>
public class TnTagFehlzeitAttribute(AnwesenheitTnTagAnzeigeType Typ) : TnTagAttribute(Typ);

/// <summary>The day's attended time.</summary>
public class TnTagDauerAttribute(AnwesenheitTnTagAnzeigeType Typ) : TnTagAttribute(Typ);
