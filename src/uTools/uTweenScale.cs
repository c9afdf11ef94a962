/*
 * Tweens a RectTransform's local scale from "from" to "to". uTweener drives it through OnUpdate,
 * Begin configures and starts a tween on an object, and ResetPosition snaps the scale back to
 * "from".
 */
using UnityEngine;

namespace uTools
{
    /// <summary>
    /// Tween the object's local scale.
    /// </summary>
    [AddComponentMenu("uTools/Tween/Tween Scale(uTools)")]
    public class uTweenScale : uTweener
    {
        private RectTransform mRectTransform;
        public Vector3 from = Vector3.zero;
        public Vector3 to = Vector3.one;
        /// <summary>
        /// The RectTransform is looked up on first use and then cached.
        /// </summary>
        public RectTransform cachedRectTransform { get { if (mRectTransform == null) mRectTransform = gameObject.GetComponent<RectTransform>(); return mRectTransform; } }
        public Vector3 value { get { return cachedRectTransform.localScale; } set { cachedRectTransform.localScale = value; } }

        /// <summary>
        /// Linear blend: with from (0,0,0), to (1,1,1) and factor 0.25, the scale becomes
        /// (0.25,0.25,0.25).
        /// </summary>
        protected override void OnUpdate(float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }

        /// <summary>
        /// Start the tweening operation.
        /// </summary>
        public static uTweenScale Begin(GameObject go, Vector3 from, Vector3 to, float duration = 1f, float delay = 0f)
        {
            uTweenScale comp = uTweener.Begin<uTweenScale>(go, duration);
            comp.from = from;
            comp.to = to;
            comp.duration = duration;
            comp.delay = delay;

            // A zero or negative duration jumps straight to the end scale and disables the
            // component.
            if (duration <= 0f)
            {
                comp.Sample(1f, true);
                comp.enabled = false;
            }

            return comp;
        }

        public override void ResetPosition()
        {
            base.ResetPosition();
            // After the base reset, the scale is set back to the start value.
            this.transform.localScale = this.from;
        }
    }
}
