/*
 * Publishes a library template, together with its entry file, as a remote template. The template
 * comes in through the constructor or later through SetTemplate, which also copies its title and
 * remarks into Bezeichnung and Beschreibung. The parameterless constructor leaves it unset, so
 * SetTemplate must run before an add or replace. Both operations send the template's XML along
 * with the entry file as a stream, the file's name and a content type derived from that name, then
 * fetch the remote list again on success.
 */
using Raldero.connect.core.Clients;
using Raldero.connect.core.DataModels;
using Raldero.Types.Enums;
using Raldero.Types.Versions;
using System;
using System.ComponentModel.Design;
using System.Threading.Tasks;
using Raldero.Components.Dialogs;
using Priletra.emaw.Core.emaw218;
using DevExpress.Utils.StructuredStringTagResolvers;
using Priletra.life.Identity;
using Priletra.life.Content.Library.Templates;

namespace Priletra.life.Managers.RemoteTemplates.ViewModels
{
    public class UploadTemplateViewModel : UploadTemplateViewModelBase
    {
        /// <summary>
        /// Not readonly, because SetTemplate can swap the template after construction.
        /// </summary>
        TemplateViewModel TemplateItem;

        public UploadTemplateViewModel()
        {            
        }

		public UploadTemplateViewModel(TemplateViewModel templateItem)
		{
            SetTemplate(templateItem);
        }

		/// <summary>
		/// Throws for null before changing anything, so a failed call keeps the previous template
		/// and texts.
		/// </summary>
		internal void SetTemplate(TemplateViewModel templateItem)
		{
			TemplateItem = templateItem ?? throw new System.ArgumentNullException(nameof(templateItem));
			Bezeichnung = templateItem.Bezeichnung;
			Beschreibung = templateItem.Bemerkungen;
		}
		internal override async Task AddTemplateAsync()
        {
			using var client = IdentityManager.GetCentralDataClient();
			// Using declarations dispose in reverse order, so this stream is disposed
			// asynchronously first and the client after it, both once the upload has returned.
			await using var stream = TemplateItem.TemplateEntryFile.ToStream(true, false, true);
            // Unlike the page-configuration upload, LuvTyp and SubIdentifier are sent too, along
            // with the file name and its content type.
            var tResult = await client.AddVorlagenManagerTemplateAsync(
                QlVersion.ToString(),
                (int)Verwendung,
                Bezeichnung,
                Beschreibung,
                TemplateItem.ToXml(),
                stream,
                TemplateItem.TemplateEntryFile.Bezeichnung,
                GetContentType(TemplateItem.TemplateEntryFile.Bezeichnung),
                NavigationPath,
				Auftragstyp == null ? null : (int)Auftragstyp,
				LuvTyp == null ? null : (int)LuvTyp,
                AGHBerichtTyp == null ? null : (int)AGHBerichtTyp,
                SubIdentifier);
			// Success is a non-null TemplateId; on failure the service's ErrorMessage is shown and
			// the list is not reloaded.
			if (tResult.TemplateId != null)
			{
				ShowSuccessMessage("Die Vorlage wurde erfolgreich aktualisiert.");
				await LoadRemoteTemplatesAsync();
			}
			else
				ShowErrorMessage(tResult.ErrorMessage);
		}

        internal override async Task ReplaceTemplateAsync()
        {
            // With no selected remote template the method returns before any client or stream is
            // created.
            if (SelectedItem == null) return;
			using var client = IdentityManager.GetCentralDataClient();
			await using var stream = TemplateItem.TemplateEntryFile.ToStream(true, false, true);
			// SelectedItem.Id picks the remote template to overwrite, and a new stream of the
			// entry file is opened for this call.
			var (tSuccess, tErrorMessage) = await client.UpdateVorlagenManagerTemplateAsync(
				SelectedItem.Id,
				(int)Verwendung,
                Bezeichnung,
                Beschreibung,
                TemplateItem.ToXml(),
                stream,
                TemplateItem.TemplateEntryFile.Bezeichnung,
                GetContentType(TemplateItem.TemplateEntryFile.Bezeichnung),
                NavigationPath,
                Auftragstyp == null ? null : (int)Auftragstyp,
                LuvTyp == null ? null : (int)LuvTyp,
				AGHBerichtTyp == null ? null : (int)AGHBerichtTyp,
                SubIdentifier);
			if (tSuccess)
			{
				ShowSuccessMessage("Die Vorlage wurde erfolgreich aktualisiert.");
				await LoadRemoteTemplatesAsync();
			}
			else
				ShowErrorMessage(tErrorMessage);
		}
		private void ShowErrorMessage(string content)
		{
			Msg.Show("Veröffentlichen", "Fehler beim Veröffentlichen", content, MsgButtons.Ok, MsgIcons.Error);
		}
		private void ShowSuccessMessage(string content)
		{
			Msg.Show("Veröffentlichen", "Erfolgreich", content, MsgButtons.Ok, MsgIcons.Success);
		}

        internal override async Task<RemoteTemplateModel[]> LoadRemoteTemplatesAsync()
        {
            // An empty array is returned without a server call when AuftragsIndikatorTemplate
            // lacks Auftragstyp or LuvTyp, or when AGHAnwaltsbericht lacks AGHBerichtTyp.
            if (Verwendung == TemplateInternalUsageType.AuftragsIndikatorTemplate && (Auftragstyp == null || LuvTyp == null))
                return [];
            if (Verwendung == TemplateInternalUsageType.AGHAnwaltsbericht && AGHBerichtTyp == null)
                return [];
			
            using var client = IdentityManager.GetCentralDataClient();
            // Filters by usage, Auftragstyp, LuvTyp, AGHBerichtTyp and SubIdentifier, with each
            // enum sent as an int or as null.
            return await client.GetVorlagenManagerVorlagenAsync<RemoteTemplateModel>(
				null,
				(int)Verwendung,
				Auftragstyp == null ? null : (int)Auftragstyp,
				LuvTyp == null ? null : (int)LuvTyp,
				AGHBerichtTyp == null ? null : (int)AGHBerichtTyp,
                SubIdentifier
				);
        }
    }
}
