// Stand-in for the iTween tweening library's camera fade: it draws nothing, it holds the fade's amount.
using System.Collections;

public static class iTween
{
    static bool fadeAdded;
    public static float fadeAmount;
    internal static void Reset() => (fadeAdded, fadeAmount) = (false, 0);

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void CameraFadeAdd() => fadeAdded = true;

    public static void CameraFadeTo(Hashtable args)
    {
        if (fadeAdded) fadeAmount = System.Convert.ToSingle(args["amount"]);
    }
}
