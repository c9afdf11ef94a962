// Stands in for the in-app purchasing plug-in's ProductMetadata: the store's price text of a product.
namespace UnityEngine.Purchasing
{
    public class ProductMetadata
    {
        public string localizedPriceString { get; private set; }

        public ProductMetadata(string _price)
        {
            localizedPriceString = _price;
        }
    }
}
