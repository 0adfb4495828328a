using System.Collections;
using System.Collections.Generic;
using MalbersAnimations.HAP;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Manages the abilities which include change weapons, sniper zoom, sniper zoom image, shooting, aiming etc.
/// </summary>
public class WeaponManager : MonoBehaviour
{
    public static WeaponManager Instance;
    //Ability of the Riders Combat, which lets the player shoot, aim etc.
    public RiderCombat riderCombat;

    [SerializeField] private Button changeWeaponButton;     //Button which lets the player change the weapon
    //button which perform the aiming performace on all selected weapons, except the sniper.
    //in case of the sniper, the sniper zoom (which is connected with the same button,
    //performs the aiming functionality)
    [SerializeField] private Toggle aimSetButton;
    [SerializeField] private Image shootButton; //shoot button which lets the player shoot the enemies.
    [Space]
    [SerializeField] public GameObject sniperZoomImage; //sniper zoom image which is shown when the sniper is selected
    public Toggle sniperZoomToggle; //sniper zoom toggle which is performs zoom in and out functionality

    public GameObject[] objectsToEnableOnSelectingAnyWeapon;    //object(s) in the game which have to be enable on selecting any weapon
    public GameObject[] objectsToDisableWhenNoWeaponSelected;   //object(s) in the game which have to be disabled when no weapon is selected
    public GameObject[] objectsToEnableWhenAiming;              //object(s) to enable on aiming start. 
    //these all following are used for easy computation of weapon in the game and to 
    //crate a list of singleWeaponManager. 
    public SingleWeaponManager bowArrow;
    public SingleWeaponManager gun;
    public SingleWeaponManager sword;
    public SingleWeaponManager sniper;
    //the current selected weapon index in list,  -1 means the player has selected none.
    private int currentSelectedWeapon = -1;

    //this list is created to follow a loop to change the weapon,
    //because the inspector don't allow to create a list of generic classes
    //even unity has generic inspector for generic class types.
    [HideInInspector]
    public List<SingleWeaponManager> singleWeaponManagerList;

