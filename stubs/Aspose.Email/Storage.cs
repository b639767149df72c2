// Stand-in for Aspose.Email's personal storage (PST) and MAPI calendar items. The PST file format is not rebuilt:
// the storage keeps its folders and items in a JSON file of its own at the given path, so a calendar kept by the
// program is saved and read back; named properties are kept by their name and set.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace Aspose.Email.Mime
{
    /// <summary>The MIME namespace the calendar code imports; the stand-in's MIME types are in Aspose.Email.</summary>
    internal static class MimeNamespace { }
}

namespace Aspose.Email.Mapi
{
    public enum PropertyDataType { Integer16, Integer32, Integer64, Boolean, String, Binary, Time, Floating64 }

    public abstract class PropertyDescriptor
    {
        public abstract string Key { get; }

        public PropertyDataType DataType { get; protected set; }
    }

    public class PidNamePropertyDescriptor : PropertyDescriptor
    {
        public PidNamePropertyDescriptor(string name, PropertyDataType dataType, Guid propertySet)
        {
            Name = name;
            DataType = dataType;
            PropertySet = propertySet;
        }

        public string Name { get; }

        public Guid PropertySet { get; }

        public override string Key => $"{PropertySet:D}/{Name}";
    }

    public class MapiNamedProperty
    {
        internal MapiNamedProperty(string value) { Value = value; }

        internal string Value { get; }

        public int GetInt32() => int.Parse(Value, System.Globalization.CultureInfo.InvariantCulture);

        public long GetInt64() => long.Parse(Value, System.Globalization.CultureInfo.InvariantCulture);

        public string GetString() => Value;

        public bool GetBoolean() => bool.Parse(Value);
    }

    public class MapiNamedPropertyCollection
    {
        internal readonly Dictionary<string, string> Values;

        internal MapiNamedPropertyCollection(Dictionary<string, string> values) { Values = values; }

        public MapiNamedProperty this[PropertyDescriptor descriptor]
            => Values.TryGetValue(descriptor.Key, out var value) ? new MapiNamedProperty(value) : null;

        public bool Contains(PropertyDescriptor descriptor) => Values.ContainsKey(descriptor.Key);
    }

    public class MapiCalendarTimeZone
    {
        public MapiCalendarTimeZone(TimeZoneInfo timeZone) { TimeZoneId = timeZone.Id; }

        internal MapiCalendarTimeZone(string id) { TimeZoneId = id; }

        public string TimeZoneId { get; }
    }

    public interface IMapiMessageItem { }

    public class MapiMessageItemBase : IMapiMessageItem
    {
        internal Dictionary<string, string> Properties = new();

        public string Subject { get; set; }

        public string Body { get; set; }

        public string MessageClass { get; set; }

        public string[] Categories { get; set; } = Array.Empty<string>();

        public MapiNamedPropertyCollection NamedProperties => new(Properties);

        /// <summary>Sets a named property; the value is kept as invariant text.</summary>
        public void SetProperty(PropertyDescriptor descriptor, object value)
        {
            if (value == null)
                Properties.Remove(descriptor.Key);
            else
                Properties[descriptor.Key] = Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    public class MapiCalendar : MapiMessageItemBase
    {
        public MapiCalendar() { MessageClass = "IPM.Appointment"; }

        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        public MapiCalendarTimeZone StartDateTimeZone { get; set; }

        public MapiCalendarTimeZone EndDateTimeZone { get; set; }

        public bool IsAllDay { get; set; }

        public string Location { get; set; }
    }

    public class MapiMessage : MapiMessageItemBase
    {
        internal MapiCalendar Item;

        public IMapiMessageItem ToMapiMessageItem() => Item;
    }
}

namespace Aspose.Email.Tools.Search
{
    public class MailQuery
    {
        internal string MessageClass;
    }

    public class StringComparisonField
    {
        private readonly PersonalStorageQueryBuilder _builder;

