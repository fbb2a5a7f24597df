/*
 * Volume and Children are separate bits, and All is zero.
 */
using UnityEngine.Serialization;

namespace UnityEngine.AI
{
    public enum CollectObjects
    {
        All = 0,
        Volume = 1 << 0,
        Children = 1 << 1,
    }
}
