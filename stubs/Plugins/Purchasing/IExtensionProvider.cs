// Stands in for the in-app purchasing plug-in's IExtensionProvider: a store's extra services.
namespace UnityEngine.Purchasing
{
    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : class;
    }
}
