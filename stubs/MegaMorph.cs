// Stand-in for the MegaFiers morph modifier: it keeps each channel's percent; the mesh deform,
// which is the renderer's, is not rebuilt.
using System.Collections.Generic;
using UnityEngine;

public class MegaMorph : MonoBehaviour
{
	// Made on first use, so that a copy made by Instantiate does not share it with its prefab.
	Dictionary<int, float> mPercents;

	public void SetPercent(int pChannel, float pPercent)
	{
		if (this.mPercents == null)
		{
			this.mPercents = new Dictionary<int, float>();
		}
		this.mPercents[pChannel] = pPercent;
	}

	public float GetPercent(int pChannel)
	{
		float tPercent = 0;
		if (this.mPercents != null)
		{
			this.mPercents.TryGetValue(pChannel, out tPercent);
		}
		return tPercent;
	}
}
