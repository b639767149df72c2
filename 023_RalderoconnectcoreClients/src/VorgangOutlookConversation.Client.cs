namespace Raldero.connect.core.Clients
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.CompilerServices;
    using Microsoft.OData.Client;
    
    
    /// <summary>
    /// Class to represent the navigation path to an unique element in the model under VorgängeOutlookConversations
    /// </summary>
    public class VorgängeOutlookConversationsSingle : DataServiceQuerySingle<VorgängeOutlookConversations>
    {
        /// <summary>
        /// Initializes a new <see cref="VorgängeOutlookConversationsSingle"/> class.
        /// </summary>
        /// <param name="context">The <see cref="DataServiceContext"/> to use.</param>
        /// <param name="path">The UriBuilder that represents the request Uri fragment leading up to this query.</param>
        public VorgängeOutlookConversationsSingle(DataServiceContext context, string path)
            : 
                base(context, path)
        {
        }
        
        /// <summary>
        /// Initializes a new <see cref="VorgängeOutlookConversationsSingle"/> class.
        /// </summary>
        /// <param name="context">The <see cref="DataServiceContext"/> to use.</param>
        /// <param name="path">The UriBuilder that represents the request Uri fragment leading up to this query.</param>
        /// <param name="isComposable">A value indicating whether the new query can be further composed.</param>
        public VorgängeOutlookConversationsSingle(DataServiceContext context, string path, bool isComposable)
            : 
                base(context, path, isComposable)
        {
        }
        
        /// <summary>
        /// Initializes a new <see cref="VorgängeOutlookConversationsSingle"/> class.
        /// </summary>
        /// <param name="query">The original <see cref="DataServiceQuery"/> from which to clone the execution parameters.</param>
        public VorgängeOutlookConversationsSingle(DataServiceQuerySingle<VorgängeOutlookConversations> query)
            : 
                base(query)
        {
        }
        
        /// <summary>
        /// There are no comments for Vorgang in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual VorgängeSingle Vorgang
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Vorgang == null))
                {
                    this._Vorgang = new VorgängeSingle(this.Context, this.GetPath("Vorgang"));
                }
                return this._Vorgang;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private VorgängeSingle _Vorgang;
    }
    
    /// <summary>
    /// There are no comments for Cysania.Core.DataModel.Vorgänge.OutlookConversations in the schema.
    /// </summary>
    [Microsoft.OData.Client.Key("ID")]
    public class VorgängeOutlookConversations : BaseEntityType
    {
        /// <summary>
        /// Create a new VorgängeOutlookConversations object.
        /// </summary>
        /// <param name="id">Initial value of ID.</param>
        /// <param name="conversationID">Initial value of ConversationID.</param>
        /// <param name="vorgang">Initial value of Vorgang.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static VorgängeOutlookConversations CreateVorgängeOutlookConversations(int ID, string conversationID, Vorgänge vorgang)
        {
            VorgängeOutlookConversations vorgängeOutlookConversations = new VorgängeOutlookConversations();
            vorgängeOutlookConversations.ID = ID;
            vorgängeOutlookConversations.ConversationID = conversationID;
            if ((vorgang == null))
            {
                throw new System.ArgumentNullException("vorgang");
            }
            vorgängeOutlookConversations.Vorgang = vorgang;
            return vorgängeOutlookConversations;
        }
        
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
        [Required(ErrorMessage="ConversationID is required.")]
        public virtual string ConversationID
        {
            get
            {
                return this._ConversationID;
            }
            set
            {
                this._ConversationID = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> VorgangID
        {
            get
            {
                return this._VorgangID;
            }
            set
            {
                this._VorgangID = value;
            }
        }
        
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
        [Required(ErrorMessage="Vorgang is required.")]
        public virtual Vorgänge Vorgang
        {
            get
            {
                return this._Vorgang;
            }
            set
            {
                this._Vorgang = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _ConversationID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _VorgangID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TechDatenType _TechDaten;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Vorgänge _Vorgang;
    }
}
