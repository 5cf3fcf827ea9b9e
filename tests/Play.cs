using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on a clean stand-in with the example's scenes, and reads what the game writes to the console.
/// </summary>
public abstract class Play : IDisposable
{
	protected readonly StringWriter Log = new StringWriter();
	readonly TextWriter mConsole = Console.Out;

	protected Play()
	{
		Host.Reset();
		Scenes.Register();
		Console.SetOut(Log);
	}

	public void Dispose()
	{
		Console.SetOut(mConsole);
	}

	protected static GameObject Truck { get { return GameObject.FindGameObjectWithTag("Car"); } }
	protected static CarController Car { get { return Truck.GetComponent<CarController>(); } }
	protected static GameManager.GameState State { get { return GameManager.instance._GameState; } }

	/// <summary>Scene 1 once its start has raised GameStart.</summary>
	protected static void StartRun()
	{
		Host.LoadLevel(1);
		Frames(2);
	}

	protected static void Frames(int pCount)
	{
		for (int i = 0; i < pCount; i++)
		{
			Host.Frame();
		}
	}

	protected static void Seconds(float pSeconds)
	{
		Frames((int)Math.Round(pSeconds / Host.TimeStep));
	}

	protected static void Hold(string pName, bool pHeld = true)
	{
		Input.SetMouse(Scenes.PointOn(pName), pHeld);
	}

	protected static void Click(string pName)
	{
		Hold(pName);
		Host.Frame();
		Hold(pName, false);
		Host.Frame();
	}

	/// <summary>Puts the truck at rest at x on the path; what it touches there is sent in the frame this runs.</summary>
	protected static void DriveTo(float x)
	{
		Truck.transform.position = new Vector3(x, 1f, 0f);
		Host.Frame();
	}

	protected static void Finish()
	{
		DriveTo(119f);
		Host.Frame();
	}

	/// <summary>A box tagged pTag where the truck's part pPart is, touched in the next frame.</summary>
	protected static GameObject Touch(string pName, string pTag, string pPart)
	{
		GameObject tBox = new GameObject(pName);
		tBox.tag = pTag;
		tBox.AddComponent<BoxCollider>();
		tBox.transform.position = GameObject.Find(pPart).transform.position;
		return tBox;
	}

	/// <summary>The truck's roof hits a rock tagged Path.</summary>
	protected static void Crash()
	{
		GameObject tRock = Touch("Rock", "Path", "Top");
		Host.Frame();
		UnityEngine.Object.Destroy(tRock);
	}

	protected int Count(string pText)
	{
		return Log.ToString().Split('\n').Count(l => l.Contains(pText));
	}

	protected string LastLine()
	{
		return Log.ToString().TrimEnd().Split('\n').Last().Trim();
	}
}
