/*
 * Gives the Erg helper one way to read and write four event fields held by either DbEreignis or
 * DcEreignis. Each getter reads from DbEreignis when it is set and otherwise falls back to
 * DcEreignis. Each setter writes only to the first source present, so the two sources are never
 * updated together.
 */
using System;
using Prism.Regions;

using DevExpress.Mvvm.UI.ModuleInjection;

using Raldero.connect.core.Clients;

using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

using Raldero;
using Raldero.emaw.dyn;
using Raldero.emaw.dyn.xsdSchema;

using BelveNor.EmawSim.Enumerationen;
using BelveNor.EmawSim.PageParameter;
using BelveNor.EmawSim.Views;
using BelveNor.EmawSim.Wizards;
using BelveNor.Services.PageNavigatorModule.Page;



namespace BelveNor.EmawSim.ViewModels
{
    using Wizards;
    
    public partial class MassnahmePageViewModel : PageViewModelBase<MassnahmePageView, MassnahmeParameter>
    {
        #region helper class

        private partial class Erg
        {
            public DateTime Uebertragungszeit
			{
                get
				{
                    // When DbEreignis is null, DcEreignis must be set or this dereference throws;
                    // the DcEreignis value is read through its DateTime member.
                    return DbEreignis?.Uebertragungszeit ?? DcEreignis.Uebertragungszeit.DateTime;
                }
                set
				{
                    // With both sources null, the assigned value is silently dropped.
                    if (DbEreignis != null)
					{
                        DbEreignis.Uebertragungszeit = value;
                    }
                    else if (DcEreignis != null)
					{
                        DcEreignis.Uebertragungszeit = value;
                    }
				}
			}

            public int Status
			{
                get { return DbEreignis?.Status ?? DcEreignis.Status; }
                set
                { 
                    if (DbEreignis != null)
					{
                        DbEreignis.Status = value;
                    } 
                    else if (DcEreignis != null)
					{
                        DcEreignis.Status = value; 
                    }
				}
            }

            public string ErrorText
			{
                // Unlike the other getters, both lookups are null-conditional, so this returns
                // null instead of throwing when neither source is set.
                get { return DbEreignis?.FehlerBA ?? DcEreignis?.FehlerBA; }
                set
				{
                    if (DbEreignis != null)
					{
                        DbEreignis.FehlerBA = value;
					}
                    else if (DcEreignis != null)
					{
                        DcEreignis.FehlerBA = value;
                    }
				}
			}

            public int DokumentID
			{
                // DbEreignis?.DokumentID is null only when DbEreignis is null, so a DokumentID of
                // 0 from DbEreignis is returned as is and not replaced by the DcEreignis value.
                get { return DbEreignis?.DokumentID ?? DcEreignis.DokumentID; }
                set
				{
                    if (DbEreignis != null)
					{
                        DbEreignis.DokumentID = value;
                    }
                    else if (DcEreignis != null)
					{
                        DcEreignis.DokumentID = value;
                    }
				}
			}
        }
		#endregion helper class
    }
}
