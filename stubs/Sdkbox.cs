// Stand-in for the SDKBOX in-app purchase plug-in. The billing service is not rebuilt:
// purchase answers unpaid and never reports a success.
namespace Sdkbox
{
    public class Product
    {
        public string name;
        public string id;
    }

    public class IAP : UnityEngine.MonoBehaviour
    {
        public void purchase(string product) => UnityEngine.Debug.Log("IAP: " + product + " not purchased: unpaid");
    }
}
