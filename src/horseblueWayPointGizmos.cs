/*
 * Draws the blue horse flag icon at this object's position in the Scene view.
 */
using UnityEngine;

[System.Serializable]
public class horseblueWayPointGizmos : MonoBehaviour
{
    public virtual void OnDrawGizmos()
    {
        Gizmos.DrawIcon(transform.position, "horseblueflag.PNG");
    }
}
