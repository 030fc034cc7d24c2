/*
 * Holds a symbol reference that the Inspector or the Symbol property sets.
 */
using UnityEngine;

namespace Outback.Minigames
{
	public class FieldElement : MonoBehaviour
	{
		[SerializeField]
		private SymbolBase m_Symbol;
		public SymbolBase Symbol { get { return m_Symbol; } set { m_Symbol = value; } }
	}

}
