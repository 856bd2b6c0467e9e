/*
 * Holds the achievement catalogue as static data: integer IDs, the count thresholds that go with
 * them, and four parallel arrays indexed by ID for hints, rewards, and the NGMedal and KongStat
 * names. Init must run before any of the arrays is read, because the arrays stay null until then.
 * Init sizes each array to Max and then calls InitAchievement once per ID. InitAchievement writes
 * one slot in each of the four arrays. The hints come from the ZGGameInfo singleton, which gets a
 * text key plus the relevant threshold, so ZGGameInfo must already exist when Init runs.
 */
using System;
using UnityScript.Lang;
using UnityEngine;

[Serializable]
public class ZGAchievement
{
	/// <summary>
	/// Achievement IDs double as indices into the four arrays below, so each must be unique and
	/// below Max.
	/// </summary>
	[NonSerialized]
	public static int BlastOffJaw = 1;
	[NonSerialized]
	public static int BlastOffArm = 2;
	[NonSerialized]
	public static int Progression1 = 3;
	[NonSerialized]
	public static int Progression2 = 4;
	[NonSerialized]
	public static int Progression3 = 5;
	[NonSerialized]
	public static int TotalHeadShots1 = 6;
	[NonSerialized]
	public static int TotalHeadShots2 = 7;
	[NonSerialized]
	public static int TotalHeadShots3 = 8;
	[NonSerialized]
	public static int TotalHeadShotsNoInfluence1 = 9;
	[NonSerialized]
	public static int TotalHeadShotsNoInfluence2 = 10;
	[NonSerialized]
	public static int TotalHeadShotsNoInfluence3 = 11;
	[NonSerialized]
	public static int HeadShotsFar1 = 12;
	[NonSerialized]
	public static int HeadShotsFar2 = 13;
	[NonSerialized]
	public static int HeadShotsFar3 = 14;
	[NonSerialized]
	public static int LimitedAmmo1 = 15;
	[NonSerialized]
	public static int LimitedAmmo2 = 16;
	[NonSerialized]
	public static int LimitedAmmo3 = 17;
	[NonSerialized]
	public static int AccumulateBulletsLimitedAmmo = 18;
	[NonSerialized]
	public static int BodyParts1 = 19;
	[NonSerialized]
	public static int BodyParts2 = 20;
	[NonSerialized]
	public static int BodyParts3 = 21;
	[NonSerialized]
	public static int BodyPartsInARow1 = 22;
	[NonSerialized]
	public static int BodyPartsInARow2 = 23;
	[NonSerialized]
	public static int BodyPartsInARow3 = 24;
	[NonSerialized]
	public static int TotalBodyParts1 = 25;
	[NonSerialized]
	public static int TotalBodyParts2 = 26;
	[NonSerialized]
	public static int TotalBodyParts3 = 27;
	[NonSerialized]
	public static int BlastArmsAndHead = 28;
	[NonSerialized]
	public static int ShootEveryBodyPartAndHead = 29;
	[NonSerialized]
	public static int Influence1 = 30;
	[NonSerialized]
	public static int Influence2 = 31;
	[NonSerialized]
	public static int Influence3 = 32;
	[NonSerialized]
	public static int Hardcore1 = 33;
	[NonSerialized]
	public static int Hardcore2 = 34;
	[NonSerialized]
	public static int Hardcore3 = 35;
	[NonSerialized]
	public static int HeadShots1 = 36;
	[NonSerialized]
	public static int HeadShots2 = 37;
	[NonSerialized]
	public static int HeadShots3 = 38;
	/// <summary>
	/// Has no initializer, so MissZombie is 0 and uses slot 0 of the arrays; the other IDs run from
	/// 1 to 38.
	/// </summary>
	[NonSerialized]
	public static int MissZombie;
	/// <summary>
	/// The array size, one more than the highest ID (38), so every ID from 0 to 38 has a slot;
	/// adding an ID means raising this too.
	/// </summary>
	[NonSerialized]
	public static int Max = 39;
	
