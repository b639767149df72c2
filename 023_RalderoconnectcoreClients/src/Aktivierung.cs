/*
 * Holds one Aktivierung record as an OData client entity type whose key, named in the Key
 * attribute, is ID. Each property only stores and returns its backing field. No setter checks its
 * input, and none updates another field. CreateAktivierung builds an instance with ID, Grund and a
 * Mandant that must not be null, while the parameterless constructor leaves every field at its
 * default.
 */
using System;
using Microsoft.OData.Client;
using System.ComponentModel.DataAnnotations;

namespace Raldero.connect.core.Clients
{
    /// <summary>
    /// There are no comments for Aktivierung in the schema.
    /// </summary>
    /// <KeyProperties>
    /// ID
    /// </KeyProperties>
    #pragma warning disable 1591

    [global::Microsoft.OData.Client.Key("ID")]
    public class Aktivierung : BaseEntityType
    {
        /// <summary>
        /// Assigns ID and grund before it checks mandant, so a null mandant throws
        /// ArgumentNullException and the half-filled instance is dropped, not returned. grund gets
        /// no null check, so the Required rule on Grund is not enforced here: CreateAktivierung(7,
        /// null, m) with a non-null m returns an instance whose Grund is null. MandantID is not
        /// taken from mandant and stays null.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static Aktivierung CreateAktivierung(int ID, string grund, Mandanten mandant)
        {
            Aktivierung aktivierung = new Aktivierung();
            aktivierung.ID = ID;
            aktivierung.Grund = grund;
            if ((mandant == null))
            {
                throw new global::System.ArgumentNullException("mandant");
            }
            aktivierung.Mandant = mandant;
            return aktivierung;
        }

        /// <summary>
        /// Backs the key named in the Key attribute and reads 0 until ID is set.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;

        /// <summary>
        /// The id fields are nullable, so null means no id is stored. They are held apart from the
        /// Mandant, Person and Teilnahmeverlauf references, and no setter copies an id from a
        /// reference or back, so the two can disagree.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _MandantID;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _PersonID;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _TeilnahmeverlaufID;

        /// <summary>
        /// Nullable int with no range check: any int or null is accepted as given.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _Status;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Grund;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TechDatenType _TechDaten;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Mandanten _Mandant;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private PersonenBase _Person;

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Teilnahmeverlauf _Teilnahmeverlauf;

        /// <summary>
        /// Leaves ID at 0 and every nullable field and reference at its default, so Grund and
        /// Mandant stay null and the instance does not meet their Required rules until both are
        /// set.
        /// </summary>
        public Aktivierung()
        {
        }

        /// <summary>
        /// RequiredAttribute on a non-nullable int is always met, because an int can never be null,
        /// so an ID of 0 passes validation. The setter itself does no checking.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="ID is required.")]
        public virtual int ID
        {
            get
            {
                return this._ID;
            }
            set
            {
                this._ID = value;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> MandantID
        {
            get
            {
                return this._MandantID;
            }
            set
            {
                this._MandantID = value;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> PersonID
        {
            get
            {
                return this._PersonID;
            }
            set
            {
                this._PersonID = value;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> TeilnahmeverlaufID
        {
            get
            {
                return this._TeilnahmeverlaufID;
            }
            set
            {
                this._TeilnahmeverlaufID = value;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> Status
        {
            get
            {
                return this._Status;
            }
            set
            {
                this._Status = value;
            }
        }

        /// <summary>
        /// Required is applied only by code that runs DataAnnotations validation. With default
        /// settings that validation rejects both null and an empty string, but this setter accepts
        /// either.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Grund is required.")]
        public virtual string Grund
        {
            get
            {
                return this._Grund;
            }
            set
            {
                this._Grund = value;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual TechDatenType TechDaten
        {
            get
            {
                return this._TechDaten;
            }
            set
            {
                this._TechDaten = value;
            }
        }

        /// <summary>
        /// Setting Mandant stores only the reference and leaves MandantID as it was. After Mandant
        /// is replaced, the two can point at different records.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Mandant is required.")]
        public virtual Mandanten Mandant
        {
            get
            {
                return this._Mandant;
            }
            set
            {
                this._Mandant = value;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual PersonenBase Person
        {
            get
            {
                return this._Person;
            }
            set
            {
                this._Person = value;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Teilnahmeverlauf Teilnahmeverlauf
        {
            get
            {
                return this._Teilnahmeverlauf;
            }
            set
            {
                this._Teilnahmeverlauf = value;
            }
        }
    }
    #pragma warning restore 1591
}
