// Stands in for the in-app purchasing plug-in's ProductType: a product bought again and again, or owned once.
namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable,
    }
}
