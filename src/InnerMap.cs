/*
 * Gives cached access to this map image's RectTransform and a radius that is the smaller of the
 * distances from the pivot to the bottom-left corner along x and y.
 */
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("MiniMap/Inner map")]
[RequireComponent(typeof(Image))]
public class InnerMap : MonoBehaviour
{
	private RectTransform _innerMapRect;

	public RectTransform InnerMapRect
	{
		get
		{
			if (!_innerMapRect)
			{
				_innerMapRect = GetComponent<RectTransform>();
			}
			return _innerMapRect;
		}
	}

	public float getMapRadius()
	{
		Vector3[] corners = new Vector3[4];
		InnerMapRect.GetLocalCorners(corners);
		// A 200 by 100 rect with a centered pivot has its first corner at (-100, -50), which gives
		// 50, half of the smaller side.
		return Mathf.Abs(corners[0].x) < Mathf.Abs(corners[0].y) ? Mathf.Abs(corners[0].x) : Mathf.Abs(corners[0].y);
	}
}