    // Use this for initialization
    void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        //create the list of all available weapons.
        singleWeaponManagerList = new List<SingleWeaponManager>();
        int firstWeaponIndex = PlayerPrefs.GetInt(PrefsConstants.FIRST_SELECTABLE_WEAPON, 0);
        addWeaponInList(firstWeaponIndex);
    }
    private void addWeaponInList(int firstWeaponIndex)
    {
        var hasBowArrow = PlayerPrefs.GetInt(PrefsConstants.HAS_BOW_ARROW, 0) == 1 ? true : false;
        var hasGun = PlayerPrefs.GetInt(PrefsConstants.HAS_GUN, 1) == 1 ? true : false;
        var hasSword = PlayerPrefs.GetInt(PrefsConstants.HAS_SWORD, 1) == 1 ? true : false;
        var hasSniper = PlayerPrefs.GetInt(PrefsConstants.HAS_SNIPER, 0) == 1 ? true : false;

        if (firstWeaponIndex == 0)
        {
            manageEachWeapon(sword, hasSword);
            manageEachWeapon(bowArrow, hasBowArrow);
            manageEachWeapon(gun, hasGun);
            manageEachWeapon(sniper, hasSniper);
        }
        else if (firstWeaponIndex == 1)
        {
            manageEachWeapon(gun, hasGun);
            manageEachWeapon(sword, hasSword);
            manageEachWeapon(bowArrow, hasBowArrow);
            manageEachWeapon(sniper, hasSniper);
        }
        else if (firstWeaponIndex == 2)
        {
            manageEachWeapon(bowArrow, hasBowArrow);
            manageEachWeapon(sword, hasSword);
            manageEachWeapon(gun, hasGun);
            manageEachWeapon(sniper, hasSniper);
        }
        else if (firstWeaponIndex == 3)
        {
            manageEachWeapon(sniper, hasSniper);
            manageEachWeapon(bowArrow, hasBowArrow);
            manageEachWeapon(sword, hasSword);
            manageEachWeapon(gun, hasGun);
        }
    }

    private void manageEachWeapon(SingleWeaponManager singleWeaponManager, bool hasWeapon)
    {
        if (hasWeapon)
        {
            singleWeaponManagerList.Add(singleWeaponManager);
        }
        singleWeaponManager.weaponObject.SetActive(hasWeapon);
    }



    public void changeWeapon()
    {
        changeWeaponButton.interactable = false;    //disable the change weapon button interaction
        StartCoroutine(changeWeaponInteractionDelay(1)); //start a co-routine which enables interaction after 1 second
        if (singleWeaponManagerList.Count == 0)
        {
            return; //return, if the weapon array list is zero.
        }
        currentSelectedWeapon++;    //increment in the current selected weapon
        BasicSoundsManager.Instance.playSound(BasicSoundType.ButtonSound);
        if (currentSelectedWeapon >= singleWeaponManagerList.Count)
        {//if the current selected weapon incremented to its max peak, reset it to no weapon
            Debug.Log("set to no weapon");
            foreach (GameObject disWhenSelected in objectsToDisableWhenNoWeaponSelected)
            {
                disWhenSelected.SetActive(false);       //disable the targetsphere and chracter weapon sprite, in the game
            }
            //show the last weapon and everything related to that weapon
            showOrHideWeapon(singleWeaponManagerList.Count - 1);
            SingleWeaponManager singleWeaponManager = singleWeaponManagerList[singleWeaponManagerList.Count - 1];
            Debug.Log("single weapon : " + singleWeaponManager.weaponObject);
            objectsEnablerDisabler(singleWeaponManager.objectsToEnableWhenSelected, singleWeaponManager.objectsToDisableWhenSelected, false);
            currentSelectedWeapon = -1; //reset the current selected weapon variable to -1 to perform no weapon functionality
            return;
        }
        //hide the weapon if the current weapon is active and show the 
        //current requested weapon, which was selected from list by using current selected weapon index.
        showOrHideWeapon(currentSelectedWeapon);
        foreach (GameObject objectToEnableOnSelectingAnyWeapon in objectsToEnableOnSelectingAnyWeapon)
        {
            objectToEnableOnSelectingAnyWeapon.SetActive(true);     //enable targetsphere and set crosshair, if any weapon selected
        }
    }
    IEnumerator changeWeaponInteractionDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        changeWeaponButton.interactable = true;
    }

    private void showOrHideWeapon(int currentSelectedWeapon)
    {
        SingleWeaponManager tempCurrentWeaponSingleManager = singleWeaponManagerList[currentSelectedWeapon];

        //this condition toggles the display of all object of other weapons.
        if (currentSelectedWeapon > 0)
        {
            SingleWeaponManager tempLastWeapon = singleWeaponManagerList[currentSelectedWeapon - 1];
            objectsEnablerDisabler(tempLastWeapon.objectsToEnableWhenSelected, tempLastWeapon.objectsToDisableWhenSelected, false);
        }

        //set the weapon shoot button sprite to the selecting weapon.
        shootButton.overrideSprite = tempCurrentWeaponSingleManager.weaponShootIcon;

        if (riderCombat.IsAiming)
        {
            //reset all the abilities performs in the aim state, which include reseting aiming,
            // start of treajectory rendring, sword swing etc.
            riderCombat.ResetAiming();
            //reset the active ability in rider combat ability, to toggle of the ability like sword swing
            riderCombat.ResetActiveAbility();
            //resetting the aim button back to false, if it is on aim state
            aimSetButton.isOn = false;
        }
        //toggle the zoom toggle to false on every weapon call
        sniperZoomToggle.isOn = false;
        sniperZoomImage.SetActive(false);

        //show the selecting weapon objects in the game
        objectsEnablerDisabler(tempCurrentWeaponSingleManager.objectsToEnableWhenSelected, tempCurrentWeaponSingleManager.objectsToDisableWhenSelected);

        //reset the toggle to false on callling every weapon
        aimSetButton.isOn = false;
        switch (tempCurrentWeaponSingleManager.weaponType)
        {
            case WeaponType.Sword:
                riderCombat.holderLeftSelection();
                break;
            case WeaponType.Gun:
                riderCombat.holderRightSelection();
                break;
            case WeaponType.BowArrow:
                riderCombat.holderBackSelection();
                break;
            case WeaponType.Sniper:
                riderCombat.holderBackSniperSelection();
                break;
        }
    }

    /// <summary>
    /// this function is called to enable and disable from objects arrays
    /// </summary>
    /// <param name="objectsToEnable">array of gameobject which needs to be enabled</param>
    /// <param name="objectsToDisable">array of gameobject which needs to be disabled</param>
    /// <param name="enabler">
    /// if enablre is true then the first paramater will be enable and second object parameter will disable
    /// else if enabler is false then the first paramater will be disable and second object parameter will enable</param>
    private void objectsEnablerDisabler(GameObject[] objectsToEnable, GameObject[] objectsToDisable, bool enabler = true)
    {
        foreach (GameObject objectToEnable in objectsToEnable)
        {
            objectToEnable.SetActive(enabler);
        }
        foreach (GameObject objectToDisable in objectsToDisable)
        {
            objectToDisable.SetActive(!enabler);
        }
    }

    /// <summary>
    /// this function is called to manage the set state of any weapon,
    /// it toggles the crosshair on or off depeding upon the boolean status given as paramater
    /// </summary>
    /// <param name="status">if status is true then enable all the objects which have to be enable while aiming, else disable the objects.</param>
    public void toggleAiming(bool status)
    {
        if (status)
        {//if status is true, set all the objects enable while aiming to active
            foreach (GameObject objectToEnableOnAiming in objectsToEnableWhenAiming)
            {
                objectToEnableOnAiming.SetActive(true);
            }
        }
        else
        {//disable all the objects related to aiming, if the status is false.
            foreach (GameObject objectToToggleAimingState in objectsToEnableWhenAiming)
            {
                objectToToggleAimingState.SetActive(false);
            }
        }
    }

    /// <summary>
    /// this function is called to reset the current weapon to its initial state.
    /// this function is called when the player zoom out from the sniper scope.
    /// </summary>
    public void resetCurrentWeapon()
    {
        aimSetButton.gameObject.SetActive(false);
        toggleAiming(false);
        riderCombat.toggleAiming(false);
        aimSetButton.isOn = false;
        //hide the shown weapon, as no weapon is selected from here on
        if (currentSelectedWeapon != -1)
        {
            SingleWeaponManager shownWeapon = singleWeaponManagerList[currentSelectedWeapon];
            objectsEnablerDisabler(shownWeapon.objectsToEnableWhenSelected, shownWeapon.objectsToDisableWhenSelected, false);
        }
        currentSelectedWeapon = -1;
    }

    /// <summary>
    /// this function is called to get the current weapon type
    /// </summary>
    /// <returns>return the weapon type, which current selected weapon has.</returns>
    public WeaponType getCurrentWeaponType()
    {
        if (currentSelectedWeapon == -1)
        {
            return WeaponType.None;
        }
        return singleWeaponManagerList[currentSelectedWeapon].weaponType;
    }
    /// <summary>
    /// this function tells either the current selected weapon is sniper and toggles is on or not
    /// </summary>
    public bool isSniperZoomed()
    {
        if (currentSelectedWeapon == -1)   //if selected weapon is "none"
        {
            return false;
        }
        if (singleWeaponManagerList[currentSelectedWeapon].weaponType != WeaponType.Sniper)
        {   //if selected weapon is not sniper
            return false;
        }
        //if the current weapon is sniper then return the sniper zoom toggle status, either it is on or off
        return sniperZoomToggle.isOn;
    }
    /// <summary>
    /// shows or hides the sniper zoom image according to the status,
    /// and starts aiming when zoomed in.
    /// this function can be used to toggle the sniper zoom effect.
    /// </summary>
    /// <param name="status"></param>
    public void toggleSniperZoom(bool status)
    {
        Debug.Log("toggle sniper zoom" + status);
        sniperZoomImage.SetActive(status);
        if (status)
        {
            toggleAiming(true);
            aimSetButton.isOn = true;
            aimSetButton.gameObject.SetActive(false);
        }
        else
        {
            aimSetButton.gameObject.SetActive(true);
        }
    }
}

/// <summary>
/// this is a class which helps the player to list all the avilable weapons that can be change "
/// </summary>
[System.Serializable]
public class SingleWeaponManager
{
    public GameObject weaponObject;     //weapon object related to current weapon, which will be shown to player
    public WeaponType weaponType;       //weaopon type of the current weapon
    public Sprite weaponShootIcon;      //weapon shoot icon, acording to the weapon type which will be shown to player for shoot buttons.

    public GameObject[] objectsToEnableWhenSelected;        //arrays of game objects of current weapon, which needs to be set active
    public GameObject[] objectsToDisableWhenSelected;       //arrays of gameobjects to be disabled, when the current weapon is selected.
}
