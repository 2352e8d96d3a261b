// Stand-in for iTween, the animation library: a small working replacement in which a move lands
// at once and then sends its oncomplete message, and a punch ends where it started.
using System;
using System.Collections;
using UnityEngine;

public class iTween
{
	public enum EaseType { easeOutBack }

	public static Hashtable Hash (params object[] args)
	{
		Hashtable table = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table [args [i]] = args [i + 1];
		return table;
	}

	public static void MoveTo (GameObject target, Hashtable args)
	{
		Vector3 p = target.transform.position;
		if (args.ContainsKey ("x"))
			p.x = Convert.ToSingle (args ["x"]);
		if (args.ContainsKey ("y"))
			p.y = Convert.ToSingle (args ["y"]);
		target.transform.position = p;
		if (args ["oncomplete"] is string message)
			((args ["oncompletetarget"] as GameObject) ?? target).SendMessage (message);
	}

	public static void PunchRotation (GameObject target, Vector3 amount, float time) { }

	public static void PunchScale (GameObject target, Vector3 amount, float time) { }
}
