/// <summary>
/// In-app purchases through the store.
/// </summary>
public class InappMgr : XcSingleton<InappMgr>
{
    public string getGold_1 { get { return "gold_1"; } }
    public string getGold_2 { get { return "gold_2"; } }
    public string getGold_3 { get { return "gold_3"; } }
    public string getGold_4 { get { return "gold_4"; } }
    public string getEvent_1 { get { return "event_1"; } }
    public string getEvent_2 { get { return "event_2"; } }
    public string getAddDelete { get { return "ad_delete"; } }

    public void InitializePurchasing()
    {
    }

    public string GetCost(string _productId)
    {
        return string.Empty;
    }

    public void BuyProductID(string _productId)
    {
    }

    public void RestorePurchase()
    {
    }

    public bool IsAdsHave()
    {
        return false;
    }
}
