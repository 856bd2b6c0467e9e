using UnityEngine;


using Boo.Lang;

/// <summary>
/// Turns the object to face the camera around its vertical axis only.
/// </summary>
[System.Serializable]
public class Billboard : MonoBehaviour
{
    //	Update is called once per frame
    public virtual void Update()
    {
        Vector3 v3Pos = Camera.main.transform.position;
        // Using the object's own height keeps the object upright instead of tilting toward the
        // camera.
        v3Pos.y = transform.position.y;

        transform.LookAt(v3Pos);
    }
}
