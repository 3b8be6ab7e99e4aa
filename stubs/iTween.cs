// Stand-in for the iTween library: a small working replacement for the calls that the game makes.
// Each tween is a component on its object that sets the end value once its delay plus its time
// has passed on the engine's clock. There are no easing curves, and a loop ends at its end value.
// A new tween replaces a pending one of the same kind on the same object.
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInOutQuad }
	public enum LoopType { none, loop, pingPong }

	string method;
	Hashtable args;
	float due;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "MoveTo", args); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "RotateTo", args); }
	public static void RotateBy(GameObject target, Hashtable args) { Launch(target, "RotateBy", args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "ScaleTo", args); }
	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, "FadeTo", args); }

	static void Launch(GameObject target, string method, Hashtable args)
	{
		target.components.RemoveAll(c => c is iTween && ((iTween)c).method == method);
		iTween tween = target.AddComponent<iTween>();
		tween.method = method;
		tween.args = args;
		tween.due = Time.time + Number(args, "delay", 0) + Number(args, "time", 1);
	}

	static float Number(Hashtable args, string key, float fallback)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;
	}

	void Update()
	{
		if (Time.time < due)
			return;
		Destroy(this);
		bool local = args.ContainsKey("islocal") && (bool)args["islocal"];
		switch (method)
		{
			case "MoveTo":
				Vector3 to = local ? transform.localPosition : transform.position;
				if (args["position"] is Transform)
					to = ((Transform)args["position"]).position;
				else if (args["position"] is Vector3)
					to = (Vector3)args["position"];
				if (local)
					transform.localPosition = Axes(to);
				else
					transform.position = Axes(to);
				break;
			case "RotateTo":
				transform.localEulerAngles = Axes(transform.localEulerAngles);
				break;
			case "RotateBy":
				Vector3 turns = Axes(new Vector3());
				transform.localEulerAngles += new Vector3(turns.x * 360, turns.y * 360, turns.z * 360);
				break;
			case "ScaleTo":
				transform.localScale = Axes(transform.localScale);
				break;
			case "FadeTo":
				Graphic graphic = GetComponent<Graphic>();
				if (graphic)
				{
					Color color = graphic.color;
					graphic.color = new Color(color.r, color.g, color.b, Number(args, "alpha", color.a));
				}
				break;
		}
	}

	/// <summary>The given value with each of x, y and z that the tween names set to its end value.</summary>
	Vector3 Axes(Vector3 v)
	{
		return new Vector3(Number(args, "x", v.x), Number(args, "y", v.y), Number(args, "z", v.z));
	}
}
