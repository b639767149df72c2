/*
 * Holds bookkeeping data as a change-tracked complex value: flags, timestamps and users for
 * archiving, creation, modification and deletion, plus the V5DbName and V5ID values. Each setter
 * acts only on a real change, calling the inherited OnComplexPropertyChanging before the
 * assignment and OnPropertyChanged with the property name after it. The copy constructor assigns
 * through these setters, so copying raises the same notifications. RecordComplexOriginalValues
 * snapshots every property into an ObjectChangeTracker under keys prefixed with the owning
 * property's name, and ToString renders a multi-line audit summary.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;






namespace Priletra.life.data.ValueTypeClasses
{
	[Serializable()]
	[DataContract(IsReference = true)]
	public class TechdatenType : CommonValueTypeBase
    {
		#region Class Member Declarations
		private bool _archiviert;
		private DateTime? _archiviertDatum;
		private string? _archiviertUser;
		/// <summary>
		/// Unlike the archive, change and delete dates, the creation date is non-nullable, so a new
		/// instance holds DateTime.MinValue until it is assigned.
		/// </summary>
		private DateTime _erstelltDatum;
		private string _erstelltUser;
		private DateTime? _geaendertDatum;
		private string? _geaendertUser;
		private bool _geloescht;
		private DateTime? _geloeschtDatum;
		private string? _geloeschtUser;
		private string? _v5DbName;
		private int? _v5ID;
		#endregion





		#region Class Property Declarations
		[DataMember]
		public bool Archiviert
		{
			get {  return _archiviert; }
			set 
			{
				// The guard suppresses both notifications when the value is unchanged, so setting
				// Archiviert to false on a fresh instance raises nothing.
				if(_archiviert != value)
				{
					// Runs while the field still holds the old value; OnPropertyChanged below runs
					// only after the new value is stored.
					OnComplexPropertyChanging();
					_archiviert = value;
					OnPropertyChanged("Archiviert");
				}
			}
		}
		
		[DataMember]
		public DateTime? ArchiviertDatum
		{
			get {  return _archiviertDatum; }
			set 
			{
				// Lifted nullable comparison: null to null counts as no change, while null to a
				// date or a date to null counts as a change.
				if(_archiviertDatum != value)
				{
					OnComplexPropertyChanging();
					_archiviertDatum = value;
					OnPropertyChanged("ArchiviertDatum");
				}
			}
		}
		
		[DataMember]
		public string? ArchiviertUser
		{
			get {  return _archiviertUser; }
			set 
			{
				// For strings, != compares contents, so assigning an equal but distinct string
				// instance raises no notification.
				if(_archiviertUser != value)
				{
					OnComplexPropertyChanging();
					_archiviertUser = value;
					OnPropertyChanged("ArchiviertUser");
				}
			}
		}
		
		[DataMember]
		public DateTime ErstelltDatum
		{
			get {  return _erstelltDatum; }
			set 
			{
				if(_erstelltDatum != value)
				{
					OnComplexPropertyChanging();
					_erstelltDatum = value;
					OnPropertyChanged("ErstelltDatum");
				}
			}
		}
		
		[DataMember]
		public string ErstelltUser
		{
			get {  return _erstelltUser; }
			set 
			{
				if(_erstelltUser != value)
				{
					OnComplexPropertyChanging();
					_erstelltUser = value;
					OnPropertyChanged("ErstelltUser");
				}
			}
		}
		
		[DataMember]
		public DateTime? GeaendertDatum
		{
			get {  return _geaendertDatum; }
			set 
			{
				if(_geaendertDatum != value)
				{
					OnComplexPropertyChanging();
					_geaendertDatum = value;
					OnPropertyChanged("GeaendertDatum");
				}
			}
		}
		
		[DataMember]
		public string? GeaendertUser
		{
			get {  return _geaendertUser; }
			set 
			{
				if(_geaendertUser != value)
				{
					OnComplexPropertyChanging();
					_geaendertUser = value;
					OnPropertyChanged("GeaendertUser");
				}
			}
		}
		
		[DataMember]
		public bool Geloescht
		{
			get {  return _geloescht; }
			set 
			{
				if(_geloescht != value)
				{
					OnComplexPropertyChanging();
					_geloescht = value;
					OnPropertyChanged("Geloescht");
				}
			}
		}
		
		[DataMember]
		public DateTime? GeloeschtDatum
		{
			get {  return _geloeschtDatum; }
			set 
			{
				if(_geloeschtDatum != value)
				{
					OnComplexPropertyChanging();
					_geloeschtDatum = value;
					OnPropertyChanged("GeloeschtDatum");
				}
			}
		}
		
		[DataMember]
		public string? GeloeschtUser
		{
			get {  return _geloeschtUser; }
			set 
			{
				if(_geloeschtUser != value)
				{
					OnComplexPropertyChanging();
					_geloeschtUser = value;
					OnPropertyChanged("GeloeschtUser");
				}
			}
		}
		
		[DataMember]
		public string? V5DbName
		{
			get {  return _v5DbName; }
			set 
			{
				if(_v5DbName != value)
				{
					OnComplexPropertyChanging();
					_v5DbName = value;
					OnPropertyChanged("V5DbName");
				}
			}
		}
		
		[DataMember]
		public int? V5ID
		{
			get {  return _v5ID; }
			set 
			{
				if(_v5ID != value)
				{
					OnComplexPropertyChanging();
					_v5ID = value;
					OnPropertyChanged("V5ID");
				}
			}
		}
		#endregion



		#region Constructor
		public TechdatenType(TechdatenType i)
		{
			// The copy gets its own in-memory creation time rather than the source's
			// ObjectCreationTime, because creationTime is not copied from i.
			this.creationTime = System.DateTime.Now;
			
            // Copying goes through the property setters, so each value that differs from the new
            // object's default (false, null or DateTime.MinValue) fires the changing and changed
            // notifications.
            this.Archiviert = i.Archiviert;
			this.ArchiviertDatum = i.ArchiviertDatum;
			this.ArchiviertUser = i.ArchiviertUser;
			this.ErstelltDatum = i.ErstelltDatum;
			this.ErstelltUser = i.ErstelltUser;
			this.GeaendertDatum = i.GeaendertDatum;
			this.GeaendertUser = i.GeaendertUser;
			this.Geloescht = i.Geloescht;
			this.GeloeschtDatum = i.GeloeschtDatum;
			this.GeloeschtUser = i.GeloeschtUser;
			this.V5DbName = i.V5DbName;
			this.V5ID = i.V5ID;
		}

		public TechdatenType()
		{
			this.creationTime = System.DateTime.Now;
		}
		
		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>	
		public override string ToString()
		{
			// The change line appears only when GeaendertDatum has a value, and the deletion line
			// only when Geloescht is true and GeloeschtDatum is set; for example, Geloescht true
			// with a null GeloeschtDatum prints no deletion line. Dates are formatted with the
			// current culture.
			return "Erstellt: " + (string?)this.ErstelltDatum.ToString() + " durch " +(string?)this.ErstelltUser +
				(!this.GeaendertDatum.HasValue ? "" : System.Environment.NewLine + "Letzte Änderung: " + (string?)this.GeaendertDatum.ToString() + " durch " +(string?)this.GeaendertUser) +
				(!this.Geloescht || !this.GeloeschtDatum.HasValue ? "" : System.Environment.NewLine + "Gelöscht: " + (string?)this.GeloeschtDatum.ToString() + " durch " +(string?)this.GeloeschtUser);
		}
		#endregion
		#region Custom code
		/// <summary>
		/// Not marked DataMember, so it is not part of the data contract; it is set only by the two
		/// constructors.
		/// </summary>
		private DateTime creationTime;
		
		/// <summary>
		/// Contains the time this instance was created in memory (not stored in the database).
		/// </summary>
		public DateTime ObjectCreationTime {
			get {
				return creationTime;
			}
		}

		/// <summary>
		/// Records the current values as originals, one entry per property, with the key built as
		/// parent name, dot, property name; parentPropertyName "Techdaten" yields
		/// "Techdaten.Archiviert", and so on.
		/// </summary>
		internal static void RecordComplexOriginalValues(string parentPropertyName, TechdatenType complexObject, ObjectChangeTracker changeTracker)
		{
			// The arguments are checked before any entry is written, so a bad argument leaves the
			// tracker untouched.
			if(String.IsNullOrEmpty(parentPropertyName))
				throw new ArgumentException("String parameter cannot be null or empty.", "parentPropertyName");
			if(changeTracker == null)
				throw new ArgumentNullException("changeTracker");
				
			// A null complexObject is accepted and records null under every key; the nullable
			// casts give both branches of each conditional a common nullable type, so a missing
			// object is stored as null rather than false or DateTime.MinValue.
			changeTracker.RecordOriginalValue(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}.Archiviert", parentPropertyName),  complexObject == null ? (Boolean?) null : complexObject.Archiviert); 
			changeTracker.RecordOriginalValue(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}.ArchiviertDatum", parentPropertyName),  complexObject == null ? (DateTime?) null : complexObject.ArchiviertDatum); 
			changeTracker.RecordOriginalValue(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}.ArchiviertUser", parentPropertyName),  complexObject == null ? (string?) null : complexObject.ArchiviertUser); 
			changeTracker.RecordOriginalValue(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}.ErstelltDatum", parentPropertyName),  complexObject == null ? (DateTime?) null : complexObject.ErstelltDatum); 
			changeTracker.RecordOriginalValue(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}.ErstelltUser", parentPropertyName),  complexObject == null ? (string?) null : complexObject.ErstelltUser); 
			changeTracker.RecordOriginalValue(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}.GeaendertDatum", parentPropertyName),  complexObject == null ? (DateTime?) null : complexObject.GeaendertDatum); 
			changeTracker.RecordOriginalValue(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}.GeaendertUser", parentPropertyName),  complexObject == null ? (string?) null : complexObject.GeaendertUser); 
			changeTracker.RecordOriginalValue(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}.Geloescht", parentPropertyName),  complexObject == null ? (Boolean?) null : complexObject.Geloescht); 
			changeTracker.RecordOriginalValue(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}.GeloeschtDatum", parentPropertyName),  complexObject == null ? (DateTime?) null : complexObject.GeloeschtDatum); 
			changeTracker.RecordOriginalValue(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}.GeloeschtUser", parentPropertyName),  complexObject == null ? (string?) null : complexObject.GeloeschtUser); 
			changeTracker.RecordOriginalValue(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}.V5DbName", parentPropertyName),  complexObject == null ? (string?) null : complexObject.V5DbName); 
			// Keys are formatted with InvariantCulture, so the same parent name yields the same
			// keys whatever the current culture.
			changeTracker.RecordOriginalValue(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}.V5ID", parentPropertyName),  complexObject == null ? (Int32?) null : complexObject.V5ID); 
		}
		#endregion
	}
}
