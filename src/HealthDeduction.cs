using UnityEngine;

/// <summary>
/// Changes the health that the HUD (HealthManagement) shows and checks.
/// </summary>
public class HealthDeduction : MonoBehaviour
{
	public static HealthDeduction instance;

	private void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// True takes pHealthDown from the health; false fills it back to the running level's total.
	/// </summary>
	public void TotalHealthDown(float pHealthDown, bool pDeduct)
	{
		if (pDeduct)
		{
			HealthManagement.instance._Health -= pHealthDown;
		}
		else
		{
			HealthManagement.instance._Health = LevelHandler.instance._Level[LevelHandler.instance._LevelValue]._TotalHelth;
		}
	}
}
