/*
 * Settings for one offer: its id, purchase rules, whether the countdown shows, its expiry, three
 * in-app ids, and the id checked against consumed campaigns.
 */
using System;

[Serializable]
public class GameOfferProperties {

    public enum DurationType {
        Unlimited = 0,
        Limited = 1
    }

    public bool allowMultiplePurchases;

    public bool showDuration;

    public string id = string.Empty;

    public DateTime expireDate = DateTime.MinValue;

    public string inApp1Id = string.Empty;
    public string inApp2Id = string.Empty;
    public string inApp3Id = string.Empty;

    public string consumeId = string.Empty;
}
