// Engine stand-in: Unity's Camera: a perspective projection (60 degrees high) onto the 1280 x 720 screen.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        [field: SerializeField] public float fieldOfView { get; set; } = 60f;

        // The first enabled camera of an active object.
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.s_objects)
                {
                    if (go.m_destroyed || !go.activeInHierarchy)
                        continue;
                    Camera cam = go.GetComponent<Camera>();
                    if (cam != null && cam.enabled)
                        return cam;
                }
                return null;
            }
        }

        float tanHalf { get { return (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }
        float aspect { get { return (float)Screen.width / Screen.height; } }

        // The direction, in camera space, through a screen point at depth 1.
        Vector3 LocalDirection(Vector3 p)
        {
            return new Vector3((p.x / Screen.width * 2f - 1f) * tanHalf * aspect, (p.y / Screen.height * 2f - 1f) * tanHalf, 1f);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(transform.position, transform.rotation * LocalDirection(position));
        }

        // position.z is the distance in front of the camera.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return transform.position + transform.rotation * (LocalDirection(position) * position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            if (Math.Abs(local.z) < 1E-6f)
                return new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
            float x = (local.x / (local.z * tanHalf * aspect) + 1f) * 0.5f * Screen.width;
            float y = (local.y / (local.z * tanHalf) + 1f) * 0.5f * Screen.height;
            return new Vector3(x, y, local.z);
        }
    }
}
