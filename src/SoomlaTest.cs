using Soomla.Store;

namespace Soomla
{
    /// <summary>
    /// The game's goods in the store. goods[0] is the ad removal: its item id is the PlayerPrefs
    /// flag that the menu and the gameplay scene read.
    /// </summary>
    public static class SoomlaTest
    {
        public static readonly VirtualGood[] goods = { new VirtualGood("cts_unlock_remove_ads") };
    }
}
