/*
 * Abstract report payload; XmlSerializer writes its public properties as the request body. The
 * controller stores encrypted Base64 text in the identity fields and break-tag-separated
 * diagnostics in Properties.
 */
using System;

namespace Raldero.Infrastructure.Contollers;

[Serializable]
public abstract class ReportMessageBase
{
    public string MessageGuid { get; set; }
    public string ActivationNo { get; set; }
    public string DbName { get; set; }
    public string Username { get; set; }
    public string LoginName { get; set; }
    public string EMail { get; set; }
    public string Phone { get; set; }
    public string Title { get; set; }
    public string Message { get; set; }

    public string Properties { get; set; }
}
