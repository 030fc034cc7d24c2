/*
 * Base for symbol views: it stores the assigned symbol and compares it by equality, subclasses add
 * visuals in SetSymbol, and Init does nothing.
 */
using UnityEngine;

namespace Outback.Minigames
{
	public abstract class SymbolBase : MonoBehaviour
	{

		private HackSymbol symbol;
		public HackSymbol Symbol { get { return symbol; } }

		public virtual void Init()
		{
			
		}

		public virtual void SetSymbol(HackSymbol symbol)
		{
			this.symbol = symbol;
		}

		public virtual bool IsEquals(HackSymbol symbol)
		{
			return this.symbol == symbol;
		}

	}

}
