using MalbersAnimations;
using MalbersAnimations.HAP;
using UnityEngine;
using UnityEngine.Events;

public class PlayerHealthManager : MonoBehaviour, IMDamagable
{
    //singleton instance of player health manager
    public static PlayerHealthManager Instance;

    public UnityEvent onPlayerDeathEvent;
    //player healthbar object
    public GameObject healthBar;
    //player animator component cache
    private Animator playerAnimator;
    //damaged boolean is set when player is hit or in contact with dragon fire
    [HideInInspector]
    public bool damaged = false;
    //player states check variable
    [HideInInspector]
    public bool playerDied = false;

    //player total life
    private float life = 100f;
    // total health of player is used for calculating healthbar size
    private float totalHealth = 100f;

    //animal life stored at mounting time, because animal life is greater than player life and 
    // when the player dismount from animal, the animal life is set to this variable value.
    private float animalHealthAtMountingTime = 100f;
    private void Awake()
    {
        Instance = this;
    }
    // Use this for initialization
    void Start()
    {
        if (healthBar)
        {
            healthBar = healthBar.transform.GetChild(0).gameObject;
        }

        totalHealth = life;
        onPlayerDeathEvent.AddListener(onPlayerDeath);

        playerAnimator = GetComponent<Animator>();

    }

    public void decreasePlayerHealth(float healthDecreasedAmount)
    {
        //subtract the damage from life
        life -= healthDecreasedAmount;

        if (healthBar)
        {
            //calculate the health percentage and set the healhbar to that percent
            float percent = life / totalHealth;         //calculate  percentage
            percent = Mathf.Clamp(percent, 0f, 1f);     //clamp the value between 0 to 1 to avoid negative scale
            Transform tempHealthBar = healthBar.transform;
            healthBar.transform.localScale = new Vector3(percent, tempHealthBar.localScale.y, tempHealthBar.localScale.z);
        }

        if (life > 0)
        {
            damaged = true;     //set the damaged boolean if the damage is taken
        }

        //check if player dies, once
        if (life <= 0 && !playerDied)
        {
            onPlayerDeathEvent.Invoke(); //invoke the player death function
        }

    }

    private void LateUpdate()
    {
        //set the animator damaged paramter
        playerAnimator.SetBool(PlayerAnimTag.Damaged, damaged);
    }

    private void onPlayerDeath()
    {
        Debug.Log("Game Over");
        playerDied = true;
        playerAnimator.SetTrigger(PlayerAnimTag.Death);
    }

    //IDammagable interface function implementation
    public void getDamaged(DamageValues DV)
    {
        decreasePlayerHealth(DV.Amount);
    }

    //this function connect player health bar with anmial life
    public void toggleAttachingHealthWithAnimal(Mountable mountable, bool isRiding)
    {
        if (!mountable)
        {
            return;
        }
        Animal animal = mountable.gameObject.GetComponentInChildren<Animal>();
        if (isRiding == true)
        {
            animal.OnGetDamaged.AddListener(decreasePlayerHealth);
            animalHealthAtMountingTime = animal.life;
            animal.life = life;
        }
        else
        {
            animal.OnGetDamaged.RemoveListener(decreasePlayerHealth);
            animal.life = animalHealthAtMountingTime;
        }

        if (animal.healthBar)
        {
            animal.healthBar.transform.parent.gameObject.SetActive(!isRiding);
        }
    }
}                               

public class PlayerAnimTag
{
    public static int Damaged = Animator.StringToHash("Damaged");
    public static int Death = Animator.StringToHash("Death");
}
