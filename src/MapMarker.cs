using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows markerSprite at markerSize as an icon in the scene's MarkerGroup, and removes the icon
/// when the marker is destroyed.
/// </summary>
[AddComponentMenu("MiniMap/Map marker")]
public class MapMarker : MonoBehaviour
{
	public Sprite markerSprite;
	public float markerSize = 10;
	private Image markerImage;

	// Start, not Awake: the sprite and size are set right after the marker is added.
	void Start()
	{
		MarkerGroup markerGroup = FindObjectOfType<MarkerGroup>();
		if (!markerGroup)
		{
			return;
		}
		GameObject icon = new GameObject(gameObject.name + " Marker");
		icon.transform.SetParent(markerGroup.MarkerGroupRect);
		markerImage = icon.AddComponent<Image>();
		markerImage.sprite = markerSprite;
		icon.GetComponent<RectTransform>().sizeDelta = new Vector2(markerSize, markerSize);
	}

	void OnDestroy()
	{
		if (markerImage)
		{
			Destroy(markerImage.gameObject);
		}
	}
}
