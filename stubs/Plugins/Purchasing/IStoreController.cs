// Stands in for the in-app purchasing plug-in's IStoreController: the products and the purchase call.
namespace UnityEngine.Purchasing
{
    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product _product);
    }
}
