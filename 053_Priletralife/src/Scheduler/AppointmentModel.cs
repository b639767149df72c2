/*
 * Holds one scheduler appointment as a bindable view model and copies it to and from a
 * SchedulerAppointments entity. ReadCurrentValues fills every field from the entity and keeps only
 * participants not flagged as deleted. WriteCurrentValues pushes values back, touching only fields
 * that differ, and stamps the change date and user when a core field changed. Participants are
 * matched to entity rows by ID: new ones get fresh rows and missing ones are soft-deleted. The
 * participant list can also round-trip through a JSON string that SerializeParticipants writes and
 * DeserializeParticipants reads back.
 */
using DevExpress.Mvvm;
using ViewModelBase = Raldero.Components.UI.ViewModelBase;
using DevExpress.Xpf.Scheduling;
using DevExpress.Xpf.Scheduling.CalendarImport;
using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.Outlook;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using seltania.controlsWPF.ValueConverter;
using Raldero.Components.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Windows;
using Raldero.Infrastructure.Extensions;

namespace Priletra.life.Scheduler;

public class AppointmentModel : ViewModelBase
{
  /// <summary>
  /// Plain-text form of DescriptionHtml, built on first read by GetDescriptionText and cleared
  /// whenever DescriptionHtml is set.
  /// </summary>
  private string _DescriptionCache;
  /// <summary>
  /// JSON array of per-participant JSON strings; it changes only through SerializeParticipants or
  /// the setter, not when Participants changes.
  /// </summary>
  private string _ParticipantsSerialized;

  protected override bool ChangeTrackingEnabled => false;

  public TechDatenType TechDaten { get; set; } = new TechDatenType();

  private List<AppointmentParticipantModel> _Participants = new();

  /// <summary>
  /// A fresh appointment is not all-day and starts with status 2; ID stays 0, so IsNewItem is true.
  /// </summary>
  public AppointmentModel()
  {
    this.AllDay = false;
    this.StatusId = 2;
  }

  public AppointmentModel(SchedulerAppointments Item) => this.ReadCurrentValues(Item);

  internal void ReadCurrentValues(SchedulerAppointments Item)
  {
    this.ID = Item.UniqueID;
    this.AllDay = Item.AllDay;
    this.Subject = Item.Subject;
    this.DescriptionHtml = Item.Description;
    this.EndDate = Item.EndDate;
    this.StartDate = Item.StartDate;
    this.Location = Item.Location;
    this.RecurrenceInfo = Item.RecurrenceInfo;
    this.ReminderInfo = Item.ReminderInfo;
    this.ResourceID = Item.ResourceID;
    this.TechDaten = Item.TechDaten;
    this.TimeZoneId = Item.TimeZoneId;
    // Null Type and Label on the entity become 0, so a read model holds 0 rather than null for
    // both.
    this.Type = Item.Type ?? 0;
    this.LabelId = Item.Label ?? 0;
    this.StatusId = Item.Status;
    // Soft-deleted participant rows stay on the entity but are left out of the model, so
    // WriteCurrentValues finds them missing and sets their delete flag, date and user again.
    this.Participants = Item.Participants.Where(p => !p.TechDaten.Geloescht).Select(i => new AppointmentParticipantModel(i)).ToList();
  }

