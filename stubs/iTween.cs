// Stand-in for iTween (can't be had here): move, scale and value tweens that run over game time and send their callbacks.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		easeInQuad,
		easeOutQuad,
		easeInOutQuad,
		easeOutExpo
	}

	public enum LoopType
	{
		none,
		pingPong
	}

	private static List<iTween> running = new List<iTween>();

	private string kind;
	private Hashtable args;
	private float duration = 1f;
	private float delay;
	private float waited;
	private float elapsed;
	private bool begun;
	private bool stopped;
	private bool isLocal;
	private EaseType easeType = EaseType.easeOutExpo;
	private LoopType loopType = LoopType.none;
	private Vector3 from;
	private Vector3 to;
	private float valueFrom;
	private float valueTo;
	private bool intValue;

	static iTween ()
	{
		Engine.Resetting += () => running.Clear();
	}

	public static Hashtable Hash (params object[] args)
	{
		Hashtable hash = new Hashtable();
		// A trailing key with no value is silently dropped, whereas iTween's Hash reports an error
		// for an odd argument count.
		for (int i = 0; i + 1 < args.Length; i += 2) {
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	public static void MoveTo (GameObject target, Hashtable args)
	{
		Launch(target, args, "move");
	}

	public static void MoveFrom (GameObject target, Hashtable args)
	{
		bool local = args.Contains("islocal") && (bool)args["islocal"];
		Vector3 current = local ? target.transform.localPosition : target.transform.position;
		Vector3 start = Target(current, args, "position");
		if (local) {
			target.transform.localPosition = start;
		} else {
			target.transform.position = start;
		}
		Launch(target, Back(args, "position", current), "move");
	}

	public static void ScaleTo (GameObject target, Hashtable args)
	{
		Launch(target, args, "scale");
	}

	public static void ScaleFrom (GameObject target, Hashtable args)
	{
		Vector3 current = target.transform.localScale;
		target.transform.localScale = Target(current, args, "scale");
		Launch(target, Back(args, "scale", current), "scale");
	}

	public static void ValueTo (GameObject target, Hashtable args)
	{
		Launch(target, args, "value");
	}

	private static Hashtable Back (Hashtable args, string key, Vector3 current)
	{
		Hashtable back = new Hashtable(args);
		back[key] = current;
		back.Remove("x");
		back.Remove("y");
		return back;
	}

	private static Vector3 Target (Vector3 current, Hashtable args, string key)
	{
		Vector3 target = args.Contains(key) ? (Vector3)args[key] : current;
		if (args.Contains("x")) {
			target.x = Convert.ToSingle(args["x"]);
		}
		if (args.Contains("y")) {
			target.y = Convert.ToSingle(args["y"]);
		}
		return target;
	}

	/// <summary>
	/// Launch reads only time, delay, islocal, easetype and looptype, and Begin, Apply and Update
	/// read the targets and the oncomplete and onupdate callbacks; keys that iTween honors, such as
	/// onstart, oncompleteparams or speed, do nothing in this stub.
	/// </summary>
	private static void Launch (GameObject target, Hashtable args, string kind)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		if (args.Contains("time")) {
			tween.duration = Convert.ToSingle(args["time"]);
		}
		if (args.Contains("delay")) {
			tween.delay = Convert.ToSingle(args["delay"]);
		}
		if (args.Contains("islocal")) {
			tween.isLocal = (bool)args["islocal"];
		}
		if (args.Contains("easetype")) {
			tween.easeType = (EaseType)args["easetype"];
		}
		if (args.Contains("looptype")) {
			tween.loopType = (LoopType)args["looptype"];
		}
	}

	void Update ()
	{
		if (stopped) {
			return;
		}
		if (!begun) {
			waited += Time.deltaTime;
			if (waited < delay) {
				return;
			}
			Begin();
		}
		elapsed += Time.deltaTime;
		float t = duration > 0f ? elapsed / duration : 1f;
		if (loopType == LoopType.pingPong) {
			t = t % 2f;
			Apply(Ease(t <= 1f ? t : 2f - t));
			return;
		}
		if (t < 1f) {
			Apply(Ease(t));
			return;
		}
		Apply(1f);
		GameObject tweened = gameObject;
		stopped = true;
		running.Remove(this);
		Destroy(this);
		string oncomplete = args["oncomplete"] as string;
		if (!string.IsNullOrEmpty(oncomplete)) {
			GameObject receiver = args["oncompletetarget"] as GameObject ?? tweened;
			if (receiver) {
				receiver.SendMessage(oncomplete);
			}
		}
	}

	private void Begin ()
	{
		begun = true;
		for (int i = running.Count - 1; i >= 0; i--) {
			iTween other = running[i];
			if (other == null || other.stopped) {
				running.RemoveAt(i);
			} else if (other.gameObject == gameObject && other.kind == kind) {
				other.stopped = true;
				running.RemoveAt(i);
				Destroy(other);
			}
		}
		running.Add(this);
		if (kind == "value") {
			valueFrom = Convert.ToSingle(args["from"]);
			valueTo = Convert.ToSingle(args["to"]);
			intValue = args["from"] is int && args["to"] is int;
		} else if (kind == "scale") {
			from = transform.localScale;
			to = Target(from, args, "scale");
		} else {
			from = isLocal ? transform.localPosition : transform.position;
			to = Target(from, args, "position");
		}
	}

	private float Ease (float t)
	{
		// Only four curves exist here, and any other value falls through to the exponential
		// ease-out, whereas iTween offers many more ease types.
		switch (easeType) {
		case EaseType.easeInQuad:
			return t * t;
		case EaseType.easeOutQuad:
			return t * (2f - t);
		case EaseType.easeInOutQuad:
			return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
		default:
			return 1f - (float)Math.Pow(2, -10 * t);
		}
	}

	private void Apply (float e)
	{
		if (kind == "value") {
			float value = e >= 1f ? valueTo : valueFrom + (valueTo - valueFrom) * e;
			string onupdate = args["onupdate"] as string;
			GameObject receiver = args["onupdatetarget"] as GameObject ?? gameObject;
			if (!string.IsNullOrEmpty(onupdate) && receiver) {
				receiver.SendMessage(onupdate, intValue ? (object)(int)Math.Round(value) : value);
			}
			return;
		}
		Vector3 v = e >= 1f ? to : Vector3.Lerp(from, to, e);
		if (kind == "scale") {
			transform.localScale = v;
		} else if (isLocal) {
			transform.localPosition = v;
		} else {
			transform.position = v;
		}
	}
}
