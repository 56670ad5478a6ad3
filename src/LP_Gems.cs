using UnityEngine;

/// <summary>
/// The player's gem balance, kept in PlayerPrefs. Nothing in the game sells gems, so it starts at 0.
/// </summary>
public class LP_Gems : MonoBehaviour
{
	public const string gemsKey = "Gems";
	public int gemsValue;
	
	private void Awake()
	{
		gemsValue = PlayerPrefs.GetInt(gemsKey);
	}
	
	// Cambia il saldo delle gemme e lo salva
	public void ModifyGemValue(int delta)
	{
		gemsValue += delta;
		PlayerPrefs.SetInt(gemsKey, gemsValue);
		PlayerPrefs.Save();
	}
}
