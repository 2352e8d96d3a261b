// Stand-in for the Facebook SDK (Facebook.Unity, Facebook.MiniJSON, Facebook.Unity.Example): a
// sign-in service that is not rebuilt. Sign-in signs in the account that FB_ACCOUNT names
// ("id,First,Last"), else it is cancelled; scores are "id,name,score" lines in the file that
// FB_SCORES_FILE names, or in memory; FB_APP_ID is the app id.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace Facebook.Unity
{
	public delegate void InitDelegate ();
	public delegate void HideUnityDelegate (bool isUnityShown);
	public delegate void FacebookDelegate<T> (T result) where T : IResult;

	public enum HttpMethod { GET, POST }

	public interface IResult
	{
		string Error { get; }
		string RawResult { get; }
	}

	public interface IGraphResult : IResult
	{
		Texture2D Texture { get; }
	}

	class Result : IGraphResult
	{
		public string Error { get; set; }
		public string RawResult { get; set; } = "";
		public Texture2D Texture { get; set; }
		public static Result Of (object answer) { return new Result { RawResult = JsonSerializer.Serialize (answer) }; }
	}

	public class AccessToken
	{
		public string UserId { get; internal set; }
		public static AccessToken CurrentAccessToken { get; internal set; }
	}

	public static class FB
	{
		static readonly Records scores = new Records ("FB_SCORES_FILE");

		public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }
		public static string AppId { get { return Environment.GetEnvironmentVariable ("FB_APP_ID") ?? ""; } }

		/// <summary>
		/// Here onInitComplete runs at once, inside Init, and onHideUnity is never called; the
		/// SDK's Init finishes asynchronously.
		/// </summary>
		public static void Init (InitDelegate onInitComplete, HideUnityDelegate onHideUnity) { onInitComplete (); }

		/// <summary>
		/// The permissions are ignored and no dialog appears, unlike the SDK, which asks the player
		/// to grant them.
		/// </summary>
		public static void LogInWithPublishPermissions (IEnumerable<string> permissions, FacebookDelegate<IResult> callback) { LogIn (callback); }

		public static void LogInWithReadPermissions (IEnumerable<string> permissions, FacebookDelegate<IResult> callback) { LogIn (callback); }

		/// <summary>Host: signs out, as a new install would start.</summary>
		public static void LogOut () { AccessToken.CurrentAccessToken = null; }

		static string[] Account ()
		{
			string account = Environment.GetEnvironmentVariable ("FB_ACCOUNT");
			return string.IsNullOrEmpty (account) ? null : account.Split (',');
		}

		static void LogIn (FacebookDelegate<IResult> callback)
		{
			string[] account = Account ();
			if (account == null) {
				Console.WriteLine ("FB: sign-in cancelled");
				callback (Result.Of (new { cancelled = true }));
				return;
			}
			Console.WriteLine ("FB: signed in as " + account [1] + " " + account [2]);
			AccessToken.CurrentAccessToken = new AccessToken { UserId = account [0] };
			callback (Result.Of (new { user_id = account [0] }));
		}

		static object Entry (string[] r) { return new { score = int.Parse (r [2]), user = new { id = r [0], name = r [1] } }; }

		/// <summary>
		/// Answered inside the call from local records, with no network; the SDK sends the Graph
		/// request and calls back later.
		/// </summary>
		public static void API (string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, IDictionary<string, string> formData = null)
		{
			Result result;
			string[] account = Account ();
			List<string[]> all = scores.Load ();
			if (!IsLoggedIn || account == null)
				result = new Result { Error = "not signed in" };
			else if (query.StartsWith ("/me?"))
				result = Result.Of (new { id = account [0], first_name = account [1], last_name = account [2] });
			else if (query.StartsWith ("/me/scores") && method == HttpMethod.POST) {
				all.RemoveAll (r => r [0] == account [0]);
				all.Add (new[] { account [0], account [1] + " " + account [2], formData ["score"] });
				scores.Save (all);
				result = Result.Of (new { success = true });
			} else if (query.StartsWith ("/me/scores"))
				result = Result.Of (new { data = all.Where (r => r [0] == account [0]).Select (Entry) });
			else if (query.StartsWith ("/app/scores"))
				result = Result.Of (new { data = Records.Best (all).Take (30).Select (Entry) });
			else if (query.Contains ("/picture"))
				result = new Result { Texture = new Texture2D (100, 100) };
			else
				result = new Result { Error = "unknown query " + query };
			Console.WriteLine ("FB.API " + method + " " + query + ": " + (result.Error ?? result.RawResult));
			if (callback != null)
				callback (result);
		}

		public static void LogAppEvent (string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
		{
			Console.WriteLine ("FB.LogAppEvent: " + logEvent);
		}

		public static void GetAppLink (FacebookDelegate<IResult> callback) { callback (Result.Of (new { url = "" })); }

		public static class Mobile
		{
			public static void RefreshCurrentAccessToken (FacebookDelegate<IResult> callback)
			{
				callback (IsLoggedIn ? Result.Of (new { user_id = AccessToken.CurrentAccessToken.UserId }) : new Result { Error = "not signed in" });
			}

			public static void FetchDeferredAppLinkData (FacebookDelegate<IResult> callback) { callback (Result.Of (new { did_complete = true })); }
		}
	}
}

namespace Facebook.MiniJSON
{
	public static class Json
	{
		/// <summary>Objects as Dictionary&lt;string, object&gt;, arrays as List&lt;object&gt;.</summary>
		public static object Deserialize (string json)
		{
			using (JsonDocument doc = JsonDocument.Parse (json))
				return Convert (doc.RootElement);
		}

		static object Convert (JsonElement e)
		{
			switch (e.ValueKind) {
			case JsonValueKind.Object:
				return e.EnumerateObject ().ToDictionary (p => p.Name, p => Convert (p.Value));
			case JsonValueKind.Array:
				return e.EnumerateArray ().Select (Convert).ToList ();
			case JsonValueKind.String:
				return e.GetString ();
			case JsonValueKind.Number:
				return e.TryGetInt64 (out long l) ? l : (object)e.GetDouble ();
			case JsonValueKind.True:
			case JsonValueKind.False:
				return e.GetBoolean ();
			default:
				return null;
			}
		}
	}
}

namespace Facebook.Unity.Example
{
	public abstract class MenuBase : MonoBehaviour
	{
		string status;

		protected string Status {
			get { return status; }
			set { status = value; Console.WriteLine ("Status: " + value); }
		}

		protected abstract void GetGui ();

		/// <summary>True in the frame that the player presses the button with this label.</summary>
		protected bool Button (string label) { return Host.pressedButton == label; }

		protected void HandleResult (IResult result)
		{
			Status = result.Error == null ? "Success" : "Error";
			LogView.AddLog (result.Error ?? result.RawResult);
		}

		protected void OnGUI () { GetGui (); }
	}

	public static class LogView
	{
		public static void AddLog (string log) { Console.WriteLine ("Log: " + log); }
	}

	public static class Constants
	{
		public static bool IsMobile { get { return true; } }
	}
}
