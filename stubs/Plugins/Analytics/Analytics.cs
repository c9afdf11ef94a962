// Stands in for the analytics service (UnityEngine.Analytics): prints the user and each event it is sent.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void SetUserId(string _userId)
        {
            Debug.Log("Analytics: user " + _userId);
        }

        public static void CustomEvent(string _name, IDictionary<string, object> _data)
        {
            Debug.Log("Analytics: " + _name + " " + string.Join(", ", _data.Select(kv => kv.Key + "=" + kv.Value)));
        }
    }
}
