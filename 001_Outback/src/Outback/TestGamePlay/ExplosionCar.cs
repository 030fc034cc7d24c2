/*
 * Empties Start, so this explosion does not go off when spawned.
 */
using Outback.Core;
using UnityEngine;

namespace Outback.TestGamePlay
{
    public class ExplosionCar : TestExplosionBase
    {
        protected override void Start()
        {
            
        }
    } 
}
