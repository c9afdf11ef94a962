// Stands in for the store behind the in-app purchasing plug-in. It sells the products of its catalog
// at their prices; every purchase is declined (unpaid) and a restore finds nothing, unless a test's
// own call paid for that purchase first (MarkPaid). A paid product keeps its receipt (owned).
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public class FakeStore : IStoreController, IExtensionProvider, IAppleExtensions
    {
        // The store's catalog: product id, price.
        static readonly Dictionary<string, string> ms_catalog = new Dictionary<string, string>
        {
            { "gold_1", "$0.99" }, { "gold_2", "$2.99" }, { "gold_3", "$4.99" }, { "gold_4", "$9.99" },
            { "event_1", "$1.99" }, { "event_2", "$2.99" }, { "ad_delete", "$1.99" },
        };
        static readonly HashSet<string> ms_paid = new HashSet<string>();
        static FakeStore ms_store = null;
        static int ms_order = 0;

        IStoreListener m_listener;
        ProductCollection m_products = new ProductCollection();

        public ProductCollection products { get { return m_products; } }

        internal FakeStore(IStoreListener _listener, List<ProductDefinition> _definitions)
        {
            m_listener = _listener;
            foreach (ProductDefinition definition in _definitions)
            {
                string price;
                m_products.Add(new Product(definition, ms_catalog.TryGetValue(definition.id, out price) ? new ProductMetadata(price) : null));
            }
            ms_store = this;
        }

        /// <summary>
        /// A test's own call: the player pays for the next purchase of this product.
        /// </summary>
        public static void MarkPaid(string _id)
        {
            ms_paid.Add(_id);
        }

        /// <summary>
        /// A test's own call: the store refunds a product, which is no longer owned.
        /// </summary>
        public static void Refund(string _id)
        {
            Product product = null == ms_store ? null : ms_store.m_products.WithID(_id);
            if (null != product)
                product.receipt = null;
        }

        public void InitiatePurchase(Product _product)
        {
            string id = _product.definition.id;
            if (!_product.availableToPurchase)
            {
                Debug.Log("Store: " + id + " is not sold");
                m_listener.OnPurchaseFailed(_product, PurchaseFailureReason.ProductUnavailable);
                return;
            }
            if (!ms_paid.Remove(id))
            {
                Debug.Log("Store: " + id + " " + _product.metadata.localizedPriceString + " unpaid, payment declined");
                m_listener.OnPurchaseFailed(_product, PurchaseFailureReason.PaymentDeclined);
                return;
            }
            ++ms_order;
            _product.receipt = string.Format("{{\"Store\":\"FakeStore\",\"TransactionID\":\"order-{0}\",\"Payload\":\"{1}\"}}", ms_order, id);
            Debug.Log("Store: " + id + " paid, order-" + ms_order);
            m_listener.ProcessPurchase(new PurchaseEventArgs(_product));
        }

        /// <summary>
        /// Delivers again every owned (non-consumable) product.
        /// </summary>
        public void RestoreTransactions(Action<bool> _callback)
        {
            int count = 0;
            foreach (Product product in m_products.all)
            {
                if (product.definition.type != ProductType.NonConsumable || !product.hasReceipt)
                    continue;
                ++count;
                m_listener.ProcessPurchase(new PurchaseEventArgs(product));
            }
            Debug.Log("Store: restore, " + count + " owned");
            if (null != _callback)
                _callback(true);
        }

        public T GetExtension<T>() where T : class
        {
            return this as T;
        }
    }
}
