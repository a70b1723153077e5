// Stand-in for the iTween library: a component on the target that moves, scales or punches it frame
// by frame, linearly. A new tween of the same kind replaces the running one.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	string kind;
	Vector3 from, to;
	float time, elapsed;
	bool loop;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) {
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, "move", target.transform.position, (Vector3)args["position"], args);
	}

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		MoveTo(target, Hash("position", position, "time", time));
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, "scale", target.transform.localScale, (Vector3)args["scale"], args);
	}

	// The scale bumps by amount and settles back.
	public static void PunchScale(GameObject target, Hashtable args)
	{
		Launch(target, "punch", target.transform.localScale, (Vector3)args["amount"], args);
	}

	static void Launch(GameObject target, string kind, Vector3 from, Vector3 to, Hashtable args)
	{
		foreach (iTween running in target.components.OfType<iTween>().Where(t => t.kind == kind).ToList()) {
			running.enabled = false;
			Destroy(running);
		}
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.from = from;
		tween.to = to;
		tween.time = Convert.ToSingle(args["time"]);
		tween.loop = "loop".Equals(args["looptype"]);
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float p = Math.Min(1f, elapsed / time);
		if (kind == "move") {
			transform.position = Vector3.Lerp(from, to, p);
		} else if (kind == "scale") {
			transform.localScale = Vector3.Lerp(from, to, p);
		} else {
			transform.localScale = from + to * (float)Math.Sin(Math.PI * (loop ? elapsed % time / time : p));
		}
		if (p >= 1f && !loop) {
			enabled = false;
			Destroy(this);
		}
	}
}
