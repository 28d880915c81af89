// Plain stand-in for the app store's billing, written for this project: every purchase is answered
// unpaid and nothing is granted. Only a test's own call to AnswerPaidForTest makes it answer paid.
using System;

namespace Billing
{
    public static class Store
    {
        static bool paid;

        /// <summary>For tests only; the game and the example never call it.</summary>
        public static void AnswerPaidForTest(bool answerPaid) => paid = answerPaid;

        public static void Buy(string productId, Action<bool> onResult)
        {
            Console.WriteLine("[billing] " + productId + (paid ? ": paid" : ": not paid"));
            onResult(paid);
        }
    }
}