        internal StringComparisonField(PersonalStorageQueryBuilder builder) { _builder = builder; }

        /// <summary>Adds the condition that the message class equals the value.</summary>
        public void Equals(string value) => _builder.MessageClassValue = value;
    }

    public class PersonalStorageQueryBuilder
    {
        internal string MessageClassValue;

        public StringComparisonField MessageClass => new(this);

        public MailQuery GetQuery() => new() { MessageClass = MessageClassValue };
    }
}

namespace Aspose.Email.Storage.Pst
{
    using Aspose.Email.Mapi;
    using Aspose.Email.Tools.Search;

    public enum FileFormatVersion { Ansi, Unicode }

    public enum StandardIpmFolder { Unspecified, Appointments, Contacts, Tasks, Inbox, SentItems, DeletedItems, Drafts, Outbox, JournalEntries, Notes }

    public class MessageInfo
    {
        internal MessageInfo(string entryId, string messageClass)
        {
            EntryIdString = entryId;
            MessageClass = messageClass;
        }

        public string EntryIdString { get; }

        public byte[] EntryId => System.Text.Encoding.ASCII.GetBytes(EntryIdString);

        public string MessageClass { get; }
    }

    public class MessageInfoCollection : List<MessageInfo> { }

    /// <summary>What the storage file holds.</summary>
    internal class StoredFolder
    {
        public string Name { get; set; }
        public string ContainerClass { get; set; }
        public StandardIpmFolder Predefined { get; set; }
        public List<StoredFolder> Folders { get; set; } = new();
        public List<StoredItem> Items { get; set; } = new();
    }

