/*
 * Runs the Unity IAP store. InitializePurchasing registers four consumable gold packs and three
 * non-consumable items, and the store answers through the IStoreListener callbacks below. Price
 * lookup, buying, restoring and the ownership check do nothing useful until OnInitialized has
 * stored the controller and extension provider. A completed purchase arrives at ProcessPurchase,
 * which credits the player's data, saves it and sends the receipt to the game server through
 * HttpMgr.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// In-app purchases through the store.
/// </summary>
public class InappMgr : XcSingleton<InappMgr>, IStoreListener
{
    IStoreController m_controller = null;
    IExtensionProvider m_extensions = null;

    /// <summary>
    /// The order of the four gold ids sets the tier that ProcessPurchase looks up.
    /// </summary>
    public string getGold_1 { get { return "gold_1"; } }
    public string getGold_2 { get { return "gold_2"; } }
    public string getGold_3 { get { return "gold_3"; } }
    public string getGold_4 { get { return "gold_4"; } }
    public string getEvent_1 { get { return "event_1"; } }
    public string getEvent_2 { get { return "event_2"; } }
    public string getAddDelete { get { return "ad_delete"; } }

    bool IsInitialized()
    {
        return null != m_controller && null != m_extensions;
    }

    public void InitializePurchasing()
    {
        // Once the store is ready, a second call does nothing.
        if (IsInitialized())
        {
            return;
        }

        ConfigurationBuilder builder = ConfigurationBuilder.Instance();
        builder.AddProduct(getGold_1, ProductType.Consumable);
        builder.AddProduct(getGold_2, ProductType.Consumable);
        builder.AddProduct(getGold_3, ProductType.Consumable);
        builder.AddProduct(getGold_4, ProductType.Consumable);
        builder.AddProduct(getEvent_1, ProductType.NonConsumable);
        builder.AddProduct(getEvent_2, ProductType.NonConsumable);
        builder.AddProduct(getAddDelete, ProductType.NonConsumable);
        // This call is asynchronous; the controller arrives later through OnInitialized.
        UnityPurchasing.Initialize(this, builder);
    }

    public string GetCost(string _productId)
    {
        if (!IsInitialized())
        {
            // An empty string lets callers show no price before the store is ready or for an
            // unknown id.
            return string.Empty;
        }

        Product product = m_controller.products.WithID(_productId);
        if (null == product || null == product.metadata)
        {
            return string.Empty;
        }
        return product.metadata.localizedPriceString;
    }

    public void BuyProductID(string _productId)
    {
        if (!IsInitialized())
        {
            Debug.LogError("InappMgr::BuyProductID()[ not initialized ] : " + _productId);
            return;
        }

        Product product = m_controller.products.WithID(_productId);
        // Unknown ids and products the store marks as not purchasable are refused with a log.
        if (null == product || !product.availableToPurchase)
        {
            Debug.LogError("InappMgr::BuyProductID()[ no product ] : " + _productId);
            return;
        }
        m_controller.InitiatePurchase(product);
    }

    public void RestorePurchase()
    {
        if (!IsInitialized())
        {
            return;
        }
        m_extensions.GetExtension<IAppleExtensions>().RestoreTransactions(_result => Debug.Log("InappMgr::RestorePurchase() : " + _result));
    }

    /// <summary>
    /// Ad removal is owned.
    /// </summary>
    public bool IsAdsHave()
    {
        if (!IsInitialized())
        {
            return false;
        }

        Product product = m_controller.products.WithID(getAddDelete);
        // Ownership is read from the store receipt, not from the game data, and is false until the
        // store is ready.
        return null != product && product.hasReceipt;
    }

    public void OnInitialized(IStoreController _controller, IExtensionProvider _extensions)
    {
        m_controller = _controller;
        m_extensions = _extensions;
    }

    /// <summary>
    /// A paid product: grants it (ad removal is owned through its receipt), saves and sends the receipt.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs _args)
    {
        Product product = _args.purchasedProduct;
        string id = product.definition.id;
        GameInfoMgr info = XcSingleton<GameInfoMgr>.Instance;

        // The tier is the id's position in this array: gold_3 gives 2, so GetRewardGold(2) adds
        // 220 gold. A result of -1 means the product is not a gold pack.
        int tier = Array.IndexOf(new string[] { getGold_1, getGold_2, getGold_3, getGold_4 }, id);
        if (tier >= 0)
        {
            info.gameData.AddGold(Define.GetRewardGold(tier));
        }
        else if (id == getEvent_1 || id == getEvent_2)
        {
            // event_1 maps to buyValue 1 and event_2 to 2. Every cash shop record with that value
            // is marked bought.
            int buyValue = id == getEvent_1 ? 1 : 2;
            foreach (ShopRecord record in XcSingleton<TableMgr>.Instance.shopTable.getRecordList)
            {
                if (record.buyType == eBUY_TYPE.cash && record.buyValue == buyValue)
                {
                    info.shopData.AddBuyData(record.index);
                }
            }
        }
        // Saving happens before the loading box opens and the receipt is sent.
        info.CheckSave();

        if (null != MonoSingletonBase<UIMsgBoxMgr>.instance)
        {
            MonoSingletonBase<UIMsgBoxMgr>.instance.OpenLoading();
        }
        // The shared inapp request is filled with this purchase's receipt and id, then sent.
        HttpMgr.Instance.inapp.Receipt = product.receipt;
        HttpMgr.Instance.inapp.ProductName = id;
        HttpMgr.Instance.SendHttp(HttpMgr.Instance.inapp);
        // Complete tells the store the purchase is finished, so it is not delivered again.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product _product, PurchaseFailureReason _reason)
    {
        // Failures are only logged; no game data changes.
        Debug.Log("InappMgr::OnPurchaseFailed() : " + _product.definition.id + " " + _reason);
    }
}
