// Engine stand-in: Unity's SerializeField attribute (a private field that is saved and copied).
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
