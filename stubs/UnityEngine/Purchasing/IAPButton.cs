// Stand-in for Unity IAP's button and store. The store answers unpaid; only a test's own call to
// StandInStore.SetPaid makes it pay.
using UnityEngine.Events;

namespace UnityEngine.Purchasing
{
    public enum PurchaseFailureReason
    {
        PaymentDeclined
    }

    public class ProductDefinition
    {
        public string id;
    }

    public class Product
    {
        public ProductDefinition definition;
    }

    public static class StandInStore
    {
        internal static bool paid;

        public static void SetPaid(bool value)
        {
            paid = value;
        }
    }

    public class IAPButton : MonoBehaviour
    {
        public string productId;
        public UnityEvent<Product> onPurchaseComplete = new UnityEvent<Product>();
        public UnityEvent<Product, PurchaseFailureReason> onPurchaseFailed = new UnityEvent<Product, PurchaseFailureReason>();

        /// <summary>What the button's click does: asks the store for the product.</summary>
        public void PurchaseProduct()
        {
            var product = new Product { definition = new ProductDefinition { id = productId } };
            if (StandInStore.paid)
            {
                Player.Log("store: purchased " + productId);
                onPurchaseComplete.Invoke(product);
            }
            else
            {
                Player.Log("store: " + productId + " not paid");
                onPurchaseFailed.Invoke(product, PurchaseFailureReason.PaymentDeclined);
            }
        }
    }
}
