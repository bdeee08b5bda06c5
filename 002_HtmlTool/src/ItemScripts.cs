/*
 * Holds app-wide static data (city lists, goods mode, cart and category lists) and the UI cells
 * that show goods. Item_V and Item_V_E take a list of records and pass each record to the Item_H
 * slot at the same index, hiding slots past the end of the list. Item_H_PTARGoods is the slot for
 * one goods record. Init shows the record's name and thumbnail and checks whether its model file
 * is already on disk; the download button fetches the model, and a tap hands the goods and any
 * fetched model to ARMgr for placement. Image and model downloads each run as one stoppable TaskX,
 * which is stopped whenever a new one starts.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using EnhancedUI.EnhancedScroller;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

public class PT_Data : MonoBehaviour
{
	/// <summary>
	/// Default current city; it is also one of the nine entries in HotCitys.
	/// </summary>
	public static string CurrCity = "成都";
	public static System.Collections.Generic.List<string> HotCitys = new System.Collections.Generic.List<string> () {"北京", "上海", "广州", "深圳", "成都", "杭州", "重庆", "武汉", "苏州"};
	/// <summary>
	/// Keyed by int and empty until filled elsewhere.
	/// </summary>
	public static System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<string>> Citys =
		new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<string>> ();
	public static GoodsMode goodsMode = null;
	public static System.Collections.Generic.List<int> goodsExcept = new System.Collections.Generic.List<int> ();
	public static System.Collections.Generic.List<model_cart> goodsCarts = new System.Collections.Generic.List<model_cart> ();

	public static System.Collections.Generic.List<net_category> cats0 = new System.Collections.Generic.List<net_category> ();
	public static System.Collections.Generic.List<net_category> cats1 = new System.Collections.Generic.List<net_category> ();
	public static System.Collections.Generic.List<net_category> cats2 = new System.Collections.Generic.List<net_category> ();

	public static void ReGetGoodsCarts ()
	{
		
	}
}

public class Item_H : MonoBehaviour
{
	/// <summary>
	/// No-op base; callers holding an Item_H reference reach the subclass override through this
	/// virtual method.
	/// </summary>
	public virtual void Init<T>(T t)
	{

	}
}

public class Item_H_PTARGoods : Item_H
{
	public Sprite puttingSprite;
	private model_goods model_Goods;
	public RawImage rawImage;
	public Image on;

	public Text objName;
	public Image loadImg;
	public int id = -1;
	private string url = "";
	public Button jingdu;
	HttPItemX httPItemX = new HttPItemX ();
	private bool loadedGoods;
	/// <summary>
	/// True for goods whose place is 5 or 6; these have no model download, so the download
	/// indicator stays hidden.
	/// </summary>
	bool TexOrModel;
	ImageLoad imageLoad = new ImageLoad ();
	Sprite oldSprite;
	private GameObject currObj;

	void Start ()
	{
		// The original button sprite, restored after an AR placement finishes.
		oldSprite = GetComponent<Button> ().image.sprite;
	}

	TaskX loadImageTask;
	TaskX loadObjTask;

	public override void Init<T> (T t)
	{
		base.Init (t);
		model_Goods = t as model_goods;
		// A cell given other goods drops the previous goods' model and stops its download.
		if (id != model_Goods.goods_id)
		{
			if (loadObjTask != null)
			{
				loadObjTask.Stop ();
			}
			currObj = null;
		}
		string name = model_Goods.name;
		// Names longer than 9 characters are cut to 7 plus "...", so a 10-character name shows as
		// 7 characters and the ellipsis.
		objName.text = name.Length > 9 ? name.Substring (0, 7) + "..." : name;
		id = model_Goods.goods_id;
		CheckLoaded ();
		url = model_Goods.images;
		// Without a valid image URL, the old texture is cleared and any running image download is
		// stopped, so a reused cell shows no stale picture.
		if (url.IsValid ())
		{

			LoadImg ();
		}
		else
		{
			if (rawImage)
			{
				rawImage.texture = null;
			}
			if (loadImageTask != null)
			{
				loadImageTask.Stop ();
			}
		}
	}

	void OnEnable ()
	{
		GetComponent<Button> ().onClick.AddListener (() =>
		{
			Puting ();
		});
		jingdu.onClick.AddListener (LoadGoods);
	}

	void OnDisable ()
	{
		// Removes every click listener, so the one added in OnEnable is not stacked when the cell
		// is enabled again.
		GetComponent<Button> ().onClick.RemoveAllListeners ();
		jingdu.onClick.RemoveListener (LoadGoods);
	}

	private void CheckLoaded ()
	{
		if (model_Goods.place == 5 || model_Goods.place == 6)
		{
			TexOrModel = true;
		}
		else
		{
			TexOrModel = false;
		}

		if (!TexOrModel)
		{
			// A model counts as loaded when a file named from the source URL exists under the
			// goods directory for this goods id.
			string fileName = Util.GetFileNamePrefix (Util.GetSourceUrl (model_Goods));
			if (System.IO.File.Exists (Util.GetDirectory (Util.Directory_Goods, model_Goods.goods_id.ToString ()) + fileName))
			{
				loadImg.enabled = false;
				jingdu.gameObject.SetActive (false);
				loadedGoods = true;
			}
			else
			{
				loadImg.enabled = true;
				// A zero-duration fade dims the indicator at once to show that the model is not
				// yet downloaded.
				loadImg.DOFade (0.305f, 0);
				jingdu.gameObject.SetActive (true);
				loadedGoods = false;
			}
		}
		else
		{
			loadImg.enabled = false;
		}
	}

	private void LoadGoods ()
	{
		// Texture-only goods and goods without a valid source URL have nothing to download.
		if (TexOrModel || !Util.GetSourceUrl (model_Goods).IsValid ())
		{
			return;
		}

		// The fade to 0.1 over 0.6 seconds is killed in the completion callback once the model
		// arrives.
		Tweener jd = loadImg.DOFade (0.1f, 0.6f);
		if (loadObjTask != null)
		{
			loadObjTask.Stop ();
		}
		loadObjTask = new TaskX (httPItemX.LoadGoodsModel (model_Goods, null, (obj =>
		{
			currObj = obj;
			jd.Kill (false);
			loadImg.enabled = false;
			loadedGoods = true;
			on.enabled = true;
			jingdu.gameObject.SetActive (false);
		})));
	}

	public void Puting ()
	{
		// An id of -1 means Init has not run yet; placement also waits until ARMgr reports
		// IsCreate.
		if (id == -1 || !ARMgr.Instance.IsCreate)
		{
			return;
		}
		// The button shows puttingSprite until PutObj's callback restores oldSprite.
		GetComponent<Button> ().image.sprite = puttingSprite;
		LoadObjToAr ();
	}

	private void LoadObjToAr ()
	{
		// currObj is passed as it stands, so it is null when the model has not been downloaded for
		// this goods.
		ARMgr.Instance.PutObj
		(new ArGoodsMes
		 (
			 model_Goods,
			currObj
		 ),
		() =>
		 {
			 GetComponent<Button> ().image.sprite = oldSprite;
		 });
	}

	public model_goods GetSelectedData ()
	{
		return model_Goods;
	}

	private void LoadImg ()
	{
		// Stopping the earlier download keeps a late result for previous goods from overwriting
		// this cell's texture.
		if (loadImageTask != null)
		{
			loadImageTask.Stop ();
		}
		loadImageTask = new TaskX (imageLoad.LoadImageIE (Util.Directory_Goods, id.ToString (), url, sp =>
												{
													if (sp != null)
													{
														if (rawImage != null)
														{
															rawImage.texture = sp;
															rawImage.SetNativeSize ();
															// Resizes 0.01 seconds after the native size is
															// applied.
															Invoke ("SetSize", 0.01f);
														}

													}
												}));
	}

	private void SetSize ()
	{
		Rect temp = rawImage.transform.parent.GetComponent<RectTransform> ().rect;
		Vector2 srcRect = temp.size;
		temp = rawImage.GetComponent<RectTransform> ().rect;
		Vector2 target = temp.size;
		// Scales the native size so it covers the parent while keeping its aspect; a 200x100 image
		// in a 100x100 parent stays 200x100.
		Vector2 finalSize = (target.x / srcRect.x > target.y / srcRect.y) ? target * srcRect.y / target.y : target * srcRect.x / target.x;
		rawImage.GetComponent<RectTransform> ().sizeDelta = finalSize;
	}
}

public class Item_V : MonoBehaviour
{
	public bool isWidthRect = false;
	public List<Item_H> mItemList;

	public void Init<T>(List<T> list)
	{
		for (int i = 0; i < mItemList.Count; i++)
		{
			if (mItemList[i] != null && list.Count > i)
			{
				if (isWidthRect)
				{
					RectSizeWith(mItemList[i].transform, i);
				}
				mItemList[i].gameObject.SetActive(true);
				mItemList[i].Init(list[i]);
			}
			else if (mItemList[i] != null)
			{
				mItemList[i].gameObject.SetActive(false);
			}
		}
	}

	private void RectSizeWith(Transform trans, int id = 0)
	{
		var vec3 = trans.localPosition;
		// The offset scales inversely with screen width: slot 1 sits at x=540 on a 1080-pixel
		// screen and at x=270 on a 2160-pixel screen.
		vec3.x = id * 540f * 1080 / Screen.width;
		trans.localPosition = vec3;
	}
}

public class Item_V_E : EnhancedScrollerCellView
{
	public bool isWidthRect = false;
	public List<Item_H> mItemList;

	/// <summary>
	/// Same slot filling as Item_V, but as a cell view that EnhancedScroller can recycle.
	/// </summary>
	public void Init<T>(List<T> list)
	{
		for (int i = 0; i < mItemList.Count; i++)
		{
			if (mItemList[i] != null && list.Count > i)
			{
				if (isWidthRect)
				{
					RectSizeWith(mItemList[i].transform, i);
				}
				mItemList[i].gameObject.SetActive(true);
				mItemList[i].Init(list[i]);
			}
			else if (mItemList[i] != null)
			{
				mItemList[i].gameObject.SetActive(false);
			}
		}
	}

	private void RectSizeWith(Transform trans, int id = 0)
	{
		var vec3 = trans.localPosition;
		vec3.x = id * 540f * 1080 / Screen.width;
		trans.localPosition = vec3;
	}
}
