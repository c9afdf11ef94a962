// Stands in for the in-app purchasing plug-in's ProductDefinition: a product's id and type.
namespace UnityEngine.Purchasing
{
    public class ProductDefinition
    {
        public string id { get; private set; }
        public ProductType type { get; private set; }

        public ProductDefinition(string _id, ProductType _type)
        {
            id = _id;
            type = _type;
        }
    }
}
