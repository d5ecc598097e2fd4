using PigeonCoopToolkit.Effects.Trails;
using System.Collections.Generic;
using UnityEngine;

public class MouseFollower : MonoBehaviour
{
    public List<TrailRenderer_Base> Trails;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButton(0))
        {
            // Trails emit only while the left button is held.
            Trails.ForEach(a => a.Emit = true);

            // A depth just beyond the near clip plane puts the object under the cursor and in
            // front of the camera.
            transform.position = Camera.main.
                ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y,
                    Camera.main.nearClipPlane + 0.01f));
        }
        else
        {
            Trails.ForEach(a => a.Emit = false);
        }
    }
}