  internal void WriteCurrentValues(SchedulerAppointments Item)
  {
    // Set when any core appointment field differs; only then are the change date and user stamped,
    // archive and delete stamps do not count.
    bool flag = false;
    if (!object.Equals(Item.AllDay, AllDay))
    {
      Item.AllDay = AllDay;
      flag = true;
    }
    if (!object.Equals(Item.Subject, Subject))
    {
      Item.Subject = Subject;
      flag = true;
    }
    if (!object.Equals(Item.Description, DescriptionHtml))
    {
      Item.Description = DescriptionHtml;
      flag = true;
    }
    if (!object.Equals(Item.StartDate, StartDate))
    {
      Item.StartDate = StartDate;
      flag = true;
    }
    if (!object.Equals(Item.EndDate, EndDate))
    {
      Item.EndDate = EndDate;
      flag = true;
    }
    if (!object.Equals(Item.Location, Location))
    {
      Item.Location = Location;
      flag = true;
    }
    if (!object.Equals(Item.RecurrenceInfo, RecurrenceInfo))
    {
      Item.RecurrenceInfo = RecurrenceInfo;
      flag = true;
    }
    if (!object.Equals(Item.ReminderInfo, ReminderInfo))
    {
      Item.ReminderInfo = ReminderInfo;
      flag = true;
    }
    if (!object.Equals(Item.ResourceID, ResourceID))
    {
      Item.ResourceID = ResourceID;
      flag = true;
    }
    if (!object.Equals(Item.TimeZoneId, TimeZoneId))
    {
      Item.TimeZoneId = TimeZoneId;
      flag = true;
    }
    if (!object.Equals(Item.Type, Type))
    {
      Item.Type = Type;
      flag = true;
    }

    // Null and 0 count as the same label, so a model read with LabelId 0 from a null Label is not
    // a change; when they do differ the raw LabelId, possibly null, is written.
    if (!object.Equals(Item.Label ?? 0, LabelId ?? 0))
    {
      Item.Label = LabelId;
      flag = true;
    }

    if (!object.Equals(Item.Status, StatusId))
    {
      Item.Status = StatusId;
      flag = true;
    }
    // These stamps are copied without setting flag, so archiving or deleting alone leaves the
    // change date and user as they were.
    if (!object.Equals(Item.TechDaten.Archiviert, TechDaten.Archiviert))
      Item.TechDaten.Archiviert = TechDaten.Archiviert;
    if (!object.Equals(Item.TechDaten.ArchiviertUser, TechDaten.ArchiviertUser))
      Item.TechDaten.ArchiviertUser = TechDaten.ArchiviertUser;
    if (!object.Equals(Item.TechDaten.ArchiviertDatum, TechDaten.ArchiviertDatum))
      Item.TechDaten.ArchiviertDatum = TechDaten.ArchiviertDatum;
    if (!object.Equals(Item.TechDaten.Geloescht, TechDaten.Geloescht))
      Item.TechDaten.Geloescht = TechDaten.Geloescht;
    if (!object.Equals(Item.TechDaten.GeloeschtUser, TechDaten.GeloeschtUser))
      Item.TechDaten.GeloeschtUser = TechDaten.GeloeschtUser;
    if (!object.Equals(Item.TechDaten.GeloeschtDatum, TechDaten.GeloeschtDatum))
      Item.TechDaten.GeloeschtDatum = TechDaten.GeloeschtDatum;
    if (flag)
    {
      Item.TechDaten.GeaendertDatum = DateTime.Now;
      Item.TechDaten.GeaendertUser = MainModule.ActUser.Acronym;
    }
    // New participants get an appended entity row to write into; existing ones must match exactly
    // one row by ID, otherwise Single throws.
    foreach (AppointmentParticipantModel participant in this.Participants)
    {
      SchedulerAppointmentParticipants participants;
      if (participant.IsNewItem)
      {
        Item.Participants.Add(new SchedulerAppointmentParticipants());
        participants = Item.Participants.Last();
      }
      else
        participants = Item.Participants.Single(x => x.ID == participant.ID);
      participant.WriteCurrentValues(participants);
    }
    // ToArray fixes the set of rows first; every entity participant whose ID no model participant
    // has is soft-deleted rather than removed.
    foreach (SchedulerAppointmentParticipants array in Item.Participants.Where(x => !this.Participants.Any(a => a.ID == x.ID)).ToArray())
    {
      array.TechDaten.Geloescht = true;
      array.TechDaten.GeloeschtDatum = DateTime.Now;
      array.TechDaten.GeloeschtUser = MainModule.ActUser.Acronym;
    }
  }

  public bool RemoveWithoutDelete { get; set; }

  /// <summary>
  /// True until a save assigns a database key; DbSchedulerDataSource uses it to choose between
  /// inserting and loading.
  /// </summary>
  public bool IsNewItem => this.ID == 0;

  public int ID { get; set; }

  public int? ResourceID
  {
    get => this.GetValue<int?>(nameof (ResourceID));
    set => this.SetValue<int?>(value, nameof (ResourceID));
  }

  public bool? AllDay
  {
    get => this.GetValue<bool?>(nameof (AllDay));
    set => this.SetValue<bool?>(value, nameof (AllDay));
  }

  public DateTime? EndDate
  {
    get => this.GetValue<DateTime?>(nameof (EndDate));
    set => this.SetValue<DateTime?>(value, nameof (EndDate));
  }

  public DateTime? StartDate
  {
    get => this.GetValue<DateTime?>(nameof (StartDate));
    set => this.SetValue<DateTime?>(value, nameof (StartDate));
  }

