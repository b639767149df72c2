/*
 * Holds one row of the Schulabschluesse table as plain fields behind get/set properties, with no
 * validation or logic of its own. Every property carries DataMember.
 * DataContract(IsReference=true) makes the serializer write a shared object once and refer back to
 * it, so objects reached through the Mandant link and the two child lists can share or cycle
 * without endless output. A new instance gets its child lists from the constructor, while a
 * deserialized one gets them from the data.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data.EntityClasses
{
    /// <summary>
    /// POCO fuer die Datenbanktabelle Schulabschluesse
    /// </summary>
    [DataContract(IsReference=true)]
    [Serializable()]
    public class Schulabschluesse: CommonEntityBase, ISupportTechDaten, ISupportOptionalClientReference, 
               ISupportClientReference<int?>
    {

      #region members

      
      /// <summary>
      /// Key value, held as int; it stays 0 on a new instance until a caller or loader assigns it.
      /// </summary>
      private int _ID;
      
      /// <summary>
      /// Bezeichnung and EmawBildungsabschluss are plain strings left null on a new instance; no
      /// length or format is checked here.
      /// </summary>
      private string _Bezeichnung;
      
      private string _EmawBildungsabschluss;
      
      private TechDatenType _TechDaten;

      /// <summary>
      /// Defaults to false on a new instance.
      /// </summary>
      private bool _IstIntern;

      /// <summary>
      /// Defaults to 0; nothing here keeps the values unique, so two rows can carry the same
      /// number.
      /// </summary>
      private int _Reihenfolge;

      /// <summary>
      /// Nullable key for the Mandant link: null means the row belongs to no Mandant. It is stored
      /// apart from _Mandant and neither setter touches the other, so a caller that changes one
      /// must keep the pair consistent.
      /// </summary>
      private int? _MandantID;

      private Mandanten _Mandant;

      /// <summary>
      /// Child collections; the constructor creates them empty, but their setters accept any list,
      /// including null.
      /// </summary>
      private List<BerufsdatenAusbildungen> _BerufsdatenAusbildungen;

      private List<SchuldatenBase> _SchuldatenBase;
      
      #endregion

        #region constructors

        /// <summary>
        /// Standard-Konstruktor für die Klasse Schulabschluesse
        /// </summary>
        public Schulabschluesse()
        {
            // Creating the lists here lets code call Add on a new instance at once.
            // DataContractSerializer and binary deserialization build objects without running this
            // constructor, so after loading the lists are non-null only if the data supplied them.
            _BerufsdatenAusbildungen = new List<BerufsdatenAusbildungen>();
            _SchuldatenBase = new List<SchuldatenBase>();
        }
        #endregion

      #region properties

        /// <summary>
        /// Dient zur Indentifizierung eines Datensatzes (Primary Key)
        /// </summary>
        [DataMember]
        [Key]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        [DataMember]
        public string Bezeichnung
        {
            get { return _Bezeichnung; }
            set { _Bezeichnung = value; }
        }

        [DataMember]
        public string EmawBildungsabschluss
        {
            get { return _EmawBildungsabschluss; }
            set { _EmawBildungsabschluss = value; }
        }

        /// <summary>
        /// Allgemeine Informationen über Änderung/Entstehung einer Entität
        /// </summary>
        [DataMember]
        public TechDatenType TechDaten
        {
            get { return _TechDaten; }
            set { _TechDaten = value; }
        }

        [DataMember]
        public bool IstIntern
        {
            get { return _IstIntern; }
            set { _IstIntern = value; }
        }

        [DataMember]
        public int Reihenfolge
        {
            get { return _Reihenfolge; }
            set { _Reihenfolge = value; }
        }

        /// <summary>
        /// Fremdschlüssel auf Mandank
        /// </summary>
        [DataMember]
        public int? MandantID
        {
            get { return _MandantID; }
            set { _MandantID = value; }
        }

        /// <summary>
        /// Browsable(false) hides the navigation object from property grids and designers, while it
        /// still takes part in DataContract serialization.
        /// </summary>
        [DataMember]
        [Browsable(false)]
        public virtual Mandanten Mandant
        {
            get { return _Mandant; }
            set { _Mandant = value; }
        }

        [DataMember]
        public virtual List<BerufsdatenAusbildungen> BerufsdatenAusbildungen
        {
            get { return _BerufsdatenAusbildungen; }
            set { _BerufsdatenAusbildungen = value; }
        }

        [DataMember]
        public virtual List<SchuldatenBase> SchuldatenBase
        {
            get { return _SchuldatenBase; }
            set { _SchuldatenBase = value; }
        }

        #endregion
    }
}
