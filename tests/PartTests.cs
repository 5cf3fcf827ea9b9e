/*
 * Builds small parts in code, spawns them into a running level or on their own, and checks each
 * one after frames: obstacle reset, recycling off view, progress printout, coin pieces, clouds,
 * sound gating, mesh merging and UV rewriting. Spawn instantiates what Host.Prefab returns for a
 * builder, and Child hangs a named object under a parent at a local offset.
 */
using UnityEngine;
using Xunit;

/// <summary>Jobs 17 to 24: the parts that paths and scenes carry.</summary>
public class PartTests : Play
{
	static GameObject Spawn(System.Func<GameObject> pBuild)
	{
		return (GameObject)Object.Instantiate(Host.Prefab(pBuild));
	}

	static GameObject Child(string pName, GameObject pParent, Vector3 pAt)
	{
		// The parent is set before the local position so that the offset is measured from the
		// parent.
		GameObject tChild = new GameObject(pName);
		tChild.transform.parent = pParent.transform;
		tChild.transform.localPosition = pAt;
		return tChild;
	}

	[Fact]
	public void ARestart_PutsTheObstaclesBack_OneFrameLater()
	{
		StartRun();
		Spawn(() =>
		{
			GameObject tRoot = new GameObject("Obstacles");
			GameObject tLog = Child("Log", tRoot, new Vector3(30f, 2f, 0f));
			tLog.AddComponent<MeshRenderer>();
			tRoot.AddComponent<Obstacle>()._Obstacles = new[] { tLog.transform };
			return tRoot;
		});
		// One frame lets the obstacle take note of where its log starts.
		Host.Frame();
		Transform tMoved = GameObject.Find("Log").transform;
		tMoved.position = new Vector3(35f, 0f, 0f);
		tMoved.eulerAngles = new Vector3(0f, 0f, 90f);
		tMoved.renderer.enabled = false;
		// The restart changes nothing in the same call; one frame later the log's position,
		// rotation and renderer are back.
		EventManager.instance.GameRestartTrigger();
		Assert.Equal(new Vector3(35f, 0f, 0f), tMoved.position);
		Host.Frame();
		Assert.Equal(new Vector3(30f, 2f, 0f), tMoved.position);
		Assert.Equal(Vector3.zero, tMoved.eulerAngles);
		Assert.True(tMoved.renderer.enabled);
	}

	[Fact]
	public void AnObjectLeavingTheView_GoesBackToItsStart_WithRendererAndColliderOn()
	{
		StartRun();
		Transform tCrate = Spawn(() =>
		{
			GameObject tObject = new GameObject("Crate");
			tObject.transform.position = new Vector3(10f, 2f, 0f);
			tObject.AddComponent<MeshRenderer>();
			tObject.AddComponent<BoxCollider>().isTrigger = true;
			tObject.AddComponent<ColliderHandler>()._ColliderType = ColliderHandler.ColliderType.Front;
			return tObject;
		}).transform;
		Host.Frame();
		// Moving the crate to x 500 puts it out of view, and one frame later it is back at its
		// local start with its collider and renderer on.
		tCrate.position = new Vector3(500f, 2f, 0f);
		tCrate.collider.enabled = false;
		Host.Frame();
		Assert.Equal(new Vector3(10f, 2f, 0f), tCrate.localPosition);
		Assert.True(tCrate.collider.enabled);
		Assert.True(tCrate.renderer.enabled);
	}

	[Fact]
	public void LevelInformation_PrintsTheTruckShareOfTheWayToTheEnd()
	{
		StartRun();
		Spawn(() =>
		{
			GameObject tObject = new GameObject("Info");
			// With the end at x 100, the printed share is truck x / 100: "0" at the start and
			// "0.5" at x 50.
			tObject.AddComponent<LevelInformation>()._EndPoint = Child("End", tObject, new Vector3(100f, 0f, 0f)).transform;
			return tObject;
		});
		Host.Frame();
		Assert.Equal("0", LastLine());
		DriveTo(50f);
		Assert.Equal("0.5", LastLine());
	}

