/*
 * Validation result that either carries an error and no data, or is valid and carries a DeBeVData
 * built from the given username and password.
 */
using System.Collections.Frozen;
using System.Windows.Controls;
using Priletra.life.Resources;

namespace Priletra.life.Content.Auftrag.InGe.Models;
#region Validation
internal class DeBeVDataValidationResult : ValidationResult {
	public DeBeVDataValidationResult(TestMeldenDataCheckErrors error) : base(false, error) {

	}
	public DeBeVDataValidationResult(string username, string password) : base(true, null) => Data = new DeBeVData(username, password);
	public DeBeVData Data { get; }
}
#endregion Validation
