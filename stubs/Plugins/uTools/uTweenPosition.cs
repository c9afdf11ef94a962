// Stands in for the tween plug-in's uTweenPosition: tweens the object's local position from `from` to `to`.
using UnityEngine;

namespace uTools
{
    public class uTweenPosition : uTweener
    {
        public Vector3 from = Vector3.zero;
        public Vector3 to = Vector3.zero;

        protected override void OnUpdate(float factor, bool isFinished)
        {
            transform.localPosition = from * (1f - factor) + to * factor;
        }

        public static uTweenPosition Begin(GameObject go, Vector3 from, Vector3 to, float duration = 1f, float delay = 0f)
        {
            uTweenPosition comp = uTweener.Begin<uTweenPosition>(go, duration);
            comp.from = from;
            comp.to = to;
            comp.delay = delay;

            if (duration <= 0f)
            {
                comp.Sample(1f, true);
                comp.enabled = false;
            }
            return comp;
        }
    }
}
