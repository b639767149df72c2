/*
 * Describes a property that a batch edit can set. EditableProperty holds the display name and a
 * way to render a row's current value, and EditableProperty<TType> adds the new value to apply.
 * MapEditableProperty renders the current value through a mapping function, while the status and
 * date classes bind it to DataManagerRowEntry rows with concrete value types.
 */
using Raldero.Infrastructure;
using System.ComponentModel.DataAnnotations;
using Raldero.Infrastructure.Extensions;
using Raldero.Types.Enums;

namespace Priletra.life.Managers.Data;

public class AbschnittStatusEditableProperty : MapEditableProperty<DataManagerRowEntry, Teilnahmestatus>
{
    public AbschnittStatusEditableProperty(string name, Func<DataManagerRowEntry, string> func) : base(name, func)
    {
    }

    public override Teilnahmestatus Value
    {
        get => (Teilnahmestatus?)base.Value ?? Teilnahmestatus.Begonnen;
        set => base.Value = value;
    }
        
    /// <summary>
    /// Display name read from the DisplayAttribute on the current status value.
    /// </summary>
    public string ValueName => Value.GetAttribute<DisplayAttribute>().Name;
}

public class DateTimeEditableProperty : MapEditableProperty<DataManagerRowEntry, DateTime?>
{
    public DateTimeEditableProperty(string name, Func<DataManagerRowEntry, string> func) : base(name, func)
    {
    }
}

public class DokumentationsStatusEditableProperty : MapEditableProperty<DataManagerRowEntry, Teilnahmestatus>
{
    public DokumentationsStatusEditableProperty(string name, Func<DataManagerRowEntry, string> func) :
        base(name, func)
    {
    }

    public override Teilnahmestatus Value
    {
        get => (Teilnahmestatus?)base.Value ?? Teilnahmestatus.NeueErmittlung;
        set => base.Value = value;
    }
}

public abstract class EditableProperty
{
    protected EditableProperty(string name)
    {
        Name = name;
    }

    public string Name { get; }

    /// <summary>
    /// The base version knows no row type and gives an empty string; HasValue likewise reports
    /// false unless a subclass overrides it.
    /// </summary>
    public virtual string GetOldValue<T>(T type)
    {
        return string.Empty;
    }

    public virtual bool HasValue => false;
}

public abstract class EditableProperty<TType> : EditableProperty
{
    protected EditableProperty(string name) : base(name)
    {
    }

    public virtual TType Value { get; set; }
}

public class MapEditableProperty<TType, TResult> : EditableProperty<TResult>
{
    /// <summary>
    /// Maps a row of type TType to the text shown as its old value.
    /// </summary>
    private readonly Func<TType, string> _func;

    public MapEditableProperty(string name, Func<TType, string> func) : base(name)
    {
        _func = func;
    }

    public override string GetOldValue<T>(T type)
    {
        // The argument's runtime type must equal TType exactly, so a derived type gives "N/A", and
        // a null argument throws at GetType.
        if (typeof(TType) != type.GetType())
            return "N/A";
        return _func((TType)(object)type);
    }
}
