// Stands in for the in-app purchasing plug-in's IAppleExtensions: restoring the products the player owns.
using System;

namespace UnityEngine.Purchasing
{
    public interface IAppleExtensions
    {
        void RestoreTransactions(Action<bool> _callback);
    }
}
