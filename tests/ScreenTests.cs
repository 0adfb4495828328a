/*
 * Checks the text print of scenes. Dialogs that are put aside must drop out of it and refuse
 * clicks. During play it must show animator states, bar fills, sounds, sky, riding state and the
 * pause time scale.
 */
using Xunit;

// What the start prints of a scene, beside its texts and controls.
public class ScreenTests : GameTest
{
    string Screen()
    {
        // Clearing the shared output first makes the returned text hold only this print and no
        // earlier log lines.
        output.GetStringBuilder().Clear();
        Host.Print();
        return output.ToString();
    }

    [Fact]
    public void ADialogPutAsideIsNeitherShownNorUsable()
    {
        Load("WeaponSelection");
        Assert.DoesNotContain("PurchaseText", Screen());
        Do("purchaseGemsWindow");
        Assert.Contains("PurchaseText: Coin packs", Screen());
        // The second press fails because the dialog is already put aside, and the failure is
        // logged rather than thrown.
        Do("hidePurchaseDialog", "hidePurchaseDialog");
        Assert.Contains("No usable button or toggle named hidePurchaseDialog", output.ToString());
        Assert.DoesNotContain("hidePurchaseDialog", Screen());
    }

    [Fact]
    public void PlayShowsIconsBarsAnimatorStatesSoundsTimeSkyAndRiding()
    {
        StartPlay(0);
        Do("wait 3");
        Assert.Contains("changeWeapon: <ScaleUpDown>", Screen());
        Do("mount", "speedButton", "jumpButton", "hurt 30");
        Assert.Contains("Sound: click", output.ToString());
        string screen = Screen();
        foreach (string line in new[] { "speedButton: [trot]", "HealthFill: 70%", "Player: <Player Damaged>", "HelpPanel: <HelpPanel isOpen>", "sky: Sky1", "riding Horse: trot, Jump" })
        {
            Assert.Contains(line, screen);
        }
        Assert.DoesNotContain("Horse Marker", screen);
        Do("pauseButtonPressed");
        // Pausing is expected to drop time to 0.01 and the volume to 0.
        Assert.Contains("time x0.01, volume 0", Screen());
    }
}
