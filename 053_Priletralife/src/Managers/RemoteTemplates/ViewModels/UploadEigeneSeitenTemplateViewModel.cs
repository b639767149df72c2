/*
 * Publishes a self-built page configuration as a remote template. The constructor takes a
 * PageConfiguration and fills the title, description and navigation path from it. ToJson flattens
 * the page into a transfer model whose ID is replaced by a GUID derived from a hash, and that JSON
 * is the payload both for adding a new remote template and for replacing the selected one. After a
 * successful add or replace the remote list is fetched again. LoadRemoteTemplatesAsync returns
 * nothing, without calling the server, when filters that the chosen usage needs are missing, and
 * FromJson rebuilds a PageConfiguration from such JSON.
 */
using Raldero.connect.core.Clients;
using PageConfiguration = Priletra.life.data.EntityClasses.PageConfiguration;
using Raldero.connect.core.DataModels;
using Raldero.Types.Enums;
using Raldero.Types.Versions;
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Text.Json;
using System.Threading.Tasks;
using Raldero.Components.Dialogs;
using Priletra.emaw.Core.emaw218;
using DevExpress.Utils.StructuredStringTagResolvers;
using Priletra.life.Identity;
using Priletra.life.Content.Library.Templates;
using Priletra.life.data.EntityClasses;
using Priletra.life.Content.Print;
using Priletra.life.Content.Print.Vorlagendruck;
using System.Security.Cryptography;
using Priletra.life.Managers.RemoteTemplates.Models;

namespace Priletra.life.Managers.RemoteTemplates.ViewModels
{
	public class UploadEigeneSeitenTemplateViewModel : UploadTemplateViewModelBase
    {
        /// <summary>
        /// Set once in the constructor but serialized again on every add or replace, so edits made
        /// to the page after construction reach the upload.
        /// </summary>
        readonly PageConfiguration TemplateItem;
        public UploadEigeneSeitenTemplateViewModel(PageConfiguration templateItem)
        {
            TemplateItem = templateItem ?? throw new System.ArgumentNullException(nameof(templateItem));
            Bezeichnung = templateItem.PageTitle;
            Beschreibung = templateItem.PageToolTip;
            // For example, category "A" and group "B" give "./A/B". A null part concatenates as an
            // empty string, so a missing group yields "./A/".
            NavigationPath = "./" + templateItem.RibbonCategory + "/" + templateItem.RibbonGroup;
        }
        /// <summary>
        /// Shared by ToJson and FromJson: the output has no indentation, and reading matches
        /// property names regardless of case.
        /// </summary>
        static readonly JsonSerializerOptions JsonSerializerOptions = new JsonSerializerOptions
        {
            WriteIndented = false,
            PropertyNameCaseInsensitive = true
        };

        /// <summary>
        /// Returns null for null input. pageConfiguration.ID must parse as a GUID or Guid.Parse
        /// throws. The mapped GUID is written as 32 hex digits without dashes, and
        /// TechDaten.GeaendertDatum must hold a value because it becomes DeployDate.
        /// </summary>
        public static string ToJson(PageConfiguration pageConfiguration)
        {
            if (pageConfiguration is null)
                return null;
            var transferObject = new PageConfigurationTransferModel
            {
                ID = GetMappedGuid(Guid.Parse(pageConfiguration.ID)).ToString().Replace("-",""),
                RibbonCategory = pageConfiguration.RibbonCategory,
                RibbonGroup = pageConfiguration.RibbonGroup,
                RibbonTitle = pageConfiguration.RibbonTitle,
                DataCategory = pageConfiguration.DataCategory,
                AvailableFormula = pageConfiguration.AvailableFormula,
                PageTitle = pageConfiguration.PageTitle,
                PageDescription = pageConfiguration.PageDescription,
                PageToolTip = pageConfiguration.PageToolTip,
                Icon = pageConfiguration.Icon,
                State = pageConfiguration.State,
                MandantID = pageConfiguration.MandantID,
                PrintDefinitionID = pageConfiguration.PrintDefinitionID,
                UserInfoText = pageConfiguration.UserInfoText,
                PageLayout = pageConfiguration.PageLayout,
                LastSaveAppVersion = pageConfiguration.LastSaveAppVersion,
                RibbonProperties = pageConfiguration.RibbonProperties,
                PageInternalName = pageConfiguration.PageInternalName,
                DeployDate = pageConfiguration.TechDaten.GeaendertDatum!.Value
            };

            return JsonSerializer.Serialize(transferObject, JsonSerializerOptions);
        }

