// Stand-in for the animal-and-rider asset (namespace MalbersAnimations): the animal, its input and
// AI, and damage, with only the members the game's scripts and the host use.
using UnityEngine;
using UnityEngine.Events;

namespace MalbersAnimations
{
    public class DamageValues
    {
        public float Amount;
        public DamageValues(float amount) { Amount = amount; }
    }

    public interface IMDamagable
    {
        void getDamaged(DamageValues DV);
    }

    public class Animal : MonoBehaviour, IMDamagable
    {
        public enum Ground { walk = 1, trot = 2, run = 3 }

        public class FloatEvent : UnityEvent<float> { }

        public AnimalTypeEnum animalType;
        public Ground StartSpeed = Ground.walk;
        public float life = 100;
        public GameObject healthBar;
        public FloatEvent OnGetDamaged = new FloatEvent();
        public bool Jump, Attack1, Action;
        Ground currentSpeed;

        void Awake() { currentSpeed = StartSpeed; }

        public Ground AnimalCurrentSpeed { get { return currentSpeed; } }

        // A request moves to the next speed, from run back to walk.
        public bool ChangeSpeed
        {
            set
            {
                if (value) currentSpeed = currentSpeed == Ground.run ? Ground.walk : currentSpeed + 1;
            }
        }

        public void getDamaged(DamageValues DV)
        {
            life -= DV.Amount;
            OnGetDamaged.Invoke(DV.Amount);
        }
    }

    // Enabled on the animal that the player controls.
    public class MalbersInput : MonoBehaviour
    {
        public bool CameraBaseInput;
    }

    // The animal's own AI; movement is not simulated here, only whether it runs.
    public class AnimalAIControl : MonoBehaviour { }
}
