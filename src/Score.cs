/*
 * Keeps the running score and reports each new total to HApi. AddScore times the gap since the
 * previous score with Timer and sorts it as ultra fast, fast or neither. It then adds the
 * ScoreType's base value plus a bonus that grows with each consecutive ultra fast score, and
 * raises OnNewHighScore once the total passes a best above zero. Boss defeats add a flat amount
 * and leave the timing untouched.
 */
using System;
using Barrels;
using CalsaLio.API;
using TMPro;
using UnityEngine;

public class Score : MonoBehaviour
{

	public enum ScoreType
	{
		Default = 1,
		PerfectShot = 2,
	}


	public enum ScoreModifier
	{
		None = 0,
		FastShot = 1,
		UltraFastShot = 2
	}

	public Action OnNewHighScore;

	public float FastShotTimeFrame = 2;
	public float UltraFastShotTimeFrame = 1;

	int scoreBonus;
	float lastScoreAbsoluteTime;
	int highScore;


	public static Score Instance;

	void Awake()
	{
		//Destroy duplicates
		if (Instance == null)
		{
			Instance = this;
		}
		else
		{
			Destroy(gameObject);
		}


		// Init stuff that needs initialization
		Init();
	}


	void Init()
	{
		CurrentScore = 0;
		scoreBonus = 0;
		lastScoreAbsoluteTime = 0;
		IsChain = false;

		highScore = HApi.Gameplay.GetBestScore();
	}

	public int BossDefeatScore
	{
		get
		{
			if (Settings.Instance.UseCustomConfig)
			{
				return Settings.Instance.SuperSlimeCustomConfig.BossDefeatScore;
			}
			return 10;
		}
	}

	public int CurrentScore { get; private set; }
	public int LastScore { get; private set; }
	public ScoreType LastScoreType { get; private set; }
	public ScoreModifier LastScoreModifier { get; private set; }
	public float LastScoreTime { get; private set; }
	public bool IsChain { get; private set; }


	public int AddScoreBossDefeat()
	{
		CurrentScore += BossDefeatScore;
		HApi.Gameplay.SetCurrentScore(CurrentScore);
		return CurrentScore;
	}

	public int AddScore(ScoreType scoreType)
	{
		//If we have ultrashot, we go above that for chain
		IsChain = LastScoreModifier.Equals(ScoreModifier.UltraFastShot);

		// The first score is measured from level load, since lastScoreAbsoluteTime starts at 0.
		LastScoreTime = Barrels.Timer.Instance.TimeSinceLevelLoad - lastScoreAbsoluteTime;
		lastScoreAbsoluteTime = Barrels.Timer.Instance.TimeSinceLevelLoad;

		LastScore = CalculateScoreToAdd(scoreType, LastScoreTime);
		CurrentScore += LastScore;

		HApi.Gameplay.SetCurrentScore(CurrentScore);

		// With a stored best of 0 the event never fires; once the best is passed, it fires on
		// every later AddScore.
		if (CurrentScore > highScore && highScore > 0)
		{
			if (OnNewHighScore != null)
				OnNewHighScore();
		}

		return LastScore;
	}


	int CalculateScoreToAdd(ScoreType scoreType, float scoreTime)
	{
		LastScoreType = scoreType;
		if (scoreTime < UltraFastShotTimeFrame)
		{
			LastScoreModifier = ScoreModifier.UltraFastShot;
		}
		else if (scoreTime < FastShotTimeFrame)
		{
			LastScoreModifier = ScoreModifier.FastShot;
		}
		else
		{
			LastScoreModifier = ScoreModifier.None;
		}

		// With the default frames of 2 and 1: gaps of 0.5 s then 0.7 s are both UltraFastShot, so
		// a Default score adds 1+1=2, then a PerfectShot adds 2+2=4; a later 1.5 s gap is
		// FastShot, resets the bonus and adds 1 for Default.
		return (int)scoreType + CalculateScoreBonus(LastScoreModifier);
	}

	int CalculateScoreBonus(ScoreModifier scoreModifier)
	{
		switch (scoreModifier)
		{
			case ScoreModifier.FastShot:
				scoreBonus = 0;
				break;
			case ScoreModifier.UltraFastShot:
				scoreBonus += 1;
				break;
			default:
				scoreBonus = 0;
				break;
		}
		return scoreBonus;
	}
}
