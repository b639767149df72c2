/*
 * Immutable bundle of inputs for a responsibilities view: a function that yields an identifier, an
 * optional sub-identifier function, the source type and an optional permission view model. The
 * three constructors chain, each adding one more value to the previous one.
 */
using System;

using Raldero.Infrastructure.Interfaces;
using Priletra.life.Managers.Cases;
using Priletra.life.Managers.Responsibilities;
using Priletra.life.Types.Responsibilities;

namespace Priletra.life.Managers.Responsibilities
{
    internal class ResponsibilitiesViewParameter
    {
        /// <summary>
        /// With this constructor SubIdentifierFunction and PermissionViewModel stay null.
        /// </summary>
        public ResponsibilitiesViewParameter(Func<int> identifierFunction, Type sourceType)
        {
            IdentifierFunction = identifierFunction;
            SourceType = sourceType;
        }

        public ResponsibilitiesViewParameter(Func<int> identifierFunction, Type sourceType, ISupportViewPermission permissionViewModel) : this(identifierFunction, sourceType)
        {
            PermissionViewModel = permissionViewModel;
        }

        /// <summary>
        /// Only this constructor sets SubIdentifierFunction, so any consumer must allow it to be
        /// null.
        /// </summary>
        public ResponsibilitiesViewParameter(Func<int> identifierFunction, Func<int> subIdentifierFunction, Type sourceType, ISupportViewPermission permissionViewModel) 
            : this(identifierFunction, sourceType, permissionViewModel)
        {
            SubIdentifierFunction = subIdentifierFunction;
        }

        /// <summary>
        /// Held as a function rather than an int, so the identifier is read each time it is
        /// invoked, not when the parameter is built.
        /// </summary>
        public Func<int> IdentifierFunction { get; }
        public Func<int> SubIdentifierFunction { get; }
        public Type SourceType { get; }
        public ISupportViewPermission PermissionViewModel { get; }
    }
}
