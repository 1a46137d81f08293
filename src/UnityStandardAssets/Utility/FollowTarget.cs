/*
 * Moves this object, usually a camera, to a fixed offset from a target, which defaults to the
 * object tagged "Player". StopCamera clears the target and freezes it in place.
 */
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class FollowTarget : MonoBehaviour
    {

        public Transform target;
        public Vector3 offset = new Vector3(1.16f, 2.6f, -25f);



        public void StopCamera() { target = null; }

        // Use this for initialization
        private void Start()
        {
            if (!target)
            {
                target = GameObject.FindGameObjectWithTag("Player").transform;
            }

        }

        // Update is called once per frame
        private void LateUpdate()
        {
            // LateUpdate runs after every Update, so the target has already moved this frame.
            if (target != null)
            {

                // Following stops only when the game is over and parking is complete at the same
                // time; either flag alone keeps it moving.
                if (!Constants.isGameOver || !Constants.isParkingComplete)
                {
                    transform.position = target.position + offset;
                }

            }



        }


    }
}
