/*
 * Holds three values for an Ablaufplan view: a function that supplies an int identifier, a source
 * type, and an action that runs a given command action.
 */
using System;

namespace Priletra.life.Managers.Ablaufplan
{
	internal class AblaufplanViewParameter
	{
		public AblaufplanViewParameter(Func<int> identifierFunction, Type sourceType, Action<Action> protectCommandAction)
		{
			IdentifierFunction = identifierFunction;
			SourceType = sourceType;
			ProtectCommandAction = protectCommandAction;
		}

		public Func<int> IdentifierFunction { get; }

		public Type SourceType { get; }

		public Action<Action> ProtectCommandAction;
	}
}
