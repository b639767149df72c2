// Stand-in for the report engine "evrilix.Reporting" (List & Label), not served here: the project object model
// (Dom) with the members the program calls. Nothing is read from a real project file: Open starts an empty
// project; Save writes nothing into a stream, and a project opened on a file name is saved as the plain list of
// the values set in it (Dom.Adhoc.cs); the objects, tables, lines and fields hold the values the caller sets and
// CopyFrom copies them.
using System.Reflection;

namespace evrilix.Reporting.Dom
{
    public enum LlDomSettings { Default, DefaultAll }

    /// <summary>A part of a project; CopyFrom takes over the values of another part of the same kind.</summary>
    public abstract class DomItem
    {
        public string Name { get; set; }

        public void CopyFrom(DomItem source, bool deep)
        {
            if (source == null) return;
            foreach (var p in GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (p.DeclaringType == null || !p.DeclaringType.IsAssignableFrom(source.GetType()) || p.GetIndexParameters().Length > 0) continue;
                var value = p.GetValue(source);
                if (p.CanWrite) p.SetValue(this, value);
                else if (p.GetValue(this) is DomItem target && value is DomItem from) target.CopyFrom(from, deep);
            }
        }
    }

    public class DomCollection<T> : DomItem, IEnumerable<T>
    {
        protected readonly List<T> Items = new();
        public int Count => Items.Count;
        public T this[int index] => Items[index];
        public void Add(T item) => Items.Add(item);
        public void Clear() => Items.Clear();
        public IEnumerator<T> GetEnumerator() => Items.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => Items.GetEnumerator();

        public new void CopyFrom(DomItem source, bool deep)
        {
            if (source is not DomCollection<T> other) return;
            Items.Clear();
            Items.AddRange(other.Items);
        }

        internal TItem AddNew<TItem>(TItem item) where TItem : T
        {
            Items.Add(item);
            return item;
        }
    }

    public class PropertyGroup : DomItem { }

    public class UserVariableCollection : DomCollection<PropertyGroup> { }
    public class LayerCollection : DomCollection<PropertyGroup> { }
    public class ProjectTemplateCollection : DomCollection<PropertyGroup> { }
    public class RegionCollection : DomCollection<Region> { }
    public class ReportSectionCollection : DomCollection<PropertyGroup> { }
    public class SumVariableCollection : DomCollection<PropertyGroup> { }
    public class ProjectLayout : PropertyGroup { }
    public class ProjectSettings : PropertyGroup { }

    public class ProjectParameterItem : DomItem
    {
        public string Value { get; set; }
    }

    public partial class ProjectParameterItemCollection : DomCollection<ProjectParameterItem> { }

    /// <summary>A list project opened for editing through the object model.</summary>
    public class ProjectList(ListLabel listLabel) : ProjectBase(listLabel) { }

    public partial class ProjectBase(ListLabel listLabel) : IDisposable
    {
        public ListLabel ListLabel { get; } = listLabel;
        public ObjectCollection Objects { get; private set; } = new();
        public UserVariableCollection UserVariables { get; } = new();
        public LayerCollection Layers { get; } = new();
        public ProjectLayout Layout { get; } = new();
        public ProjectParameterItemCollection ProjectParameters { get; } = new();
        public ProjectTemplateCollection ProjectTemplates { get; } = new();
        public RegionCollection Regions { get; } = new();
        public ReportSectionCollection ReportSections { get; } = new();
        public ProjectSettings Settings { get; } = new();
        public SumVariableCollection SumVariables { get; } = new();
        public string UserData { get; set; }
        public Stream ProjectStream { get; private set; }

        /// <summary>Starts an empty project on the stream: the stand-in reads no project file.</summary>
        public void Open(Stream projectStream, Stream printerSettingsStream, LlDomSettings settings = LlDomSettings.Default)
        {
            // The printer settings stream and the settings argument are ignored in this stub,
            // whereas the engine's Open also loads the project's printer settings from that
            // stream.
            ProjectStream = projectStream;
            Objects = new() { Project = this };
        }

        /// <summary>Writes nothing into a stream: the stand-in has no project file format (see SaveToFile for a file).</summary>
        public void Save() => SaveToFile();

        public void Close() => ProjectStream = null;

        public void Dispose() => Close();
    }

    public abstract class ObjectBase : DomItem { }

    public partial class ObjectCollection : CollectionObjectBases
    {
        public ObjectBase this[string name] => Items.FirstOrDefault(o => o.Name == name);

        public ObjectDrawing AddNewDrawing() => AddNew(new ObjectDrawing());
        public ObjectEllipse AddNewEllipse() => AddNew(new ObjectEllipse());
        public ObjectHtml AddNewHtml() => AddNew(new ObjectHtml());
        public ObjectLine AddNewLine() => AddNew(new ObjectLine());
        public ObjectPdf AddNewPdf() => AddNew(new ObjectPdf());
        public ObjectRectangle AddNewRectangle() => AddNew(new ObjectRectangle());
        public ObjectRtf AddNewRtf() => AddNew(new ObjectRtf());
        public ObjectText AddNewText() => AddNew(new ObjectText());
        public ObjectDataGraphic AddNewDataGraphic() => AddNew(new ObjectDataGraphic());
        public ObjectBarcode AddNewBarcode() => AddNew(new ObjectBarcode());
        public ObjectInputButton AddNewInputButton() => AddNew(new ObjectInputButton());
        public ObjectInputCheckbox AddNewInputCheckbox() => AddNew(new ObjectInputCheckbox());
        public ObjectInputCombobox AddNewInputCombobox() => AddNew(new ObjectInputCombobox());
        public ObjectInputEdit AddNewInputEdit() => AddNew(new ObjectInputEdit());
    }

