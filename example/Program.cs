// The host's part, as Unity's player plays it: load the gameplay scene, run the frames and feed the input. It holds
// the mouse on the RIGHT pad until the level is complete, presses Home, and shows the level select. The scene's
// own scripts start the run and move the truck.
using System;
using System.Linq;
using UnityEngine;

Scenes.Register();
Host.LoadLevel(1);
Host.Frame();
Vector3 tPad = Scenes.PointOn("RIGHT");
Input.SetMouse(tPad, true);
Console.WriteLine("Holding the RIGHT pad.");
string tLast = null;
for (int tFrame = 1; tFrame < 3000 && GameObject.Find("LevelComplited(Clone)") == null; tFrame++)
{
	Host.Frame();
	string tSeen = string.Format("time left {0} s | speed {1} km/h | coins {2} | health {3:F0} | lives {4} | level {5} | screen {6}",
		HealthManagement.instance._TotalTimeText.text, CarController.Inctance.CarSpeed, HealthManagement.instance._CoinText.text,
		HealthManagement.instance._Health, LevelHandler.instance._Life, HealthManagement.instance._LevelCountText.text, ShownScreen());
	string tChange = tSeen.Substring(tSeen.IndexOf("| coins", StringComparison.Ordinal));
	if (tFrame % 50 == 0 || tChange != tLast)
	{
		Console.WriteLine("[{0,5:F2} s] {1}", Time.time, tSeen);
		tLast = tChange;
	}
}
Input.SetMouse(tPad, false);
for (int i = 0; i < 5; i++)
{
	Host.Frame();
}
GameLevelComplited tComplete = GameObject.Find("LevelComplited(Clone)").GetComponent<GameLevelComplited>();
Console.WriteLine("Level complete: time {0} s, {1} of 3 stars, total coins {2}, Continue {3}.", tComplete._GameTimeText.text,
	tComplete._Star.Count(s => s.activeSelf), GameObject.Find("TotalCoins").GetComponent<GUIText>().text, tComplete._ContinueButton.activeSelf ? "shown" : "hidden");

Console.WriteLine("Pressing Home.");
Vector3 tHome = Scenes.PointOn("Home");
Input.SetMouse(tHome, true);
Host.Frame();
Input.SetMouse(tHome, false);
for (int i = 0; i < 10; i++)
{
	Host.Frame();
}
LockAndUnlockedLevel tSelect = GameObject.Find("LevelSelect").GetComponent<LockAndUnlockedLevel>();
for (int i = 0; i < tSelect._Button.Length; i++)
{
	if (tSelect._Button[i].enabled)
	{
		Console.WriteLine("Level select: level {0} open, best {1}, {2} star row shown", i + 1,
			tSelect._TimeText[i].text == string.Empty ? "none" : tSelect._TimeText[i].text,
			new GUITexture[] { tSelect._NoStar[i], tSelect._OneStar[i], tSelect._TwoStar[i], tSelect._ThreeStar[i] }.Count(s => s.gameObject.activeSelf));
	}
}
Console.WriteLine("Levels 1 to {0} are open; the rest are locked.", tSelect._Button.Count(b => b.enabled));

static string ShownScreen()
{
	return new[] { "GamePlay", "LevelComplited", "PauseMenu", "GameOver", "ShopPage" }.FirstOrDefault(s => GameObject.Find(s + "(Clone)") != null) ?? "none";
}
