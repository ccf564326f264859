/*
 * Draws the purple ship flag icon at this object's position in the Scene view.
 */
using UnityEngine;

[System.Serializable]
public class shippurplePointGizmos : MonoBehaviour
{
    public virtual void OnDrawGizmos()
    {
        Gizmos.DrawIcon(transform.position, "shippurpleflag.PNG");
    }
}
