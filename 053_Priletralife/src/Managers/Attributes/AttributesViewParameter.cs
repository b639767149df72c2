/*
 * Immutable bundle handed to an attribute view: delegates that yield the main id and an optional
 * sub-id, the source entity type and the IsTvReadOnly flag.
 */
using System;
using System.Text.Json;
using Priletra.life.Content.LookupServices;
using Raldero.Components.UI;
using Priletra.life.data.EntityClasses;
using DevExpress.Xpf.Grid;
using Raldero.Types.Enums;
using Priletra.life.data;
using System.Windows;
using Raldero.Components.Commands;
using Priletra.life.Navigation;
using Priletra.connect.core.Versioning;
using Priletra.life.Content.ViewModels;

namespace Priletra.life.Managers.Attributes
{
    internal class AttributesViewParameter
    {
        public AttributesViewParameter(Func<int> identifierFunction, Type sourceType, bool isTvReadOnly = false)
        {
            this.IdentifierFunction = identifierFunction;
            this.SourceType = sourceType;
            this.IsTvReadOnly = isTvReadOnly;
        }

        /// <summary>
        /// Only this constructor sets SubIdentifierFunction; the other leaves it null, so callers
        /// must check it before invoking it.
        /// </summary>
        public AttributesViewParameter(Func<int> identifierFunction, Func<int?> subIdentifierFunction, Type sourceType, bool isTvReadOnly = false)
        {
            this.IdentifierFunction = identifierFunction;
            this.SubIdentifierFunction = subIdentifierFunction;
            this.SourceType = sourceType;
            this.IsTvReadOnly = isTvReadOnly;
        }

        /// <summary>
        /// This is a delegate rather than a number, so the id is read at each call and follows
        /// later changes of its source.
        /// </summary>
        public Func<int> IdentifierFunction { get; }
        public Func<int?> SubIdentifierFunction { get; }

        public Type SourceType { get; }

        public bool IsTvReadOnly { get; }
    }
}
