/*
 * A row with no value of its own whose save asks the EntryLinksController from the app's service
 * container to update the whole Zv, blocking until that async call ends. Loading does nothing, the
 * token is null, and the row reports changes at all times.
 */
using System;
using Microsoft.Extensions.DependencyInjection;
using Priletra.life.Content.Doku.Zielzuordnung.Controllers;
using Priletra.life.Model;
using Ql.Logging;
using Raldero.Tokens;
using Raldero.Tokens.TokenModel;
using Priletra.life;
using Priletra.life.Managers;
using Priletra.life.Pages;

namespace Priletra.life.Ziele
{
	public class ZvDokuHierarchieRow : ZvRowBase
	{
		public ZvDokuHierarchieRow(string Header, Zielvereinbarung ParentZv, int MinHeight = 22,
			int MaxHeight = 100) : base(Header, ParentZv, "ZVDokuHierarchieRow", MinHeight, MaxHeight)
		{
		}

		#region Datenbankvorgänge

		protected override void LoadIntern()
		{
		}

		protected override void SaveIntern()
		{
			var elc = App.Host.Services.GetService<EntryLinksController>()!;
			AsyncHelper.RunSync(async () => await elc.UpdateItemAsync(Zv));
		}
		#endregion

		#region MicroTokens
		public override string TokenFieldName => "Zuordnungen";

		public override DynamicPropertyToken CreateToken(Tokenizer Tokenizer)
		{
			return null;
		}
		#endregion

		protected override bool ValueHasChanged => true;
	}
}
