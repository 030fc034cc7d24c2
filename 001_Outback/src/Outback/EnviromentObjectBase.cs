/*
 * Declares an empty MonoBehaviour subclass that adds no fields or behaviour.
 */
using UnityEngine;

namespace Outback {
	public class EnviromentObjectBase : MonoBehaviour {

	}
}
