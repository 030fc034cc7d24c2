using UnityEngine;

namespace Outback.GameEvents
{
    /// <summary>
    /// One step of the level's event chain; GameEventController numbers the steps and starts them.
    /// </summary>
    public class GameEvent_Base : MonoBehaviour
    {
        public int ID { get; set; }

        public virtual void StartEvent()
        {

        }

        /// <summary>
        /// Ends this step and asks the controller for the next one.
        /// </summary>
        public virtual void StopEvent()
        {
            // An event can also run in a scene without a controller, such as a quest.
            if (GameEventController.Instanse)
            {
                GameEventController.Instanse.SetNextIvent(ID);
            }
        }
    }
}
