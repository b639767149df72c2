/*
 * Lets a client start from a query for one LostFoundObjects record and navigate to related data
 * without fetching that record first. Each navigation property first checks that the query is
 * composable. On its first read it then builds a child query whose path is this query's path plus
 * a fixed segment, and caches it in a private field so later reads return the same object. Five of
 * the six navigations yield single-entity queries, while ObjectStateChanges yields a collection
 * query created through the shared context.
 */
using System.CodeDom.Compiler;
using Microsoft.OData.Client;
using System;
using System.ComponentModel.DataAnnotations;
using Raldero.connect.core.Clients;

namespace Raldero.connect.core.Clients
{
    public class LostFoundObjectsSingle : DataServiceQuerySingle<LostFoundObjects>
    {
        public LostFoundObjectsSingle(DataServiceContext context, string path)
            : base(context, path)
        {
        }

        /// <summary>
        /// Passing false for isComposable makes every navigation property below throw
        /// NotSupportedException.
        /// </summary>
        public LostFoundObjectsSingle(DataServiceContext context, string path, bool isComposable)
            : base(context, path, isComposable)
        {
        }

        /// <summary>
        /// Wraps an existing single-entity query so that the navigation properties below can be
        /// chained from it.
        /// </summary>
        public LostFoundObjectsSingle(DataServiceQuerySingle<LostFoundObjects> query)
            : base(query)
        {
        }

        /// <summary>
        /// Each navigation has its own cache field, and all of them stay null until their property
        /// is read.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private AspNetUsersSingle _AspNetUsers;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual AspNetUsersSingle AspNetUsers
        {
            get
            {
                // Checked on every read, before the cache, so a child query built earlier is still
                // refused once the parent is not composable.
                if (!this.IsComposable)
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._AspNetUsers == null))
                {
                    // The string literal, not the C# property name, becomes the path segment, so
                    // renaming the property leaves the request address unchanged.
                    this._AspNetUsers = new AspNetUsersSingle(this.Context, GetPath("AspNetUsers"));
                }
                return this._AspNetUsers;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ObjectClassesSingle _ObjectClass;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual ObjectClassesSingle ObjectClass
        {
            get
            {
                if (!this.IsComposable)
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._ObjectClass == null))
                {
                    // The segment is ObjectClass while the wrapper type is ObjectClassesSingle;
                    // only the literal decides the address.
                    this._ObjectClass = new ObjectClassesSingle(this.Context, GetPath("ObjectClass"));
                }
                return this._ObjectClass;
            }
        }

        /// <summary>
        /// Unlike the other five navigations this one is a collection, so it is a query that can be
        /// filtered or enumerated rather than a single-entity wrapper.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private DataServiceQuery<ObjectStateChanges> _ObjectStateChanges;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual DataServiceQuery<ObjectStateChanges> ObjectStateChanges
        {
            get
            {
                if (!this.IsComposable)
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._ObjectStateChanges == null))
                {
                    // Created through the parent's context with CreateQuery instead of a wrapper
                    // constructor, so the child shares that context.
                    this._ObjectStateChanges = this.Context.CreateQuery<ObjectStateChanges>(GetPath("ObjectStateChanges"));
                }
                return this._ObjectStateChanges;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ProducersSingle _Producers;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual ProducersSingle Producers
        {
            get
            {
                if (!this.IsComposable)
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Producers == null))
                {
                    this._Producers = new ProducersSingle(this.Context, GetPath("Producers"));
                }
                return this._Producers;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private UnregisteredUsersSingle _UnregisteredUsers;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual UnregisteredUsersSingle UnregisteredUsers
        {
            get
            {
                if (!this.IsComposable)
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._UnregisteredUsers == null))
                {
                    // Same pattern as the single-entity navigations above: one cached child per
                    // parent query, addressed by appending the UnregisteredUsers segment.
                    this._UnregisteredUsers = new UnregisteredUsersSingle(this.Context, GetPath("UnregisteredUsers"));
                }
                return this._UnregisteredUsers;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private UserCodesSingle _UserCodes;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual UserCodesSingle UserCodes
        {
            get
            {
                if (!this.IsComposable)
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._UserCodes == null))
                {
                    // As with the other navigations, a second read returns this cached
                    // UserCodesSingle instead of building a new one.
                    this._UserCodes = new UserCodesSingle(this.Context, GetPath("UserCodes"));
                }
                return this._UserCodes;
            }
        }
    }
}
