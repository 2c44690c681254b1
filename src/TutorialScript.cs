/*
 * Scene component holding tutorial tip prefabs and an icon; Awake stores the instance, so get()
 * returns the last one awakened.
 */
using UnityEngine;

public class TutorialScript : MonoBehaviour
{
	public GameObject prefabBankTip;
	public GameObject prefabShopTip;
	public GameObject prefabSpinTip;
	public GameObject prefabAimTip;
	public GameObject prefabNewModeUnlocked;
	public Texture firstMenuIco;
	private static TutorialScript singleton;

	public static TutorialScript get ()
	{
		return singleton;
	}

	private void Awake ()
	{
		singleton = this;
	}
}
