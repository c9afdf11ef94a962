// Stands in for the in-app purchasing plug-in's ConfigurationBuilder: the products the game registers.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public class ConfigurationBuilder
    {
        internal List<ProductDefinition> products = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance()
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string _id, ProductType _type)
        {
            products.Add(new ProductDefinition(_id, _type));
            return this;
        }
    }
}
