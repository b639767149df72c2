/*
 * The shared template fields plus a file name and a stream holding the file content.
 */
namespace Raldero.connect.core.DataModels
{
	public class RemoteTemplateUploadModel : RemoteTemplateModelBase
	{
		public string FileName { get; set; }

		public System.IO.Stream FileStream { get; set; }
	}
}
