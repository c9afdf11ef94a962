// Engine stand-in: Unity's AddComponentMenu attribute (editor menu only).
using System;

namespace UnityEngine
{
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}
