/*
 * Draws the red cannon flag icon at this object's position in the Scene view.
 */
using UnityEngine;

[System.Serializable]
public class cannonredWayPointGizmos : MonoBehaviour
{
    public virtual void OnDrawGizmos()
    {
        Gizmos.DrawIcon(transform.position, "cannonredflag.PNG");
    }
}