  public string DescriptionHtml
  {
    get => this.GetValue<string>(nameof (DescriptionHtml));
    // Clearing the cache and raising Description makes the next read of Description convert the
    // new HTML.
    set => this.SetValue<string>(value, () =>
    {
      this._DescriptionCache = null;
      this.RaisePropertyChanged<string>(() => this.Description);
    }, nameof (DescriptionHtml));
  }

  /// <summary>
  /// Blank HTML gives null without converting; otherwise the cached text is used, and if the
  /// converter returns null the cache stays empty and conversion runs again on the next read.
  /// </summary>
  public string Description => string.IsNullOrWhiteSpace(this.DescriptionHtml) ? null : this._DescriptionCache ?? this.GetDescriptionText();

  private string GetDescriptionText()
  {
    this._DescriptionCache = HtmlToTextContentConverter.Instance.Convert(this.DescriptionHtml, typeof (string), null, System.Globalization.CultureInfo.CurrentCulture)?.ToString();
    return this._DescriptionCache;
  }

  public string Subject
  {
    get => this.GetValue<string>(nameof (Subject));
    set => this.SetValue<string>(value, nameof (Subject));
  }

  public int? LabelId
  {
    get => this.GetValue<int?>(nameof (LabelId));
    set => this.SetValue<int?>(value, nameof (LabelId));
  }

  public int? StatusId
  {
    get => this.GetValue<int?>(nameof (StatusId));
    set => this.SetValue<int?>(value, nameof (StatusId));
  }

  public int Type
  {
    get => this.GetValue<int>(nameof (Type));
    set => this.SetValue(value, nameof (Type));
  }

  private string InternTimeZoneID => TimeZoneId ?? TimeZoneInfo.Local.Id;

  /// <summary>
  /// Never returns null or empty: a stored null and any null or empty assignment both become the
  /// local time zone ID, so WriteCurrentValues writes that ID to an entity that held null.
  /// </summary>
  public string TimeZoneId
  {
    get => this.GetValue<string>(nameof (TimeZoneId)) ?? TimeZoneInfo.Local.Id;
    set
    {
      if (string.IsNullOrEmpty(value))
        value = TimeZoneInfo.Local.Id;
      this.SetValue(value, nameof (TimeZoneId));
    }
  }

  public string Location
  {
    get => this.GetValue<string>(nameof (Location));
    set => this.SetValue(value, nameof (Location));
  }

  public string RecurrenceInfo
  {
    get => this.GetValue<string>(nameof (RecurrenceInfo));
    set => this.SetValue(value, nameof (RecurrenceInfo));
  }

  public string ReminderInfo
  {
    get => this.GetValue<string>(nameof (ReminderInfo));
    set => this.SetValue(value, nameof (ReminderInfo));
  }

  /// <summary>
  /// Replacing the list raises HasParticipantsVisibility; adding to or removing from the current
  /// list raises nothing.
  /// </summary>
  public List<AppointmentParticipantModel> Participants
  {
    get => this._Participants;
    set
    {
      this._Participants = value;
      this.RaisePropertyChanged("HasParticipantsVisibility");
    }
  }

  /// <summary>
  /// A null or empty list takes the false case of ToVisibility.
  /// </summary>
  public Visibility HasParticipantsVisibility => (this.Participants?.Any()).GetValueOrDefault().ToVisibility();

  /// <summary>
  /// Two-level format: each participant is serialized on its own, then the strings are serialized
  /// as one array, so two participants give a JSON array of two JSON strings.
  /// </summary>
  internal void SerializeParticipants() => this.ParticipantsSerialized = JsonSerializer.Serialize(this.Participants.Select(p => JsonSerializer.Serialize(p)));

  internal void DeserializeParticipants()
  {
    // Both branches assign the field directly, so HasParticipantsVisibility is not raised after
    // deserializing.
    if (string.IsNullOrWhiteSpace(this.ParticipantsSerialized) || this.ParticipantsSerialized == "[]")
    {
      this._Participants = new List<AppointmentParticipantModel>();
    }
    else
    {
      // The outer array yields the strings, each is read as a SchedulerAppointmentParticipants
      // entity and wrapped in a new participant model.
      this._Participants = JsonSerializer.Deserialize<string[]>(this.ParticipantsSerialized).Select(i => new AppointmentParticipantModel(JsonSerializer.Deserialize<SchedulerAppointmentParticipants>(i))).ToList();
    }
  }

  public string ParticipantsSerialized
  {
    get => this._ParticipantsSerialized;
    set => this._ParticipantsSerialized = value;
  }
}
