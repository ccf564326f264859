/*
 * Draws the purple flag icon at this object's position in the Scene view.
 */
using UnityEngine;

[System.Serializable]
public class purpleWayPointGizmos : MonoBehaviour
{
    public virtual void OnDrawGizmos()
    {
        Gizmos.DrawIcon(transform.position, "purpleflag.PNG");
    }
}
