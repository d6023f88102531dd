/*
 * Moves an effect object toward its target at speed units per second. It raises EffectTerminate
 * once the target lies within this frame's step, or once the target is gone.
 */
using UnityEngine;

namespace SpaceHostCostToCost
{
    public class Effect : MonoBehaviour
    {
		
        public Transform target;
        public float speed;

        public event HandleEffectTermination EffectTerminate;

        // Use this for initialization
        void Start()
        {
            // Replaces any speed set in the Inspector with 5.
            speed = 5;
        }

        // Update is called once per frame
        void Update()
        {

            if (target != null)
            {
                Vector3 targetPos = target.position;
                Vector3 relativePos = targetPos -  transform.position;
                Vector3 direction = relativePos.normalized;

                // The effect terminates instead of stepping, so it never overshoots; the event is
                // raised again each frame until a handler removes the object.
                if ((targetPos - transform.position).magnitude < speed * Time.deltaTime)
                {
                    EffectTerminate(this);
                }
                else
                {
                    transform.position = transform.position +  direction * speed * Time.deltaTime;
                }
            }
            else
            {
                EffectTerminate(this);
            }

        }
    }
}
