/*
 * Config asset, created from the Barrels/LevelConfig menu, that holds the list of level schemes.
 */
using System.Collections.Generic;
using CalsaLio.Config;
using UnityEngine;

[CreateAssetMenu(fileName = "BarrelsLevelConfig.asset", menuName = "Barrels/LevelConfig")]
public class SuperSlimeLevelConfig : AbstractConfig
{
	[SerializeField] public List<LevelSchemeStruct> LevelSchemes;
}
