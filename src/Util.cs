using System.Collections.Generic;
using Facebook.MiniJSON;

public static class Util {

	/// <summary>
	/// The score entries under "data" of a Graph scores answer, each a Dictionary with "score"
	/// and "user".
	/// </summary>
	public static List<object> DeserializeScores (string response) {
		Dictionary<string, object> answer = Json.Deserialize (response) as Dictionary<string, object>;
		object data;
		if (answer != null && answer.TryGetValue ("data", out data)) {
			return (List<object>)data;
		}
		return new List<object> ();
	}
}
