// Stand-in for the platform's in-app purchase store (billing). Every purchase is answered unpaid
// and restore finds nothing bought. Only a test's own call to setPaidForTest may make a purchase
// paid; nothing in the game or the host calls it.
using System.Collections.Generic;

public static class Store
{
    private static readonly HashSet<string> paidForTest = new HashSet<string>();

    /// <summary>The store's price text for a product; the stand-in knows no prices (null).</summary>
    public static string priceOf(string sku)
    {
        return null;
    }

    /// <summary>Asks the store to buy the product; true only when it was paid.</summary>
    public static bool purchase(string sku)
    {
        return paidForTest.Remove(sku);
    }

    /// <summary>Products the player already owns: none.</summary>
    public static string[] restore()
    {
        return new string[0];
    }

    /// <summary>Test-only: the next purchase of this product is answered paid.</summary>
    public static void setPaidForTest(string sku)
    {
        paidForTest.Add(sku);
    }
}
