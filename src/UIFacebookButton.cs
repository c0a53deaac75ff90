/*
 * A share button: SetWeapon stores a weapon name and image URL and shows the button, and
 * ShareWeapon plays a sound, logs an event and shares both values.
 */
using UnityEngine;

public class UIFacebookButton : MonoBehaviour
{
    private string weaponName;
    private string weaponURL;

    private void OnEnable()
    {
        // Hides itself on enable until SetWeapon has stored either value.
        if (weaponName == null && weaponURL == null)
        {
            gameObject.SetActive(false);
        }
    }

    public void SetWeapon(string wepName, string imageUrl)
    {
        weaponURL = imageUrl;
        weaponName = wepName;
        gameObject.SetActive(true);
    }

	public void ShareWeapon()
	{
		MonoSingleton<SoundManager>.Instance.PlayFXSound(UIAudio.General, false);
        AppsFlyerLayer.CustomEvent("share_weapon", null);
        NormenoFacebook.FacebookManager.Share(weaponName, weaponURL);
	}
}
