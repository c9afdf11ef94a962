// Stands in for the ad service's ShowOptions: what to call when the ad ends.
using System;

namespace UnityEngine.Advertisements
{
    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }
}
