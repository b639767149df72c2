/*
 * Shared types for the contact pages: a lazily created per-type instance holder and the immutable
 * parameter records passed as navigation parameters to the contact sub-views. SdViewParams carries
 * the contact id and the owning page view model. StammdatenViewParams copies both from an existing
 * SdViewParams and adds address books and a callback.
 */
using Priletra.Setup.Helper;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Priletra.ai.Desktop.VM;
using Priletra.life.Content.AI;
using Priletra.life.Content.Chat;
using Priletra.life.Content.Rating;
using Priletra.life.Content.SdKontakt.ViewModels.Items;
using Priletra.life.Content.SdKontakt.ViewModels.Modals;
using Priletra.life.Content.Wiedervorlage;
using Priletra.life.data.EntityClasses;
using Priletra.life.Extensions;
using Priletra.life.Infrastructure;
using Priletra.life.Infrastructure.Components.Basic.ValidationRuleEntityDictionary;
using Priletra.life.Infrastructure.Infrastructure.LoadQueueSystem.DataFlow;
using Priletra.life.Infrastructure.Infrastructure.Logging.LoggingTypes.DataFlow;
using Priletra.life.Infrastructure.Infrastructure.PageNavigation.ViewModels;
using Priletra.life.Infrastructure.ViewModels;
using Priletra.life.Managers;
using Priletra.life.Managers.ActionHandler;
using Priletra.life.Managers.Permissions;
using Priletra.life.Modelle;
using Priletra.life.Reporting.Preview.Undo.ViewModels;
using Priletra.life.Reporting.Preview.Undo.ViewModels.GroupPages;
using Priletra.life.Reporting.Preview.Undo.ViewModels.GroupPages.SingleDocumentDisplay.FirmenKontakt;
using Priletra.life.Reporting.Templates;
using Priletra.life.Resources;
using Priletra.Resources;
using System.Linq.Expressions;
using Priletra.connect.core.infrastruktur.SystemConfig;
using Priletra.life.Content.Teamzuordnungen;
using Priletra.life.Infrastructure.Services.NavigationProcess.ViewModels;
using Priletra.life.Util;

namespace Priletra.life.Content.SdKontakt
{
    /// <summary>
    /// The new() constraint lets Instance create T itself; T does not have to derive from this
    /// class, as Singleton&lt;AddressManager&gt; shows.
    /// </summary>
    public abstract class Singleton<T> where T : new()
    {
        private static T _instance;
        /// <summary>
        /// Created on first access and kept in a static field, one per closed type T; for example,
        /// Singleton&lt;AddressManager&gt;.Instance returns the same object on every later call.
        /// </summary>
        public static T Instance => _instance ?? (_instance = new T());

        /// <summary>
        /// Protected, so only derived classes can construct it.
        /// </summary>
        protected Singleton()
        {
        }
    }

    /// <summary>
    /// As a record, two instances are equal when both KontaktId and PageViewModel are equal.
    /// </summary>
    public record SdViewParams
    {
        public SdViewParams(SdKontaktPageViewModel pageViewModel, int kontaktId)
        {
            KontaktId = kontaktId;
            PageViewModel = pageViewModel;
        }

        /// <summary>
        /// Get-only and set only in the constructor.
        /// </summary>
        public int KontaktId { get; }

        public SdKontaktPageViewModel PageViewModel { get; }
    }

    public record StammdatenViewParams : SdViewParams
    {
        /// <summary>
        /// Public mutable fields, unlike the get-only base properties.
        /// </summary>
        public IEnumerable<Kontaktefilter> AddressBooks;
        public Action ReloadIsPageReadOnly;

        /// <summary>
        /// Contact id and page view model are taken from baseParams, so baseParams must not be
        /// null.
        /// </summary>
        public StammdatenViewParams(IEnumerable<Kontaktefilter> adrBooks, Action reload, SdViewParams baseParams)
            : base(baseParams.PageViewModel, baseParams.KontaktId)
        {
            AddressBooks = adrBooks;
            ReloadIsPageReadOnly = reload;
        }
    }
}
