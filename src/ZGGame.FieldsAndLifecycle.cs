using System.Collections;
using UnityEngine;

/// <summary>
/// The Game scene's script: its fields, constants, lifecycle and the sound, zombie and option
/// helpers the other parts call. Scene references are public and filled by the engine; tuning
/// values carry working defaults; runtime state is set by the code.
/// </summary>
public partial class ZGGame : DTMonoBehaviour
{
	// States of m_iState; distinct values, never ordered.
	public const int State_Start = 0;
	public const int State_MainMenu = 1;
	public const int State_ChallengesMenu = 2;
	public const int State_InGameMenu = 3;
	public const int State_Achievements = 4;
	public const int State_Highscores = 5;
	public const int State_Results = 6;
	public const int State_Hint = 7;
	public const int State_Rate = 8;
	public const int State_NewWeaponHint = 9;
	public const int State_Confirmation = 10;
	public const int State_SheetDown = 11;
	public const int State_Searching = 12;
	public const int State_Aiming = 13;
	public const int State_CatchUp = 14;
	public const int State_InfluenceTutorial = 15;
	public const int State_BulletCam = 16;
	public const int State_KillShot = 17;
	public const int State_BackToAiming = 18;
	public const int State_SwitchWeapon = 19;

	// Game modes. They index m_GameplayParams and m_GameplayParamsBow, and every mode below
	// Mode_Grenade uses the rifle, so Mode_Grenade must stay the greatest.
	public const int Mode_Progression = 0;
	public const int Mode_HeadShots = 1;
	public const int Mode_LimitedAmmo = 2;
	public const int Mode_Influence = 3;
	public const int Mode_BodyParts = 4;
	public const int Mode_Hardcore = 5;
	public const int Mode_Grenade = 6;

	public const int Hint_Progression = 0;
	public const int Hint_Headshots = 1;
	public const int Hint_LimitedAmmo = 2;
	public const int Hint_Influence = 3;
	public const int Hint_BodyParts = 4;
	public const int Hint_Hardcore = 5;
	public const int Hint_Grenade = 6;

	// Body-part targets; these ints are the values drawn from m_Targets.
	public const int Target_Head = 0;
	public const int Target_Torso = 1;
	public const int Target_LeftArm = 2;
	public const int Target_RightArm = 3;
	public const int Target_LeftLeg = 4;
	public const int Target_RightLeg = 5;

	public const int Confirmation_NewProgression = 0;

	public const int NbProgressionLevels = 100;
	public const int NbInfluenceLevels = 10;
	public const int BulletsPerKill = 1;
	public const int BulletsPerKillPlus = 2;
	public const int GrenadesPerKill = 1;
	public const int GrenadesPerKillPlus = 2;
	public const int LimitedAmmoModeBullets = 10;
	public const int InfluenceModeBullets = 5;
	public const int BodyPartsModeBullets = 5;
	public const int HardcoreModeBullets = 3;
	public const int GrenadeModeGrenades = 5;
	public const float ZombiePosY = 0;

	// Ad service ids read by ChartboostIntro and SDFIntroMain; placeholders, no real account.
	public static string appIDAndroid = "ANDROID_APP_ID";
	public static string appSignatureAndroid = "ANDROID_APP_SIGNATURE";
	public static string appIDIOS = "IOS_APP_ID";
	public static string appSignatureIOS = "IOS_APP_SIGNATURE";
	public static string admobIOSBannerAdID = "IOS_BANNER_AD_ID";
	public static string admobAndroidBannerAdID = "ANDROID_BANNER_AD_ID";

	private static ZGGame m_Instance;

