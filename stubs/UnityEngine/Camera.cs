// Stand-in for UnityEngine.Camera: nothing is rendered. An orthographic camera over the whole screen
// (Screen.width x height pixels, origin bottom-left) that maps screen points to the world.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        static readonly List<Camera> all = new List<Camera>();

        /// <summary>Half the height of the view in world units.</summary>
        public float orthographicSize = 5f;
        public float nearClipPlane = 0.3f;

        public Camera() { all.Add(this); }

        /// <summary>The first enabled camera tagged "MainCamera", or null.</summary>
        public static Camera main
        {
            get
            {
                all.RemoveAll(c => c == null);
                return all.Find(c => c.isActiveAndEnabled && c.gameObject.tag == "MainCamera");
            }
        }

        public float aspect => Screen.height > 0 ? (float)Screen.width / Screen.height : 1f;

        /// <summary>A screen point (z = distance in front of the camera) in world space.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 local = new Vector3((p.x / Screen.width - 0.5f) * 2f * orthographicSize * aspect,
                (p.y / Screen.height - 0.5f) * 2f * orthographicSize, p.z);
            return transform.position + transform.rotation * local;
        }

        /// <summary>The ray from the near plane through a screen point, along the camera's view.</summary>
        public Ray ScreenPointToRay(Vector3 p) =>
            new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane)), transform.rotation * Vector3.forward);
    }
}
