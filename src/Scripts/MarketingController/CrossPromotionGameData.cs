/*
 * Holds one promoted game's icon sprite and the links opened for it on Android and iOS.
 */
using UnityEngine;

[System.Serializable]
public class CrossPromotionGameData
{
	public Sprite Sprite;
	public string AndroidURL;
	public string IOSURL;
}
