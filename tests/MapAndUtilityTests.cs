/*
 * Checks the in-game map and the child-lookup helpers, using a running level and a hierarchy built
 * inside the test.
 */
using UnityEngine;
using Xunit;

public class MapAndUtilityTests : GameTest
{
    [Fact]
    public void MapRadiusArrowRotationAndMarkers()
    {
        Play(0);
        Assert.Equal(50, Get<InnerMap>("InnerMap").getMapRadius());
        // A 45-degree turn about z given to the arrow must come back as 45 in its world euler
        // angles.
        Get<MapArrow>("Arrow").rotate(Quaternion.Euler(0, 0, 45));
        Assert.Equal(45, Obj("Arrow").transform.eulerAngles.z);

        Assert.Equal("MarkerGroup", Obj("Horse Marker").transform.parent.name);
        Assert.Equal(15, Get<RectTransform>("Horse Marker").sizeDelta.x);
        // Destroying the horse's MapMarker component, not the marker object itself, is expected to
        // hide the marker.
        Object.Destroy(Get<MapMarker>("Horse"));
        Assert.False(Shown("Horse Marker"));
    }

    [Fact]
    public void ChildHelpersFindByTagAndListActiveOrAllChildren()
    {
        var parent = new GameObject("Parent");
        new GameObject("A").transform.SetParent(parent.transform);
        var hidden = new GameObject("B");
        hidden.transform.SetParent(parent.transform);
        hidden.tag = "Target";
        // B is tagged and inactive, so the checks below show that the tag search reaches inactive
        // children while the plain child list skips them.
        hidden.SetActive(false);

        Assert.Equal(hidden, UtilityFunctions.FindChildWithTag(parent, "Target"));
        Assert.Null(UtilityFunctions.FindChildWithTag(parent, "Other"));
        Assert.Equal(new[] { "A" }, System.Array.ConvertAll(UtilityFunctions.GetAllChildren(parent), g => g.name));
        // Passing true counts inactive children too, so both A and B are returned.
        Assert.Equal(2, UtilityFunctions.GetAllChildren(parent, true).Length);
    }
}
