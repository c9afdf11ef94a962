// Stands in for the in-app purchasing plug-in's UnityPurchasing: connects the game to the store (FakeStore).
namespace UnityEngine.Purchasing
{
    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener _listener, ConfigurationBuilder _builder)
        {
            FakeStore store = new FakeStore(_listener, _builder.products);
            Debug.Log("Store: initialized, " + store.products.all.Length + " products");
            _listener.OnInitialized(store, store);
        }
    }
}