        /// <summary>
        /// Blank or whitespace input and a JSON null both give null. The ID is taken as stored, so
        /// a page read back carries the mapped ID rather than the one it had before ToJson.
        /// </summary>
        public static PageConfiguration FromJson(string json)
        {
            if (string.IsNullOrWhiteSpace(json))
                return null;

            var transferObject = JsonSerializer.Deserialize<PageConfigurationTransferModel>(json, JsonSerializerOptions);

            if (transferObject is null)
                return null;

            // The nested TechDaten initializer has no new, so it sets GeaendertDatum on the
            // TechDaten instance that the new PageConfiguration already holds.
            var pageConfiguration = new PageConfiguration
            {
                ID = transferObject.ID,
                RibbonCategory = transferObject.RibbonCategory,
                RibbonGroup = transferObject.RibbonGroup,
                RibbonTitle = transferObject.RibbonTitle,
                DataCategory = transferObject.DataCategory,
                AvailableFormula = transferObject.AvailableFormula,
                PageTitle = transferObject.PageTitle,
                PageDescription = transferObject.PageDescription,
                PageToolTip = transferObject.PageToolTip,
                Icon = transferObject.Icon,
                State = transferObject.State,
                MandantID = transferObject.MandantID,
                PrintDefinitionID = transferObject.PrintDefinitionID,
                UserInfoText = transferObject.UserInfoText,
                PageLayout = transferObject.PageLayout,
                LastSaveAppVersion = transferObject.LastSaveAppVersion,
                RibbonProperties = transferObject.RibbonProperties,
                PageInternalName = transferObject.PageInternalName,
                TechDaten =
                {
                    GeaendertDatum = transferObject.DeployDate
                }
            };
            return pageConfiguration;
        }

        // Déterministe : même GUID original => même GUID de sortie (n'importe où dans .NET)
        public static Guid GetMappedGuid(Guid originalGuid)
        {
            // Calcul du SHA256 sur les 16 octets du GUID (pas de préfixe)
            Span<byte> hashBytes = stackalloc byte[32];
            // The 16 bytes from ToByteArray are hashed, and only the first half of the 32-byte
            // digest is kept as the raw bytes of the new GUID.
            SHA256.HashData(originalGuid.ToByteArray(), hashBytes);

			Span<byte> result = stackalloc byte[16];
            hashBytes.Slice(0, 16).CopyTo(result);

			// Keeping the low nibble and OR-ing 0x50 forces the high nibble of byte 6 to 5, so
			// 0xA3 becomes 0x53. Byte 8 keeps its low six bits and gets binary 10 in the top two,
			// so 0xFF becomes 0xBF.
			result[6] = (byte)((result[6] & 0x0F) | 0x50); // version 5
			result[8] = (byte)((result[8] & 0x3F) | 0x80); // variant

			// new Guid(span) reads the 16 bytes in the same order that ToByteArray produces them.
			return new Guid(result);
		}

        internal override async Task AddTemplateAsync()
        {
			// A fresh central data client is created for this upload and disposed when the method
			// ends.
			using var client = IdentityManager.GetCentralDataClient();
            // The version is sent as a string, the usage as an int, and the page as JSON from
            // ToJson. Auftragstyp and AGHBerichtTyp are each sent as an int, or as null when
            // unset.
            var tResult = await client.AddEigeneSeiteTemplateAsync(
                QlVersion.ToString(),
                (int)Verwendung,
                Bezeichnung,
                Beschreibung,
                ToJson(TemplateItem),
                null,
                null,
                null,
                NavigationPath,
				Auftragstyp == null ? null : (int)Auftragstyp,
				AGHBerichtTyp == null ? null : (int)AGHBerichtTyp);
			// A non-null TemplateId marks success; otherwise the service's ErrorMessage is shown
			// and the list is not fetched again.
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
            // With no selected remote template there is nothing to replace, so the method returns
            // without calling the server or showing a message.
            if (SelectedItem == null) return;
			using var client = IdentityManager.GetCentralDataClient();
			// The selected item's Id names the remote template to overwrite, and the remaining
			// arguments mirror the add call.
			var (tSuccess, tErrorMessage) = await client.UpdateEigeneSeiteTemplateAsync(
                SelectedItem.Id,
                (int)Verwendung,
                Bezeichnung,
                Beschreibung,
                ToJson(TemplateItem),
                null,
                null,
                null,
                NavigationPath,
                Auftragstyp == null ? null : (int)Auftragstyp,
				AGHBerichtTyp == null ? null : (int)AGHBerichtTyp);
			if (tSuccess)
			{
				ShowSuccessMessage("Die Vorlage wurde erfolgreich aktualisiert.");
				await LoadRemoteTemplatesAsync();
			}
			else
				ShowErrorMessage(tErrorMessage);
		}
		/// <summary>
		/// Both message helpers share the caption "Veröffentlichen" and differ only in heading and
		/// icon.
		/// </summary>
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
            // AuftragsIndikatorTemplate needs both Auftragstyp and LuvTyp, and AGHAnwaltsbericht
            // needs AGHBerichtTyp. If one is missing, an empty array comes back without any server
            // call.
            if (Verwendung == TemplateInternalUsageType.AuftragsIndikatorTemplate && (Auftragstyp == null || LuvTyp == null))
                return [];
            if (Verwendung == TemplateInternalUsageType.AGHAnwaltsbericht && AGHBerichtTyp == null)
                return [];

			using var client = IdentityManager.GetCentralDataClient();
            // The query filters by usage, Auftragstyp and AGHBerichtTyp, each sent as an int or as
            // null.
            return await client.GetEigeneSeiteTemplatesAsync<RemoteTemplateModel>(
                null,
                (int)Verwendung,
                Auftragstyp == null ? null : (int)Auftragstyp,
				AGHBerichtTyp == null ? null : (int)AGHBerichtTyp
                );
        }
    }
}
