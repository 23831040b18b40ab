// Stand-in for the Cafe Bazaar in-app billing plugin's manager (BazaarManager.BazaarIABManager): a
// component the shop holds a reference to and calls nothing on.
using UnityEngine;

namespace BazaarManager
{
    public class BazaarIABManager : MonoBehaviour
    {
    }
}
