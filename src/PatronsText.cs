/*
 * Shows the current weapon's ammo as "ammo/max" in a UI Text, refreshed twice a second. Until a
 * character is found, each tick searches for an enabled ThirdPersonUserControl and takes its
 * ThirdPersonCharacter; after that, the text hides whenever there is no weapon or its max ammo is
 * zero.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;

public class PatronsText : MonoBehaviour
{
    const string sWork = "Work";
    const string sMask = "{0}/{1}";

    public static int patronsCount = 100;

    Text txt;
    ThirdPersonCharacter chara;

    void Start ()
	{
        txt = GetComponent<Text>();
        // Runs at once, then every 0.5 s; the call is by name, so sWork must match Work.
        InvokeRepeating(sWork, 0, 0.5f);
	}

    void Work()
    {
        if(chara != null)
        {
            if(!chara.currentWeapon || chara.currentWeapon.maxWeaponAmmo == 0)
            {
                txt.enabled = false;
            }
            else
            {
                txt.enabled = true;
            }
            // The text is refreshed even while hidden, so a weapon with max 0 holds a value such
            // as "3/0".
            if(chara.currentWeapon)
                txt.text = string.Format(sMask, chara.currentWeapon.WeaponAmmo, chara.currentWeapon.maxWeaponAmmo);
        }
        else
        {
            ThirdPersonUserControl[] others = FindObjectsOfType<ThirdPersonUserControl>();
            foreach (ThirdPersonUserControl o in others)
            {
                // If several controls are enabled, the last one in the array wins, and it is read
                // on the next tick.
                if(o != null && o.enabled)
                {
                    chara = o.GetComponent<ThirdPersonCharacter>();
                }
            }
        }
        
    }
}