	/// <summary>
	/// Thresholds for the tiered achievements; Init passes each one to the localized hint text, so
	/// changing a value changes the displayed hint as well.
	/// </summary>
	[NonSerialized]
	public static int TotalHeadShots1Count = 50;
	[NonSerialized]
	public static int TotalHeadShots2Count = 100;
	[NonSerialized]
	public static int TotalHeadShots3Count = 250;
	[NonSerialized]
	public static int TotalHeadShotsNoInfluence1Count = 10;
	[NonSerialized]
	public static int TotalHeadShotsNoInfluence2Count = 25;
	[NonSerialized]
	public static int TotalHeadShotsNoInfluence3Count = 50;
	[NonSerialized]
	public static int HeadShots1Count = 5;
	[NonSerialized]
	public static int HeadShots2Count = 10;
	[NonSerialized]
	public static int HeadShots3Count = 25;
	[NonSerialized]
	public static int LimitedAmmo1Count = 10;
	[NonSerialized]
	public static int LimitedAmmo2Count = 25;
	[NonSerialized]
	public static int LimitedAmmo3Count = 50;
	[NonSerialized]
	public static int Influence1Count = 10;
	[NonSerialized]
	public static int Influence2Count = 25;
	[NonSerialized]
	public static int Influence3Count = 50;
	[NonSerialized]
	public static int BodyParts1Count = 10;
	[NonSerialized]
	public static int BodyParts2Count = 25;
	[NonSerialized]
	public static int BodyParts3Count = 50;
	[NonSerialized]
	public static int BodyPartsInARow1Count = 5;
	[NonSerialized]
	public static int BodyPartsInARow2Count = 10;
	[NonSerialized]
	public static int BodyPartsInARow3Count = 25;
	[NonSerialized]
	public static int TotalBodyParts1Count = 25;
	[NonSerialized]
	public static int TotalBodyParts2Count = 50;
	[NonSerialized]
	public static int TotalBodyParts3Count = 100;
	[NonSerialized]
	public static int Hardcore1Count = 5;
	[NonSerialized]
	public static int Hardcore2Count = 10;
	[NonSerialized]
	public static int Hardcore3Count = 25;
	[NonSerialized]
	public static int HeadShotsFar1Count = 25;
	[NonSerialized]
	public static int HeadShotsFar2Count = 50;
	[NonSerialized]
	public static int HeadShotsFar3Count = 100;
	[NonSerialized]
	public static int AccumulateBulletsLimitedAmmoCount = 25;
	[NonSerialized]
	public static int Progression1Count = 20;
	[NonSerialized]
	public static int Progression2Count = 50;
	[NonSerialized]
	public static int Progression3Count = 100;
	
	/// <summary>
	/// Passed to the HeadShotsFar hints after truncation to int, which gives 300.
	/// </summary>
	[NonSerialized]
	public static float HeadShotsFarDistance = 300;

	/// <summary>
	/// Parallel arrays keyed by achievement ID, filled only by InitAchievement during Init.
	/// </summary>
	[NonSerialized]
	public static UnityScript.Lang.Array m_Hints;
	[NonSerialized]
	public static UnityScript.Lang.Array m_Rewards;
	[NonSerialized]
	public static UnityScript.Lang.Array m_NGMedals;
	[NonSerialized]
	public static UnityScript.Lang.Array m_KongStats;
	
	/// <summary>
	/// Writes one achievement's hint, reward and optional names into the four arrays at index
	/// iAchievement; it assumes Init has already allocated them.
	/// </summary>
	public static void InitAchievement(int iAchievement, string szName, string szHint, int iReward, bool bUseNameForNGMedal, bool bUseNameForKongStats)
	{
		m_Hints[iAchievement] = szHint;
		m_Rewards[iAchievement] = iReward;
		// When the flag is false the slot gets an empty string rather than the name, so an unused
		// entry is empty, not null.
		m_NGMedals[iAchievement] = (bUseNameForNGMedal) ? szName : string.Empty;
		m_KongStats[iAchievement] = (bUseNameForKongStats) ? szName : string.Empty;
	}
	
