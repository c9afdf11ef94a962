// Stands in for the in-app purchasing plug-in's PurchaseProcessingResult: the game granted the product.
namespace UnityEngine.Purchasing
{
    public enum PurchaseProcessingResult
    {
        Complete,
    }
}
