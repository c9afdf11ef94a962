// Stands in for the in-app purchasing plug-in's ProductCollection: the products the store knows, by id.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public class ProductCollection
    {
        List<Product> m_all = new List<Product>();

        public Product[] all { get { return m_all.ToArray(); } }

        internal void Add(Product _product)
        {
            m_all.Add(_product);
        }

        public Product WithID(string _id)
        {
            return m_all.Find(p => p.definition.id == _id);
        }
    }
}
