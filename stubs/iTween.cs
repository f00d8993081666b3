// Stand-in of the iTween tween library: MoveTo, FadeTo (a GUITexture's alpha) and ScaleTo, with the keys the game passes.
using UnityEngine;
using System.Collections;

public class iTween : MonoBehaviour {
	Hashtable h; int kind; float delay, time, t; bool started; Vector3 from, to;

	public static Hashtable Hash (params object[] args) {
		Hashtable h = new Hashtable(System.StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}
	public static void MoveTo (GameObject target, Hashtable args) { Add(target, args, 0); }
	public static void FadeTo (GameObject target, Hashtable args) { Add(target, args, 1); }
	public static void ScaleTo (GameObject target, Hashtable args) { Add(target, args, 2); }

	static void Add (GameObject target, Hashtable args, int kind) {
		iTween it = target.AddComponent<iTween>();
		// A missing time jumps straight to the end here, whereas iTween defaults to one second; an
		// unknown or missing ease type runs linear here, whereas iTween defaults to easeOutExpo.
		it.h = args; it.kind = kind; it.delay = F(args, "delay", 0); it.time = F(args, "time", 0);
	}
	static float F (Hashtable h, string k, float d) { return h.Contains(k) ? System.Convert.ToSingle(h[k]) : d; }

	void Update () {
		if (!started) {
			if ((delay -= Time.deltaTime) > 0) return;
			started = true;
			GUITexture g = GetComponent<GUITexture>();
			from = kind == 0 ? transform.position : kind == 2 ? transform.localScale : new Vector3(g ? g.color.a : 0, 0, 0);
			to = kind == 1 ? new Vector3(F(h, "alpha", from.x), 0, 0) : new Vector3(F(h, "x", from.x), F(h, "y", from.y), F(h, "z", from.z));
		}
		t += Time.deltaTime;
		float p = time > 0 ? t / time : 1;
		Vector3 v = p >= 1 ? to : Vector3.Lerp(from, to, Ease(p));
		if (kind == 0) transform.position = v;
		else if (kind == 2) transform.localScale = v;
		else { GUITexture g = GetComponent<GUITexture>(); if (g) { Color c = g.color; c.a = v.x; g.color = c; } }
		if (p < 1) return;
		enabled = false;
		if (h.Contains("onComplete")) {
			GameObject go = h["onCompleteTarget"] as GameObject;
			(go ? go : gameObject).SendMessage((string)h["onComplete"]);
		}
		Destroy(this);
	}
	float Ease (float p) {
		string e = h.Contains("easetype") ? h["easetype"].ToString().ToLowerInvariant() : "";
		if (e == "easeincubic") return p * p * p;
		if (e == "easeoutquint") { float q = 1 - p; return 1 - q * q * q * q * q; }
		return p;
	}
}
