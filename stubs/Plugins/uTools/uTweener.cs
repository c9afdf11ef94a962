// Stands in for the tween plug-in's uTweener: a tween over `duration` seconds after `delay`, stepped each frame.
using UnityEngine;

namespace uTools
{
    public abstract class uTweener : MonoBehaviour
    {
        public float delay = 0f;
        public float duration = 1f;

        // Seconds since the tween (re)started, the delay included.
        float m_time = 0f;

        protected virtual void Update()
        {
            m_time += Time.deltaTime;
            if (m_time < delay)
                return;

            float factor = duration > 0f ? (m_time - delay) / duration : 1f;
            if (factor >= 1f)
            {
                Sample(1f, true);
                enabled = false;
                return;
            }
            Sample(factor, false);
        }

        public void Sample(float _factor, bool _isFinished)
        {
            OnUpdate(System.Math.Clamp(_factor, 0f, 1f), _isFinished);
        }

        protected abstract void OnUpdate(float factor, bool isFinished);

        /// <summary>
        /// Starts the tween again from its beginning.
        /// </summary>
        public virtual void ResetPosition()
        {
            m_time = 0f;
            enabled = true;
        }

        public static T Begin<T>(GameObject _go, float _duration) where T : uTweener
        {
            T comp = _go.GetComponent<T>();
            if (null == comp)
                comp = _go.AddComponent<T>();

            comp.duration = _duration;
            comp.ResetPosition();
            return comp;
        }
    }
}