	[Fact]
	public void ACoinPiece_RisesAtItsSpeed_AndIsGoneAfterItsInterval()
	{
		// The piece rises from the origin to about y 6 in a second and is destroyed within 3.1
		// seconds in all.
		GameObject tPiece = new GameObject("Piece");
		tPiece.AddComponent<CoinMovement>();
		Seconds(1f);
		Assert.Equal(6f, tPiece.transform.position.y, 1);
		Seconds(2.1f);
		Assert.True(tPiece == null);
	}

	[Fact]
	public void TheClouds_MoveLeft_AndWrapToTheRight()
	{
		StartRun();
		CloudMovementControls tClouds = GameObject.Find("Clouds").GetComponent<CloudMovementControls>();
		// A speed of 1 / step moves each cloud one unit in a single frame, and the second cloud
		// ends at -145 after wrapping.
		tClouds._CloudSpeed = 1f / Host.TimeStep;
		Host.Frame();
		Assert.Equal(-139.8f, tClouds._Cloud[0].position.x, 3);
		Assert.Equal(-145f, tClouds._Cloud[1].position.x, 2);
	}

	[Fact]
	public void Effects_PlayOnlyWithSoundOn_AndAClipSet()
	{
		StartRun();
		SoundManager tSound = SoundManager.instance;
		tSound.AccleratorAudio();
		Assert.Contains("Sound: Accelerator at volume 10", Log.ToString());
		// A Sound setting of 1 blocks the coin effect, and with a setting of 0 a null clock clip
		// still plays nothing.
		PlayerPrefs.SetInt("Sound", 1);
		tSound.CoinCollectionSound();
		PlayerPrefs.SetInt("Sound", 0);
		tSound._ClockSound = null;
		tSound.ClockSound();
		Assert.DoesNotContain("Sound: Coin", Log.ToString());
		Assert.DoesNotContain("Sound: Clock", Log.ToString());
	}

	[Fact]
	public void MeshCombination_MergesTheChildrensMeshes_UnderTheSecondFiltersMaterial()
	{
		// The merged vertices are the children's at their offsets of 1 and 11. The child renderers
		// are turned off, and the first child's material, from the second MeshFilter found, goes
		// to the root.
		Material tFirst = new Material();
		GameObject tRocks = Spawn(() =>
		{
			GameObject tRoot = new GameObject("Rocks");
			tRoot.AddComponent<MeshFilter>();
			tRoot.AddComponent<MeshRenderer>();
			tRoot.AddComponent<MeshCombination>();
			for (int i = 0; i < 2; i++)
			{
				GameObject tPart = Child("Part" + i, tRoot, new Vector3(10f * i + 1f, 0f, 0f));
				tPart.AddComponent<MeshFilter>().sharedMesh = new Mesh { vertices = new[] { Vector3.zero, Vector3.up } };
				tPart.AddComponent<MeshRenderer>().material = i == 0 ? tFirst : new Material();
			}
			return tRoot;
		});
		Host.Frame();
		Assert.Equal(new[] { new Vector3(1f, 0f, 0f), new Vector3(1f, 1f, 0f), new Vector3(11f, 0f, 0f), new Vector3(11f, 1f, 0f) }, tRocks.GetComponent<MeshFilter>().mesh.vertices);
		Assert.False(GameObject.Find("Part0").renderer.enabled);
		Assert.Same(tFirst, tRocks.renderer.material);
		Assert.Contains("CodeProfiler Update", Log.ToString());
	}

	[Fact]
	public void UVMap_RewritesTheUvsOfTheShippedPathMeshesInPairs()
	{
		// UVMap runs on its own object and rewrites the UVs of the meshes loaded from Resources.
		new GameObject("UV").AddComponent<UVMap>();
		Host.Frame();
		Assert.Equal(new[] { new Vector2(0f, 0.235f), new Vector2(0f, 0f) }, ((Mesh)Resources.Load("Mesh/PathPartXYUp30")).uv);
		Assert.Equal(new[] { new Vector2(0f, 1f), new Vector2(0f, 0f) }, ((Mesh)Resources.Load("Mesh/PathPartXYDown1")).uv);
		Assert.Equal(new[] { new Vector2(0f, 0.235f), new Vector2(0f, 1f) }, ((Mesh)Resources.Load("Mesh/PathPartXZ15")).uv);
	}
}
