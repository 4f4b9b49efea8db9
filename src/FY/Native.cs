using System.Collections.Generic;

namespace FY
{
    /// <summary>
    /// The game's bridge to the phone: the store's billing and the LINE and Twitter shares, done
    /// by the phone's side (NativePlugin).
    /// </summary>
    public static class Native
    {
        /// <summary>Asks the store to confirm the purchases the server has credited, by their tokens.</summary>
        public static void AskToConfirm(List<string> tokens)
        {
            NativePlugin.ConfirmPurchases(tokens.ToArray());
        }

        /// <summary>Asks the store to charge for a product, the purchase known by its token; what it answers comes back from the server.</summary>
        public static void AskToBuy(string product, string token)
        {
            NativePlugin.Buy(product, token);
        }

        public static void ShareViaLINE(string text)
        {
            NativePlugin.Share("LINE", text);
        }

        public static void ShareViaTwitter(string text)
        {
            NativePlugin.Share("Twitter", text);
        }
    }
}