    public class ObjectDrawing : ObjectBase { }
    public class ObjectEllipse : ObjectBase { }
    public class ObjectHtml : ObjectBase { }
    public class ObjectLine : ObjectBase { }
    public class ObjectPdf : ObjectBase { }
    public class ObjectRectangle : ObjectBase { }
    public class ObjectRtf : ObjectBase { }
    public partial class ObjectText : ObjectBase { }
    public class ObjectDataGraphic : ObjectBase { }
    public class ObjectBarcode : ObjectBase { }
    public class ObjectInputButton : ObjectBase { }
    public class ObjectInputCheckbox : ObjectBase { }
    public class ObjectInputCombobox : ObjectBase { }
    public class ObjectInputEdit : ObjectBase { }

    public partial class Position : DomItem
    {
        public string Left { get; set; }
        public string Top { get; set; }
        public string Width { get; set; }
        public string Height { get; set; }
    }

    /// <summary>The report container: the tables of a list project, one below the other.</summary>
    public partial class ObjectReportContainer : ObjectBase
    {
        public ObjectReportContainer() { }

        public ObjectReportContainer(ObjectCollection objects) => (Parent = objects).Add(this);

        public Position Position { get; } = new();
        public SubItemCollection SubItems { get; } = new();
    }

    public class SubItemCollection : DomCollection<SubItemCore>
    {
        public SubItemCore this[string name] => Items.FirstOrDefault(s => s.Name == name);
        public SubItemTable AddNewTable() => AddNew(new SubItemTable());
        public SubItemStaticTable AddNewStaticTable() => AddNew(new SubItemStaticTable());
    }

    public abstract class SubItemCore : DomItem
    {
        public string DistanceTop { get; set; }
    }

    public partial class TableLines : DomItem
    {
        public TableLineCollection Header { get; } = new();
        public TableLineCollection Data { get; } = new();
        public TableLineCollection Footer { get; } = new();
    }

    public partial class SubItemTable : SubItemCore
    {
        public TableLines Lines { get; } = new();
        public SubItemCollection SubItems { get; } = new();
    }

    public class SubItemStaticTable : SubItemCore
    {
        public TableLines Lines { get; } = new();
    }

    public class TableLineCollection : DomCollection<TableLineBase> { }

    public class Spacing : DomItem
    {
        public string Top { get; set; }
        public string Bottom { get; set; }
        public string Left { get; set; }
        public string Right { get; set; }
    }

    public class Bookmark : DomItem
    {
        public string Text { get; set; }
        public string Level { get; set; }
    }

    public abstract class TableLineBase : DomItem
    {
        protected TableLineBase(TableLineCollection lines) => lines.Add(this);

        public Spacing ReservedSpace { get; } = new();
        public TableFieldCollection Fields { get; } = new();
        public Bookmark Bookmark { get; } = new();
    }

    public class TableLineHeader(TableLineCollection lines) : TableLineBase(lines) { }

    public class TableLineData(TableLineCollection lines) : TableLineBase(lines) { }

    public class TableFieldCollection : DomCollection<TableFieldBase>
    {
        public TableFieldText AddNewText() => AddNew(new TableFieldText(null));
    }

    public abstract class TableFieldBase : DomItem
    {
        protected TableFieldBase(TableFieldCollection fields) => fields?.Add(this);

        public string Width { get; set; }
        public Frame Frame { get; } = new();
    }

    public class Filling : DomItem
    {
        public string Alpha { get; set; }
        public string Color { get; set; }
        public string Pattern { get; set; }
        public string Style { get; set; }
    }

    public class PropertyFontExt : DomItem
    {
        public string Default { get; set; }
        public string FaceName { get; set; }
        public string Size { get; set; }
        public string Color { get; set; }
        public string Bold { get; set; }
        public string Italic { get; set; }
        public string Underline { get; set; }
    }

    public class Line : DomItem
    {
        public string Visible { get; set; }
        public string Color { get; set; }
    }

    public class FrameSide : DomItem
    {
        public Line Line { get; } = new();
        public string Space { get; set; }
    }

    public class Frame : DomItem
    {
        public string Default { get; set; }
        public FrameSide Top { get; } = new();
        public FrameSide Bottom { get; } = new();
        public FrameSide Left { get; } = new();
        public FrameSide Right { get; } = new();
    }

    public partial class TableFieldText(TableFieldCollection fields) : TableFieldBase(fields)
    {
        public string Contents { get; set; }
        public Filling Filling { get; } = new();
        public PropertyFontExt Font { get; } = new();
    }
}