	// Scene objects.
	public Camera m_Camera;
	public Camera m_Camera2D;
	public Camera m_CameraBG;
	public GameObject m_Player;
	public GameObject m_SkyBox;
	public GameObject m_Ground;
	public GameObject m_Bullet;
	public GameObject m_GrenadeProjectile;
	public GameObject m_GrenadeLight;
	public GameObject m_BlackScreen;
	public GameObject m_LoadingLabel;
	public GameObject m_MessageBox;
	public GameObject m_RenderRoot;
	public GameObject UI;
	public GameObject m_Title;
	public GameObject m_Sheet;
	public GameObject m_SheetMainMenu;
	public GameObject m_SheetChallengesMenu;
	public GameObject m_SheetInGameMenu;
	public GameObject m_SheetAchievements;
	public GameObject m_SheetHighscores;
	public GameObject m_SheetResults;
	public GameObject m_SheetHint;
	public GameObject m_SheetRate;
	public GameObject m_SheetNewWeaponHint;
	public GameObject m_SheetConfirmation;
	public GameObject m_AimArea;
	public GameObject m_FireArea;
	public GameObject m_FireAreaFill;
	public GameObject m_InfluenceArea;
	public GameObject m_InfluenceArrow;
	public GameObject m_Crosshair;
	public GameObject m_RulerH;
	public GameObject m_RulerV;
	public GameObject m_RulerBarH;
	public GameObject m_RulerBarV;
	public GameObject m_RulerOldBarH;
	public GameObject m_RulerOldBarV;
	public Transform m_InfluenceIndicator;
	public Transform m_LabelsPanel;
	public Transform m_RulerVPanel;
	public Transform m_WeaponIndicator;
	public Transform m_WindIndicator;

	// Sprite and UI toolkit objects.
	public UIButton m_ButtonMenu;
	public UIButton m_ButtonSwitchWeapon;
	public UIManager m_UIManager;
	public EZScreenPlacement m_ScreenPlacement;
	public UIScrollList m_AchievementsList;
	public UIScrollList m_HighscoresList;
	public UIScrollList m_HighscoresModeList;
	public UIListItemContainer m_AchievementItemPrefab;
	public UIListItemContainer m_HighscoreItemPrefab;
	public UIListItemContainer m_HighscoreLocalItemPrefab;
	public PackedSprite m_LabelA;
	public PackedSprite m_LabelB;
	public PackedSprite m_DistanceLabel;
	public PackedSprite m_WindLabel;
	public PackedSprite m_TutorialLabel;
	public SpriteText m_ValueA;
	public SpriteText m_ValueB;
	public SpriteText m_DistanceText;
	public SpriteText m_WindText;
	public SpriteText m_BodyPartLabel;
	public SpriteText m_RulerValueH;
	public SpriteText m_RulerValueV;
	public SpriteText m_RulerOldValueH;
	public SpriteText m_RulerOldValueV;
	public SpriteText m_Debug;

	// Weapons, effects and the highscore controller.
	public ZGRifle m_Rifle;
	public ZGBow m_Bow;
	public ZGGrenade m_Grenade;
	public ZGFlashAnimatorExplosion m_Explosion;
	public HSController m_HSController;

	// Prefabs. Zombie prefabs alternate male and female: an even index is a male zombie, an odd one
	// a female (IsZombieMale).
	public Transform[] m_ZombiePrefabs;
	public Transform m_EffectContainer;
	public Transform m_BloodSplashPrefab;
	public Transform[] m_BloodPrefabs;
	public Transform[] m_RockPrefabs;
	public Transform[] m_DirtPlumePrefabs;
	public Transform[] m_ExplosionRockPrefabs;

