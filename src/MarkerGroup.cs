/*
 * Gives cached access to the RectTransform that RequireComponent guarantees on this marker group.
 */
using UnityEngine;

[AddComponentMenu("MiniMap/Marker Group")]
[RequireComponent(typeof(RectTransform))]
public class MarkerGroup : MonoBehaviour
{
	private RectTransform _rectTransform;

	public RectTransform MarkerGroupRect
	{
		get
		{
			if (!_rectTransform)
			{
				_rectTransform = GetComponent<RectTransform>();
			}
			return _rectTransform;
		}
	}
}
