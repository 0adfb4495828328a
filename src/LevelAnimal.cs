/*
 * Inspector marker saying whether an object is a horse or another animal.
 */
using UnityEngine;

public class LevelAnimal : MonoBehaviour
{
    public enum AnimalInCurrentLevel
    {
        Other_Animal, Horse
    }

    public AnimalInCurrentLevel animalInCurrentLevel;
}
