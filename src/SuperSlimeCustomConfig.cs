/*
 * Config asset created from the Barrels/CustomConfig menu that holds tunable values. When
 * UseCustomConfig is on, Settings reads LavaEnabled and Score reads BossDefeatScore from it.
 */
using CalsaLio.Config;
using UnityEngine;

[CreateAssetMenu(fileName = "CustomConfig.asset", menuName = "Barrels/CustomConfig")]
public class SuperSlimeCustomConfig : AbstractConfig
{
	[Header("Lava")]
	public bool LavaEnabled = true;

	[Header("Gameplay")] 
	public bool BossFightsEnabled = true;

	[Header("Barrel spawn")]
	public float DistanceToNextBarrel = 10;
	public Vector2 BarrelInitialPosition = new Vector2(-5,10);
	public int BarrelsToGenerateAhead = 1;	

	[Header("Score")]
	public int BossDefeatScore = 10;

}
