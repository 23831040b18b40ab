/*
 * Sets up the Pridenor singleton at startup: it installs a content listener, sets a user id, then
 * sends one campaign payload each through the Adjust, AppsFlyer and Kochava redeem calls. When
 * enableContent receives app and device JSON, the listener adds up voucher quantities by value
 * type and returns every voucher code it walked as the list of redeemed vouchers.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using com.pridenor;
using com.pridenor.SimpleJSON;

public class PridenorDemoUI : MonoBehaviour
{
	private class PridenorContentListenerImpl : Pridenor.ContentListener
	{
        public List<string> enableContent(JSONNode app, JSONNode device)
        {
            Dictionary<string, double> amounts = new Dictionary<string, double>();
            List<string> redeemedVouchers = new List<string>();
            // Each key of app["vouchers"] is a voucher code. Every code read here goes into the
            // returned list, whatever its values hold. If a quantity fails to parse below, the
            // exception ends the whole call and no list is returned.
            foreach (string voucherCode in app["vouchers"].Keys)
            {
                JSONNode voucher = app["vouchers"][voucherCode];
                foreach (JSONNode voucherValue in voucher["values"].AsArray)
                {
                    string type = (string)voucherValue["type"];
                    // Quantity arrives as text; double.Parse throws on non-numeric input and reads
                    // a point as the decimal separator whatever the device's culture.
                    double amount = double.Parse((string)voucherValue["quantity"], System.Globalization.CultureInfo.InvariantCulture);
                    double currentAmount = 0;
                    // Keeps a running total per type. For example, two values of type "coins" with
                    // quantities 5 and 2.5 leave amounts["coins"] at 7.5.
                    if (amounts.ContainsKey(type))
                    {
                        currentAmount = amounts[type];
                    }
                    amount = amount + currentAmount;
                    amounts[type] = amount;
                }
                redeemedVouchers.Add(voucherCode);
            }

            if (amounts.Count > 0)
            {
                string amountText = string.Empty;
                string separator = string.Empty;
                // Joins the totals in dictionary order, and only the first entry gets no
                // separator. For example, {coins: 7.5, gems: 1} gives "7.5 coins, 1 gems".
                foreach (KeyValuePair<string, double> entry in amounts)
                {
                    amountText = amountText + separator + entry.Value + " " + entry.Key;
                    separator = ", ";
                }
                amountText = "You have just received " + amountText + "!";
            }
                        
            return redeemedVouchers;
        }

        public void redeemComplete(List<string> redeemedVoucherCodes) {}
        public void redeemFailed(string message) {}
    }


// Use this for initialization
void Start()
{
        // Steps run in this order: listener, user id, then the three redeem requests, each
        // carrying a JSON object with a campaign field.
        Pridenor.instance.contentListener = new PridenorContentListenerImpl();
        Pridenor.instance.setUserId("1234");
        
        string pridenorVoucher = "{\"campaign\":\"your voucher TRC, e.g. pridenor_cmp_12345\"}";
        Pridenor.instance.RedeemForAdjust(pridenorVoucher);

        // Here the payload is built as a JSONClass and serialized, while the Adjust and Kochava
        // payloads are written as literal JSON strings.
        JSONClass pushApiContent = new JSONClass();
        pushApiContent.Add("campaign", "{your voucher TRC, e.g. pridenor_cmp_12345}");
        Pridenor.instance.RedeemForAppsFlyer(pushApiContent.ToString());

        string attributionData = "{\"campaign\":\"your voucher TRC, e.g. pridenor_cmp_12345\"}";
        Pridenor.instance.RedeemForKochava(attributionData);
        
    }

}