	// Audio sources and clips.
	public AudioSource m_SFXSoundSource;
	public AudioSource m_VoiceSoundSource;
	public AudioSource m_ZombieSoundSource;
	public AudioSource m_MusicSoundSource;
	public AudioSource m_BulletSound;
	public AudioSource m_WindSound;
	public AudioClip m_BackToAimingSound;
	public AudioClip m_BackToAimingFastSound;
	public AudioClip m_BulletAwaySound;
	public AudioClip m_CamMoveSound;
	public AudioClip m_CatchUpSound;
	public AudioClip m_ErrorSound;
	public AudioClip m_GrenadeBounceLoudSound;
	public AudioClip m_GrenadeBounceQuietSound;
	public AudioClip m_MessageBoxSound;
	public AudioClip m_WindIndicatorSound;
	public AudioClip[] m_PaperSounds;
	public AudioClip[] m_WritingSounds;
	public AudioClip[] m_GrenadeSounds;
	public AudioClip[] m_GroundHitSounds;
	public AudioClip[] m_GroundArrowHitSounds;
	public AudioClip[] m_HeadHitSounds;
	public AudioClip[] m_FleshHitSounds;
	public AudioClip[] m_MaleZombieMoanSounds;
	public AudioClip[] m_FemaleZombieMoanSounds;
	public AudioClip[] m_MaleZombiePainSounds;
	public AudioClip[] m_FemaleZombiePainSounds;
	public AudioClip[] m_NewZombieVoices;
	public AudioClip[] m_SearchVoices;
	public AudioClip[] m_HitVoices;
	public AudioClip[] m_MissVoices;
	public AudioClip[] m_DoneVoices;
	public AudioClip[] m_RetryVoices;
	public AudioClip[] m_BodyPartsHitVoices;
	public AudioClip[] m_BodyPartsMissVoices;
	public AudioClip[] m_GrenadeHitVoices;
	public AudioClip[] m_GrenadeMissVoices;
	public AudioClip[] m_GrenadeThrowGrunts;

	// Build settings: the Amazon store build, and a touch build (aim on the left half of the
	// screen, fire on the right).
	public bool IsAmazonVersion;
	public bool m_bIsTouch;

	// Ballistics per mode (rifle and bow) and for the grenade.
	public GameplayParams[] m_GameplayParams = new GameplayParams[] {
		NewGameplayParams(30, 400, 10, 20, new Vector3(1500, 1500, 7500), 7500),
		NewGameplayParams(30, 400, 10, 20, new Vector3(1500, 1500, 7500), 7500),
		NewGameplayParams(30, 400, 10, 20, new Vector3(1500, 1500, 7500), 7500),
		NewGameplayParams(30, 400, 10, 60, new Vector3(1500, 1500, 7500), 7500),
		NewGameplayParams(20, 150, 5, 20, new Vector3(1500, 1500, 7500), 7500),
		NewGameplayParams(30, 400, 10, 20, new Vector3(1500, 1500, 7500), 7500),
		NewGameplayParams(30, 400, 10, 20, new Vector3(1500, 1500, 7500), 7500)
	};
	public GameplayParams[] m_GameplayParamsBow = new GameplayParams[] {
		NewGameplayParams(20, 250, 10, 20, new Vector3(1000, 1000, 5000), 2500),
		NewGameplayParams(20, 250, 10, 20, new Vector3(1000, 1000, 5000), 2500),
		NewGameplayParams(20, 250, 10, 20, new Vector3(1000, 1000, 5000), 2500),
		NewGameplayParams(20, 250, 10, 60, new Vector3(1000, 1000, 5000), 2500),
		NewGameplayParams(20, 150, 5, 20, new Vector3(1000, 1000, 5000), 2500),
		NewGameplayParams(20, 250, 10, 20, new Vector3(1000, 1000, 5000), 2500),
		NewGameplayParams(20, 250, 10, 20, new Vector3(1000, 1000, 5000), 2500)
	};
	public GameplayParams m_GameplayParamsGrenade = NewGameplayParams(10, 30, 5, 10, new Vector3(400, 600, 1000), 400);

