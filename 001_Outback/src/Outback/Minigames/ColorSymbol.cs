/*
 * Displays a symbol by tinting its Image with the table color at the symbol's enum index.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Outback.Minigames
{
	public class ColorSymbol : SymbolBase
	{
		private Color color;

		public override void SetSymbol(HackSymbol symbol)
		{
			base.SetSymbol(symbol);
			color = HackSymbol_Color.Colors[(int)symbol];
			GetComponent<Image>().color = color;
		}
	}

}
