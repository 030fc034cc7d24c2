using System;
using System.Collections.Generic;

namespace Outback.Core
{
    /// <summary>
    /// Static state that outlives scenes. Destroyed enemies stay in the list.
    /// </summary>
    public static class EnemiesInfo
    {
        public static List<EnemyBase> Enemies = new List<EnemyBase>();
        public static Action Action_LastEnemyStarted = () => { };
    }
}