	// Tuning. FOVs in degrees, distances in world units; m_fGunDownPos, m_fMaxAiming*,
	// m_fAimAreaPos* and m_fMaxTouch* are screen pixels.
	public float m_fBaseFOV = 45;
	public float m_fAimFOV = 25;
	public float m_fClosestZoomFOV = 30;
	public float m_fFarthestZoomFOV = 5;
	public float m_fBulletRotationSpeed = 720;
	public float m_fBulletScale = 1;
	public Vector3 m_vBulletPos = new Vector3(0, 1.7f, 0);
	public Vector3 m_vBulletCamOffset = new Vector3(0, 0.2f, -1.5f);
	public Vector3 m_vCameraNoise = new Vector3(1, 1, 0);
	public Vector3 m_vCameraNoiseSpeed = new Vector3(1, 1, 0);
	public float m_fGrenadeDistanceClose = 3;
	public float m_fGrenadeDistanceFar = 6;
	public float m_fMinVaryingWindAngleSpeed = 0.05f;
	public float m_fMaxVaryingWindAngleSpeed = 0.5f;
	public float m_fMinVaryingWindStrengthSpeed = 0.1f;
	public float m_fMaxVaryingWindStrengthSpeed = 1;
	public float m_fIntersticialDelay = 180;
	public float m_fGunDownPos = 150;
	public float m_fMaxAimingX = 300;
	public float m_fMaxAimingY = 200;
	public float m_fAimAreaPosX = 150;
	public float m_fAimAreaPosY = 150;
	public float m_fMaxTouchAimingX = 100;
	public float m_fMaxTouchAimingY = 100;
	public float m_fMaxTouchFireX = 100;
	public float m_fMaxTouchFireY = 100;

	// HUD layout in world units of the 2D camera, and the scale factors of the screen.
	public float m_fInchRatio = 1;
	public float m_fScreenRatioH = 1;
	public float m_fScreenRatioV = 1;
	public float m_fRulerBarHRange = 5;
	public float m_fRulerBarYRange = 5;
	public float m_fDistancePosX = -12;
	public float m_fDistanceLabelPosY = 8;
	public float m_fDistanceValuePosY = 7;
	public float m_fDistanceValueOffsetY = -1;
	public float m_fWindPosX = -8;
	public float m_fWindLabelPosY = 8;
	public float m_fWindValuePosY = 7;
	public float m_fWindIndicatorPosY = 5.5f;
	public float m_fWindLabelOffsetY = -3;
	public float m_fWindValueOffsetY = -4;
	public float m_fWindIndicatorOffsetY = -5.5f;

	// Runtime objects, set by the code only.
	protected ZGPlayerInfo m_PlayerInfo;
	protected ZGGameInfo m_GameInfo;
	protected ZGWeapon m_Weapon;
	protected ZGWeapon m_PreGrenadeWeapon;
	protected ZGFlashAnimatorZombie m_Zombie;
	protected ZGFlashAnimatorZombie m_LastZombie;
	protected RandomHat m_Targets;
	protected RandomHat m_ZombiePrefabsHat;
	protected int m_iZombieIndex;

