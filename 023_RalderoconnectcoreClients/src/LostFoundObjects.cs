    #pragma warning disable 1591

    namespace Raldero.connect.core.Clients
    {
        using System;
        using System.Collections.ObjectModel;
        using System.ComponentModel.DataAnnotations;
        using Microsoft.OData.Client;
        
        /// <summary>
        /// There are no comments for LostFoundObjects in the schema.
        /// </summary>
        /// <KeyProperties>
        /// ID
        /// </KeyProperties>
        [Microsoft.OData.Client.KeyAttribute("ID")]
        public class LostFoundObjects : Microsoft.OData.Client.BaseEntityType
        {
            /// <summary>
            /// Create a new LostFoundObjects object.
            /// </summary>
            /// <param name="ID">Initial value of ID.</param>
            /// <param name="objectClass">Initial value of ObjectClass.</param>
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            public static LostFoundObjects CreateLostFoundObjects(int ID, ObjectClasses objectClass)
            {
                LostFoundObjects lostFoundObjects = new LostFoundObjects();
                lostFoundObjects.ID = ID;
                if ((objectClass == null))
                {
                    throw new System.ArgumentNullException("objectClass");
                }
                lostFoundObjects.ObjectClass = objectClass;
                return lostFoundObjects;
            }

            #region Simple Properties

            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            private System.Nullable<double> _Area;
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            public virtual System.Nullable<double> Area
            {
                get
                {
                    return this._Area;
                }
                set
                {
                    this._Area = value;
                }
            }
            
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            private string _City;
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            public virtual string City
            {
                get
                {
                    return this._City;
                }
                set
                {
                    this._City = value;
                }
            }
            
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            private string _Code;
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            public virtual string Code
            {
                get
                {
                    return this._Code;
                }
                set
                {
                    this._Code = value;
                }
            }
            
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            private System.Nullable<int> _Color;
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            public virtual System.Nullable<int> Color
            {
                get
                {
                    return this._Color;
                }
                set
                {
                    this._Color = value;
                }
            }
            
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            private string _Country;
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            public virtual string Country
            {
                get
                {
                    return this._Country;
                }
                set
                {
                    this._Country = value;
                }
            }
            
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            private string _Distance;
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            public virtual string Distance
            {
                get
                {
                    return this._Distance;
                }
                set
                {
                    this._Distance = value;
                }
            }
            
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            private string _Geography;
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            public virtual string Geography
            {
                get
                {
                    return this._Geography;
                }
                set
                {
                    this._Geography = value;
                }
            }
            
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            private int _ID;
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            [Required(ErrorMessage="ID is required.")]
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
            
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            private string _LocalityDescription;
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            public virtual string LocalityDescription
            {
                get
                {
                    return this._LocalityDescription;
                }
                set
                {
                    this._LocalityDescription = value;
                }
            }
            
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            private System.Nullable<System.DateTimeOffset> _LostFoundDate;
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            public virtual System.Nullable<System.DateTimeOffset> LostFoundDate
            {
                get
                {
                    return this._LostFoundDate;
                }
                set
                {
                    this._LostFoundDate = value;
                }
            }
            
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            private System.Nullable<double> _LostFoundDateDeltaHours;
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            public virtual System.Nullable<double> LostFoundDateDeltaHours
            {
                get
                {
                    return this._LostFoundDateDeltaHours;
                }
                set
                {
                    this._LostFoundDateDeltaHours = value;
                }
            }
            
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            private System.Nullable<int> _ObjectClassId;
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            public virtual System.Nullable<int> ObjectClassId
            {
                get
                {
                    return this._ObjectClassId;
                }
                set
                {
                    this._ObjectClassId = value;
                }
            }
            
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            private string _ObjectDescription;
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            public virtual string ObjectDescription
            {
                get
                {
                    return this._ObjectDescription;
                }
                set
                {
                    this._ObjectDescription = value;
                }
            }
            
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            private System.Nullable<int> _ObjectStatus;
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            public virtual System.Nullable<int> ObjectStatus
            {
                get
                {
                    return this._ObjectStatus;
                }
                set
                {
                    this._ObjectStatus = value;
                }
            }
            
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            private string _PostalCode;
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            public virtual string PostalCode
            {
                get
                {
                    return this._PostalCode;
                }
                set
                {
                    this._PostalCode = value;
                }
            }
            
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            private System.Nullable<int> _ProducerId;
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            public virtual System.Nullable<int> ProducerId
            {
                get
                {
                    return this._ProducerId;
                }
                set
                {
                    this._ProducerId = value;
                }
            }
            
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            private string _RegisteredUserName;
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            public virtual string RegisteredUserName
            {
                get
                {
                    return this._RegisteredUserName;
                }
                set
                {
                    this._RegisteredUserName = value;
                }
            }
            
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            private System.Nullable<System.DateTimeOffset> _RegistrationDate;
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            public virtual System.Nullable<System.DateTimeOffset> RegistrationDate
            {
                get
                {
                    return this._RegistrationDate;
                }
                set
                {
                    this._RegistrationDate = value;
                }
            }
            
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            private System.Nullable<decimal> _Reward;
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            public virtual System.Nullable<decimal> Reward
            {
                get
                {
                    return this._Reward;
                }
                set
                {
                    this._Reward = value;
                }
            }
            
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            private string _State;
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            public virtual string State
            {
                get
                {
                    return this._State;
                }
                set
                {
                    this._State = value;
                }
            }
            
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            private string _Street;
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            public virtual string Street
            {
                get
                {
                    return this._Street;
                }
                set
                {
                    this._Street = value;
                }
            }
            
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            private System.Nullable<int> _Type;
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            public virtual System.Nullable<int> Type
            {
                get
                {
                    return this._Type;
                }
                set
                {
                    this._Type = value;
                }
            }
            
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            private System.Nullable<int> _UnregisteredUserId;
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            public virtual System.Nullable<int> UnregisteredUserId
            {
                get
                {
                    return this._UnregisteredUserId;
                }
                set
                {
                    this._UnregisteredUserId = value;
                }
            }
            
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            private System.Nullable<decimal> _Value;
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            public virtual System.Nullable<decimal> Value
            {
                get
                {
                    return this._Value;
                }
                set
                {
                    this._Value = value;
                }
            }

            #endregion
            #region Navigation Properties

            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            private AspNetUsers _AspNetUsers;
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            public virtual AspNetUsers AspNetUsers
            {
                get
                {
                    return this._AspNetUsers;
                }
                set
                {
                    this._AspNetUsers = value;
                }
            }

            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            private ObjectClasses _ObjectClass;
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            [Required(ErrorMessage="ObjectClass is required.")]
            public virtual ObjectClasses ObjectClass
            {
                get
                {
                    return this._ObjectClass;
                }
                set
                {
                    this._ObjectClass = value;
                }
            }

            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            private System.Collections.ObjectModel.Collection<ObjectStateChanges> _ObjectStateChanges = new System.Collections.ObjectModel.Collection<ObjectStateChanges>();
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            public virtual System.Collections.ObjectModel.Collection<ObjectStateChanges> ObjectStateChanges
            {
                get
                {
                    return this._ObjectStateChanges;
                }
                set
                {
                    this._ObjectStateChanges = value;
                }
            }

            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            private Producers _Producers;
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            public virtual Producers Producers
            {
                get
                {
                    return this._Producers;
                }
                set
                {
                    this._Producers = value;
                }
            }

            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            private UnregisteredUsers _UnregisteredUsers;
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            public virtual UnregisteredUsers UnregisteredUsers
            {
                get
                {
                    return this._UnregisteredUsers;
                }
                set
                {
                    this._UnregisteredUsers = value;
                }
            }

            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            private UserCodes _UserCodes;
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            public virtual UserCodes UserCodes
            {
                get
                {
                    return this._UserCodes;
                }
                set
                {
                    this._UserCodes = value;
                }
            }

            #endregion
        }
    }
    #pragma warning restore 1591
