/*
 * Draws the green boat flag icon at this object's position in the Scene view.
 */
using UnityEngine;

[System.Serializable]
public class boatgreenPointGizmos : MonoBehaviour
{
    public virtual void OnDrawGizmos()
    {
        Gizmos.DrawIcon(transform.position, "boatgreenflag.PNG");
    }
}
