// Stands in for the app store (in-app purchases): every purchase answers unpaid unless a test pays the next one.
using System;

namespace Store
{
    public static class StoreClient
    {
        private static bool _payNextPurchase;

        public static void Purchase(string productId, Action<bool> onResult)
        {
            bool paid = _payNextPurchase;
            _payNextPurchase = false;
            Console.WriteLine("Store: purchase of " + productId + (paid ? " paid" : " not paid"));
            onResult(paid);
        }

        public static void PayNextPurchaseForTest()
        {
            _payNextPurchase = true;
        }

        public static void Reset()
        {
            _payNextPurchase = false;
        }
    }
}
