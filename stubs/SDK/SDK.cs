// Stand-in for the payment SDK of the store the game was sold through. No billing service is
// reached from here: every payment answers unpaid. Only a test's own call to answerNextPaid may make
// the next answer paid.
public delegate void PayCallback(bool isOk, string billno, string payment, string error_msg);

public class SDK
{
    public static SDK instance;
    static bool nextPaid;

    public static SDK create()
    {
        if (instance == null) instance = new SDK();
        return instance;
    }

    /// <summary>For tests only: the next payment answers paid.</summary>
    public static void answerNextPaid() { nextPaid = true; }

    public void payApply(string price, string productName, float amount, PayCallback cb)
    {
        bool paid = nextPaid;
        nextPaid = false;
        cb(paid, paid ? "test-bill" : null, price, paid ? null : "unpaid");
    }
}
