/*
 * Holds one service line of an order as a change-tracked entity that can be serialized by data
 * contract. It exposes numeric and text fields, two lazily created complex values and four links
 * to related entities. Every setter compares the old and new value, passes the old value to
 * ChangeTracker.RecordOriginalValue before overwriting it, and then raises OnPropertyChanged, so
 * the tracker sees the value from before the change. Each link has a key field and a navigation
 * field kept in step: setting the navigation runs a Fixup method that moves this object between
 * the related entities' AufträgeLeistungen collections and copies the related ID into the key,
 * while setting a key to a different ID detaches a navigation that no longer matches. Changes
 * inside the complex values reach the tracker through the Handle...Changing methods.
 */
namespace Priletra.life.data.EntityClasses
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.Serialization;
    using Priletra.life.data.ValueTypeClasses;
    
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [DataContract(IsReference=true)]
    [Serializable()]
    public class AufträgeLeistungen : CommonEntityBase, ISupportTechDaten
    {
        #region "Factory Method"

        /// <summary>
        /// Creates a new AufträgeLeistungen object with the given values.
        /// </summary>
        public static AufträgeLeistungen CreateAufträgeLeistungen(double anzahlValue, int anzahlBuchungenValue, int auftraegeIDValue, double betragValue, double betragBuchungValue, double betragGesamtBuchungenValue, int debitorIDValue, int iDValue, int kontoIDValue, int lfdNrValue, int steuerartIDValue, TechdatenType techDatenValue, ZeitraumType zeitraumValue)
        {
            // Fills every required value through the public setters, so each assignment goes
            // through the same comparison and change recording as a later edit. Buchungstext is
            // not a parameter and stays null. No navigation property is set yet, so the key
            // setters here never detach anything.
            var aufträgeLeistungen = new AufträgeLeistungen();
            aufträgeLeistungen.Anzahl = anzahlValue;
            aufträgeLeistungen.AnzahlBuchungen = anzahlBuchungenValue;
            aufträgeLeistungen.AuftraegeID = auftraegeIDValue;
            aufträgeLeistungen.Betrag = betragValue;
            aufträgeLeistungen.BetragBuchung = betragBuchungValue;
            aufträgeLeistungen.BetragGesamtBuchungen = betragGesamtBuchungenValue;
            aufträgeLeistungen.DebitorID = debitorIDValue;
            aufträgeLeistungen.ID = iDValue;
            aufträgeLeistungen.KontoID = kontoIDValue;
            aufträgeLeistungen.LfdNr = lfdNrValue;
            aufträgeLeistungen.SteuerartID = steuerartIDValue;
            aufträgeLeistungen.TechDaten = techDatenValue;
            aufträgeLeistungen.Zeitraum = zeitraumValue;
            return aufträgeLeistungen;
        }

        #endregion

        #region "Primitive Properties"
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public double Anzahl
        {
            get
            {
                return _anzahl;
            }
            set
            {
                // An unchanged value returns early, so assigning the same number twice records
                // nothing and raises no event. Because this is a plain == comparison on double,
                // NaN never equals itself, and assigning NaN again always counts as a change.
                if (_anzahl != value)
                {
                    // The old value must be recorded before the field is overwritten. Swapping
                    // these two lines would record the new value as the original.
                    ChangeTracker.RecordOriginalValue("Anzahl", _anzahl);
                    _anzahl = value;
                    OnPropertyChanged("Anzahl");
                }
            }
        }
        private double _anzahl;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public int AnzahlBuchungen
        {
            get
            {
                return _anzahlBuchungen;
            }
            set
            {
                if (_anzahlBuchungen != value)
                {
                    ChangeTracker.RecordOriginalValue("AnzahlBuchungen", _anzahlBuchungen);
                    _anzahlBuchungen = value;
                    OnPropertyChanged("AnzahlBuchungen");
                }
            }
        }
        private int _anzahlBuchungen;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public int AuftraegeID
        {
            get
            {
                return _auftraegeID;
            }
            set
            {
                if (_auftraegeID != value)
                {
                    // While deserializing, this check is skipped. A navigation that was read
                    // before its key is therefore not cleared when the key arrives.
                    if (!IsDeserializing)
                    {
                        // Only a loaded Auftrag whose ID differs from the new key is dropped. If
                        // Auftrag is null, or already has this ID (as when FixupAuftrag writes
                        // Auftrag.ID back here), the navigation stays. Example: Auftrag has ID 7
                        // and AuftraegeID is set to 9, so Auftrag is cleared; setting AuftraegeID
                        // to 7 leaves Auftrag in place.
                        if (Auftrag != null && Auftrag.ID != value)
                        {
                            // The field is cleared directly rather than through the Auftrag
                            // setter. FixupAuftrag then gets the old object while Auftrag is
                            // already null, so it only removes this line from the old order's
                            // collection and informs the tracker, without writing a key back.
                            var previousValue = _auftrag;
                            _auftrag = null;
                            FixupAuftrag(previousValue, skipKeys: true);
                            OnNavigationPropertyChanged("Auftrag");
                        }
                    }
                    ChangeTracker.RecordOriginalValue("AuftraegeID", _auftraegeID);
                    _auftraegeID = value;
                    OnPropertyChanged("AuftraegeID");
                }
            }
        }
        private int _auftraegeID;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public double Betrag
        {
            get
            {
                return _betrag;
            }
            set
            {
                if (_betrag != value)
                {
                    ChangeTracker.RecordOriginalValue("Betrag", _betrag);
                    _betrag = value;
                    OnPropertyChanged("Betrag");
                }
            }
        }
        private double _betrag;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public double BetragBuchung
        {
            get
            {
                return _betragBuchung;
            }
            set
            {
                if (_betragBuchung != value)
                {
                    ChangeTracker.RecordOriginalValue("BetragBuchung", _betragBuchung);
                    _betragBuchung = value;
                    OnPropertyChanged("BetragBuchung");
                }
            }
        }
        private double _betragBuchung;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public double BetragGesamtBuchungen
        {
            get
            {
                return _betragGesamtBuchungen;
            }
            set
            {
                if (_betragGesamtBuchungen != value)
                {
                    ChangeTracker.RecordOriginalValue("BetragGesamtBuchungen", _betragGesamtBuchungen);
                    _betragGesamtBuchungen = value;
                    OnPropertyChanged("BetragGesamtBuchungen");
                }
            }
        }
        private double _betragGesamtBuchungen;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public string Buchungstext
        {
            get
            {
                return _buchungstext;
            }
            set
            {
                // String != compares content, so an equal string in a new instance is not treated
                // as a change. Null and the empty string count as different values here.
                if (_buchungstext != value)
                {
                    ChangeTracker.RecordOriginalValue("Buchungstext", _buchungstext);
                    _buchungstext = value;
                    OnPropertyChanged("Buchungstext");
                }
            }
        }
        private string _buchungstext;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public int DebitorID
        {
            get
            {
                return _debitorID;
            }
            set
            {
                if (_debitorID != value)
                {
                    if (!IsDeserializing)
                    {
                        // Follows the same pattern as AuftraegeID: a Debitor with a different ID
                        // is unlinked and removed from its AufträgeLeistungen collection before
                        // the new key is stored.
                        if (Debitor != null && Debitor.ID != value)
                        {
                            var previousValue = _debitor;
                            _debitor = null;
                            FixupDebitor(previousValue, skipKeys: true);
                            OnNavigationPropertyChanged("Debitor");
                        }
                    }
                    ChangeTracker.RecordOriginalValue("DebitorID", _debitorID);
                    _debitorID = value;
                    OnPropertyChanged("DebitorID");
                }
            }
        }
        private int _debitorID;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        [Key()]
        public int ID
        {
            get
            {
                return _iD;
            }
            set
            {
                if (_iD != value)
                {
                    // Once tracking is on, ID may change only while the object is in the Added
                    // state. In any other state the setter throws before anything is recorded.
                    // With tracking off, any change is allowed.
                    if (ChangeTracker.ChangeTrackingEnabled)
                    {
                        if (ChangeTracker.State != ObjectState.Added)
                        {
                            throw new InvalidOperationException("The property 'ID' is part of the object's key and cannot be changed. Changes to key properties can only be made when the object is not being tracked or is in the Added state.");
                        }
                    }
                    // This line is reached only when the guard above has passed, so an original ID
                    // is recorded only for untracked or newly added objects.
                    ChangeTracker.RecordOriginalValue("ID", _iD);
                    _iD = value;
                    OnPropertyChanged("ID");
                }
            }
        }
        private int _iD;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public int KontoID
        {
            get
            {
                return _kontoID;
            }
            set
            {
                if (_kontoID != value)
                {
                    if (!IsDeserializing)
                    {
                        // Uses the same detach pattern for Konto: a linked Konto with a different
                        // ID is removed from the link before KontoID changes.
                        if (Konto != null && Konto.ID != value)
                        {
                            var previousValue = _konto;
                            _konto = null;
                            FixupKonto(previousValue, skipKeys: true);
                            OnNavigationPropertyChanged("Konto");
                        }
                    }
                    ChangeTracker.RecordOriginalValue("KontoID", _kontoID);
                    _kontoID = value;
                    OnPropertyChanged("KontoID");
                }
            }
        }
        private int _kontoID;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public int LfdNr
        {
            get
            {
                return _lfdNr;
            }
            set
            {
                if (_lfdNr != value)
                {
                    ChangeTracker.RecordOriginalValue("LfdNr", _lfdNr);
                    _lfdNr = value;
                    OnPropertyChanged("LfdNr");
                }
            }
        }
        private int _lfdNr;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public int SteuerartID
        {
            get
            {
                return _steuerartID;
            }
            set
            {
                if (_steuerartID != value)
                {
                    if (!IsDeserializing)
                    {
                        // Uses the same detach pattern for Steuerart: a linked Steuerart with a
                        // different ID is removed from the link before SteuerartID changes.
                        if (Steuerart != null && Steuerart.ID != value)
                        {
                            var previousValue = _steuerart;
                            _steuerart = null;
                            FixupSteuerart(previousValue, skipKeys: true);
                            OnNavigationPropertyChanged("Steuerart");
                        }
                    }
                    ChangeTracker.RecordOriginalValue("SteuerartID", _steuerartID);
                    _steuerartID = value;
                    OnPropertyChanged("SteuerartID");
                }
            }
        }
        private int _steuerartID;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public global::Priletra.life.data.ValueTypeClasses.TechdatenType TechDaten
        {
            get
            {
                // On the first read, creates an empty TechdatenType and subscribes to its change
                // event. Callers therefore get null only after null has been assigned explicitly.
                if ((_techDaten == null && ! _techDatenInitialized))
                {
                    _techDaten = new TechdatenType();
                    ((INotifyComplexPropertyChanging) _techDaten).ComplexPropertyChanging += HandleTechDatenChanging;
                }
                // The flag is set on every read, so the lazy creation happens at most once. After
                // TechDaten has been set to null, the getter keeps returning null instead of
                // building a fresh instance.
                _techDatenInitialized = true;
                return _techDaten;
            }
            set
            {
                // The flag is set before HandleTechDatenChanging runs below. That handler's read
                // of TechDaten then returns the current field, null included, without creating a
                // new instance.
                _techDatenInitialized = true;
                // The comparison uses object.Equals, so a value the current instance considers
                // equal is ignored entirely. In that case nothing is recorded, no event is raised
                // and no subscription changes.
                if (!object.Equals(_techDaten, value))
                {
                    // The old instance is unsubscribed, so later edits to a detached TechdatenType
                    // no longer mark this entity as modified.
                    if (_techDaten != null)
                    {
                        ((INotifyComplexPropertyChanging) _techDaten).ComplexPropertyChanging -= HandleTechDatenChanging;
                    }
                    // This runs before the field is replaced, so the old complex values are
                    // recorded as originals and the entity is marked Modified. Placing it after
                    // the assignment would record the new values instead.
                    HandleTechDatenChanging(this, null);
                    _techDaten = value;
                    OnPropertyChanged("TechDaten");
                    // The new instance is subscribed only when it is not null, matching the null
                    // check used when unsubscribing.
                    if (value != null)
                    {
                        ((INotifyComplexPropertyChanging) _techDaten).ComplexPropertyChanging += HandleTechDatenChanging;
                    }
                }
            }
        }
        private TechdatenType _techDaten;
        /// <summary>
        /// Separates "never read or set" from "explicitly set to null", which the getter needs to
        /// decide whether to create a default instance.
        /// </summary>
        private bool _techDatenInitialized;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMember()]
        public global::Priletra.life.data.ValueTypeClasses.ZeitraumType Zeitraum
        {
            get
            {
                // Zeitraum follows the same lazy creation and initialized-flag rules as TechDaten.
                if ((_zeitraum == null && ! _zeitraumInitialized))
                {
                    _zeitraum = new ZeitraumType();
                    ((INotifyComplexPropertyChanging) _zeitraum).ComplexPropertyChanging += HandleZeitraumChanging;
                }
                _zeitraumInitialized = true;
                return _zeitraum;
            }
            set
            {
                _zeitraumInitialized = true;
                if (!object.Equals(_zeitraum, value))
                {
                    if (_zeitraum != null)
                    {
                        ((INotifyComplexPropertyChanging) _zeitraum).ComplexPropertyChanging -= HandleZeitraumChanging;
                    }
                    // As with TechDaten, the old Zeitraum is captured as the original before the
                    // field is replaced.
                    HandleZeitraumChanging(this, null);
                    _zeitraum = value;
                    OnPropertyChanged("Zeitraum");
                    if (value != null)
                    {
                        ((INotifyComplexPropertyChanging) _zeitraum).ComplexPropertyChanging += HandleZeitraumChanging;
                    }
                }
            }
        }
        private ZeitraumType _zeitraum;
        private bool _zeitraumInitialized;

        #endregion
    
        #region "Navigation Properties"
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [Browsable(false)]
        [DataMember()]
        public Auftraege Auftrag
        {
            get
            {
                return _auftrag;
            }
            set
            {
                // The comparison is by reference, so assigning a different object with the same ID
                // still counts as a change and runs the fixup.
                if (!ReferenceEquals(_auftrag, value))
                {
                    var previousValue = _auftrag;
                    _auftrag = value;
                    // The field is set before FixupAuftrag runs, because the fixup reads Auftrag
                    // to add this line to the new order's collection and copy its ID. Example:
                    // setting Auftrag to an order with ID 7 removes this line from the previous
                    // order's list, adds it to the new one, and sets AuftraegeID to 7.
                    FixupAuftrag(previousValue, skipKeys: false);
                    OnNavigationPropertyChanged("Auftrag");
                }
            }
        }
        private Auftraege _auftrag;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [Browsable(false)]
        [DataMember()]
        public AuftraegeDebitoren Debitor
        {
            get
            {
                return _debitor;
            }
            set
            {
                if (!ReferenceEquals(_debitor, value))
                {
                    var previousValue = _debitor;
                    _debitor = value;
                    FixupDebitor(previousValue, skipKeys: false);
                    OnNavigationPropertyChanged("Debitor");
                }
            }
        }
        private AuftraegeDebitoren _debitor;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [Browsable(false)]
        [DataMember()]
        public Konten Konto
        {
            get
            {
                return _konto;
            }
            set
            {
                if (!ReferenceEquals(_konto, value))
                {
                    var previousValue = _konto;
                    _konto = value;
                    FixupKonto(previousValue, skipKeys: false);
                    OnNavigationPropertyChanged("Konto");
                }
            }
        }
        private Konten _konto;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [Browsable(false)]
        [DataMember()]
        public Steuerarten Steuerart
        {
            get
            {
                return _steuerart;
            }
            set
            {
                if (!ReferenceEquals(_steuerart, value))
                {
                    var previousValue = _steuerart;
                    _steuerart = value;
                    FixupSteuerart(previousValue, skipKeys: false);
                    OnNavigationPropertyChanged("Steuerart");
                }
            }
        }
        private Steuerarten _steuerart;

        #endregion

        #region ChangeTracking
    
        #region ClearNavigationProperties
    
        /// <summary>
        /// Clears out the navigation properties for this object.
        /// </summary>
        protected override void ClearNavigationProperties()
        {
            // Each assignment goes through its setter, so this line is removed from every related
            // entity's collection. The tracker is told about each change before the base
            // implementation runs.
            Auftrag = null;
            Debitor = null;
            Konto = null;
            Steuerart = null;
    
            base.ClearNavigationProperties();
        }

        #endregion
    
        #region Fixup
    
        /// <summary>
        /// Keeps both sides of the Auftrag link consistent. It is called from the Auftrag setter
        /// with the new value already in place, and from the AuftraegeID setter after the field has
        /// been nulled.
        /// </summary>
        private void FixupAuftrag(Auftraege previousValue, bool skipKeys)
        {
            // During deserialization, no collection membership or key is changed here; both are
            // left as read.
            if (IsDeserializing)
            {
                return;
            }
    
            // Removing this line from the old parent first stops it from appearing in two orders'
            // collections at once.
            if (previousValue != null)
            {
                previousValue.AufträgeLeistungen.Remove(this);
            }
    
            if (Auftrag != null)
            {
                Auftrag.AufträgeLeistungen.Add(this);
                // The key is written through the AuftraegeID setter, which records the old key as
                // the original. Since Auftrag.ID now equals the value, that setter does not detach
                // the navigation again.
                AuftraegeID = Auftrag.ID;
            }
    
            // This runs whether or not a new Auftrag was set, so clearing the link is reported to
            // the tracker as well as setting one.
            ChangeTracker.FixupSingleEntity(Auftrag, previousValue, "Auftrag");
        }
    
        /// <summary>
        /// Follows the same steps as FixupAuftrag, but for the Debitor link and DebitorID.
        /// </summary>
        private void FixupDebitor(AuftraegeDebitoren previousValue, bool skipKeys)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null)
            {
                previousValue.AufträgeLeistungen.Remove(this);
            }
    
            if (Debitor != null)
            {
                Debitor.AufträgeLeistungen.Add(this);
                DebitorID = Debitor.ID;
            }
    
            ChangeTracker.FixupSingleEntity(Debitor, previousValue, "Debitor");
        }
    
        /// <summary>
        /// Follows the same steps as FixupAuftrag, but for the Konto link and KontoID.
        /// </summary>
        private void FixupKonto(Konten previousValue, bool skipKeys)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null)
            {
                previousValue.AufträgeLeistungen.Remove(this);
            }
    
            if (Konto != null)
            {
                Konto.AufträgeLeistungen.Add(this);
                KontoID = Konto.ID;
            }
    
            ChangeTracker.FixupSingleEntity(Konto, previousValue, "Konto");
        }
    
        /// <summary>
        /// Follows the same steps as FixupAuftrag, but for the Steuerart link and SteuerartID.
        /// </summary>
        private void FixupSteuerart(Steuerarten previousValue, bool skipKeys)
        {
            if (IsDeserializing)
            {
                return;
            }
    
            if (previousValue != null)
            {
                previousValue.AufträgeLeistungen.Remove(this);
            }
    
            if (Steuerart != null)
            {
                Steuerart.AufträgeLeistungen.Add(this);
                SteuerartID = Steuerart.ID;
            }
    
            ChangeTracker.FixupSingleEntity(Steuerart, previousValue, "Steuerart");
        }

        #endregion
    
        #region Complex Property Handling Methods

        /// <summary>
        /// Runs when a member of TechDaten is about to change, through the ComplexPropertyChanging
        /// subscription. The TechDaten setter also calls it directly when the whole value is
        /// replaced.
        /// </summary>
        private void HandleTechDatenChanging(object sender, EventArgs e)
        {
            // An object in the Added or Deleted state keeps that state. Any other state becomes
            // Modified.
            if ((ChangeTracker.State != ObjectState.Added)
                && (ChangeTracker.State != ObjectState.Deleted))
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            // Records the complex values under the name TechDaten. When called from the setter,
            // the value read here is still the old instance.
            TechdatenType.RecordComplexOriginalValues("TechDaten", TechDaten, ChangeTracker);
        }
        /// <summary>
        /// Mirrors HandleTechDatenChanging for Zeitraum. It is reached through the subscription on
        /// the current ZeitraumType or from the Zeitraum setter.
        /// </summary>
        private void HandleZeitraumChanging(object sender, EventArgs e)
        {
            if ((ChangeTracker.State != ObjectState.Added)
                && (ChangeTracker.State != ObjectState.Deleted))
            {
                ChangeTracker.State = ObjectState.Modified;
            }
            // Records the Zeitraum values as originals. When called from the setter, the value
            // read here is still the old instance.
            ZeitraumType.RecordComplexOriginalValues("Zeitraum", Zeitraum, ChangeTracker);
        }

        #endregion
    
        #endregion
    }
}
