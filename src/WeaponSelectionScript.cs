/*
 * Runs the item selection screen. Start narrows All_Items and Item_Buttons to the slice for the
 * saved "mode" and shows its first entry. SelectNext and SelectPrev then step one index through
 * that slice, keeping the shown item, its button parent and the arrow buttons in step. PlayBtn
 * loads the game scene only for an unlocked item; for a locked one it hands off to
 * Items_.Button_Click.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class WeaponSelectionScript : MonoBehaviour
{
	/// <summary>
	/// Static flags keep their values across scene loads; the mode buttons set them and this class
	/// never clears them.
	/// </summary>
	public static bool UseAccel;

	public static bool UseSteerr;

	public GameObject[] All_Items;

	/// <summary>
	/// Index into the sliced arrays, so it counts from the start of the current mode's slice.
	/// </summary>
	private int Current_Item_Index;

	public GameObject Loading_image;

	public Items_[] Item_Buttons;

	public GameObject UnlockDialogue;

	public GameObject WatchVideo_Dialogue;

	public GameObject NoVideo_Dialogue;

	public Button Forward_Btn;

	public Button Reverse_Btn;

	public Transform Temp_view;

	private void Start()
	{
		// A missing key reads as 0, so GroundMode becomes 1 on the first visit.
		if (PlayerPrefs.GetInt("GroundMode") == 0)
		{
			PlayerPrefs.SetInt("GroundMode", 1);
		}
		Current_Item_Index = 0;
		Reverse_Btn.gameObject.SetActive(false);
		// Mode 1 keeps original entries 9 to 13, hides entries 0 to 9, and swaps the first
		// button's parent for the slice's first.
		if (PlayerPrefs.GetInt("mode") == 1)
		{
			GameObject[] sliceItems = new GameObject[5];
			Items_[] sliceButtons = new Items_[5];
			for (int i = 0; i < 5; i++)
			{
				sliceItems[i] = All_Items[i + 9];
				sliceButtons[i] = Item_Buttons[i + 9];
			}
			for (int i = 0; i < 10; i++)
			{
				All_Items[i].SetActive(false);
			}
			Item_Buttons[0].transform.parent.gameObject.SetActive(false);
			All_Items = sliceItems;
			Item_Buttons = sliceButtons;
			All_Items[0].SetActive(true);
			Item_Buttons[0].transform.parent.gameObject.SetActive(true);
		}
		else if (PlayerPrefs.GetInt("mode") == 2)
		{
			// Mode 2 keeps entries 0 to 8 and hides only 9. Mode 3 keeps 14 to 19, so both arrays
			// need at least 20 entries. Any other mode keeps the full arrays.
			GameObject[] sliceItems = new GameObject[9];
			Items_[] sliceButtons = new Items_[9];
			for (int i = 0; i < 9; i++)
			{
				sliceItems[i] = All_Items[i];
				sliceButtons[i] = Item_Buttons[i];
			}
			for (int i = 9; i < 10; i++)
			{
				All_Items[i].SetActive(false);
			}
			All_Items = sliceItems;
			Item_Buttons = sliceButtons;
			All_Items[0].SetActive(true);
			Item_Buttons[0].transform.parent.gameObject.SetActive(true);
		}
		else if (PlayerPrefs.GetInt("mode") == 3)
		{
			GameObject[] sliceItems = new GameObject[6];
			Items_[] sliceButtons = new Items_[6];
			for (int i = 0; i < 6; i++)
			{
				sliceItems[i] = All_Items[14 + i];
				sliceButtons[i] = Item_Buttons[14 + i];
			}
			for (int i = 0; i < 15; i++)
			{
				All_Items[i].SetActive(false);
			}
			Item_Buttons[0].transform.parent.gameObject.SetActive(false);
			All_Items = sliceItems;
			Item_Buttons = sliceButtons;
			All_Items[0].SetActive(true);
			Item_Buttons[0].transform.parent.gameObject.SetActive(true);
		}
	}

	public void SelectNext()
	{
		// With 5 items and index 3, this moves to 4, which is the last, so Forward_Btn is hidden.
		if (Current_Item_Index < All_Items.Length - 1)
		{
			Current_Item_Index++;
			All_Items[Current_Item_Index - 1].SetActive(false);
			All_Items[Current_Item_Index].SetActive(true);
			Item_Buttons[Current_Item_Index].transform.parent.gameObject.SetActive(true);
			Item_Buttons[Current_Item_Index - 1].transform.parent.gameObject.SetActive(false);
			Reverse_Btn.gameObject.SetActive(true);
			if (Current_Item_Index == All_Items.Length - 1)
			{
				Forward_Btn.gameObject.SetActive(false);
				Reverse_Btn.gameObject.SetActive(true);
			}
		}
		UnlockDialogue.SetActive(false);
		WatchVideo_Dialogue.SetActive(false);
		NoVideo_Dialogue.SetActive(false);
		// Forward_Btn is locked for 0.5 seconds even when the index did not move.
		StartCoroutine(delay(Forward_Btn));
		Debug.Log("current_Index" + Current_Item_Index);
	}

	public void SelectPrev()
	{
		if (Current_Item_Index > 0)
		{
			Current_Item_Index--;
			All_Items[Current_Item_Index + 1].SetActive(false);
			All_Items[Current_Item_Index].SetActive(true);
			Item_Buttons[Current_Item_Index].transform.parent.gameObject.SetActive(true);
			Item_Buttons[Current_Item_Index + 1].transform.parent.gameObject.SetActive(false);
			StartCoroutine(delay(Reverse_Btn));
			Forward_Btn.gameObject.SetActive(true);
			if (Current_Item_Index == 0)
			{
				Reverse_Btn.gameObject.SetActive(false);
				Forward_Btn.gameObject.SetActive(true);
			}
		}
		UnlockDialogue.SetActive(false);
		WatchVideo_Dialogue.SetActive(false);
		NoVideo_Dialogue.SetActive(false);
		Debug.Log("current_Index" + Current_Item_Index);
	}

	private IEnumerator delay(Button obj)
	{
		obj.interactable = false;
		yield return new WaitForSeconds(0.5f);
		obj.interactable = true;
	}

	public void PlayBtn()
	{
		if (Item_Buttons[Current_Item_Index].Item_Status)
		{
			// Stores the slice-relative index: in mode 1, original item 9 is saved as 0.
			PlayerPrefs.SetInt(PrefsConstants.FIRST_SELECTABLE_WEAPON, Current_Item_Index);
			Loading_image.SetActive(true);
			if (GetComponent<AudioSource>() != null)
			{
				GetComponent<AudioSource>().Stop();
			}
			All_Items[Current_Item_Index].transform.parent.gameObject.SetActive(false);
			Debug.Log("Current_Item_Index" + All_Items[Current_Item_Index].name);
			SceneManager.LoadScene(PrefsConstants.GAME_PLAY_SCENE_NAME);
		}
		else
		{
			Debug.Log("Not Availabe");
			// A locked item opens its unlock or video dialog instead.
			Item_Buttons[Current_Item_Index].Button_Click();
		}
	}

	public void Goes_Free_Mode()
	{
		// LoadScene takes effect after the current frame, so the lines after it still run.
		SceneManager.LoadScene("Levels");
		Loading_image.SetActive(true);
		UseSteerr = true;
	}

	public void Goes_Career_Mode()
	{
		UseAccel = true;
		SceneManager.LoadScene("Levels");
		Loading_image.SetActive(true);
	}

	public void Goes_Butten()
	{
		SceneManager.LoadScene("Levels");
		Loading_image.SetActive(true);
	}

	public void Back_Btn()
	{
		SceneManager.LoadScene(PrefsConstants.LEVEL_SELECTION_SCENE_NAME);
	}
}
