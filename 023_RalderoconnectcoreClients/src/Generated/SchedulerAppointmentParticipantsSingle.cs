using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for SchedulerAppointmentParticipantsSingle in the schema.
/// </summary>
public partial class SchedulerAppointmentParticipantsSingle : DataServiceQuerySingle<SchedulerAppointmentParticipants>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private SchedulerAppointmentsSingle _Appointment;

    public SchedulerAppointmentParticipantsSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public SchedulerAppointmentParticipantsSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public SchedulerAppointmentParticipantsSingle(DataServiceQuerySingle<SchedulerAppointmentParticipants> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual SchedulerAppointmentsSingle Appointment
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Appointment == null))
            {
                this._Appointment = new SchedulerAppointmentsSingle(Context, GetPath("Appointment"));
            }
            return this._Appointment;
        }
    }
}
