/*
 * Wraps Physics.Raycast so callers get the RaycastHit struct directly instead of a bool and an out
 * parameter; on a miss the hit is the default value and hit.transform is null. The mouse helpers
 * cast a ray from a camera through the cursor and return the EnemyBase or PlayerCharacterBase on
 * the rigidbody that was hit.
 */
using UnityEngine;
namespace Outback.Core {
    public class GameRaycast : MonoBehaviour {
        public static RaycastHit Raycast(Vector3 point, Vector3 dir, float dist = Mathf.Infinity, Camera camera = null)
        {
            RaycastHit hit;
            Physics.Raycast(point, dir, out hit, dist);
            return hit;
        }

        public static RaycastHit Raycast(Ray ray, float dist = Mathf.Infinity)
        {
            RaycastHit hit;
            Physics.Raycast(ray, out hit, dist);
            return hit;
        }

        public static RaycastHit Raycast(Vector3 point, Vector3 dir, LayerMask mask, float dist = Mathf.Infinity)
        {
            RaycastHit hit;
            Physics.Raycast(point, dir, out hit, dist, mask);
            return hit;
        }

        public static EnemyBase RaycastEnemy(Camera camera, float dist = 0)
        {
            Ray ray = camera.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            // A dist of 0 means no limit, and the ray runs to infinity.
            if (dist == 0)
            {
                hit = Raycast(ray);
            }
            else
            {
                hit = Raycast(ray, dist);
            }
            if (hit.transform)
            {
                // Only colliders that belong to a rigidbody count; the component is looked up on
                // the rigidbody's object, which may be a parent of the hit collider.
                Rigidbody rb = hit.rigidbody;
                if (rb)
                {
                    // Null when that object has no EnemyBase.
                    return rb.gameObject.GetComponent<EnemyBase>();
                }
            }
            return null;
        }

        public static PlayerCharacterBase RaycastPlayer(Camera camera, float dist = 0)
        {
            Ray ray = camera.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (dist == 0)
            {
                hit = Raycast(ray);
            }
            else
            {
                hit = Raycast(ray, dist);
            }
            if (hit.transform)
            {
                Rigidbody rb = hit.rigidbody;
                if (rb)
                {
                    // Null when that object has no PlayerCharacterBase.
                    return rb.gameObject.GetComponent<PlayerCharacterBase>();
                }
            }
            return null;
        }

        /// <summary>
        /// Casts from the world origin along +Z, with no camera involved.
        /// </summary>
        public static RaycastHit CameraRaycast()
        {
            RaycastHit hit;
            Physics.Raycast(Vector3.zero, Vector3.forward, out hit);
            return hit;
        }
    }
}
