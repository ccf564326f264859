/*
 * Spins the object around its own position about world axes, in degrees per second. In automatic
 * mode it turns each frame by ySpeed about right, xSpeed about up and zSpeed about forward. With
 * manual set, the Horizontal axis scales xSpeed about up and the Vertical axis scales ySpeed about
 * right, and there is no roll.
 */
using UnityEngine;

[System.Serializable]
public class rotater : MonoBehaviour
{
    public float xSpeed;
    public float ySpeed;
    public float zSpeed;
    public bool manual;

    public rotater()
    {
        xSpeed = 1;
        ySpeed = 1;
        zSpeed = 1;
    }

    public virtual void Update()
    {
        if (!manual)
        {
            transform.RotateAround(transform.position, Vector3.right, ySpeed * Time.deltaTime);
            transform.RotateAround(transform.position, Vector3.up, xSpeed * Time.deltaTime);
            transform.RotateAround(transform.position, Vector3.forward, zSpeed * Time.deltaTime);
        }
        else
        {
            if (Input.GetAxis("Horizontal") != 0)
                transform.RotateAround(transform.position, Vector3.up,
                                       Input.GetAxis("Horizontal")*xSpeed*Time.deltaTime);
            if (Input.GetAxis("Vertical") != 0)
                transform.RotateAround(transform.position, Vector3.right,
                                       Input.GetAxis("Vertical")*ySpeed*Time.deltaTime);
        }
    }
}
