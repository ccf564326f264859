/*
 * Draws the yellow flag icon at this object's position in the Scene view.
 */
using UnityEngine;

[System.Serializable]
public class yellowWayPointGizmos : MonoBehaviour
{
    public virtual void OnDrawGizmos()
    {
        Gizmos.DrawIcon(transform.position, "yellowflag.PNG");
    }
}
