// Engine stand-in: Unity's Animation. Every clip is blank and of zero length: a play ends at once.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Any name makes a blank state here, so Play(name) always succeeds; Unity gives null, and Play
    /// false, for an unknown name.
    /// </summary>
    public class Animation : Behaviour
    {
        [SerializeField] string[] clips;     // clip names, as the text form gives them
        [SerializeField] AnimationClip m_clip;
        Dictionary<string, AnimationState> m_states;

        public AnimationClip clip
        {
            get
            {
                if (m_clip == null && clips != null && clips.Length > 0)
                    m_clip = GetClip(clips[0]);
                return m_clip;
            }
            set { m_clip = value; }
        }

        public bool isPlaying { get { return false; } }

        public bool Play() { return clip != null; }
        public bool Play(string animation) { return this[animation] != null; }
        public void CrossFade(string animation) { Play(animation); }

        public AnimationClip GetClip(string name) { return this[name].clip; }

        public AnimationState this[string name]
        {
            get
            {
                if (m_states == null)
                    m_states = new Dictionary<string, AnimationState>();
                AnimationState state;
                if (!m_states.TryGetValue(name, out state))
                {
                    state = new AnimationState { clip = new AnimationClip { name = name } };
                    m_states[name] = state;
                }
                return state;
            }
        }
    }
}
