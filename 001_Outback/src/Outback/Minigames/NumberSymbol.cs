/*
 * Is a symbol view that only records the symbol and changes no visuals.
 */
using UnityEngine;

namespace Outback.Minigames
{

	public class NumberSymbol : SymbolBase
	{

		public override void SetSymbol(HackSymbol symbol)
		{
			base.SetSymbol(symbol);
		}

	}

}
