// Stand-in for the game's score server (the PHP pages under /EggJump/): not the server, a plain
// replacement that answers the pages by name. Records are "Userid,UserName,Score" lines in the
// file that EGGJUMP_SCORE_FILE names, or in memory when it is unset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

public static class ScoreServer
{
	static readonly Records records = new Records ("EGGJUMP_SCORE_FILE");

	/// <summary>The page's answer, or null for a page that the server doesn't have.</summary>
	public static string Handle (string page, Dictionary<string, string> fields)
	{
		List<string[]> all = records.Load ();
		fields.TryGetValue ("Userid", out string id);
		string[] record = all.FirstOrDefault (r => r [0] == id);
		switch (page) {
		case "GetRecordByUserId.php":
			return record == null ? "0" : string.Join (",", record);
		case "test.php":
			return string.Concat (Records.Best (all).Select (r => string.Join (",", r) + "<br>"));
		case "InsertRecords.php":
			all.Add (new[] { id, fields ["UserName"], fields ["Score"] });
			break;
		case "UpdateUserRecord.php":
			if (record != null) {
				record [1] = fields ["UserName"];
				record [2] = fields ["Score"];
			}
			break;
		default:
			return null;
		}
		records.Save (all);
		return "";
	}
}

/// <summary>Comma-separated records kept in the file that a setting names, else in memory.</summary>
internal class Records
{
	readonly string setting;
	readonly List<string[]> memory = new List<string[]> ();

	public Records (string setting) { this.setting = setting; }

	string File { get { return Environment.GetEnvironmentVariable (setting); } }

	public List<string[]> Load ()
	{
		if (string.IsNullOrEmpty (File))
			return memory;
		if (!System.IO.File.Exists (File))
			return new List<string[]> ();
		return System.IO.File.ReadAllLines (File).Where (l => l.Trim () != "").Select (l => l.Split (',')).ToList ();
	}

	public void Save (List<string[]> all)
	{
		if (!string.IsNullOrEmpty (File))
			System.IO.File.WriteAllLines (File, all.Select (r => string.Join (",", r)));
	}

	/// <summary>Highest score (the third field) first.</summary>
	public static IEnumerable<string[]> Best (List<string[]> all) { return all.OrderByDescending (r => int.Parse (r [2])); }
}
