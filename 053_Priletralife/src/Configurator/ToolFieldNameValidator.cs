/*
 * Validates a tool's internal field name. The attribute checks properties of ToolBase objects and
 * passes the value to GetError, which returns a German user message or null. Checks run in order:
 * empty input, empty normalized name, reserved names and ID endings (skipped inside person
 * tables), then duplicates among sibling tools.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Extensions;
using Priletra.life.Configurator.Tools;

namespace Priletra.life.Configurator
{
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class ToolFieldNameAttribute : ValidationAttribute
	{
		protected override ValidationResult IsValid(object value, ValidationContext validationContext)
		{
			// Instances that are not tools pass without validation.
			if (validationContext.ObjectInstance is not ToolBase tool)
				return ValidationResult.Success;

			var error = ToolFieldNameValidator.GetError(tool, value as string);
			if (error != null)
				return new ValidationResult(error, new[] { nameof(ToolBase.FieldName) });

			return ValidationResult.Success;
		}
	}

	internal static class ToolFieldNameValidator
	{
		/// <summary>
		/// The set compares case-insensitively, so "id" and "personid" match too.
		/// </summary>
		private static readonly HashSet<string> ReservedFieldNames = new(StringComparer.OrdinalIgnoreCase)
		{
			"ID",
			"PrimaryID",
			"ForeignID",
			"PersonID",
			"AuftragID",
			"TnvID",
			"MandantID",
			"MitgliedID"
		};

		internal static string? GetError(ToolBase tool, string? fieldName, IContainerTool? parent = null)
		{
			if (string.IsNullOrWhiteSpace(fieldName))
				return "Geben Sie einen internen Feldnamen ein.";

			// Every later check uses this normalized form, not the raw input, and the messages
			// quote it.
			var normalizedName = fieldName.AsVariableName(false, false, true);
			if (string.IsNullOrWhiteSpace(normalizedName))
				return "Der interne Feldname muss Buchstaben oder Ziffern enthalten.";

			// An explicit parent lets a caller check a name against a container the tool is not in
			// yet.
			parent ??= tool.Parent;

			if (tool is not PersonTableTool && parent is not PersonTableTool)
			{
				if (ReservedFieldNames.Contains(normalizedName))
					return $"Der Feldname „{normalizedName}“ ist für interne Zwecke reserviert. Verwenden Sie einen anderen Namen.";

				// Example: "KundenID" and "KundenId" fail, while "Foerderbescheid" passes, because
				// the ordinal comparison is case-sensitive.
				if (normalizedName.EndsWith("ID", StringComparison.Ordinal) || normalizedName.EndsWith("Id", StringComparison.Ordinal))
					return "Der Feldname darf nicht auf „ID“ oder „Id“ enden. Die Wortendung „id“, beispielsweise in „Foerderbescheid“, ist erlaubt.";
			}

			// Sibling names are compared case-insensitively with the normalized name, skipping the
			// tool itself by reference, so keeping a tool's current name is not a duplicate.
			if (parent != null && parent.Tools.Any(x => !ReferenceEquals(x, tool) && string.Equals(x.FieldName, normalizedName, StringComparison.OrdinalIgnoreCase)))
				return $"Der Feldname „{normalizedName}“ wird in diesem Bereich bereits verwendet. Verwenden Sie einen eindeutigen Namen.";

			return null;
		}
	}
}
