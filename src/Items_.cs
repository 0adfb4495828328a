/*
 * Holds one selectable item button. Start sets its lock state from Items_Value and PlayerPrefs,
 * switching LockingChild_Images and Item_Status together. Simple items are always unlocked, coins
 * items check name plus prefString, and rewarded items check name plus "_Item_video". Button_Click
 * passes locked items to CurrentCash, which unlocks them by writing those same keys.
 */
using UnityEngine;
using UnityEngine.UI;

public class Items_ : MonoBehaviour
{
	public enum Item_to_Pick
	{
		simple,
		coins,
		rewarded
	}

	public Item_to_Pick Items_Value;

	public float cost_;

	public Text coinsText;

	public CurrentCash Current_Cash_Instance;

	public GameObject[] LockingChild_Images;

	public bool Item_Status;

	public bool Is_Get_Free_Coins_By_video;

	public float Free_Coins_Amount;

	/// <summary>
	/// Filled in Start with an Items_ on this same object; before Start it is null, and
	/// HidingObject_Name then keeps the previous selection.
	/// </summary>
	private Items_ item;

	public string prefString = "_horse_cash";

	private void Start()
	{
		if (GetComponent<Items_>())
		{
			item = GetComponent<Items_>();
		}
		if (coinsText)
		{
			coinsText.text = cost_.ToString();
		}
		switch (Items_Value)
		{
		case Item_to_Pick.simple:
			foreach (GameObject lockImage in LockingChild_Images)
			{
				if (lockImage != null)
				{
					lockImage.SetActive(false);
				}
			}
			Item_Status = true;
			break;
		case Item_to_Pick.coins:
			// Saved state is keyed by gameObject.name, so renaming an item loses its unlock, and
			// items with the same name share one state.
			if (PlayerPrefs.GetInt(gameObject.name + prefString) == 1)
			{
				foreach (GameObject lockImage in LockingChild_Images)
				{
					if (lockImage != null)
					{
						lockImage.SetActive(false);
					}
				}
				Item_Status = true;
			}
			else
			{
				foreach (GameObject lockImage in LockingChild_Images)
				{
					if (lockImage != null)
					{
						lockImage.SetActive(true);
					}
				}
				Item_Status = false;
			}
			break;
		case Item_to_Pick.rewarded:
			if (PlayerPrefs.GetInt(gameObject.name + "_Item_video") == 1)
			{
				foreach (GameObject lockImage in LockingChild_Images)
				{
					if (lockImage != null)
					{
						lockImage.SetActive(false);
					}
				}
				Item_Status = true;
			}
			else
			{
				foreach (GameObject lockImage in LockingChild_Images)
				{
					if (lockImage != null)
					{
						lockImage.SetActive(true);
					}
				}
				Item_Status = false;
			}
			break;
		}
		Debug.Log(PlayerPrefs.GetInt(gameObject.name + prefString) + "---" + gameObject.name);
	}

	public void Button_Click()
	{
		// Unlocked items and simple items only play the click sound.
		if (!Item_Status)
		{
			switch (Items_Value)
			{
			case Item_to_Pick.coins:
				Current_Cash_Instance.HidingObject_Name(item);
				if (Current_Cash_Instance)
				{
					Current_Cash_Instance.UnlockItem(cost_);
				}
				break;
			case Item_to_Pick.rewarded:
				Current_Cash_Instance.HidingObject_Name(item);
				if (Current_Cash_Instance)
				{
					Current_Cash_Instance.Show_Rewarded_VideoAd();
				}
				break;
			}
		}
		Current_Cash_Instance.ClickSound();
	}

	public void Auto_Unlock_()
	{
		foreach (GameObject lockImage in LockingChild_Images)
		{
			if (lockImage != null)
			{
				lockImage.SetActive(false);
			}
		}
		// Writes the same key the coins branch of Start checks, so the unlock lasts after a
		// reload.
		PlayerPrefs.SetInt(gameObject.name + prefString, 1);
		PlayerPrefs.Save();
		Item_Status = true;
	}

	public void GetFree_Coins_Video_()
	{
		Current_Cash_Instance.HidingObject_Name(item);
		if (Current_Cash_Instance)
		{
			Current_Cash_Instance.Show_Rewarded_VideoAd();
		}
	}

	/// <summary>
	/// Unlike GetFree_Coins_Video_, this skips the watch-video prompt and requests the ad at once.
	/// </summary>
	public void GetFree_Coins_Video_simple()
	{
		Current_Cash_Instance.HidingObject_Name(item);
		if (Current_Cash_Instance)
		{
			Current_Cash_Instance.WatchRewardedVideo_Ad();
		}
	}
}
