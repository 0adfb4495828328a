// Stand-in for the rider part of the animal-and-rider asset (MalbersAnimations.HAP): the mount and
// the rider's combat, which remembers the drawn weapon holder and the aiming state.
using UnityEngine;

namespace MalbersAnimations.HAP
{
    public class Mountable : MonoBehaviour { }

    public class RiderCombat : MonoBehaviour
    {
        public bool IsAiming { get; private set; }

        // The holder whose weapon is drawn; choosing it again puts the weapon away.
        public string DrawnHolder { get; private set; } = "";

        public void toggleAiming(bool aiming) { IsAiming = aiming; }
        public void ResetAiming() { IsAiming = false; }
        public void ResetActiveAbility() { }
        public void holderLeftSelection() { Select("Left"); }
        public void holderRightSelection() { Select("Right"); }
        public void holderBackSelection() { Select("Back"); }
        public void holderBackSniperSelection() { Select("BackSniper"); }

        void Select(string holder) { DrawnHolder = DrawnHolder == holder ? "" : holder; }
    }
}
