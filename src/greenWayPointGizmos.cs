/*
 * Draws the green flag icon at this object's position in the Scene view.
 */
using UnityEngine;

[System.Serializable]
public class greenWayPointGizmos : MonoBehaviour
{
    public virtual void OnDrawGizmos()
    {
        Gizmos.DrawIcon(transform.position, "greenflag.PNG");
    }
}
