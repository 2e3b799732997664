using System;
using UnityEngine;

namespace Game
{
    /// <summary>
    /// A bullet that flies along its up direction at moveSpeed. enter, stay and exit switch the
    /// Lua callbacks of its trigger on; spriteMove is data for Lua.
    /// </summary>
    public class BatteryBullet : MonoBehaviour
    {
        public bool enter;
        public bool stay;
        public bool exit;
        public float moveSpeed;
        public float spriteMove;
        public Action<string> OnTriggerEnterCallBack;
        public Action OnTriggerStayCallBack;
        public Action OnTriggerExitCallBack;
        public Rigidbody2D rigidbody2D;

        void Awake()
        {
            rigidbody2D = GetComponent<Rigidbody2D>();
        }

        void FixedUpdate()
        {
            rigidbody2D.velocity = transform.up * moveSpeed;
        }

        void OnTriggerEnter2D(Collider2D other)
        {
            if (enter && OnTriggerEnterCallBack != null)
            {
                OnTriggerEnterCallBack(other.name);
            }
        }

        void OnTriggerStay2D(Collider2D other)
        {
            if (stay && OnTriggerStayCallBack != null)
            {
                OnTriggerStayCallBack();
            }
        }

        void OnTriggerExit2D(Collider2D other)
        {
            if (exit && OnTriggerExitCallBack != null)
            {
                OnTriggerExitCallBack();
            }
        }
    }
}
