/*
 * Rejects a group choice that would make a service group its own member, either directly or
 * through its chain of parent groups.
 */
using System.Globalization;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;

using Raldero.Infrastructure;

namespace Priletra.life.Content.Doku.Leistungserfassung {
	public class NotOwnGroupSelectionRule : ValidationRule {
		public NotOwnGroupSelectionRule() {
			// The rule also runs when the target updates, and UpdatedValue passes it the
			// BindingExpression rather than the raw value.
			ValidatesOnTargetUpdated = true;
			ValidationStep = ValidationStep.UpdatedValue;
		}

		public override ValidationResult Validate(object value, CultureInfo cultureInfo) {
			// The loop walks up the parent GruppeId links in GroupObjects and stops at null or 0.
			// Example: when editing 5, choosing 7, whose parent is 5, fails.
			if (value is BindingExpression be && be.DataItem is LeistungEditBaseViewModel viewModel && viewModel.GruppeId is {})
				if (viewModel.Id == viewModel.GruppeId.Value) return new ValidationResult(false, "Sie haben dieselbe Gruppe ausgewählt, die Sie derzeit bearbeiten. Eine Leistungsgruppe kann nicht zu sich selbst gehören.");
				else for (var gruppeId = viewModel.GruppeId; gruppeId is {} && gruppeId != 0; gruppeId = viewModel.GroupObjects.FirstOrDefault(k => k.Id == gruppeId)?.GruppeId)
					if (gruppeId.Value == viewModel.Id) return new ValidationResult(false, "Sie haben eine Gruppe aus derselben Gruppe ausgewählt, die Sie derzeit bearbeiten. Eine Leistungsgruppe kann nicht zu sich selbst gehören.");
			return new ValidationResult(true, null);
		}
	}
}
