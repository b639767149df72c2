/*
 * Keeps a shared registry of ribbon items in the configuration manager passed in, keyed by the
 * text form of a numeric identifier, and lets subclasses register and look up items there before
 * they build a category. The first registration of a key wins, so several managers can offer the
 * same identifier without replacing each other's item.
 */
using Raldero.Components.Ribbon.Customization;
using System.Collections.Generic;
using System.Linq;

namespace Priletra.life.Managers
{
    public abstract class RibbonCategoryManagerBase
    {
        internal RibbonConfigurationManager MainManager;

        public RibbonCategoryManagerBase(RibbonConfigurationManager MainManager)
        {
            this.MainManager = MainManager;
        }

        public abstract RibbonCategory CreateDefaultRibbonCategory();

        public abstract void BuildRibbonItems();

        /// <summary>
        /// Marks the item as default and stamps its numeric identifier if it supports one, then
        /// stores it under that number as text: the value 12 becomes the key "12". A key that
        /// already exists is left untouched.
        /// </summary>
        internal void AddCommand( RibbonCommandIdentifier Identifier, RibbonItemBase Command )
        {
            Command.IsDefault = true;

            if( Command is IRibbonItemIdentifier )
            {
                ( Command as IRibbonItemIdentifier ).Identifier = ( int ) Identifier;
            }

            string ID = ( ( int ) Identifier ).ToString();
            if( !MainManager.AvailableRibbonCommands.ContainsKey( ID ) )
            {
                MainManager.AvailableRibbonCommands.Add( ID, Command );
            }
        }

        /// <summary>
        /// Stored under the item's own page identifier instead of a number, with its identifier
        /// fixed to 1000. An existing key is kept.
        /// </summary>
        internal void AddCustomCommand( string PageID, CustomPageRibbonCommand Command )
        {
            Command.IsDefault = true;
            Command.Identifier = 1000;

            if( !MainManager.AvailableRibbonCommands.ContainsKey( Command.CustomPageIdentifier ) )
            {
                MainManager.AvailableRibbonCommands.Add( Command.CustomPageIdentifier, Command );
            }
        }

        /// <summary>
        /// Returns the found items in the order the identifiers were passed. Identifiers that were
        /// never registered are skipped, so the array can be shorter than the request.
        /// </summary>
        internal RibbonItemBase[] GetCommands( params RibbonCommandIdentifier[] Identifier )
        {
            List<string> StringIdentifier = Identifier.Select( x => ( ( int ) x ).ToString() ).ToList();

            return MainManager.AvailableRibbonCommands
                .Where( x => StringIdentifier.Contains( x.Key ) )
                .OrderBy( d => StringIdentifier.IndexOf( d.Key ) )
                .Select( x => x.Value ).ToArray();
        }

        internal RibbonItemBase GetCommand( RibbonCommandIdentifier Identifier )
        {
            if( MainManager.AvailableRibbonCommands.ContainsKey( ( ( int ) Identifier ).ToString() ) )
            {
                return MainManager.AvailableRibbonCommands[ ( ( int ) Identifier ).ToString() ];
            }

            return null;
        }
    }
}
