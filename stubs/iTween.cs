// Stand-in for iTween: ScaleTo and MoveTo over time, linear or with the sine ease-out.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		easeOutSine,
	}

	bool mScale;
	bool mLocal;
	bool mSine;
	float mStart;
	float mTime;
	Vector3 mFrom;
	Vector3 mTo;

	public static Hashtable Hash(params object[] pArgs)
	{
		Hashtable tHash = new Hashtable();
		for (int i = 0; i + 1 < pArgs.Length; i += 2)
		{
			tHash[pArgs[i]] = pArgs[i + 1];
		}
		return tHash;
	}

	public static void ScaleTo(GameObject pTarget, Vector3 pScale, float pTime)
	{
		Begin(pTarget, pScale, pTime, true, true, false);
	}

	// Keys: "position", "time", and "islocal" and "easetype" where given.
	public static void MoveTo(GameObject pTarget, Hashtable pArgs)
	{
		bool tLocal = pArgs["islocal"] is bool && (bool)pArgs["islocal"];
		bool tSine = object.Equals(pArgs["easetype"], EaseType.easeOutSine);
		Begin(pTarget, (Vector3)pArgs["position"], (float)pArgs["time"], false, tLocal, tSine);
	}

	static void Begin(GameObject pTarget, Vector3 pTo, float pTime, bool pScale, bool pLocal, bool pSine)
	{
		iTween tTween = pTarget.AddComponent<iTween>();
		tTween.mScale = pScale;
		tTween.mLocal = pLocal;
		tTween.mSine = pSine;
		tTween.mStart = Time.time;
		tTween.mTime = pTime;
		tTween.mTo = pTo;
		tTween.mFrom = pScale ? pTarget.transform.localScale : pLocal ? pTarget.transform.localPosition : pTarget.transform.position;
	}

	void Update()
	{
		float tDone = (Time.time - this.mStart) / this.mTime;
		if (tDone >= 1)
		{
			this.Set(this.mTo);
			Destroy(this);
			return;
		}
		if (this.mSine)
		{
			tDone = (float)Math.Sin(tDone * Math.PI / 2);
		}
		this.Set(this.mFrom + (this.mTo - this.mFrom) * tDone);
	}

	void Set(Vector3 pValue)
	{
		if (this.mScale)
		{
			this.transform.localScale = pValue;
		}
		else if (this.mLocal)
		{
			this.transform.localPosition = pValue;
		}
		else
		{
			this.transform.position = pValue;
		}
	}
}
