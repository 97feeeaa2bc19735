// Plain stand-in for Unity IAP's store (no app store here), written for this project from its callers.
// Every purchase fails as unpaid; only a test's own call to PayNextPurchase makes the next one go through.
namespace UnityEngine.Purchasing
{
    public enum PurchaseFailureReason { PaymentDeclined }

    public class Product
    {
        public readonly string id;

        public Product(string id) { this.id = id; }
    }

    public interface IStoreController
    {
        void InitiatePurchase(string productId);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller);
        void ProcessPurchase(Product product);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public static class UnityPurchasing
    {
        private static bool _payNext;

        public static void Initialize(IStoreListener listener)
        {
            listener.OnInitialized(new Store(listener));
        }

        public static void PayNextPurchase()
        {
            _payNext = true;
        }

        private class Store : IStoreController
        {
            private readonly IStoreListener _listener;

            public Store(IStoreListener listener) { _listener = listener; }

            public void InitiatePurchase(string productId)
            {
                Product product = new Product(productId);
                if (_payNext)
                {
                    _payNext = false;
                    _listener.ProcessPurchase(product);
                }
                else
                {
                    _listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                }
            }
        }
    }
}
