/*
 * Draws the blue flag icon at this object's position in the Scene view.
 */
using UnityEngine;

[System.Serializable]
public class blueWayPointGizmos : MonoBehaviour
{
    public virtual void OnDrawGizmos()
    {
        Gizmos.DrawIcon(transform.position, "blueflag.PNG");
    }
}
