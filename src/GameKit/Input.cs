/*
 * Plain data holders for pointer input: MouseInfo and TouchInfo keep positions and deltas, and
 * InputInfo is the record that InputMgr fills and passes to its listeners.
 */
using UnityEngine;

namespace GameKit
{
    public class MouseInfo
    {
        public Vector3 last_position;
        public Vector3 position;
        public Vector3 delta;
        public MouseInfo(){

        }
    }



    public class TouchInfo
    {
        public Vector3 last_position;
        public Vector3 position;
        public Vector3 delta;
        public int id_finger;
        public TouchInfo(){

        }
    }


    public class InputInfo
    {
        //key
        public KeyCode code;


        public Vector3 start_position;
        public Vector3 last_position;
        public Vector3 position;
        public Vector3 delta;
        public float timer;

        //touch
        public int id_finger;

        public InputInfo(){

        }

        /// <summary>
        /// The delta is taken against the old position before that position is overwritten, so the
        /// first call on a new record measures from the zero vector.
        /// </summary>
        public void loadTouch(Touch touch){
            delta = (Vector3)touch.position - position;
            last_position = position;
            position = touch.position;
            id_finger = touch.fingerId;
        }
    }
}
