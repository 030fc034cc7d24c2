using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;

namespace SWS
{
    /// <summary>
    /// Raises myEvent when something enters. Each flag turns off one of the two paths.
    /// </summary>
    public class EventCollisionTrigger : MonoBehaviour 
    {
        //This script is placed on the game object with a collider set as ‘Trigger‘ or as ‘Collider’ with ‘isKinematic’ set to false
        // and it will be detected when a client would overlap with the game object the script is assigned to
        public UnityEvent myEvent;
        public bool onTrigger = true;
        public bool onCollision = true;
        

        void OnTriggerEnter(Collider other)
        {
            if (onTrigger == false)
                return;

            // Fires for every entering collider, with no filtering.
            myEvent.Invoke();
        }

        void OnCollisionEnter(Collision other)
        {
            if (onCollision == false)
                return;

            myEvent.Invoke();
        }
		
		//creates an explosion centered on the game object this script is attached to
		// try this script with a boss game object or when the door opens in the demo scene
		//its more obvious if you AI is navigation the world, but applies to splineMove too
		/// <param name="power">Force of the explosion</param>
		public void ApplyForce(int power)
        {
            // Every collider within 5 units is hit. A Rigidbody with several colliders is pushed
            // once per collider.
            Vector3 pos = transform.position;
            float radius = 5.0f;
            Collider[] cols = Physics.OverlapSphere(pos, radius);
            foreach (Collider col in cols)
            {
                navMove comp = col.GetComponent<navMove>();
                if (comp != null)
                {
                    // Path movers are stopped and their agent disabled with a solid collider, so
                    // physics can push them. The NavMeshAgent must sit on the same object.
                    comp.Stop();
                    col.GetComponent<NavMeshAgent>().enabled = false;
                    col.isTrigger = false;
                }

                Rigidbody rb = col.GetComponent<Rigidbody>();
                // Force falls to zero at the radius. The 100 upwards modifier lifts bodies
                // strongly.
                if (rb != null) rb.AddExplosionForce(power, pos, radius, 100.0f);
            }
        }
    }
}
