/*
 * Wraps a RemoteTemplateModel as a view model with one property per model field. ReadValues copies
 * the model into these properties and WriteValues pushes them back, with the two enum properties
 * crossing over as nullable ints in both directions.
 */
using Raldero.connect.core.DataModels;
using Raldero.Types.Enums;
using System;
using System.ComponentModel;

namespace Priletra.life.Managers.RemoteTemplates.ViewModels
{
    public class RemoteTemplateViewModel : Raldero.Components.BaseClasses.SingleDataItemViewModel<RemoteTemplateModel>
    {
        public RemoteTemplateViewModel(RemoteTemplateModel item) : base(item)
        {
        }
        /// <summary>
        /// Each property stores its value through the base class's GetValue and SetValue instead of
        /// a backing field here.
        /// </summary>
        public Guid Id
        {
            get => GetValue<Guid>();
            set => SetValue(value);
        }

        public string Name
        {
            get => GetValue<string>();
            set => SetValue(value);
        }
        public string Description
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        /// <summary>
        /// Filled from and written to the model's Version property; the model has no field by this
        /// name.
        /// </summary>
        public string QlVersion
        {
            get => GetValue<string>();
            set => SetValue(value);
        }
        public Auftragstyp? Auftragstyp
        {
            get => GetValue<Auftragstyp?>();
            set => SetValue(value);
        }
        public LuvTypen? LuvTyp
        {
            get => GetValue<LuvTypen?>();
            set => SetValue(value);
        }
        public string Data
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public string DownloadUrl
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public override void ReadValues(RemoteTemplateModel item)
        {
            Id = item.Id;
            Name = item.Name;
            Description = item.Description;
            // The model holds these two values as nullable integers. The cast maps them onto the
            // enums, and a null stays null instead of becoming the enum's zero member.
            Auftragstyp = (Auftragstyp?)item.Auftragstyp;
            LuvTyp = (LuvTypen?)item.LuvTyp;
            Data = item.Data;
            QlVersion = item.Version;
            DownloadUrl = item.DownloadUrl;
        }

        public override void WriteValues(RemoteTemplateModel item)
        {
            // Each WriteValue call gets the view-model value, the model's current value and a
            // setter for that model property, so every assignment to the model goes through the
            // base class.
            WriteValue(Id, item.Id, (v) => item.Id = v);
            WriteValue(Name, item.Name, (v) => item.Name = v);
            WriteValue(Description, item.Description, (v) => item.Description = v);
            // The enums are cast back to int? to match the model's field type, and a null passes
            // through as null.
            WriteValue((int?)Auftragstyp, item.Auftragstyp, (v) => item.Auftragstyp = v);
            WriteValue((int?)LuvTyp, item.LuvTyp, (v) => item.LuvTyp = v);
            WriteValue(QlVersion, item.Version, (v) => item.Version = v);
            WriteValue(Data, item.Data, (v) => item.Data = v);
            WriteValue(DownloadUrl, item.DownloadUrl, (v) => item.DownloadUrl = v);
        }
    }
}
