/*
 * Plain data for one icon's metadata, the shape deserialized from the icon description JSON.
 */
using Priletra.life.Controls.ViewModels;
using System;
using System.Linq;
using System.Windows;

namespace Priletra.life.Controls.Models;

public class IconDetailModel
{
	public string Name { get; set; }
	public string DescriptionText { get; set; }
	public string DisplayText { get; set; }
	public string[] Tags { get; set; } = [];

	public string ReadableTags
	{
		get
		{
			// Capitalizes the first letter of each tag and joins the tags with commas, e.g.
			// ["home","car"] gives "Home,Car"; every tag must be non-empty.
			return String.Join(",", Tags.Select(x => x.First().ToString().ToUpper() + x.Substring(1)));
		}
	}
	public DataTemplate Template { get; set; }
}
