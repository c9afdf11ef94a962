// Stands in for the in-app purchasing plug-in's PurchaseEventArgs: the product just paid.
namespace UnityEngine.Purchasing
{
    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; private set; }

        public PurchaseEventArgs(Product _product)
        {
            purchasedProduct = _product;
        }
    }
}