	// Runtime state.
	public UnityScript.Lang.Array m_Collisions = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array m_LeftTouches = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array m_RightTouches = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array m_MessageBoxes = new UnityScript.Lang.Array();
	public int m_iState;
	public int m_iPreviousState;
	public int m_iMode;
	public int m_iHint;
	public int m_iConfirmation;
	public int m_iTarget;
	public int m_iTutorial = -1;
	public int m_iLabelAFrame = -1;
	public int m_iLabelBFrame = -1;
	public int m_iBullets;
	public int m_iZombies;
	public int m_iZombiesInARow;
	public bool m_iMissedAShot;
	public int m_iInfluenceLevel;
	public int m_iGrenadeBounce;
	public int m_iHighscoreMode;
	public int m_iIntersticialKills;
	public bool m_bIsTablet;
	public bool m_bWaitForSearchZombie;
	public bool m_bChargingWeapon;
	public bool m_bFollowingBullet;
	public bool m_bBulletCollided;
	public bool m_bGrenadeExploded;
	public bool m_bDoCameraNoise;
	public bool m_bInfluenceIndicatorVisible;
	public bool m_bUsedInfluence;
	public bool m_bZombieHit;
	public bool m_bZombieTouched;
	public bool m_bZombieKilled;
	public bool m_bFirstZombie;
	public bool m_bFirstGameModeZombie;
	public bool m_bFirstBodyPartsHit;
	public bool m_bForceMissVoice;
	public bool m_bForceSearchVoice;
	public bool m_bHitTorso;
	public bool m_bHitLeftArm;
	public bool m_bHitRightArm;
	public bool m_bHitLeftLeg;
	public bool m_bHitRightLeg;
	public bool m_bWasLimitedAmmoUnlocked;
	public bool m_bWasBodyPartsUnlocked;
	public bool m_bWasInfluenceUnlocked;
	public bool m_bWasHardcoreUnlocked;
	public bool m_bWasHeadshotsUnlocked;
	public bool m_bWasGrenadeUnlocked;
	public bool m_bSeenLimitedAmmoHint;
	public bool m_bSeenBodyPartsHint;
	public bool m_bSeenInfluenceHint;
	public bool m_bSeenHardcoreHint;
	public bool m_bSeenHeadshotsHint;
	public bool m_bSeenGrenadeHint;
	public bool m_bCheckNewLocalHighscore;
	public bool m_bHighscoreListReady;
	public bool m_bHighscoresMenu;
	public bool m_bHighscoreModeLocal;
	public bool m_bDirectOnlineScore;
	public bool m_bScorePosted;
	public bool m_bDisplayIntersticial;
	public bool m_bDisplayMenuIntersticial;
	public bool m_bChartboostOutro;
	public float m_fAimX;
	public float m_fAimY;
	public float m_fFireTime;
	public float m_fBulletTime;
	public float m_fBulletAngle;
	public float m_fGrenadeTimer;
	public float m_fGrenadeBounceTime;
	public float m_fSpawnAngle;
	public float m_fSpawnDistance;
	public float m_fMinSpawnDistance;
	public float m_fMaxSpawnDistance;
	public float m_fMinWindStrength;
	public float m_fMaxWindStrength;
	public float m_fWindStrength;
	public float m_fWindAngle;
	public float m_fLastWindAngle;
	public float m_fWindStrengthRatio;
	public float m_fVaryingWindAngleSpeed;
	public float m_fVaryingWindAngleValue;
	public float m_fVaryingWindStrengthSpeed;
	public float m_fVaryingWindStrengthValue;
	public float m_fInfluenceStrength;
	public float m_fInfluenceCloseBonus;
	public float m_fGravity;
	public float m_fCamNoiseValue;
	public float m_fCamNoiseStrength;
	public float m_fIntersticialTimer;
	public Vector3 m_vBulletImpulse;
	public Vector3 m_vBulletImpulseMin;
	public Vector3 m_vCameraPos;
	public Vector3 m_vNewPos;
	public Vector3 m_vPressPos;
	public Vector3 m_vAimPos;
	public Vector3 m_vWind;
	public Quaternion m_qBaseCamRot;

	/// <summary>
	/// One default set of ballistics: the spawn distance range, wind up to fMaxWind, the steering
	/// strength and the launch force at full charge, whose forward part falls to fMinImpulseZ with
	/// no charge. Forces act on the projectile's rigidbody.
	/// </summary>
	private static GameplayParams NewGameplayParams(float fMinDistance, float fMaxDistance, float fMaxWind, float fInfluence, Vector3 vImpulse, float fMinImpulseZ)
	{
		GameplayParams @params = new GameplayParams();
		@params.m_fMinSpawnDistance = fMinDistance;
		@params.m_fMaxSpawnDistance = fMaxDistance;
		@params.m_fMinWindStrength = 0;
		@params.m_fMaxWindStrength = fMaxWind;
		@params.m_fInfluenceStrength = fInfluence;
		@params.m_fInfluenceCloseBonus = 1;
		@params.m_fGravity = -9.81f;
		@params.m_fWindStrengthRatio = 0.5f;
		@params.m_vBulletImpulse = vImpulse;
		@params.m_vBulletImpulseMin = new Vector3(vImpulse.x, vImpulse.y, fMinImpulseZ);
		return @params;
	}

