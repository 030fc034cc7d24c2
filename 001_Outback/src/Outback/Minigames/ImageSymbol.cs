/*
 * Shows a symbol as the sprite at its enum index in the sprites array.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Outback.Minigames
{
	public class ImageSymbol : SymbolBase
	{
		public Sprite[] sprites;

		public override void SetSymbol(HackSymbol symbol)
		{
			base.SetSymbol(symbol);
			GetComponent<Image>().sprite = sprites[(int)symbol];
		}

	}

}
