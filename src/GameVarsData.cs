/*
 * Serializable set of game tuning values: a list of samples with a gift limit, a share link and
 * reminder interval, a database switch, and the hire window refresh period, with times given in
 * seconds.
 */
using System.Collections.Generic;

[System.Serializable]
public class GameVarsData
{
	public List<Sample> availableSamples;

	//FACEBOOK VARS
	public string shareOnFacebookUrl = "http://game-studio.example"; 
	public int secondsToRemindFacebook = 15 * 60; //Every 15 minutes

	//DATABASE
	public bool useDatabase = true;


    //HIRING
    public int secondsToRefreshHireWindow = 10 * 3600 ; //10 hours

    public GameVarsData()
	{
		// Code reading a freshly constructed instance gets an empty list, not null.
		availableSamples = new List<GameVarsData.Sample>();
	}

	[System.Serializable]
	public class Sample
	{
		public string id;
		public SampleData data;

		public Sample()
		{
			data = new SampleData();
		}
	}

	[System.Serializable]
	public class SampleData
	{
		public int maxGifts = 5;
	}
}
