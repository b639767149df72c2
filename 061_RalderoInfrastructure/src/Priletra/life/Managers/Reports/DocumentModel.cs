/*
 * Plain data holders for document definitions: a flag and a list of documents, each with an id,
 * name, description, properties string, download URL and start/end compatibility strings.
 */
using System.Collections.Generic;

namespace Priletra.life.Managers.Reports;

public class DocumentAppCompatibilityModel
{
    public string start { get; set; }
    public string end { get; set; }
}
public class DocumentDefinitionModel
{
    public bool cacheFileIdCorrect { get; set; }

    public List<DocumentModel> definitions { get; set; }
}
public class DocumentModel
{
    public int id { get; set; }

    public string name { get; set; }

    public string description { get; set; }

    public string properties { get; set; }

    public DocumentAppCompatibilityModel appCompatibility { get; set; }

    public string downloadUrl { get; set; }
}
