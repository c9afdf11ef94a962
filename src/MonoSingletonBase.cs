/*
 * Each Awake stores this component as the static instance for T, and the last one to run wins.
 */
using UnityEngine;

public class MonoSingletonBase<T> : MonoBehaviour where T : class
{
    static T singleTonObject;
    public virtual void Awake()
    {
        singleTonObject = this as T;
    }
    public static T instance
    {
        get
        {
            return singleTonObject;
        }
    }
}
