/*
 * Keeps the player's coin balance in PlayerPrefs under PrefsConstants.TOTAL_COINS, refreshes
 * Cash_Text after each change, and drives one unlock dialog whose sub-panels (Unlocked_,
 * NotEnoughCash_, Success_, WatchVideoDialogue, NoVideoDialogue) are toggled together. An Items_
 * button first calls HidingObject_Name to set Current_Purchasing_Obj, then calls UnlockItem with
 * its price or Show_Rewarded_VideoAd. Unlock_Button then spends RequiredAmount. Rewarding_Player
 * takes a video result and either grants coins or unlocks the selected item. addPurchasedGems adds
 * bought coins and moves iapDialog aside.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CurrentCash : MonoBehaviour
{
	public Text Cash_Text;

	public AnimateText Coins_dnor_Text;

	/// <summary>
	/// Starting balance, written to PlayerPrefs only on the first run; after that the stored value
	/// is used.
	/// </summary>
	public float Current_Cash;

	public GameObject UnlockDialogue;

	public Text Coin_Text_Dialogue;

	public GameObject Unlocked_;

	public GameObject NotEnoughCash_;

	public GameObject Success_;

	public GameObject WatchVideoDialogue;

	public GameObject NoVideoDialogue;

	public RectTransform iapDialog;

	/// <summary>
	/// Item the open dialog acts on, set only through HidingObject_Name and read by UnlockItem,
	/// Unlock_Button, Rewarding_Player and the coin animation.
	/// </summary>
	private Items_ Current_Purchasing_Obj;

	private float RequiredAmount;

	/// <summary>
	/// Suffix of the purchase key; it must match Items_.prefString, or bought items show as locked
	/// again on the next load.
	/// </summary>
	public string itemPrefString = "_horse_cash";

	private void Start()
	{
		// GetInt returns 0 while the flag is missing, so the seeding runs only until the flag has
		// been saved.
		if (PlayerPrefs.GetInt("First__Time_Cash") != 1)
		{
			PlayerPrefs.SetFloat(PrefsConstants.TOTAL_COINS, Current_Cash);
			PlayerPrefs.SetInt("First__Time_Cash", 1);
			PlayerPrefs.Save();
		}
		Cash_Text.text = PlayerPrefs.GetFloat(PrefsConstants.TOTAL_COINS).ToString();
	}

	public void UnlockItem(float price)
	{
		// Needs HidingObject_Name to have run first; nothing opens for an item whose object is
		// inactive.
		if (Current_Purchasing_Obj.gameObject.activeInHierarchy)
		{
			if (UnlockDialogue != null)
			{
				UnlockDialogue.SetActive(true);
			}
			Unlocked_.SetActive(true);
			NotEnoughCash_.SetActive(false);
			WatchVideoDialogue.SetActive(false);
			Success_.SetActive(false);
			NoVideoDialogue.SetActive(false);
			RequiredAmount = price;
			Coin_Text_Dialogue.text = RequiredAmount.ToString();
		}
	}

	public void HidingObject_Name(Items_ Current_Item_Obj)
	{
		// A null argument leaves the previous selection in place.
		if (Current_Item_Obj != null)
		{
			Current_Purchasing_Obj = Current_Item_Obj;
		}
	}

	public void Unlock_Button()
	{
		// An equal balance is enough: 300 coins buy a 300 item and leave 0, and 500 coins leave
		// 200.
		if (RequiredAmount <= PlayerPrefs.GetFloat(PrefsConstants.TOTAL_COINS))
		{
			PlayerPrefs.SetFloat(PrefsConstants.TOTAL_COINS, PlayerPrefs.GetFloat(PrefsConstants.TOTAL_COINS) - RequiredAmount);
			PlayerPrefs.Save();
			Cash_Text.text = PlayerPrefs.GetFloat(PrefsConstants.TOTAL_COINS).ToString();
			if (Current_Purchasing_Obj.gameObject != null)
			{
				foreach (GameObject lockImage in Current_Purchasing_Obj.LockingChild_Images)
				{
					if (lockImage != null)
					{
						lockImage.SetActive(false);
					}
				}
				// Writes the key that Items_.Start checks for coins items, plus a second status
				// flag.
				PlayerPrefs.SetInt(Current_Purchasing_Obj.gameObject.name + itemPrefString, 1);
				PlayerPrefs.SetInt(Current_Purchasing_Obj.gameObject.name + "_Item_Status", 1);
				PlayerPrefs.Save();
				Current_Purchasing_Obj.Item_Status = true;
			}
			UnlockDialogue.SetActive(true);
			Unlocked_.SetActive(false);
			NotEnoughCash_.SetActive(false);
			WatchVideoDialogue.SetActive(false);
			NoVideoDialogue.SetActive(false);
			Success_.SetActive(true);
		}
		else
		{
			Unlocked_.SetActive(false);
			WatchVideoDialogue.SetActive(false);
			NoVideoDialogue.SetActive(false);
			NotEnoughCash_.SetActive(true);
		}
	}

	public void Cancel()
	{
		if (UnlockDialogue != null)
		{
			UnlockDialogue.SetActive(false);
		}
		// Resets the sub-panels so the next opening starts on the unlock prompt.
		Unlocked_.SetActive(true);
		NotEnoughCash_.SetActive(false);
		Success_.SetActive(false);
		WatchVideoDialogue.SetActive(false);
		NoVideoDialogue.SetActive(false);
	}

	public void Show_Rewarded_VideoAd()
	{
		Unlocked_.SetActive(false);
		NotEnoughCash_.SetActive(false);
		Success_.SetActive(false);
		NoVideoDialogue.SetActive(false);
		WatchVideoDialogue.SetActive(true);
	}

	public void WatchRewardedVideo_Ad()
	{
		AdNetwork.Show_Rewarded_Ads_All_Option_2();
	}

	public void Rewarding_Player(bool val)
	{
		if (val)
		{
			// On success, an item with Is_Get_Free_Coins_By_video grants Free_Coins_Amount; any
			// other item is unlocked under the "_Item_video" key, which Items_.Start checks for
			// rewarded items.
			if (Current_Purchasing_Obj != null && Current_Purchasing_Obj.Is_Get_Free_Coins_By_video)
			{
				PlayerPrefs.SetFloat(PrefsConstants.TOTAL_COINS, PlayerPrefs.GetFloat(PrefsConstants.TOTAL_COINS) + Current_Purchasing_Obj.Free_Coins_Amount);
				PlayerPrefs.Save();
				Cash_Text.text = PlayerPrefs.GetFloat(PrefsConstants.TOTAL_COINS).ToString();
				Unlocked_.SetActive(false);
				NotEnoughCash_.SetActive(false);
				Success_.SetActive(false);
				WatchVideoDialogue.SetActive(false);
				NoVideoDialogue.SetActive(false);
				UnlockDialogue.SetActive(false);
				StartCoroutine(Manage_Coins_Donor_Anim());
				Debug.Log("vall" + val);
				return;
			}
			foreach (GameObject lockImage in Current_Purchasing_Obj.LockingChild_Images)
			{
				if (lockImage != null)
				{
					lockImage.SetActive(false);
				}
			}
			PlayerPrefs.SetInt(Current_Purchasing_Obj.gameObject.name + "_Item_video", 1);
			PlayerPrefs.Save();
			Current_Purchasing_Obj.Item_Status = true;
			Unlocked_.SetActive(false);
			NotEnoughCash_.SetActive(false);
			Success_.SetActive(false);
			WatchVideoDialogue.SetActive(false);
			NoVideoDialogue.SetActive(false);
			UnlockDialogue.SetActive(false);
			Debug.Log("vall" + val);
			return;
		}
		// A failed result closes every panel except NoVideoDialogue.
		Unlocked_.SetActive(false);
		NotEnoughCash_.SetActive(false);
		Success_.SetActive(false);
		WatchVideoDialogue.SetActive(false);
		UnlockDialogue.SetActive(false);
		NoVideoDialogue.SetActive(true);
		Debug.Log("no video");
		Debug.Log("vall-----" + val);
	}

	public void ClickSound()
	{
		if (GetComponent<AudioSource>() != null)
		{
			GetComponent<AudioSource>().Play();
		}
	}

	private IEnumerator Manage_Coins_Donor_Anim()
	{
		// Waits 0.3 seconds before showing "+amount"; the bool check skips the text if the item
		// was destroyed during the wait.
		yield return new WaitForSeconds(0.3f);
		Coins_dnor_Text.gameObject.SetActive(true);
		if (Current_Purchasing_Obj)
		{
			Coins_dnor_Text.GetComponent<Text>().text = "+" + Current_Purchasing_Obj.Free_Coins_Amount;
		}
	}

	private IEnumerator Manage_Coins_Donor_Anim(int coinsAmount)
	{
		Debug.Log("Here");
		yield return new WaitForSeconds(0.3f);
		Coins_dnor_Text.gameObject.SetActive(true);
		Coins_dnor_Text.GetComponent<Text>().text = "+" + coinsAmount;
	}

	public void addPurchasedGems(int value)
	{
		// The default of 0 lets the first purchase start from an empty balance: adding 100 gives
		// 100.
		PlayerPrefs.SetFloat(PrefsConstants.TOTAL_COINS, PlayerPrefs.GetFloat(PrefsConstants.TOTAL_COINS, 0f) + value);
		PlayerPrefs.Save();
		StartCoroutine(Manage_Coins_Donor_Anim(value));
		hidePurchaseDialog();
		BasicSoundsManager.Instance.playButtonSound();
		Cash_Text.text = PlayerPrefs.GetFloat(PrefsConstants.TOTAL_COINS).ToString();
	}

	public void purchaseGemsWindow()
	{
		Debug.Log("purchase gems window");
		UnlockDialogue.SetActive(false);
		Unlocked_.SetActive(true);
		NotEnoughCash_.SetActive(false);
		showPurchaseDialog();
	}

	public void showPurchaseDialog()
	{
		// The purchase panel is shown and hidden by moving it, not by deactivating it: anchored at
		// x 0, or shifted 1000 units left.
		iapDialog.anchoredPosition = new Vector2(0f, 0f);
	}

	public void hidePurchaseDialog()
	{
		iapDialog.anchoredPosition = new Vector2(-1000f, 0f);
	}
}