	public static void Init()
	{
		// Reallocating here means a second call to Init replaces all four arrays and rebuilds
		// every entry.
		m_Hints = new UnityScript.Lang.Array(Max);
		m_Rewards = new UnityScript.Lang.Array(Max);
		m_NGMedals = new UnityScript.Lang.Array(Max);
		m_KongStats = new UnityScript.Lang.Array(Max);
		
		ZGGameInfo gameInfo = ZGGameInfo.GetInstance();
		// Every call passes an empty name with both flags false and a reward of 50, so the NGMedal
		// and KongStat entries all end up empty. The 39 calls cover each slot from 0 to 38 exactly
		// once.
		InitAchievement(TotalHeadShots1,string.Empty, gameInfo.GetLocalizedText("AchTotalHeadShots", TotalHeadShots1Count), 50, false, false);
		InitAchievement(TotalHeadShots2,string.Empty, gameInfo.GetLocalizedText("AchTotalHeadShots", TotalHeadShots2Count), 50, false, false);
		InitAchievement(TotalHeadShots3,string.Empty, gameInfo.GetLocalizedText("AchTotalHeadShots", TotalHeadShots3Count), 50, false, false);
		InitAchievement(TotalHeadShotsNoInfluence1,string.Empty, gameInfo.GetLocalizedText("AchTotalHeadShotsNoInfluence", TotalHeadShotsNoInfluence1Count), 50, false, false);
		InitAchievement(TotalHeadShotsNoInfluence2,string.Empty, gameInfo.GetLocalizedText("AchTotalHeadShotsNoInfluence", TotalHeadShotsNoInfluence2Count), 50, false, false);
		InitAchievement(TotalHeadShotsNoInfluence3,string.Empty, gameInfo.GetLocalizedText("AchTotalHeadShotsNoInfluence", TotalHeadShotsNoInfluence3Count), 50, false, false);
		InitAchievement(HeadShots1,string.Empty, gameInfo.GetLocalizedText("AchHeadshots", HeadShots1Count), 50, false, false);
		InitAchievement(HeadShots2,string.Empty, gameInfo.GetLocalizedText("AchHeadshots", HeadShots2Count), 50, false, false);
		InitAchievement(HeadShots3,string.Empty, gameInfo.GetLocalizedText("AchHeadshots", HeadShots3Count), 50, false, false);
		InitAchievement(LimitedAmmo1,string.Empty, gameInfo.GetLocalizedText("AchLimitedAmmo", LimitedAmmo1Count), 50, false, false);
		InitAchievement(LimitedAmmo2,string.Empty, gameInfo.GetLocalizedText("AchLimitedAmmo", LimitedAmmo2Count), 50, false, false);
		InitAchievement(LimitedAmmo3,string.Empty, gameInfo.GetLocalizedText("AchLimitedAmmo", LimitedAmmo3Count), 50, false, false);
		InitAchievement(Influence1,string.Empty, gameInfo.GetLocalizedText("AchInfluence", Influence1Count), 50, false, false);
		InitAchievement(Influence2,string.Empty, gameInfo.GetLocalizedText("AchInfluence", Influence2Count), 50, false, false);
		InitAchievement(Influence3,string.Empty, gameInfo.GetLocalizedText("AchInfluence", Influence3Count), 50, false, false);
		InitAchievement(BodyParts1,string.Empty, gameInfo.GetLocalizedText("AchBodyParts", BodyParts1Count), 50, false, false);
		InitAchievement(BodyParts2,string.Empty, gameInfo.GetLocalizedText("AchBodyParts", BodyParts2Count), 50, false, false);
		InitAchievement(BodyParts3,string.Empty, gameInfo.GetLocalizedText("AchBodyParts", BodyParts3Count), 50, false, false);
		InitAchievement(BodyPartsInARow1,string.Empty, gameInfo.GetLocalizedText("AchBodyPartsInARow", BodyPartsInARow1Count), 50, false, false);
		InitAchievement(BodyPartsInARow2,string.Empty, gameInfo.GetLocalizedText("AchBodyPartsInARow", BodyPartsInARow2Count), 50, false, false);
		InitAchievement(BodyPartsInARow3,string.Empty, gameInfo.GetLocalizedText("AchBodyPartsInARow", BodyPartsInARow3Count), 50, false, false);
		InitAchievement(TotalBodyParts1,string.Empty, gameInfo.GetLocalizedText("AchTotalBodyParts", TotalBodyParts1Count), 50, false, false);
		InitAchievement(TotalBodyParts2,string.Empty, gameInfo.GetLocalizedText("AchTotalBodyParts", TotalBodyParts2Count), 50, false, false);
		InitAchievement(TotalBodyParts3,string.Empty, gameInfo.GetLocalizedText("AchTotalBodyParts", TotalBodyParts3Count), 50, false, false);
		InitAchievement(Hardcore1,string.Empty, gameInfo.GetLocalizedText("AchHardcore", Hardcore1Count), 50, false, false);
		InitAchievement(Hardcore2,string.Empty, gameInfo.GetLocalizedText("AchHardcore", Hardcore2Count), 50, false, false);
		InitAchievement(Hardcore3,string.Empty, gameInfo.GetLocalizedText("AchHardcore", Hardcore3Count), 50, false, false);
		// The HeadShotsFar hints get two arguments, the count and the distance (300).
		InitAchievement(HeadShotsFar1,string.Empty, gameInfo.GetLocalizedText("AchHeadShotsFar", HeadShotsFar1Count, (int)HeadShotsFarDistance), 50, false, false);
		InitAchievement(HeadShotsFar2,string.Empty, gameInfo.GetLocalizedText("AchHeadShotsFar", HeadShotsFar2Count, (int)HeadShotsFarDistance), 50, false, false);
		InitAchievement(HeadShotsFar3,string.Empty, gameInfo.GetLocalizedText("AchHeadShotsFar", HeadShotsFar3Count, (int)HeadShotsFarDistance), 50, false, false);
		InitAchievement(AccumulateBulletsLimitedAmmo,string.Empty, gameInfo.GetLocalizedText("AchAccumulateBulletsLimitedAmmo", AccumulateBulletsLimitedAmmoCount), 50, false, false);
		// These one-off achievements have no threshold, so only the key is passed.
		InitAchievement(BlastOffArm,string.Empty, gameInfo.GetLocalizedText("AchBlastOffArm"), 50, false, false);
		InitAchievement(BlastArmsAndHead,string.Empty, gameInfo.GetLocalizedText("AchBlastArmsAndHead"), 50, false, false);
		InitAchievement(ShootEveryBodyPartAndHead,string.Empty, gameInfo.GetLocalizedText("AchShootEveryBodyPartAndHead"), 50, false, false);
		InitAchievement(BlastOffJaw,string.Empty, gameInfo.GetLocalizedText("AchBlastOffJaw"), 50, false, false);
		// Stored at index 0 because MissZombie defaults to 0.
		InitAchievement(MissZombie,string.Empty, gameInfo.GetLocalizedText("AchMissZombie"), 50, false, false);
		InitAchievement(Progression1,string.Empty, gameInfo.GetLocalizedText("AchProgression", Progression1Count), 50, false, false);
		InitAchievement(Progression2,string.Empty, gameInfo.GetLocalizedText("AchProgression", Progression2Count), 50, false, false);
		InitAchievement(Progression3,string.Empty, gameInfo.GetLocalizedText("AchProgression", Progression3Count), 50, false, false);
	}
	
	
}
