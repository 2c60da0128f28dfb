/*
 * Holds the serializable bundle of remotely supplied settings: store packs and offers, reward
 * amounts, ad and analytics identifiers, notification intervals and version numbers. hash and
 * localTimeStamp are marked NonSerialized, so serializers that honor that attribute skip them and
 * they live only in memory.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using SimpleJSON;

[System.Serializable]
public class SettingsData {
	public List<CoinPackData> coinPacks;
	public StarterPackData starterPack;
	public GameOfferData gameOffer1;
	public GameOfferData gameOffer2;
	public string[] skus;
	public string facebookPageURL;
	
	public int offerFacebookCoins;
	public int offerGooglePlusCoins;
	public int offerVideoCoins;
	public string offerVideoAppId;
	public string offerRateURL;
	public int offerRateCoins;
	public int offerPlusOneCoins;
	
	public string analyticsPropertyID;
	
	public string admobPublisherID;
	public string admobBannerID;
	public string admobInterstitialID;
	public int interstitialsDailyLimit;
	public int interstitialsMinInterval;
	
	[NonSerialized] public string hash;
	[NonSerialized] public int localTimeStamp;
	
	public int localizationVersion;
	
	public string countryCode;
	
	public int pushIDInterval1;
	public int pushIDInterval2;
	public int pushIDInterval3;
	public int pushIDInterval5;
	
	public int versionCode;
}
