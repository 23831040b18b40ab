/*
 * UI holder that pairs an icon image with a value text.
 */
using UnityEngine.UI;
using UnityEngine;

public class MerchantGuaranteeItems : MonoBehaviour
{
    public Image icon;

    public Text value;
}
