using System;
using System.Collections.Generic;
using UnityEngine;

using TallenorCommon.GlobalCommon;

namespace TallenorCommon.DressOrganization
{
	public class TallenorDressStyleItemInfo
	{
		// hair, face, body, eyelash or eyecolor.
		public string category;
	}

	/// <summary>
	/// Sits on each style item.
	/// </summary>
	public class TallenorDressStyleCategoryItemData : MonoBehaviour
	{
		public TallenorDressStyleItemInfo StyleItemInfo;
	}

	/// <summary>
	/// Loads style items from the catalogue and dresses the character with them.
	/// </summary>
	public class TallenorDressController : MonoBehaviour
	{
		private static TallenorDressController mSharedController = null;
		public static TallenorDressController SharedController { get { return mSharedController; } }

		// The style item prefabs, each named by its item name.
		public GameObject[] StyleItemPrefabs = new GameObject[0];

		// The dressed items: item name to its renderer.
		public Dictionary<string, SkinnedMeshRenderer> mDressedSytleItemLinkedRenderers = new Dictionary<string, SkinnedMeshRenderer>();

		private Queue<string> mWillAddedStyleItems = new Queue<string>();
		private List<GameObject> mLoadedStyleItems = new List<GameObject>();

		public bool AllWillAddedStyleItemsIsReady { get { return this.mWillAddedStyleItems.Count == 0; } }

		void Awake()
		{
			mSharedController = this;
		}

		// Loads one queued item a frame, hidden under the character.
		void Update()
		{
			if (this.mWillAddedStyleItems.Count == 0)
			{
				return;
			}

			string tName = this.mWillAddedStyleItems.Dequeue();
			GameObject tPrefab = Array.Find(this.StyleItemPrefabs, delegate(GameObject pPrefab) { return pPrefab.name == tName; });
			if (tPrefab == null)
			{
				Debug.LogWarning("No style item named " + tName);
				return;
			}

			GameObject tItem = TallenorGlobalDefs.AddChild(this.gameObject, tPrefab);
			tItem.SetActive(false);
			this.mLoadedStyleItems.Add(tItem);
		}

		public void PrepareDesignStyleItems(string[] pItemNames)
		{
			foreach (string tName in pItemNames)
			{
				this.mWillAddedStyleItems.Enqueue(tName);
			}
		}

		/// <summary>
		/// Dresses the loaded items.
		/// </summary>
		/// <param name="pTakeOffAll">Takes off every dressed item first.</param>
		/// <param name="pHide">Leaves the new items hidden.</param>
		/// <param name="pReplaceSameCategory">Takes off the dressed item of each new item's category.</param>
		public void UpdateStyleItems(bool pTakeOffAll, bool pHide, bool pReplaceSameCategory)
		{
			foreach (KeyValuePair<string, SkinnedMeshRenderer> tDressed in new List<KeyValuePair<string, SkinnedMeshRenderer>>(this.mDressedSytleItemLinkedRenderers))
			{
				string tCategory = this.CategoryOf(tDressed.Value.gameObject);
				if (pTakeOffAll || (pReplaceSameCategory && this.mLoadedStyleItems.Exists(delegate(GameObject pItem) { return this.CategoryOf(pItem) == tCategory; })))
				{
					Destroy(tDressed.Value.gameObject);
					this.mDressedSytleItemLinkedRenderers.Remove(tDressed.Key);
				}
			}

			foreach (GameObject tItem in this.mLoadedStyleItems)
			{
				tItem.SetActive(!pHide);
				this.mDressedSytleItemLinkedRenderers[tItem.name] = tItem.GetComponent<SkinnedMeshRenderer>();
			}
			this.mLoadedStyleItems.Clear();
		}

		public TallenorDressStyleCategoryItemData GetDressStyleCategoryItemData(GameObject pItem)
		{
			return pItem.GetComponent<TallenorDressStyleCategoryItemData>();
		}

		private string CategoryOf(GameObject pItem)
		{
			return this.GetDressStyleCategoryItemData(pItem).StyleItemInfo.category;
		}
	}
}
