/*
 * Holds the audit data of a record: who created, last changed, archived or deleted it and when,
 * plus the V5 database name and ID it was imported with. Each stored property raises a change
 * notification through RaisePropertyChanged only when it is set to a different value. The
 * creating, changing and archiving user setters also announce the matching Person property. The
 * Person properties look up the stored user string in the dictionary from GetPersonenByAcronym on
 * the ICacheManager obtained from ServiceHelper.Provider. The PersonInfo properties format the
 * found person's name as title, first name and last name followed by the user string, and fall
 * back to the bare user string.
 */
using Microsoft.Extensions.DependencyInjection;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace Priletra.life.data.ValueTypeClasses
{
    [DataContract(IsReference = true), Serializable]
    public class TechDatenType : CommonValueTypeBase
    {
        #region --- Variablen ---
        /// <summary>
        /// Captured once when the instance is created and never written afterwards. It is read only
        /// through ObjectCreationTime and is not a data member.
        /// </summary>
        private DateTime creationTime = DateTime.Now;
        private bool _archiviert;
        private DateTime? _archiviertDatum;
        private string? _archiviertUser;
        private DateTime _erstelltDatum;
        private string? _erstelltUser;
        private DateTime? _geaendertDatum;
        private string? _geaendertUser;
        private bool _geloescht;
        private DateTime? _geloeschtDatum;
        private string? _geloeschtUser;
        private string _v5DbName;
        private Nullable<Int32> _v5ID;
        #endregion --- Variablen ---
        #region --- Konstruktoren ---
        public TechDatenType() :
            base() { }

        /// <summary>
        /// Copies every stored property from another instance through the setters, so the source
        /// must not be null. creationTime is not copied, so the copy reports its own
        /// ObjectCreationTime.
        /// </summary>
        public TechDatenType(TechDatenType i)
        {
            Archiviert = i.Archiviert;
            ArchiviertDatum = i.ArchiviertDatum;
            ArchiviertUser = i.ArchiviertUser;
            ErstelltDatum = i.ErstelltDatum;
            ErstelltUser = i.ErstelltUser;
            GeaendertDatum = i.GeaendertDatum;
            GeaendertUser = i.GeaendertUser;
            Geloescht = i.Geloescht;
            GeloeschtDatum = i.GeloeschtDatum;
            GeloeschtUser = i.GeloeschtUser;
            V5DbName = i.V5DbName;
            V5ID = i.V5ID;
        }
        #endregion --- Konstruktoren ---

        #region --- Eigenschaften ---

        /// <summary>
        /// The change line appears only when GeaendertDatum is set, and the deletion line only when
        /// Geloescht is true and GeloeschtDatum is set. The archive fields are never included.
        /// </summary>
        public override string ToString() => $"Erstellt: {ErstelltDatum} durch {ErstelltUser}" +
                        (GeaendertDatum.HasValue ?
            $"{Environment.NewLine}Letzte Änderung: {GeaendertDatum} durch {GeaendertUser}" : "") +
                        (Geloescht && GeloeschtDatum.HasValue ?
                $"{Environment.NewLine}Gelöscht: {GeloeschtDatum} durch {GeloeschtUser}" : "");

        /// <summary>
        /// gibt die Person des Erstellers aus dem Cache zurück
        /// </summary>
        [JsonIgnore]
        public PersonenBase? ErstelltPerson => ServiceHelper.Provider?.GetService<ICacheManager>().GetPersonenByAcronym().GetValueOrDefault(
           this.ErstelltUser ?? string.Empty);
        /// <summary>
        /// gibt die Person des Bearbeiters aus dem Cache zurück
        /// </summary>
        [JsonIgnore]
        public PersonenBase? GeaendertPerson => ServiceHelper.Provider?.GetService<ICacheManager>().GetPersonenByAcronym().GetValueOrDefault(
           this.GeaendertUser ?? string.Empty);
        /// <summary>
        /// gibt die Person des Archivierers aus dem Cache zurük
        /// </summary>
        [JsonIgnore]
        public PersonenBase? ArchiviertPerson => ServiceHelper.Provider?.GetService<ICacheManager>().GetPersonenByAcronym().GetValueOrDefault(
           this.ArchiviertUser ?? string.Empty);
        /// <summary>
        /// gibt die Person des Löschenden aus dem Cache zurück
        /// </summary>
        [JsonIgnore]
        public PersonenBase? GeloeschtPerson => ServiceHelper.Provider?.GetService<ICacheManager>().GetPersonenByAcronym().GetValueOrDefault(
           this.GeloeschtUser ?? string.Empty);

        /// <summary>
        /// gibt die Personeninformation des Erstellers aus dem Cache zurück
        /// </summary>
        [JsonIgnore]
        public string? ErstelltPersonInfo => ErstelltPerson != null ?
            ErstelltPerson.ToName(NameType.NameFormat.TitelVornameNachname) + $" ({ErstelltUser})" :
            ErstelltUser;
        /// <summary>
        /// gibt die Personeninformation des Bearbeiters aus dem Cache zurück
        /// </summary>
        [JsonIgnore]
        public string? GeaendertPersonInfo => GeaendertPerson != null ?
           GeaendertPerson.ToName(NameType.NameFormat.TitelVornameNachname) + $" ({GeaendertUser})" :
           GeaendertUser;
        /// <summary>
        /// gibt die Personeninformation des Archivierers aus dem Cache zurük
        /// </summary>
        [JsonIgnore]
        public string? ArchiviertPersonInfo => ArchiviertPerson != null ?
           ArchiviertPerson.ToName(NameType.NameFormat.TitelVornameNachname) + $" ({ArchiviertUser})" :
           ArchiviertUser;
        /// <summary>
        /// gibt die Personeninformation des Löschenden aus dem Cache zurück
        /// </summary>
        [JsonIgnore]
        public string? GeloeschtPersonInfo => GeloeschtPerson != null ?
           GeloeschtPerson.ToName(NameType.NameFormat.TitelVornameNachname) + $" ({GeloeschtUser})" :
           GeloeschtUser;

        /// <summary>
        /// nur für ObjectService (Zeitpunkt des erstellen der Tracking-Entity-Class)
        /// </summary>
        [JsonIgnore]
        public DateTime ObjectCreationTime { get { return creationTime; } }

        /// <summary>
        /// nur für ObjectService
        /// </summary>
        [DataMember, Required]
        public bool Archiviert
        {
            set
            {
                if (value == _archiviert) return;
                _archiviert = value;
                // The notification passes the name as a string literal, so renaming the property
                // means updating this text as well.
                RaisePropertyChanged("Archiviert");
            }
            get { return _archiviert; }
        }
        /// <summary>
        /// nur für ObjectService
        /// </summary>
        [DataMember]
        public DateTime? ArchiviertDatum
        {
            set
            {
                // Nullable.Equals treats two nulls as equal and otherwise compares the dates, so
                // setting the same date again raises nothing.
                if (Nullable.Equals(value, _archiviertDatum)) return;
                _archiviertDatum = value;
                RaisePropertyChanged("ArchiviertDatum");
            }
            get { return _archiviertDatum; }
        }
        /// <summary>
        /// nur für ObjectService
        /// </summary>
        [DataMember, MaxLength(4)]
        public string? ArchiviertUser
        {
            set
            {
                if (value == _archiviertUser) return;
                _archiviertUser = value;
                RaisePropertyChanged("ArchiviertUser");
                // ArchiviertPerson is computed from ArchiviertUser, so a change here announces it
                // too.
                RaisePropertyChanged("ArchiviertPerson");
            }
            get { return _archiviertUser; }
        }
        /// <summary>
        /// nur für ObjectService
        /// </summary>
        [DataMember, Required]
        public DateTime ErstelltDatum
        {
            set
            {
                // DateTime.Equals compares ticks only, so a date that differs only in its Kind
                // counts as unchanged.
                if (value.Equals(_erstelltDatum)) return;
                _erstelltDatum = value;
                RaisePropertyChanged("ErstelltDatum");
            }
            get { return _erstelltDatum; }
        }
        /// <summary>
        /// nur für ObjectService
        /// </summary>
        [DataMember, Required, MaxLength(4)]
        public string? ErstelltUser
        {
            set
            {
                if (value == _erstelltUser) return;
                _erstelltUser = value;
                RaisePropertyChanged("ErstelltUser");
                // ErstelltPerson is looked up by ErstelltUser, so it is announced together with
                // it.
                RaisePropertyChanged("ErstelltPerson");
            }
            get { return _erstelltUser; }
        }
        /// <summary>
        /// nur für ObjectService
        /// </summary>
        [DataMember]
        public DateTime? GeaendertDatum
        {
            set
            {
                if (Nullable.Equals(value, _geaendertDatum)) return;
                _geaendertDatum = value;
                RaisePropertyChanged("GeaendertDatum");
            }
            get { return _geaendertDatum; }
        }
        /// <summary>
        /// nur für ObjectService
        /// </summary>
        [DataMember, MaxLength(4)]
        public string? GeaendertUser
        {
            set
            {
                if (value == _geaendertUser) return;
                _geaendertUser = value;
                RaisePropertyChanged("GeaendertUser");
                // GeaendertPerson is looked up by GeaendertUser, so it is announced together with
                // it.
                RaisePropertyChanged("GeaendertPerson");
            }
            get { return _geaendertUser; }
        }
        /// <summary>
        /// nur für ObjectService
        /// </summary>
        [DataMember, Required]
        public bool Geloescht
        {
            set
            {
                if (value == _geloescht) return;
                _geloescht = value;
                RaisePropertyChanged("Geloescht");
            }
            get { return _geloescht; }
        }
        /// <summary>
        /// nur für ObjectService
        /// </summary>
        [DataMember]
        public DateTime? GeloeschtDatum
        {
            set
            {
                if (Nullable.Equals(value, _geloeschtDatum)) return;
                _geloeschtDatum = value;
                RaisePropertyChanged("GeloeschtDatum");
            }
            get { return _geloeschtDatum; }
        }
        /// <summary>
        /// nur für ObjectService
        /// </summary>
        [DataMember, MaxLength(4)]
        public string? GeloeschtUser
        {
            set
            {
                if (value == _geloeschtUser) return;
                _geloeschtUser = value;
                RaisePropertyChanged("GeloeschtUser");
            }
            get { return _geloeschtUser; }
        }

        /// <summary>
        /// ursprünglicher Datenbankname bei Import
        /// </summary>
        [DataMember, MaxLength(50)]
        public string V5DbName
        {
            set
            {
                // String == compares ordinally, and null and an empty string count as different.
                if (value == _v5DbName) return;
                _v5DbName = value;
                RaisePropertyChanged("V5DbName");
            }
            get { return _v5DbName; }
        }
        /// <summary>
        /// ursprüngliche PojectID bei Import
        /// </summary>
        [DataMember]
        public Int32? V5ID
        {
            set
            {
                // Lifted int? comparison: null equals only null, so clearing a set ID counts as a
                // change.
                if (value == _v5ID) return;
                _v5ID = value;
                RaisePropertyChanged("V5ID");
            }
            get { return _v5ID; }
        }
        #endregion --- Eigenschaften ---
    }
}