    internal class StoredItem
    {
        public string EntryId { get; set; }
        public string MessageClass { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public string[] Categories { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public string StartTimeZone { get; set; }
        public string EndTimeZone { get; set; }
        public bool IsAllDay { get; set; }
        public string Location { get; set; }
        public Dictionary<string, string> Properties { get; set; } = new();
    }

    public class FolderInfo
    {
        private readonly PersonalStorage _storage;
        internal readonly StoredFolder Folder;

        internal FolderInfo(PersonalStorage storage, StoredFolder folder)
        {
            _storage = storage;
            Folder = folder;
        }

        public string DisplayName => Folder.Name;

        public string ContainerClass => Folder.ContainerClass;

        public int ContentCount => Folder.Items.Count;

        public FolderInfo GetSubFolder(string name)
            => Folder.Folders.FirstOrDefault(f => f.Name == name) is { } sub ? new FolderInfo(_storage, sub) : null;

        public FolderInfo AddSubFolder(string name, bool createHierarchy)
        {
            var sub = new StoredFolder { Name = name, ContainerClass = Folder.ContainerClass };
            Folder.Folders.Add(sub);
            _storage.Write();
            return new FolderInfo(_storage, sub);
        }

        public void ChangeContainerClass(string containerClass)
        {
            Folder.ContainerClass = containerClass;
            _storage.Write();
        }

        public MessageInfoCollection GetContents() => GetContents(new MailQuery());

        public MessageInfoCollection GetContents(MailQuery query)
        {
            var result = new MessageInfoCollection();
            result.AddRange(Folder.Items.Where(i => query?.MessageClass == null || i.MessageClass == query.MessageClass)
                .Select(i => new MessageInfo(i.EntryId, i.MessageClass)));
            return result;
        }

        public void AddMapiMessageItem(MapiMessageItemBase item)
        {
            var calendar = item as MapiCalendar;
            Folder.Items.Add(new StoredItem
            {
                EntryId = Guid.NewGuid().ToString("N"),
                MessageClass = item.MessageClass,
                Subject = item.Subject,
                Body = item.Body,
                Categories = item.Categories,
                StartDate = calendar?.StartDate ?? default,
                EndDate = calendar?.EndDate ?? default,
                StartTimeZone = calendar?.StartDateTimeZone?.TimeZoneId,
                EndTimeZone = calendar?.EndDateTimeZone?.TimeZoneId,
                IsAllDay = calendar?.IsAllDay ?? false,
                Location = calendar?.Location,
                Properties = new Dictionary<string, string>(item.Properties),
            });
            _storage.Write();
        }

        public void DeleteChildItem(byte[] entryId)
        {
            var id = System.Text.Encoding.ASCII.GetString(entryId);
            Folder.Items.RemoveAll(i => i.EntryId == id);
            _storage.Write();
        }
    }

    public class PersonalStore
    {
        private readonly PersonalStorage _storage;

        internal PersonalStore(PersonalStorage storage) { _storage = storage; }

        /// <summary>The stand-in's file is not encrypted; the password is recorded only.</summary>
        public void ChangePassword(string password) => _storage.Password = password;
    }

    public class PersonalStorage : IDisposable
    {
        private readonly string _path;
        private readonly StoredFolder _root;
        internal string Password;

        private PersonalStorage(string path, StoredFolder root)
        {
            _path = path;
            _root = root;
        }

        public static PersonalStorage Create(string path, FileFormatVersion version)
        {
            var storage = new PersonalStorage(path, new StoredFolder { Name = "Root", ContainerClass = "IPF.Note" });
            storage.Write();
            return storage;
        }

        /// <summary>
        /// The writable flag is ignored, and every later change is still written to the file at
        /// once; Aspose opens the storage read-only when writable is false.
        /// </summary>
        public static PersonalStorage FromFile(string path, bool writable)
        {
            var root = JsonSerializer.Deserialize<StoredFolder>(File.ReadAllText(path))
                       ?? throw new InvalidDataException("The storage file holds no folders.");
            return new PersonalStorage(path, root);
        }

        public PersonalStore Store => new(this);

        public FolderInfo RootFolder => new(this, _root);

        public FolderInfo CreatePredefinedFolder(string name, StandardIpmFolder folder)
        {
            var created = new StoredFolder { Name = name, Predefined = folder, ContainerClass = folder == StandardIpmFolder.Appointments ? "IPF.Appointment" : "IPF.Note" };
            _root.Folders.Add(created);
            Write();
            return new FolderInfo(this, created);
        }

        public FolderInfo GetPredefinedFolder(StandardIpmFolder folder)
            => _root.Folders.FirstOrDefault(f => f.Predefined == folder) is { } found ? new FolderInfo(this, found) : null;

        public MapiMessage ExtractMessage(MessageInfo info)
        {
            StoredItem Find(StoredFolder f) => f.Items.FirstOrDefault(i => i.EntryId == info.EntryIdString) ?? f.Folders.Select(Find).FirstOrDefault(i => i != null);
            var item = Find(_root) ?? throw new ArgumentException("The storage holds no item with this entry id.");
            var calendar = new MapiCalendar
            {
                MessageClass = item.MessageClass,
                Subject = item.Subject,
                Body = item.Body,
                Categories = item.Categories ?? Array.Empty<string>(),
                StartDate = item.StartDate,
                EndDate = item.EndDate,
                StartDateTimeZone = item.StartTimeZone == null ? null : new MapiCalendarTimeZone(item.StartTimeZone),
                EndDateTimeZone = item.EndTimeZone == null ? null : new MapiCalendarTimeZone(item.EndTimeZone),
                IsAllDay = item.IsAllDay,
                Location = item.Location,
            };
            calendar.Properties = new Dictionary<string, string>(item.Properties);
            return new MapiMessage { Item = calendar, Subject = item.Subject, Body = item.Body, MessageClass = item.MessageClass };
        }

        internal void Write() => File.WriteAllText(_path, JsonSerializer.Serialize(_root));

        /// <summary>
        /// Dispose does nothing in this stub, since each change has already been written by Write;
        /// Aspose's storage releases the file it holds open.
        /// </summary>
        public void Dispose() { }
    }
}
