/*
 * Immutable pair of a username and a password, set once by the constructor and read-only
 * afterwards.
 */
using System.Collections.Frozen;
using System.Windows.Controls;
using Priletra.life.Resources;
namespace Priletra.life.Content.Auftrag.InGe.Models;
internal readonly struct DeBeVData {
	public DeBeVData(string username, string password) {
		Username = username;
		Password = password;
	}

	public string Username { get; }
	public string Password { get; }
}
