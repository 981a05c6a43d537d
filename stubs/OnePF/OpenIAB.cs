// Stand-in for the OpenIAB billing plugin: answers unpaid; every purchase fails, nothing is owned.
using System;
using System.Collections.Generic;

namespace OnePF
{
    public enum OptionsVerifyMode { VERIFY_ONLY_KNOWN }
    public enum SearchStrategy { INSTALLER_THEN_BEST_FIT }

    public class Options
    {
        public OptionsVerifyMode verifyMode;
        public string[] prefferedStoreNames, availableStoreNames;
        public Dictionary<string, string> storeKeys;
        public SearchStrategy storeSearchStrategy;
    }

    public static class OpenIAB_Android { public const string STORE_GOOGLE = "com.google.play"; }

    public class Inventory { }

    public class Purchase
    {
        public string Sku;
        public static Purchase CreateFromSku(string sku) { return new Purchase { Sku = sku }; }
        public override string ToString() { return "purchase " + Sku; }
    }

    public static class OpenIABEventManager
    {
        public static event Action billingSupportedEvent;
        public static event Action<string> billingNotSupportedEvent, queryInventoryFailedEvent, consumePurchaseFailedEvent;
        public static event Action<Inventory> queryInventorySucceededEvent;
        public static event Action<Purchase> purchaseSucceededEvent, consumePurchaseSucceededEvent;
        public static event Action<int, string> purchaseFailedEvent;

        internal static void BillingSupported() { billingSupportedEvent?.Invoke(); }
        internal static void InventoryQueried() { queryInventorySucceededEvent?.Invoke(new Inventory()); }
        internal static void PurchaseFailed(string error) { purchaseFailedEvent?.Invoke(6, error); }
        internal static void ConsumeFailed(string error) { consumePurchaseFailedEvent?.Invoke(error); }
    }

    public static class OpenIAB
    {
        /// <summary>
        /// Does nothing here; OpenIAB maps the SKU for the store.
        /// </summary>
        public static void mapSku(string sku, string store, string id) { }

        public static void init(Options o)
        {
            Console.WriteLine("[billing] init");
            OpenIABEventManager.BillingSupported();
        }

        /// <summary>
        /// Always reports an empty inventory, so nothing is ever owned.
        /// </summary>
        public static void queryInventory(string[] skus) { OpenIABEventManager.InventoryQueried(); }

        /// <summary>
        /// Always fails with no store dialog, where OpenIAB would start a real purchase.
        /// </summary>
        public static void purchaseProduct(string sku, string payload)
        {
            Console.WriteLine("[billing] purchase " + sku + ": unpaid");
            OpenIABEventManager.PurchaseFailed("unpaid: no billing on this machine");
        }

        public static void consumeProduct(Purchase purchase) { OpenIABEventManager.ConsumeFailed("not owned: " + purchase.Sku); }
    }
}
