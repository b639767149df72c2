/*
 * Holds one CertificatesHistory row, whose columns, key and link to Certificates are configured by
 * the compiled model.
 */
using System;

namespace Priletra.life.data.EntityClasses;

public partial class CertificatesHistory
{
    public int ID { get; set; }

    public int CertificateID { get; set; }

    public int UserID { get; set; }

    public DateTime ActionDate { get; set; }

    /// <summary>
    /// The null! initializer only silences nullable warnings, and the value must be set before
    /// saving.
    /// </summary>
    public string ActionText { get; set; } = null!;

    public string? Details { get; set; }

    public virtual Certificates Certificate { get; set; } = null!;
}
