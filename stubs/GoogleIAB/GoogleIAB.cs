// Stands in for the Google billing plugin: the store calls (every answer comes on a later frame; nothing is ever paid here).
using System.Collections.Generic;
using UnityEngine;

public static class GoogleIAB
{
    internal static readonly List<string> HeldPurchases = new List<string>();
    private static readonly List<string> consumed = new List<string>();

    public static IReadOnlyList<string> ConsumedProducts
    {
        get { return consumed; }
    }

    static GoogleIAB()
    {
        EngineHost.Resetting += () =>
        {
            HeldPurchases.Clear();
            consumed.Clear();
        };
    }

    public static void init(string publicKey)
    {
        EngineHost.Later(GoogleIABManager.billingSupported);
    }

    public static void areSubscriptionsSupported()
    {
    }

    public static void queryInventory(string[] skus)
    {
        EngineHost.Later(() =>
        {
            List<GooglePurchase> purchases = new List<GooglePurchase>();
            foreach (string productId in HeldPurchases)
            {
                purchases.Add(new GooglePurchase { productId = productId });
            }
            GoogleIABManager.queryInventorySucceeded(purchases, new List<GoogleSkuInfo>());
        });
    }

    public static void purchaseProduct(string sku)
    {
        // This always fails with "unpaid" and response 1 on the next frame, unlike the plugin,
        // which opens the store's purchase flow.
        EngineHost.Later(() => GoogleIABManager.purchaseFailed("unpaid", 1));
    }

    public static void consumeProduct(string sku)
    {
        if (HeldPurchases.Remove(sku))
        {
            consumed.Add(sku);
        }
    }
}
