/*
 * Serializable per-level data edited in the inspector and read by GameController: spawn
 * transforms, time limit, objects to enable, destinations, the animal the player must ride, kill
 * and action goals, skybox and texts. The goal classes also hold runtime progress that gameplay
 * changes in place.
 */
using System;
using UnityEngine;
using UnityEngine.Events;


[Serializable]
public class LevelInfo
{
    // we will only set level detail in the editor for our reference
		
		[SerializeField]
        public string levelDetail;

        [SerializeField]
        public Transform playerTransform;

        [SerializeField]
        public Transform animalTransform;

    
    /// <summary>
    /// Passed unchanged to the timer's start call at level start.
    /// </summary>
    public float timeInMinutes;

		[SerializeField]
		public	GameObject levelObject;

		public GameObject[] objectsToEnable;	public bool showDestinationsAllAtOnce;

	public DestinationPointWithProps[] destinationPointsWithProps;


		[SerializeField]
		public AnimalTypeEnum playerAnimal;


		[SerializeField]
		public AnimalsToKill[] animalsToKill;


		[SerializeField]
		public ActionsToPerfom[] actionsToPerform;


		public Material levelBasedSkyBox;

		public string gamePlayHelpText;

		[Multiline]
		public string objectiveTextLines;

		/// <summary>
		/// Defaults to true, so the first destination shows at level start unless this is turned
		/// off.
		/// </summary>
		public bool showDestinationInStart=true;




}

[Serializable]
public class AnimalsToKill
{
	[SerializeField]
	public AnimalTypeEnum animalType;

	/// <summary>
	/// Set from countOfAnimalsToKill at level start so the original target is kept.
	/// </summary>
	[HideInInspector]
	public int totalAnimals = 0;
	/// <summary>
	/// Decremented on each counted kill; zero or below counts as done.
	/// </summary>
	[SerializeField]
	public int countOfAnimalsToKill = 1;

}

[Serializable]
public class ActionsToPerfom
{
	[SerializeField]
	public ActionsType actionType;
	[SerializeField]
	public UnityEvent actionPerformedEvent;
	/// <summary>
	/// Set on the first report of this action; the action goals are met only when every action has
	/// this flag set.
	/// </summary>
	public bool isActionPerformedYet = false;

}

[Serializable]
public class DestinationPointWithProps
{
	public bool isDestinationCoveredOnce = false;
	public GameObject destinationPoint;
	public string helpText;
	public UnityEvent onDestinationCoveredEvent;
}
