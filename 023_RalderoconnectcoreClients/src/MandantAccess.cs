    #pragma warning disable 1591

    namespace Raldero.connect.core.Clients
    {
        using System;
        using System.ComponentModel.DataAnnotations;
        using Microsoft.OData.Client;
        
        /// <summary>
        /// There are no comments for MandantAccessSingle in the schema.
        /// </summary>
        public class MandantAccessSingle : Microsoft.OData.Client.DataServiceQuerySingle<MandantAccess>
        {
            /// <summary>
            /// Initialize a new MandantAccessSingle object.
            /// </summary>
            public MandantAccessSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                    base(context, path)
            {
            }
            
            /// <summary>
            /// Initialize a new MandantAccessSingle object.
            /// </summary>
            public MandantAccessSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                    base(context, path, isComposable)
            {
            }
            
            /// <summary>
            /// Initialize a new MandantAccessSingle object.
            /// </summary>
            public MandantAccessSingle(Microsoft.OData.Client.DataServiceQuerySingle<MandantAccess> query) : 
                    base(query)
            {
            }

            /// <summary>
            /// There are no comments for Mandant in the schema.
            /// </summary>
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            private MandantenSingle _Mandant;
            /// <summary>
            /// There are no comments for Mandant in the schema.
            /// </summary>
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            public virtual MandantenSingle Mandant
            {
                get
                {
                    if ((this.IsComposable == false))
                    {
                        throw new System.NotSupportedException("The previous function is not composable.");
                    }
                    if ((this._Mandant == null))
                    {
                        this._Mandant = new MandantenSingle(this.Context, GetPath("Mandant"));
                    }
                    return this._Mandant;
                }
            }
            
            /// <summary>
            /// There are no comments for User in the schema.
            /// </summary>
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            private UserSingle _User;
            /// <summary>
            /// There are no comments for User in the schema.
            /// </summary>
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            public virtual UserSingle User
            {
                get
                {
                    if ((this.IsComposable == false))
                    {
                        throw new System.NotSupportedException("The previous function is not composable.");
                    }
                    if ((this._User == null))
                    {
                        this._User = new UserSingle(this.Context, GetPath("User"));
                    }
                    return this._User;
                }
            }
        }

        /// <summary>
        /// There are no comments for MandantAccess in the schema.
        /// </summary>
        /// <KeyProperties>
        /// ID
        /// </KeyProperties>
        [Microsoft.OData.Client.KeyAttribute("ID")]
        public class MandantAccess : Microsoft.OData.Client.BaseEntityType
        {
            /// <summary>
            /// Create a new MandantAccess object.
            /// </summary>
            /// <param name="ID">Initial value of ID.</param>
            /// <param name="userID">Initial value of UserID.</param>
            /// <param name="mandant">Initial value of Mandant.</param>
            /// <param name="user">Initial value of User.</param>
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            public static MandantAccess CreateMandantAccess(int ID, int userID, Mandanten mandant, User user)
            {
                MandantAccess mandantAccess = new MandantAccess();
                mandantAccess.ID = ID;
                mandantAccess.UserID = userID;
                if ((mandant == null))
                {
                    throw new System.ArgumentNullException("mandant");
                }
                mandantAccess.Mandant = mandant;
                if ((user == null))
                {
                    throw new System.ArgumentNullException("user");
                }
                mandantAccess.User = user;
                return mandantAccess;
            }

            #region Simple Properties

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
            private System.Nullable<int> _MandantID;
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            public virtual System.Nullable<int> MandantID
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
            
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            private int _UserID;
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            [Required(ErrorMessage="UserID is required.")]
            public virtual int UserID
            {
                get
                {
                    return this._UserID;
                }
                set
                {
                    this._UserID = value;
                }
            }

            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            private ZeitraumType _Gültigkeit;
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            public virtual ZeitraumType Gültigkeit
            {
                get
                {
                    return this._Gültigkeit;
                }
                set
                {
                    this._Gültigkeit = value;
                }
            }
            
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            private string _Bemerkungen;
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            public virtual string Bemerkungen
            {
                get
                {
                    return this._Bemerkungen;
                }
                set
                {
                    this._Bemerkungen = value;
                }
            }

            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            private TechDatenType _TechDaten;
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
            
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            private System.Nullable<bool> _IsAdmin;
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            public virtual System.Nullable<bool> IsAdmin
            {
                get
                {
                    return this._IsAdmin;
                }
                set
                {
                    this._IsAdmin = value;
                }
            }
            
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            private string _Eigenschaften;
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            public virtual string Eigenschaften
            {
                get
                {
                    return this._Eigenschaften;
                }
                set
                {
                    this._Eigenschaften = value;
                }
            }

            #endregion
            #region Navigation Properties

            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            private Mandanten _Mandant;
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            [Required(ErrorMessage="Mandant is required.")]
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

            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            private User _User;
            [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
            [Required(ErrorMessage="User is required.")]
            public virtual User User
            {
                get
                {
                    return this._User;
                }
                set
                {
                    this._User = value;
                }
            }

            #endregion
        }
    }
    #pragma warning restore 1591
