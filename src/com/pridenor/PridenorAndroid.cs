/*
 * Passes each Pridenor.PridenorClient call on to a Java object fetched from the
 * com.pridenor.unity.Plugin class through Unity's AndroidJavaObject bridge. Arguments go across as
 * strings, except that testAndSetInstallState returns an int.
 */
using System;
using UnityEngine;
using System.Security.Cryptography;
using com.pridenor.SimpleJSON;


/**
 * This proxy calls any of the bridge methods from PridenorAndroid.dll (Android environment)
 */
namespace com.pridenor
{
	public class PridenorAndroid : Pridenor.PridenorClient
	{

		/// <summary>
		/// Static, so it is shared by all instances and each construction replaces it. A
		/// constructor must run before any method, because every call goes through this field.
		/// </summary>
		private static AndroidJavaObject plugin;

		public PridenorAndroid()
		{
			// The using block disposes only the class handle. The object returned by getInstance
			// stays in plugin.
			using (AndroidJavaClass cls = new AndroidJavaClass("com.pridenor.unity.Plugin"))
			{
				plugin = cls.CallStatic<AndroidJavaObject>("getInstance");
			}
		}

		public void init(string gameObject, string apiKey, string apiSecret, string customUrl)
		{
			plugin.Call("init", gameObject, apiKey, apiSecret, customUrl);
		}
				
		/// <summary>
		/// ToString() sends the enum member's name as text, and the other redeem methods convert it
		/// the same way.
		/// </summary>
		public void redeemForAdjust(Pridenor.RedeemMethod redeemMethod, string responseJson)
		{
			plugin.Call("redeemForAdjust", redeemMethod.ToString(), responseJson);
		}

		public void redeemForKochava(Pridenor.RedeemMethod redeemMethod, string attributionData)
		{
			plugin.Call("redeemForKochava", redeemMethod.ToString(), attributionData);
		}

		public void redeemForAppsFlyer(Pridenor.RedeemMethod redeemMethod, string pushApiJson)
		{
			plugin.Call("redeemForAppsFlyer", redeemMethod.ToString(), pushApiJson);
		}

		public void redeemForInstallReferrer(Pridenor.RedeemMethod redeemMethod)
		{
			plugin.Call("redeemForInstallReferrer", redeemMethod.ToString());
		}

		public void redeemForDeepLink(Pridenor.RedeemMethod redeemMethod, String url)
		{
			plugin.Call("redeemForDeepLink", redeemMethod.ToString(), url);
		}

		public void commit(string commitUrl, string voucherCodesJson)
		{
			plugin.Call("commit", commitUrl, voucherCodesJson);
		}
				
		/// <summary>
		/// Hands back the Java method's int result unchanged.
		/// </summary>
		public int testAndSetInstallState()
		{
			return plugin.Call<int>("testAndSetInstallState");
		}

		public void setUserId(string userId) 
		{
			plugin.Call("setUserId", userId);
		}

	}

}
