// Stand-in for iTween, the tweening library, written from this game's calls alone: Hash, ScaleTo
// and RotateTo with the keys the game passes, eased only where easeOutSine is asked.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutSine }

	Hashtable args;
	Vector3 from, to;
	bool turns;
	float elapsed;

	public static Hashtable Hash (params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void ScaleTo (GameObject target, Hashtable args)
	{
		Launch(target, args, false, target.transform.localScale, (Vector3)args["scale"]);
	}

	/// <summary>
	/// Turns about y the shorter way to the "y" angle.
	/// </summary>
	public static void RotateTo (GameObject target, Hashtable args)
	{
		Vector3 from = target.transform.localRotation.eulerAngles;
		Launch(target, args, true, from, new Vector3(from.x, from.y + Mathf.DeltaAngle(from.y, Convert.ToSingle(args["y"])), from.z));
	}

	static void Launch (GameObject target, Hashtable args, bool turns, Vector3 from, Vector3 to)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.turns = turns;
		tween.from = from;
		tween.to = to;
	}

	void Update ()
	{
		elapsed += Time.deltaTime;
		float time = Convert.ToSingle(args["time"]), t = Mathf.Clamp01(elapsed / time);
		if (EaseType.easeOutSine.Equals(args["easeType"])) t = Mathf.Sin(t * Mathf.PI / 2);
		Vector3 value = Vector3.Lerp(from, to, t);
		if (turns) transform.localRotation = Quaternion.Euler(value.x, value.y, value.z);
		else transform.localScale = value;
		if (elapsed < time) return;
		Destroy(this);
		if (args.Contains("onComplete")) ((GameObject)args["onCompleteTarget"]).SendMessageUpwards((string)args["onComplete"]);
	}
}
