// Stands in for the Google billing plugin: the events through which the store's answers come in.
using System;
using System.Collections.Generic;

public static class GoogleIABManager
{
    public static event Action billingSupportedEvent;
#pragma warning disable CS0067 // this store always supports billing and never fails a query
    public static event Action<string> billingNotSupportedEvent;
    public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
    public static event Action<string> queryInventoryFailedEvent;
#pragma warning restore CS0067
    public static event Action<GooglePurchase> purchaseSucceededEvent;
    public static event Action<string, int> purchaseFailedEvent;

    // The store confirms a paid purchase: only a test calls this. The purchase is held until consumed.
    public static void purchaseSucceeded(string productId)
    {
        if (!GoogleIAB.HeldPurchases.Contains(productId))
        {
            GoogleIAB.HeldPurchases.Add(productId);
        }
        if (purchaseSucceededEvent != null)
        {
            purchaseSucceededEvent(new GooglePurchase { productId = productId });
        }
    }

    internal static void billingSupported()
    {
        if (billingSupportedEvent != null)
        {
            billingSupportedEvent();
        }
    }

    internal static void queryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
    {
        if (queryInventorySucceededEvent != null)
        {
            queryInventorySucceededEvent(purchases, skus);
        }
    }

    internal static void purchaseFailed(string error, int response)
    {
        if (purchaseFailedEvent != null)
        {
            purchaseFailedEvent(error, response);
        }
    }
}
