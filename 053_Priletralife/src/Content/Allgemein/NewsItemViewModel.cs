/*
 * Turns one RSS item element into display values and decides whether the item is flagged as
 * important, using the link URL and the running application's version. All values are read once in
 * the constructor, and change tracking is off.
 */
using Raldero.Components.UI;
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Xml;
using seltania.controlsWPF.ValueConverter;

namespace Priletra.life.Content.Allgemein
{
    public class NewsItemViewModel : ViewModelBase
	{
		protected override bool ChangeTrackingEnabled { get { return false; } }

		/// <summary>
		/// Matches updates or infos, then an optional four-part version, then important, anywhere
		/// in the URL, e.g. updates.2.1.0.5.important.
		/// </summary>
		private readonly Regex ImportantUrlRegEx = new Regex(@"(?<type>updates|infos)\.(?:(?<version>\d+\.\d+\.\d+\.\d+)\.)?important.*", RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.Singleline);

		public NewsItemViewModel(XmlElement Element)
			: base()
		{ ReadValues(Element); }

        private void ReadValues(XmlElement Element)
        {
            // pubDate, title and description must be present because their nodes are dereferenced
            // directly; the link is optional.
            PublicationDate = DateTime.Parse(Element.SelectSingleNode("pubDate").InnerText);
            Title = Element.SelectSingleNode("title").InnerText;
            Description = (string)HtmlToTextContentConverter.Instance.Convert(Element.SelectSingleNode("description").InnerText,
                typeof(string), null, CultureInfo.CurrentCulture);

            var linkNode = Element.SelectSingleNode("link");
            if (linkNode == null) { return; }
            Url = linkNode.InnerText;

            var result = ImportantUrlRegEx.Match(Url);
            if (result.Success)
            {
                bool hasVersion = result.Groups["version"].Success;
                // Without a version the bound is int.MaxValue in every part, so any application
                // version counts as below it.
                Version maxVersion = hasVersion ? Version.Parse(result.Groups["version"].Value) : new Version(int.MaxValue, int.MaxValue, int.MaxValue, int.MaxValue);
                var type = result.Groups["type"].Value;
                bool isUpdate = type == "updates";
                bool isInfo = type == "infos";
                
                IsImportant = (isUpdate && App.Info.Version < maxVersion) || (isInfo && (!hasVersion || (App.Info.Version >= maxVersion)));
            }
            else
                IsImportant = Url.Contains(".important");
        }

		public DateTime PublicationDate
		{ get { return GetValue<DateTime>(); } set { SetValue(value); } }

		public string Title
		{ get { return GetValue<string>(); } set { SetValue(value); } }

		public string Description
		{ get { return GetValue<string>(); } set { SetValue(value); } }

		public string Url
		{ get { return GetValue<string>(); } set { SetValue(value); } }

		public bool IsImportant
		{ get { return GetValue<bool>(); } set { SetValue(value); } }

		/// <summary>
		/// Returns the navigation link provided with the feed item.
		/// </summary>
		/// <returns>The navigation link; an ArgumentException is thrown if the feed item holds no link</returns>
		internal string GetNavigationLink()
		{
			if (Url == null) { throw new ArgumentException("Es wurde bei diesem Feed-Eintrag kein Link mitgeliefert."); }
			return Url;
		}
	}
}
