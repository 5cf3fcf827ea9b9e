/*
 * One entry of LevelHandler._Level: time limit, lives, path prefab, star time thresholds and
 * starting health.
 */
using UnityEngine;

[System.Serializable]
public class Level {

	public int _LevelCount;
	public float _TotalLevelTime;
	public int _TotalLife;
	public GameObject _LevelPath;

	public int _NoStarValue;
	public int _OneStarvalue;
	public int _TwoStarValue;
	public int _ThreeStarValue;

	public float _TotalHelth = 100.0f;
}
