/*
 * Collects the presentation descriptors of the given tools, in tool order, both as a
 * PropertyDescriptorCollection and as a dictionary keyed by descriptor Name.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Priletra.life.Types;
using Priletra.life.Configurator.Tools;

namespace Priletra.life.Configurator
{
	public class ToolPresentationInfos
	{
		public Dictionary<string, ToolBasePropertyDescriptor> Data { get; set; } = new Dictionary<string, ToolBasePropertyDescriptor>();

		internal PropertyDescriptorCollection PropertyDescriptors;

		public ToolPresentationInfos(IProvideViewConditionProperty[] tools)
		{
			Initialize(tools);
		}

		private void Initialize(IProvideViewConditionProperty[] tools)
		{
			var data = tools.SelectMany(x => x.PresentationInfo).ToArray();
			PropertyDescriptors = new PropertyDescriptorCollection(data);

			foreach (var presentationInfo in data)
			{
				// Dictionary.Add throws ArgumentException when two descriptors share a Name, e.g.
				// two both named "Feld1.Farbe".
				Data.Add(presentationInfo.Name, presentationInfo);
			}
		}
	}
}
