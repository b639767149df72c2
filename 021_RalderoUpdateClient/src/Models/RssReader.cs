/*
 * Reads an RSS or Atom feed from a URL and returns its items as a list. A null URL gives an empty
 * list rather than null. Load and parse errors reach the caller unchanged, which lets LoadNewsCore
 * retry.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel.Syndication;
using System.Xml;

namespace Raldero.Update.Client.Models
{
    public class RssReader
    {
        public List<SyndicationItem>? GetRssFeed(string? feedUrl)
        {
            List<SyndicationItem>? items = new List<SyndicationItem>();
            if (feedUrl != null)
            {
                try
                {
                    using (XmlReader reader = XmlReader.Create(feedUrl))
                    {
                        SyndicationFeed feed = SyndicationFeed.Load(reader);
                        items.AddRange(feed.Items);
                    }
                }
                catch (Exception)
                {
                    throw;
                }
            }
            return items;
        }
    }
}