	/// <summary>
	/// Null until the Game scene's ZGGame has run Awake.
	/// </summary>
	public static ZGGame GetInstance()
	{
		return m_Instance;
	}

	/// <summary>
	/// Set-up that needs no scene object: the instance, the saved player info, the texts and the
	/// body-part targets.
	/// </summary>
	public virtual void Awake()
	{
		m_Instance = this;
		m_PlayerInfo = ZGPlayerInfo.GetInstance();
		m_PlayerInfo.LoadPlayerInfo();
		m_GameInfo = ZGGameInfo.GetInstance();
		m_Targets = ScriptableObject.CreateInstance(typeof(RandomHat)) as RandomHat;
		m_Targets.AddValue(Target_Head);
		m_Targets.AddValue(Target_Torso);
		m_Targets.AddValue(Target_LeftArm);
		m_Targets.AddValue(Target_RightArm);
		m_Targets.AddValue(Target_LeftLeg);
		m_Targets.AddValue(Target_RightLeg);
	}

	/// <summary>
	/// Set-up that reads the scene, then the start-up sequence (StartUpGenerator).
	/// </summary>
	public virtual IEnumerator Start()
	{
		m_vCameraPos = m_Camera.transform.position;
		// Only a touch device can be a tablet.
		m_bIsTablet = m_bIsTouch && isTablet();
		m_ZombiePrefabsHat = ScriptableObject.CreateInstance(typeof(RandomHat)) as RandomHat;
		for (int i = 0; i < m_ZombiePrefabs.Length; i++)
		{
			m_ZombiePrefabsHat.AddValue(i);
		}
		SetLocalization();
		UpdateLocalization();
		return new StartUpGenerator(this).GetEnumerator();
	}

