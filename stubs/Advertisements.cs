// Stand-in for Unity Ads (UnityEngine.Advertisements): an ad service that only prints what it
// would show.
using System;

namespace UnityEngine.Advertisements
{
	public class ShowOptions { }

	public static class Advertisement
	{
		public static void Initialize (string gameId) { Console.WriteLine ("Advertisement.Initialize: " + gameId); }
		public static void Show (string placementId, ShowOptions options) { Console.WriteLine ("Advertisement.Show: video ad"); }
	}
}
