using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.OData.Client;
using Key = Microsoft.OData.Client.KeyAttribute;

namespace Raldero.connect.core.Clients;

/// <summary>
/// There are no comments for SchedulerAppointmentsSingle in the schema.
/// </summary>
public partial class SchedulerAppointmentsSingle : DataServiceQuerySingle<SchedulerAppointments>
{
    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    private DataServiceQuery<SchedulerAppointmentParticipants> _Participants;

    public SchedulerAppointmentsSingle(DataServiceContext context, string path)
        : base(context, path)
    {
    }

    public SchedulerAppointmentsSingle(DataServiceContext context, string path, bool isComposable)
        : base(context, path, isComposable)
    {
    }

    public SchedulerAppointmentsSingle(DataServiceQuerySingle<SchedulerAppointments> query)
        : base(query)
    {
    }

    [GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public virtual DataServiceQuery<SchedulerAppointmentParticipants> Participants
    {
        get
        {
            if (!this.IsComposable)
            {
                throw new global::System.NotSupportedException("The previous function is not composable.");
            }
            if ((this._Participants == null))
            {
                this._Participants = Context.CreateQuery<SchedulerAppointmentParticipants>(GetPath("Participants"));
            }
            return this._Participants;
        }
    }
}
