/*
 * Holds only a static, writable Version number, starting at 7.
 */
using System;
using Raldero.Types.Enums;

namespace Raldero.Types.Enums
{
	public class ZuständigkeitenEinstellungen
	{
		public ZuständigkeitenEinstellungen()
		{
		}

		public static int Version = 7;
	}
}
