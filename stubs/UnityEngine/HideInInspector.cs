// Engine stand-in: Unity's HideInInspector attribute (the loader leaves such fields alone).
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }
}
