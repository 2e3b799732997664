using System.Collections.Generic;
using UnityEngine;

namespace Game
{
    /// <summary>
    /// The curves a bomb can fly along; Lua picks one by index.
    /// </summary>
    public class BombCurve : MonoBehaviour
    {
        public List<AnimationCurve> m_cuvel = new List<AnimationCurve>();

        public AnimationCurve GetCuvelByIndex(int index)
        {
            return m_cuvel[index];
        }
    }
}
