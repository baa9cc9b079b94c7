using UnityEngine;

public class PlayerProperties : MonoBehaviour
{
	public static float playerHealth;

	public GameObject GunTT;
	public GameObject GunMachine;
	public GameObject RL;

	// Health is static, so every level puts the player back at full health, 1000, the value that
	// gameGUI.healthbar draws as full.
	public void loadPlayerProperties()
	{
		playerHealth = 1000;
	}
}
