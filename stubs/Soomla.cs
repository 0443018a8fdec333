// Stand-in for the Soomla billing service: no store is reached and every answer is unpaid. A
// purchase is refused, a restore restores nothing, and no flag is ever set here.
using UnityEngine;

namespace Soomla.Store
{
    public class VirtualGood
    {
        public readonly string ItemId;

        public VirtualGood(string itemId)
        {
            ItemId = itemId;
        }
    }

    public static class StoreInventory
    {
        public static void BuyItem(string itemId)
        {
            Debug.Log("store: purchase of " + itemId + " refused (unpaid)");
        }
    }

    public static class SoomlaStore
    {
        public static void RestoreTransactions()
        {
            Debug.Log("store: nothing to restore");
        }
    }
}
