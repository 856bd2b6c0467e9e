/*
 * Keeps one in-memory record of the player's sound toggles, scores, score lists, hint and tutorial
 * flags, spawn and wind values and achievement slots, and moves it to and from PlayerPrefs through
 * PlayerPrefsX. GetInstance creates the shared instance lazily and runs Init. Init calls Reset to
 * set defaults and, when the marker key is absent, saves them at once so a first launch leaves a
 * complete save. Neither Init nor GetInstance calls LoadPlayerInfo, so stored values reach the
 * instance only when a caller invokes it. SavePlayerInfo and LoadPlayerInfo pair field by field on
 * the same key strings, so a field added to one needs the same key in the other.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

public class ZGPlayerInfo : ScriptableObject
{
	/// <summary>
	/// Marker key whose presence in PlayerPrefs Init tests to decide whether a save exists;
	/// renaming it makes existing saves look absent, so the next Init overwrites them with
	/// defaults.
	/// </summary>
	static private string SaveDataName = "Zombieshooter22";

	/// <summary>
	/// Shared instance handed out by GetInstance; null until the first call.
	/// </summary>
	static private ZGPlayerInfo m_Instance;	
	
	public int m_iProgressionLevel=0;                   // current problem for Progression hints
	public int m_iTotalHeadshots=0;
	public int m_iTotalHeadshotsNoInfluence=0;
	public int m_iBestHeadshots=0;                      // headshots best run
	public int m_iBestLimitedAmmo=0;                      // limited ammo best run
	public int m_iBestInfluence=0;
	public int m_iBestBodyParts=0;                      // number of body parts earned in best run
	public int m_iTotalBodyParts=0;                     // number of body parts overall
	public int m_iBestBodyPartsInARow=0;
	public int m_iBestHardcore=0;
	public int m_iFarHeadshots=0;
	public int m_iBestGrenade=0;
	/// <summary>
	/// Score lists are UnityScript Arrays written with PlayerPrefsX.SetInts, so entries should hold
	/// ints; Reset replaces each with an empty Array.
	/// </summary>
	public Array m_HeadshotsScores;  // list of headshots
	public Array m_LimitedAmmoScores;  // list of limited ammos
	public Array m_InfluenceScores;  
	public Array m_BodyPartsScores;
	public Array m_HardcoreScores;   
	public Array m_GrenadeScores;   
	public bool  m_bSeenProgressionHint=false;	 		// true if has see the progression level help before
	public bool  m_bSeenLimitedAmmoHint=false;	 		// true if has see the limited ammo help before
	public bool  m_bSeenBodyPartsHint=false;
	public bool  m_bSeenInfluenceHint=false;
	public bool  m_bSeenHardcoreHint=false;
	public bool  m_bSeenHeadshotsHint=false;
	public bool  m_bSeenGrenadeHint=false;
	public bool  m_bSeenEnding=false;
	public bool  m_bSeenRate=false;
	public bool  m_bEverSeenEnding=false;
	public bool  m_bHasPreviousSpawnParams=false;
	public float m_fSpawnDistance;
	public float m_fWindAngle=0;
	public float m_fWindStrength=0;
	public bool  m_bSeenAimTutorial=false;
	public bool  m_bSeenFireTutorial=false;
	public bool  m_bSeenInfluenceTutorial=false;
	public bool  m_bSeenNewAimTutorial=false;
	public bool  m_bSeenNewFireTutorial=false;
	public bool  m_bSeenNewInfluenceTutorial=false;
	public bool  m_bSeenNewWeapon=false;  	
	public bool m_bMusic;
	public bool m_bSound;
	public bool m_bVoice;

	/// <summary>
	/// One slot per achievement; Reset creates it from ZGAchievement.Max and zeroes each slot, and
	/// LoadPlayerInfo replaces it with the stored booleans.
	/// </summary>
	public Array m_completedAchievements;

	/// <summary>
	/// Reset runs first so that, on a first launch, the save written below holds defaults rather
	/// than whatever the fields held before.
	/// </summary>
	public virtual void Init()
	{		
		Reset();

		// automatically safe new player info at the start
		if (!PlayerPrefs.HasKey(SaveDataName))	
			SavePlayerInfo();		
	}
			
	static public ZGPlayerInfo GetInstance()
  	{
		// Unity's object bool test treats a destroyed instance as missing too, so a fresh one is
		// then created and initialised.
		if (!m_Instance)
		{
			m_Instance = ScriptableObject.CreateInstance(typeof(ZGPlayerInfo)) as ZGPlayerInfo;
			
			m_Instance.Init();
		}		
		
		return m_Instance;
	}

	/// <summary>
	/// Restores defaults in memory only; nothing is written until SavePlayerInfo. Spawn distance
	/// and wind angle and strength keep their current values here.
	/// </summary>
	public virtual void Reset()
	{		
		m_bMusic = true;
		m_bSound = true;
		m_bVoice = true;
		m_iProgressionLevel=0;
		m_iTotalHeadshots = 0;   	
		m_iTotalHeadshotsNoInfluence = 0;
		m_iBestHeadshots = 0; 
		m_iBestLimitedAmmo=0; 		
		m_iBestInfluence=0; 
		m_iBestBodyParts=0;
		m_iTotalBodyParts=0;
		m_iBestBodyPartsInARow=0;
		m_iBestHardcore=0;
		m_iFarHeadshots=0;
		m_iBestGrenade=0;
		
		m_HeadshotsScores = new Array ();
		m_LimitedAmmoScores = new Array ();	
		m_InfluenceScores = new Array ();
		m_BodyPartsScores = new Array ();
		m_HardcoreScores = new Array ();		
		m_GrenadeScores = new Array ();		
		
		// Slots are filled with 0 rather than false; GetNbCompletedAchievements converts each
		// entry with ToBool, and 0 reads as not completed.
		m_completedAchievements = new Array (ZGAchievement.Max);	
		InitArray(m_completedAchievements, false, false);
			
		m_bSeenProgressionHint = false;	 	
		m_bSeenLimitedAmmoHint = false;	 	
		m_bSeenBodyPartsHint = false;
		m_bSeenInfluenceHint = false;
		m_bSeenHardcoreHint = false;
		m_bSeenHeadshotsHint = false;
		m_bSeenGrenadeHint = false;
		m_bSeenEnding = false;	
		m_bSeenRate = false;
		m_bEverSeenEnding = false;
		m_bHasPreviousSpawnParams = false;
		m_bSeenAimTutorial = false;
		m_bSeenFireTutorial = false;
		m_bSeenInfluenceTutorial = false;
		m_bSeenNewAimTutorial=false;
		m_bSeenNewFireTutorial=false;
		m_bSeenNewInfluenceTutorial=false;
		m_bSeenNewWeapon=false;
	}

	/// <summary>
	/// Writes the marker key first, then every field under a key spelled like the field; returns
	/// true without checking any write.
	/// </summary>
	public virtual bool SavePlayerInfo()
	{
		PlayerPrefsX.SetBoolean(SaveDataName, true);
		
		PlayerPrefsX.SetBoolean("m_bMusic", m_bMusic);
		PlayerPrefsX.SetBoolean("m_bSound", m_bSound);
		PlayerPrefsX.SetBoolean("m_bVoice", m_bVoice);
		PlayerPrefsX.SetInt("m_iProgressionLevel", m_iProgressionLevel);
		PlayerPrefsX.SetInt("m_iTotalHeadshots", m_iTotalHeadshots);
		PlayerPrefsX.SetInt("m_iTotalHeadshotsNoInfluence", m_iTotalHeadshotsNoInfluence);
		PlayerPrefsX.SetInt("m_iBestHeadshots", m_iBestHeadshots); 
		PlayerPrefsX.SetInt("m_iBestLimitedAmmo", m_iBestLimitedAmmo); 
		PlayerPrefsX.SetInt("m_iBestInfluence", m_iBestInfluence);
		PlayerPrefsX.SetInt("m_iBestBodyParts", m_iBestBodyParts);
		PlayerPrefsX.SetInt("m_iTotalBodyParts", m_iTotalBodyParts);
		PlayerPrefsX.SetInt("m_iBestBodyPartsInARow", m_iBestBodyPartsInARow);
		PlayerPrefsX.SetInt("m_iBestHardcore", m_iBestHardcore);
		PlayerPrefsX.SetInt("m_iFarHeadshots", m_iFarHeadshots);
		PlayerPrefsX.SetInt("m_iBestGrenade", m_iBestGrenade);
		PlayerPrefsX.SetInts("m_HeadshotsScores", m_HeadshotsScores);
		PlayerPrefsX.SetInts("m_LimitedAmmoScores", m_LimitedAmmoScores);		
		PlayerPrefsX.SetInts("m_InfluenceScores", m_InfluenceScores);		 
		PlayerPrefsX.SetInts("m_BodyPartsScores", m_BodyPartsScores);
		PlayerPrefsX.SetInts("m_HardcoreScores", m_HardcoreScores);
		PlayerPrefsX.SetInts("m_GrenadeScores", m_GrenadeScores);
		// Achievements go through SetBooleans while score lists use SetInts; LoadPlayerInfo reads
		// each back with the matching getter.
		PlayerPrefsX.SetBooleans("m_completedAchievements", m_completedAchievements);						
		PlayerPrefsX.SetBoolean("m_bSeenProgressionHint", m_bSeenProgressionHint); 
		PlayerPrefsX.SetBoolean("m_bSeenLimitedAmmoHint", m_bSeenLimitedAmmoHint); 
		PlayerPrefsX.SetBoolean("m_bSeenBodyPartsHint", m_bSeenBodyPartsHint);   
		PlayerPrefsX.SetBoolean("m_bSeenInfluenceHint", m_bSeenInfluenceHint);   
		PlayerPrefsX.SetBoolean("m_bSeenHardcoreHint", m_bSeenHardcoreHint);   
		PlayerPrefsX.SetBoolean("m_bSeenHeadshotsHint", m_bSeenHeadshotsHint);   
		PlayerPrefsX.SetBoolean("m_bSeenGrenadeHint", m_bSeenGrenadeHint);   
		PlayerPrefsX.SetBoolean("m_bSeenEnding", m_bSeenEnding);
		PlayerPrefsX.SetBoolean("m_bSeenRate", m_bSeenRate);
		PlayerPrefsX.SetBoolean("m_bEverSeenEnding", m_bEverSeenEnding);
		PlayerPrefsX.SetBoolean("m_bHasPreviousSpawnParams", m_bHasPreviousSpawnParams);
		PlayerPrefsX.SetFloat("m_fSpawnDistance", m_fSpawnDistance);
		PlayerPrefsX.SetFloat("m_fWindAngle", m_fWindAngle);
		PlayerPrefsX.SetFloat("m_fWindStrength", m_fWindStrength);
		PlayerPrefsX.SetBoolean("m_bSeenAimTutorial", m_bSeenAimTutorial);
		PlayerPrefsX.SetBoolean("m_bSeenFireTutorial", m_bSeenFireTutorial);
		PlayerPrefsX.SetBoolean("m_bSeenInfluenceTutorial", m_bSeenInfluenceTutorial);			
		PlayerPrefsX.SetBoolean("m_bSeenNewAimTutorial", m_bSeenNewAimTutorial);
		PlayerPrefsX.SetBoolean("m_bSeenNewFireTutorial", m_bSeenNewFireTutorial);
		PlayerPrefsX.SetBoolean("m_bSeenNewInfluenceTutorial", m_bSeenNewInfluenceTutorial);			
		PlayerPrefsX.SetBoolean("m_bSeenNewWeapon", m_bSeenNewWeapon);			
		
		return true;
	}

	/// <summary>
	/// Overwrites every field, arrays included, with what PlayerPrefsX returns for each key; it
	/// does not test the marker key, so calling it before any save gives whatever PlayerPrefsX
	/// returns for missing keys.
	/// </summary>
	public virtual void LoadPlayerInfo()
	{		
		m_bMusic=PlayerPrefsX.GetBoolean("m_bMusic");
		m_bSound=PlayerPrefsX.GetBoolean("m_bSound");
		m_bVoice=PlayerPrefsX.GetBoolean("m_bVoice");
		m_iProgressionLevel = PlayerPrefsX.GetInt("m_iProgressionLevel"); 
		m_iTotalHeadshots = PlayerPrefsX.GetInt("m_iTotalHeadshots");
		m_iTotalHeadshotsNoInfluence = PlayerPrefsX.GetInt("m_iTotalHeadshotsNoInfluence");
		m_iBestHeadshots = PlayerPrefsX.GetInt("m_iBestHeadshots");
		m_iBestLimitedAmmo = PlayerPrefsX.GetInt("m_iBestLimitedAmmo");	
		m_iBestInfluence = PlayerPrefsX.GetInt("m_iBestInfluence");
		m_iBestBodyParts = PlayerPrefsX.GetInt("m_iBestBodyParts");
		m_iTotalBodyParts = PlayerPrefsX.GetInt("m_iTotalBodyParts");
		m_iBestBodyPartsInARow = PlayerPrefsX.GetInt("m_iBestBodyPartsInARow");
		m_iBestHardcore = PlayerPrefsX.GetInt("m_iBestHardcore");
		m_iFarHeadshots = PlayerPrefsX.GetInt("m_iFarHeadshots");
		m_iBestGrenade = PlayerPrefsX.GetInt("m_iBestGrenade");
		m_HeadshotsScores = PlayerPrefsX.GetInts("m_HeadshotsScores");
		m_LimitedAmmoScores = PlayerPrefsX.GetInts("m_LimitedAmmoScores");
		m_InfluenceScores = PlayerPrefsX.GetInts("m_InfluenceScores");
		m_BodyPartsScores = PlayerPrefsX.GetInts("m_BodyPartsScores");	
		m_HardcoreScores = PlayerPrefsX.GetInts("m_HardcoreScores");	
		m_GrenadeScores = PlayerPrefsX.GetInts("m_GrenadeScores");
		m_completedAchievements = PlayerPrefsX.GetBooleans("m_completedAchievements");
		m_bSeenProgressionHint = PlayerPrefsX.GetBoolean("m_bSeenProgressionHint"); 	
		m_bSeenLimitedAmmoHint = PlayerPrefsX.GetBoolean("m_bSeenLimitedAmmoHint"); 	
		m_bSeenBodyPartsHint = PlayerPrefsX.GetBoolean("m_bSeenBodyPartsHint"); 	
		m_bSeenInfluenceHint = PlayerPrefsX.GetBoolean("m_bSeenInfluenceHint"); 	
		m_bSeenHardcoreHint = PlayerPrefsX.GetBoolean("m_bSeenHardcoreHint"); 
		m_bSeenHeadshotsHint = PlayerPrefsX.GetBoolean("m_bSeenHeadshotsHint"); 
		m_bSeenGrenadeHint = PlayerPrefsX.GetBoolean("m_bSeenGrenadeHint"); 	
		m_bSeenEnding = PlayerPrefsX.GetBoolean("m_bSeenEnding");
		m_bSeenRate = PlayerPrefsX.GetBoolean("m_bSeenRate");
		m_bEverSeenEnding = PlayerPrefsX.GetBoolean("m_bEverSeenEnding");
		m_bHasPreviousSpawnParams = PlayerPrefsX.GetBoolean("m_bHasPreviousSpawnParams");
		m_fSpawnDistance = PlayerPrefsX.GetFloat("m_fSpawnDistance");
		m_fWindAngle = PlayerPrefsX.GetFloat("m_fWindAngle");
		m_fWindStrength = PlayerPrefsX.GetFloat("m_fWindStrength");
		m_bSeenAimTutorial = PlayerPrefsX.GetBoolean("m_bSeenAimTutorial");
		m_bSeenFireTutorial = PlayerPrefsX.GetBoolean("m_bSeenFireTutorial");
		m_bSeenInfluenceTutorial = PlayerPrefsX.GetBoolean("m_bSeenInfluenceTutorial"); 
		m_bSeenNewAimTutorial = PlayerPrefsX.GetBoolean("m_bSeenNewAimTutorial");
		m_bSeenNewFireTutorial = PlayerPrefsX.GetBoolean("m_bSeenNewFireTutorial");
		m_bSeenNewInfluenceTutorial = PlayerPrefsX.GetBoolean("m_bSeenNewInfluenceTutorial"); 
		m_bSeenNewWeapon = PlayerPrefsX.GetBoolean("m_bSeenNewWeapon"); 				
	}

	/// <summary>
	/// Appends each source element to the end of the target; the target is not cleared, so its
	/// existing entries stay ahead of the copied ones.
	/// </summary>
	public virtual void CopyArray(Array sourceArray, Array targetArray)
	{
		for (int i=0; i<sourceArray.length; i++)
			targetArray.Add(sourceArray[i]);
	}	

	/// <summary>
	/// Writes 0 into every existing slot, or -1 when bIsAMinusOneArray is true; the length is not
	/// changed, so an empty Array stays empty.
	/// </summary>
	public virtual void InitArray(Array theArray, bool bIsACountArray, bool bIsAMinusOneArray)
	{
		for (int i=0; i<theArray.length; i++)
			theArray[i]=(bIsAMinusOneArray? -1 : 0);
	}

	/// <summary>
	/// Rebuilds the table as a set, each value a key mapped to true. Hashtable.Add throws on a
	/// repeated key, so [3, 5, 3] fails on the second 3.
	/// </summary>
	public virtual void FillHash(Array values, Hashtable hashtable)
	{
		hashtable.Clear();

		for (int i=0; i<values.length; i++)
			hashtable.Add(values[i], true);
	}

	/// <summary>
	/// Counts slots whose value converts to true; [true, 0, true] gives 2.
	/// </summary>
	public virtual int GetNbCompletedAchievements()
	{
		int nb = 0;
		for (int i=0; i<m_completedAchievements.length; i++)
			if (Boo.Lang.Runtime.RuntimeServices.ToBool(m_completedAchievements[i]))
				nb++;

		return nb;
	}

	/// <summary>
	/// Returns the number of slots, completed or not, the N in a count such as 2 of N.
	/// </summary>
	public virtual int GetNbCompletedAchievementsTotal()
	{
		return m_completedAchievements.length;
	}
}
