// Stand-in for UnityEngine.Purchasing's ProductType: the kind of an in-app product.
namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable }
}
