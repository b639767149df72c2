/*
 * Four initial save actions: None is the implicit default 0, followed by Send, SendLater and Save
 * as 1 to 3.
 */
using DevExpress.Mvvm;
using Raldero.Enums;
using Priletra.life.Controls;
using Priletra.life.Managers;
using Priletra.life.Managers.Messaging;
using Priletra.life.Managers.Messaging.Channels;
using DevExpress.Utils;
using System.Windows;
using Priletra.life.Forms;
using Priletra.life.Content.Doku;
using Raldero.Infrastructure.Messages;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.data.EntityClasses;
using Raldero.Infrastructure.Interfaces;
using Priletra.life.Configurator.BestellvorlagenEditor;
using Raldero.Parameters;
using Priletra.life.Classes;
using System.Text.Json;

namespace Priletra.life.Content.Doku
{
	public enum InitialSaveAction
	{
		/// <summary>
		/// As value 0, None is what a default-initialised field of this enum holds.
		/// </summary>
		None,
		Send,
		SendLater,
		Save,
	}
}
