// Stand-in for the iTween tweening plugin (a plain stand-in, not the real thing).
// MoveTo/MoveFrom/ScaleTo/RotateTo add a tween component to the target; as frames pass it moves the value
// from its start to the target over "time" after "delay" (every ease type runs linear), then sends
// "oncomplete" (with "oncompleteparams") to "oncompletetarget" (default: the target), no receiver required.
// Keys: position/scale/rotation (Vector3), x/y/z (one axis), islocal, time (default 1), delay, ignoretimescale,
// oncomplete, oncompleteparams, oncompletetarget.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeInOutQuad, easeOutBack, easeInBack, easeInOutBack, easeOutBounce, linear }

	enum Kind { Move, Scale, Rotate }

	Kind kind;
	Hashtable args;
	bool local, running, hasTo;
	Vector3 from, to;
	float time = 1f, delay, elapsed;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) {
			table[args[i].ToString().ToLower()] = args[i + 1];
		}
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, false, Vector3.zero); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale, false, Vector3.zero); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate, false, Vector3.zero); }

	/// <summary>Puts the target at the given value at once and tweens it back to where it was.</summary>
	public static void MoveFrom(GameObject target, Hashtable args)
	{
		bool local = IsLocal(args);
		Vector3 current = Get(target.transform, Kind.Move, local);
		Set(target.transform, Kind.Move, local, Target(args, Kind.Move, current));
		Launch(target, args, Kind.Move, true, current);
	}

	static void Launch(GameObject target, Hashtable args, Kind kind, bool hasTo, Vector3 to)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.kind = kind;
		tween.local = IsLocal(args);
		tween.hasTo = hasTo;
		tween.to = to;
		if (args.Contains("time")) tween.time = Convert.ToSingle(args["time"]);
		if (args.Contains("delay")) tween.delay = Convert.ToSingle(args["delay"]);
	}

	static bool IsLocal(Hashtable args)
	{
		return args.Contains("islocal") && (bool)args["islocal"];
	}

	static Vector3 Target(Hashtable args, Kind kind, Vector3 value)
	{
		string key = kind == Kind.Move ? "position" : kind == Kind.Scale ? "scale" : "rotation";
		if (args.Contains(key)) value = (Vector3)args[key];
		if (args.Contains("x")) value.x = Convert.ToSingle(args["x"]);
		if (args.Contains("y")) value.y = Convert.ToSingle(args["y"]);
		if (args.Contains("z")) value.z = Convert.ToSingle(args["z"]);
		return value;
	}

	static Vector3 Get(Transform t, Kind kind, bool local)
	{
		if (kind == Kind.Scale) return t.localScale;
		if (kind == Kind.Rotate) return t.localEulerAngles;
		return local ? t.localPosition : t.position;
	}

	static void Set(Transform t, Kind kind, bool local, Vector3 v)
	{
		if (kind == Kind.Scale) t.localScale = v;
		else if (kind == Kind.Rotate) t.localEulerAngles = v;
		else if (local) t.localPosition = v;
		else t.position = v;
	}

	void Update()
	{
		elapsed += args.Contains("ignoretimescale") && (bool)args["ignoretimescale"] ? Time.unscaledDeltaTime : Time.deltaTime;
		if (elapsed < delay) return;
		if (!running) {
			running = true;
			// As iTween: a newer tween of the same kind takes over from one still running on this object.
			foreach (iTween other in gameObject.GetComponents<iTween>()) {
				if (other != this && other.running && other.kind == kind) Destroy(other);
			}
			from = Get(transform, kind, local);
			if (!hasTo) to = Target(args, kind, from);
		}
		float p = time <= 0f ? 1f : Mathf.Clamp01((elapsed - delay) / time);
		Set(transform, kind, local, new Vector3(from.x + (to.x - from.x) * p, from.y + (to.y - from.y) * p, from.z + (to.z - from.z) * p));
		if (p < 1f) return;

		Destroy(this);
		if (args.Contains("oncomplete")) {
			GameObject target = args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
			if (target) target.SendMessage((string)args["oncomplete"], args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
		}
	}
}
