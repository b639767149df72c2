/*
 * Maps one scheduler appointment participant row to a plain model and back. The row constructor
 * copies the columns in and turns the Int32 Status and Type columns into enums. WriteCurrentValues
 * copies differing values back onto a given row, and it stamps the change date and user only when
 * a core field differed. A model whose ID is 0 counts as new.
 */
using Raldero.Components.Extensions;
using Priletra.life.data.ValueTypeClasses;
using System;

namespace Priletra.life
{
    public class AppointmentParticipantModel
    {
        /// <summary>
        /// Starts as a new TechDatenType so a model built with the parameterless constructor has
        /// tech data to write back; ReadCurrentValues overwrites it with the row's TechDaten.
        /// </summary>
        public TechDatenType TechDaten { get; set; } = new TechDatenType();

        public AppointmentParticipantModel() { }
        public AppointmentParticipantModel(data.EntityClasses.SchedulerAppointmentParticipants DbItem)
        {
            ReadCurrentValues(DbItem);
        }


        public Boolean IsNewItem
        {
            // A model from the parameterless constructor keeps ID 0 and so counts as new;
            // WriteCurrentValues never writes ID back to the row.
            get { return this.ID == 0; }
        }


        void ReadCurrentValues(data.EntityClasses.SchedulerAppointmentParticipants Item)
        {
            ID = Item.ID;
            Name = Item.Name;
            Note = Item.Note;
            ParticipantID = Item.ParticipantID;
            Status = (AppointmentParticipantStatus)Item.Status;
            Type = (AppointmentParticipantTypes)Item.Type;
            TechDaten = Item.TechDaten;
        }

        internal void WriteCurrentValues(data.EntityClasses.SchedulerAppointmentParticipants Item)
        {
            // Set only when Name, Note, ParticipantID, Status or Type differ; the archive and
            // delete fields below are copied when different but leave this flag alone, so
            // archiving or deleting alone writes no change stamp.
            Boolean Geändert = false;
            if (!Object.Equals(Item.Name, Name)) { Item.Name = Name; Geändert = true; }
            if (!Object.Equals(Item.Note, Note)) { Item.Note = Note; Geändert = true; }
            if (!Object.Equals(Item.ParticipantID, ParticipantID)) { Item.ParticipantID = ParticipantID; Geändert = true; }
            // Status and Type are compared as Int32 values against the Int32 columns.
            if (!Object.Equals(Item.Status, (Int32)Status)) { Item.Status = (Int32)Status; Geändert = true; }
            if (!Object.Equals(Item.Type, (Int32)Type)) { Item.Type = (Int32)Type; Geändert = true; }
            if (!Object.Equals(Item.TechDaten.Archiviert, TechDaten.Archiviert)) { Item.TechDaten.Archiviert = TechDaten.Archiviert; }
            if (!Object.Equals(Item.TechDaten.ArchiviertUser, TechDaten.ArchiviertUser)) { Item.TechDaten.ArchiviertUser = TechDaten.ArchiviertUser; }
            if (!Object.Equals(Item.TechDaten.ArchiviertDatum, TechDaten.ArchiviertDatum)) { Item.TechDaten.ArchiviertDatum = TechDaten.ArchiviertDatum; }
            if (!Object.Equals(Item.TechDaten.Geloescht, TechDaten.Geloescht)) { Item.TechDaten.Geloescht = TechDaten.Geloescht; }
            if (!Object.Equals(Item.TechDaten.GeloeschtUser, TechDaten.GeloeschtUser)) { Item.TechDaten.GeloeschtUser = TechDaten.GeloeschtUser; }
            if (!Object.Equals(Item.TechDaten.GeloeschtDatum, TechDaten.GeloeschtDatum)) { Item.TechDaten.GeloeschtDatum = TechDaten.GeloeschtDatum; }

            // Example: if only Note differs, GeaendertDatum gets the local time and GeaendertUser
            // the current user's acronym; if only Geloescht differs, the row gets the new value
            // but no stamp.
            if (Geändert)
            {
                Item.TechDaten.GeaendertDatum = DateTime.Now;
                Item.TechDaten.GeaendertUser = MainModule.ActUser.Acronym;
            }
        }

        public Int32 ID { get; set; }
        public String Name { get; set; }
        public AppointmentParticipantStatus Status { get; set; }
        public AppointmentParticipantTypes Type { get; set; }
        public Int32 ParticipantID { get; set; }
        public String IconResourceKey
        {
            get
            {
                // Feinziel and Praktikum share one key, and any type not listed yields an empty
                // string.
                switch (Type)
                {
                    case AppointmentParticipantTypes.Teilnehmer: return "user-blue";
                    case AppointmentParticipantTypes.Mitarbeiter: return "user-green";
                    case AppointmentParticipantTypes.Mitglieder: return "user-gray";
                    case AppointmentParticipantTypes.Fälle: return "user-orange";
                    case AppointmentParticipantTypes.Kontakte: return "contacts";
                    case AppointmentParticipantTypes.Feinziel: return "KreisYellow";
                    case AppointmentParticipantTypes.Praktikum: return "KreisYellow";
                    case AppointmentParticipantTypes.Dokumentation: return "DokuIcon";
                    default: return String.Empty;
                }
            }
        }
        public String Note { get; set; }
    }
}