	public virtual void Update()
	{
		UpdateState();
		UpdateMessageBox();
		if (m_Collisions.length > 0)
		{
			StartCoroutine_Auto(HandleCollisions());
		}
		m_fIntersticialTimer += Time.deltaTime;
		// The menu interstitial that DoOnMenu asked for is shown once it is cached; its callbacks
		// then unlock the input.
		if (m_bDisplayMenuIntersticial && Chartboost.hasCachedInterstitial("default"))
		{
			AdMob.destroyBanner();
			Chartboost.showInterstitial("default");
		}
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			StartChartboostOutro();
		}
	}

	public virtual void FixedUpdate()
	{
		UpdatePhysicState();
	}

	/// <summary>
	/// Plays the clip over any other sound effect, when the sound option is on.
	/// </summary>
	public virtual void PlaySFXSound(AudioClip clip)
	{
		if (m_PlayerInfo.m_bSound && clip)
		{
			m_SFXSoundSource.PlayOneShot(clip);
		}
	}

	public virtual void PlaySFXSound(AudioClip[] clips)
	{
		PlaySFXSound(clips[Maths.RandomInt(clips.Length)]);
	}

	/// <summary>
	/// Plays one clip of the set on the voice source, when the voice option is on. The chosen clip
	/// is returned even with voices off, since callers wait for its length.
	/// </summary>
	public virtual AudioClip PlayVoiceSound(AudioClip[] clips)
	{
		AudioClip clip = clips[Maths.RandomInt(clips.Length)];
		if (m_PlayerInfo.m_bVoice)
		{
			m_VoiceSoundSource.clip = clip;
			m_VoiceSoundSource.Play();
		}
		return clip;
	}

	/// <summary>
	/// Plays one clip of the set on the zombie's own source, which StopZombieVoice silences.
	/// </summary>
	public virtual void PlayZombieSound(AudioClip[] clips)
	{
		if (m_PlayerInfo.m_bSound)
		{
			m_ZombieSoundSource.clip = clips[Maths.RandomInt(clips.Length)];
			m_ZombieSoundSource.Play();
		}
	}

	public virtual void StopZombieVoice()
	{
		m_ZombieSoundSource.Stop();
	}

	/// <summary>
	/// Every caller passes m_Zombie, whose prefab index LoadZombie kept.
	/// </summary>
	public virtual bool IsZombieMale(ZGFlashAnimatorZombie zombie)
	{
		return m_iZombieIndex % 2 == 0;
	}

	/// <summary>
	/// Makes a new, active zombie from prefab iIndex. The previous one stays until
	/// UnloadLastZombie.
	/// </summary>
	public virtual ZGFlashAnimatorZombie LoadZombie(int iIndex)
	{
		m_iZombieIndex = iIndex;
		Transform zombie = (Transform)Instantiate(m_ZombiePrefabs[iIndex]);
		zombie.gameObject.SetActive(true);
		return zombie.GetComponent(typeof(ZGFlashAnimatorZombie)) as ZGFlashAnimatorZombie;
	}

	public virtual void UnloadLastZombie()
	{
		if (m_LastZombie)
		{
			Destroy(m_LastZombie.gameObject);
		}
		m_LastZombie = null;
	}

	public virtual void PlayAnimation(ZGFlashAnimatorZombie zombie, string szAnim)
	{
		zombie.PlayAnim(szAnim);
	}

	public virtual void PlayIdleAnimation(ZGFlashAnimatorZombie zombie)
	{
		zombie.PlayAnim(ZGFlashAnimatorZombie.Anim_Idle);
	}

	public virtual void SavePlayerInfo()
	{
		m_PlayerInfo.SavePlayerInfo();
		PlayerPrefs.Save();
	}

	public virtual void ToggleMusic()
	{
		m_PlayerInfo.m_bMusic = !m_PlayerInfo.m_bMusic;
		ApplyOptions();
		SavePlayerInfo();
	}

	public virtual void ToggleSound()
	{
		m_PlayerInfo.m_bSound = !m_PlayerInfo.m_bSound;
		ApplyOptions();
		SavePlayerInfo();
	}

	public virtual void ToggleVoices()
	{
		m_PlayerInfo.m_bVoice = !m_PlayerInfo.m_bVoice;
		ApplyOptions();
		SavePlayerInfo();
	}

	/// <summary>
	/// Starts or stops the music, mutes the effects source (the paper and writing sounds play on it
	/// directly) and cuts a voice line when voices are off.
	/// </summary>
	public virtual void ApplyOptions()
	{
		if (!m_PlayerInfo.m_bMusic)
		{
			m_MusicSoundSource.Stop();
		}
		else if (!m_MusicSoundSource.isPlaying)
		{
			m_MusicSoundSource.Play();
		}
		m_SFXSoundSource.volume = m_PlayerInfo.m_bSound ? 1 : 0;
		if (!m_PlayerInfo.m_bVoice)
		{
			m_VoiceSoundSource.Stop();
		}
	}

	/// <summary>
	/// Shows the black screen at alpha fAlpha and fades it out over fTime seconds, then hides it.
	/// </summary>
	public virtual void DoFlash(float fAlpha, float fTime)
	{
		m_BlackScreen.SetActive(true);
		Color color = m_BlackScreen.renderer.material.color;
		color.a = fAlpha;
		m_BlackScreen.renderer.material.color = color;
		iTween.FadeTo(m_BlackScreen, iTween.Hash("alpha", 0, "time", fTime, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "OnFlashDone"));
	}

	public virtual void OnFlashDone()
	{
		m_BlackScreen.SetActive(false);
	}
}
