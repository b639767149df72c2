/*
 * Stores a date for one Zielvereinbarung through an AtomicDBDate in table
 * ZielvereinbarungenInhalte, column "Wert", keyed by the pair (ParentZv.ID, Art). A null value
 * deletes that entry instead of writing it, and the token is the date under the field name
 * "VerlängerungBis".
 */
using Raldero.Tokens;
using Raldero.Tokens.TokenModel;
using Raldero.Types.Enums;
using Priletra.life.Managers.Data.AtomicDBValues;
using System;
using Priletra.life.Managers;

namespace Priletra.life.Ziele
{
	public class ZvDateRow : ZvDbRow<object>
	{
		public LuvInhaltTypen Art { get; }

		public ZvDateRow(string Header, Zielvereinbarung ParentZv, LuvInhaltTypen Art, int MinHeight = 22,
			int MaxHeight = 100) : this(Header,
			ParentZv, Art,
			$"SG{Header.GetHashCode().ToString().Replace("-", "M")}", MinHeight, MaxHeight)
		{
		}

		public ZvDateRow(string Header, Zielvereinbarung ParentZv, LuvInhaltTypen Art, string SharedSizeGroup,
			int MinHeight = 22,
			int MaxHeight = 100) : base(Header, ParentZv,
			AtomicDBDate.CreateAtomicValue(AtomicDBTable.ZielvereinbarungenInhalte,
				new Tuple<int, int>(ParentZv.ID, (int)Art), "Wert"), SharedSizeGroup, MinHeight, MaxHeight)
		{
			this.Art = Art;
		}

		protected override void SaveIntern()
		{
			// Clearing the date removes the database row, and the using block still disposes the
			// context on return.
			if (Value == null)
			{
				using (var dc = ConnectionManager.NewDataContext())
				{
					AtomicValue?.DeleteEntry(dc, MainModule.ActUser?.Acronym);
					return;
				}
			}

			base.SaveIntern();
		}


		public override string TokenFieldName => "VerlängerungBis";

		public override DynamicPropertyToken CreateToken(Tokenizer Tokenizer)
		{
			// A value that is not a DateTime becomes a null date; "d" is the short date format.
			return createToken(new DatumToken(Value as DateTime?, "d"));
		}
	}
}
