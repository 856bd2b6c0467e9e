/*
 * Plays keyframed 2D animations on a set of child parts: named track data is registered with
 * AddAnimation, loaded into one reusable DTFlashAnimation by PlayAnimFromData, then stepped each
 * Update at 30 frames per second. Awake collects the direct children of the "Parts" child into
 * parallel key and transform lists plus a name-to-part table, and parks each one off screen. Each
 * frame UpdateAnimationForward advances every track's current and next keyframe and dispatches
 * frame events. UpdateParts then matches each track's current frame to a part by name,
 * interpolates position, rotation, scale and alpha, and deactivates every part no track used. The
 * m_bAnimChanged flag ties these together: an anim started or stopped while events are dispatched
 * cuts the rest of that frame's work short.
 */
using System.Collections;

[System.Serializable]
public class DTFlashAnimator : DTMonoBehaviour 
{
	[System.NonSerialized]
	public static System.String Event_AnimEnded=	"Event_AnimEnded";
	[System.NonSerialized]
	public static System.String Event_AnimEvent=	"Event_AnimEvent";

	public float m_fFlashToUnityScale	= 1;
	public float m_fAnimationSpeed		= 1;
	public System.String m_szDefaultAnim;
	public System.Boolean m_bLoopAnim						= true;
	public System.Boolean m_bResetAnimOnActivate;
	public System.Boolean m_bIsManaged						= true;
	public float m_fNonManagedSpread						= 5;
	public System.Boolean m_b2D;
	
	[System.NonSerialized]
	public static int DrawLayerSpread = 10000;
	
	private UnityEngine.Transform	m_Parts;
	/// <summary>
	/// Maps each unique key to the part's DTFlashAnimationPart; m_AllNamedParts and m_AllParts hold
	/// the same keys and transforms at matching indices, which RemoveParts relies on.
	/// </summary>
	private System.Collections.Hashtable	m_NamedParts;
	private UnityScript.Lang.Array		m_AllParts;			// keep an array of parts in order
	private UnityScript.Lang.Array		m_AllNamedParts;	// keep an array of parts in order
	
	/// <summary>
	/// Keys claimed by tracks during the current UpdateParts call; any key missing from it gets its
	/// part deactivated.
	/// </summary>
	private System.Collections.Hashtable	m_ActiveParts;

	//Anims
	private System.Collections.Hashtable		m_Anims					= new System.Collections.Hashtable();
	private System.String				m_szCurrentAnim;

	private DTFlashAnimation				m_CurrentAnim;
	/// <summary>
	/// Playback time in seconds, scaled by m_fAnimationSpeed; m_fTime is the same time in 30 fps
	/// frames, rounded up, and is what keyframe times and m_fDuration are compared with.
	/// </summary>
	private float						m_fCummulativeTime;
	private float						m_fTime;
	/// <summary>
	/// Cleared at the start of each Update and set by PlayAnimFromData and StopAnim, so it tells
	/// whether the current anim was replaced or stopped during this frame's event dispatch.
	/// </summary>
	private System.Boolean				m_bAnimChanged;
	private System.Boolean				m_bPlaying;
	private DTFlashAnimationEvent			m_AnimEvent;
	private DTEvent						m_AnimEndedEvent;
	
	// standard
	public virtual void Awake()
	{
		// Must be found before InitAnimatedParts, which collects its children; m_CurrentAnim is
		// created once here and refilled by every PlayAnimFromData.
		m_Parts=transform.Find("Parts");
		InitAnimatedParts();
		
		m_CurrentAnim = UnityEngine.ScriptableObject.CreateInstance(typeof(DTFlashAnimation)) as DTFlashAnimation;
	}
	
	// parts
	public virtual void InitAnimatedParts()
	{
		m_NamedParts=new System.Collections.Hashtable();
		m_AllNamedParts=new UnityScript.Lang.Array();
		m_AllParts=new UnityScript.Lang.Array();
		
		AddParts(m_Parts);
		
		m_ActiveParts=new System.Collections.Hashtable();
		m_AnimEvent=new DTFlashAnimationEvent();
		m_AnimEndedEvent=new DTEvent();
		m_AnimEndedEvent.Init(Event_AnimEnded);
	}
	
	public virtual void AddParts(UnityEngine.Transform parts)
	{
		
		foreach(UnityEngine.Transform node in parts)	// only need to get 1 level down, since other levels are for animation swaps
		{
			System.String szName=node.gameObject.name;
			
			System.String szKey=szName;
			// Duplicate child names get numbered keys starting at 2: three children named Arm
			// become Arm, Arm_2 and Arm_3. UpdateParts uses the same suffix scheme to reach the
			// second and third part.
			int index=1;
			while(m_NamedParts.ContainsKey(szKey))	szKey=szName+"_"+(++index);
			
			m_NamedParts[szKey]=node.gameObject.GetComponent(typeof(DTFlashAnimationPart)) as DTFlashAnimationPart;
			m_AllNamedParts.Add(szKey);
			m_AllParts.Add(node);
			
			int iOutOfView=-9999;
			// Parks the part far off on x until a track positions it.
			node.position=new UnityEngine.Vector3(iOutOfView,node.position.y,node.position.z);
		}
		
		// make sure parts are parented
		for(int i=0;i<m_AllParts.length;i++)
		{
			UnityEngine.Transform node=m_AllParts[i] as UnityEngine.Transform;
			if(node.parent != m_Parts)	node.parent=m_Parts;
		}
	}
	
	public virtual void RemoveParts(UnityScript.Lang.Array parts, System.Boolean bDestroy)
	{
		//remove passed in objects from the animator
		for(int ip=0;ip<parts.length;ip++)
		{
			UnityEngine.Transform part=parts[ip] as UnityEngine.Transform;
			
			// Parts are matched by reference; the same index is removed from m_AllParts and
			// m_AllNamedParts to keep them aligned, and only the first match is taken.
			for(int ia=0;ia<m_AllNamedParts.length;ia++)
			{
				UnityEngine.Transform node=m_AllParts[ia] as UnityEngine.Transform;
				if(node==part)
				{
					m_AllParts.RemoveAt(ia);
					System.String szKey=m_AllNamedParts[ia] as System.String;
					m_AllNamedParts.RemoveAt(ia);
					
					m_NamedParts.Remove(szKey);
					
					if(bDestroy)
					{
						TryDestroyMaterialRecursively(part.transform);
						UnityEngine.Object.Destroy(part.gameObject);
					}
					break;
				}
			}
		}
	}
	
	// anim
	public virtual void OnEnable()
	{
		// Replays the default anim from its start each time the object is re-enabled.
		if (m_bResetAnimOnActivate)
			StartDefaultAnim();
	}
	
	// anim
	public virtual void Start()
	{
		StartDefaultAnim();	
	}
	
	public virtual void StartDefaultAnim()
	{
		// Nothing happens when the default name is empty or was never registered.
		if(m_szDefaultAnim!=string.Empty && m_Anims.ContainsKey(m_szDefaultAnim))
			PlayAnim(m_szDefaultAnim);
	}
	
	// anims
	public virtual void AddAnimation(System.String szAnimName, UnityScript.Lang.Array trackDatas)
	{
		// Hashtable.Add throws on a name that is already registered; the stored array is handed to
		// LoadData each time the anim is played.
		m_Anims.Add(szAnimName, trackDatas);
	}
	
	public virtual System.String GetCurrentAnim()
	{
		return m_szCurrentAnim;
	}
	
	public virtual void PlayAnim(System.String szName)
	{
		// Requests on an inactive object are ignored, as are names never registered.
		if(!this.gameObject.activeSelf) return;
		
		if(m_Anims.ContainsKey(szName))
		{
			UnityScript.Lang.Array trackDatas=m_Anims[szName] as UnityScript.Lang.Array; 
			PlayAnimFromData(szName, trackDatas);
		}
	}
	
	public virtual void PlayAnimFromData(System.String szName, UnityScript.Lang.Array animData)
	{
		if(!this.gameObject.activeSelf) return;
		
		m_szCurrentAnim=szName;
		
		// The order matters: ResetAnim places tracks whose first key is at frame 0,
		// TriggerInitialEvents fires those keys' events, and UpdateParts shows frame 0 at once.
		// m_bAnimChanged is set afterwards so an Update or UpdateAnimationForward already running
		// stops its remaining work for the old anim.
		m_CurrentAnim.LoadData(animData);
		m_fCummulativeTime=0;
		m_fTime=0;
		
		ResetAnim();
		
		TriggerInitialEvents();
		
		UpdateParts();
		m_bAnimChanged=true;
		m_bPlaying=true;
	}
	
	public virtual void StopAnim()
	{
		m_bPlaying=false;
		m_bAnimChanged=true;
	}
	
	public virtual void StopAnimRecursively()
	{
		StopAnimRecursively(transform);
	}
	
	/// <summary>
	/// Visits this transform and every descendant, stopping each DTFlashAnimator found, this one
	/// included.
	/// </summary>
	public virtual void StopAnimRecursively(UnityEngine.Transform transform)
	{
		DTFlashAnimator anim=transform.GetComponent(typeof(DTFlashAnimator)) as DTFlashAnimator;
		if(anim)
			anim.StopAnim();
		
		foreach (UnityEngine.Transform child in transform)
		{
			StopAnimRecursively(child);
		}
	}
	
	public virtual void ResetAnimRecursively()
	{
		ResetAnimRecursively(transform);
	}
	
	/// <summary>
	/// Same walk as StopAnimRecursively, rewinding each animator's tracks without touching its time
	/// or playing state.
	/// </summary>
	public virtual void ResetAnimRecursively(UnityEngine.Transform transform)
	{
		DTFlashAnimator anim=transform.GetComponent(typeof(DTFlashAnimator)) as DTFlashAnimator;
		if(anim)
			anim.ResetAnim();
		
		foreach (UnityEngine.Transform child in transform)
		{
			ResetAnimRecursively(child);
		}
	}
	
	/// <summary>
	/// Continues from the stored time; nothing is reset.
	/// </summary>
	public virtual void ResumeAnim()
	{
		m_bPlaying=true;
	}
	
	/// <summary>
	/// Tracks whose first key is later than frame 0 are left with index -1 and no frames;
	/// UpdateAnimationForward's init branch picks them up when m_fTime reaches that key.
	/// </summary>
	public virtual void ResetAnim()
	{
		DTFlashAnimationKeyFrame keyFrame = null;
		
		for(int i=0;i<m_CurrentAnim.m_Tracks.length;i++)
		{
			DTFlashAnimationTrack track=m_CurrentAnim.m_Tracks[i] as DTFlashAnimationTrack;
			track.m_iCurrentFrame=-1;
			track.m_CurrentFrame=null;
			track.m_NextFrame=null;
			
			if(track.m_KeyFrames.length>0)
			{
				keyFrame=track.m_KeyFrames[0] as DTFlashAnimationKeyFrame;
				
				if(keyFrame.m_fTime==0)
				{
					track.m_iCurrentFrame=0;
					track.m_CurrentFrame=keyFrame;
				}
				
				if(track.m_iCurrentFrame!=-1 && track.m_iCurrentFrame<track.m_KeyFrames.length-1)
				{
					keyFrame=track.m_KeyFrames[track.m_iCurrentFrame+1] as DTFlashAnimationKeyFrame;
					track.m_NextFrame=keyFrame;
				}
			}
		}
	}
	
	/// <summary>
	/// Needed because UpdateAnimationForward only dispatches events when a track enters a frame,
	/// and frames already set by ResetAnim are not entered again.
	/// </summary>
	public virtual void TriggerInitialEvents()
	{
		//Trigger initial events
		int iNumTracks=m_CurrentAnim.m_Tracks.length;
		for(int i=0;i<iNumTracks;i++)
		{
			DTFlashAnimationTrack track=m_CurrentAnim.m_Tracks[i] as DTFlashAnimationTrack;
			if(track.m_CurrentFrame && track.m_CurrentFrame.m_Events!=null && track.m_CurrentFrame.m_Events.length>0)
			{
				for(int iFrameEvent=0;iFrameEvent<track.m_CurrentFrame.m_Events.length;iFrameEvent++)		// can have multiple events at a frame
				{
					System.String szEvent=track.m_CurrentFrame.m_Events[iFrameEvent] as System.String;		// each string is delimited 
					DispatchAnimEvent(szEvent);
				}
			}
		}
	}
	
	public virtual void Update()
	{
		m_bAnimChanged=false;
		
		if(m_CurrentAnim && m_bPlaying){
			double fDeltaTime=UnityEngine.Time.deltaTime*m_fAnimationSpeed;
			// Example: 0.05 s of accumulated time is 1.5 frames at 30 fps, and the rounding up
			// below makes m_fTime 2.
			m_fCummulativeTime=(float)(m_fCummulativeTime+fDeltaTime);
			
			// round up to match flash timing
			m_fTime=UnityEngine.Mathf.Ceil(m_fCummulativeTime/ (1.0f/30.0f));
	
			UpdateAnimationForward();
			
			// Example with a 60 frame anim: at 2.01 s m_fTime is 61, so AnimEnded fires; when
			// looping, time drops by 2 s to 0.01 s and m_fTime to 1, and the tracks are reset and
			// advanced to that frame.
			if(m_fTime>=m_CurrentAnim.m_fDuration)
			{
				DispatchEvent(m_AnimEndedEvent);
				if(!m_bAnimChanged && m_bLoopAnim)			// if a loop started another anim, don't start this anim back up
				{
					m_fCummulativeTime-=m_CurrentAnim.m_fDuration * (1.0f/30.0f);
					m_fTime-=m_CurrentAnim.m_fDuration;
					
					ResetAnim();
					
					TriggerInitialEvents();
					
					UpdateAnimationForward();
				}
				else if(!m_bAnimChanged)	// a clip that doesn't loop stops at its end, so it ends once
				{
					// UpdateParts still runs below on this frame, so the last frame is shown once
					// before playback halts.
					m_bPlaying=false;
				}
			}
			
			if(!m_bAnimChanged)	// if update didn't finish because anim changed, don't do the rest here.  I want to do it this way so the current anim is rendered once (Update() from UpdateAnimationForward() ) before changing to a new anim
			{
				UpdateParts();
			}
		}
			
	}
	
	/// <summary>
	/// Moves each track forward to the last keyframe whose time is at or before m_fTime,
	/// dispatching the events of every key entered on the way, so a long step that skips several
	/// keys still fires each of them in order. It returns at once if a dispatched event changes the
	/// anim, leaving later tracks unadvanced.
	/// </summary>
	public virtual void UpdateAnimationForward()
	{
		int i;
		System.String szEvent="";
		
		int iNumTracks=m_CurrentAnim.m_Tracks.length;
		
		for(int itrack=0;itrack<iNumTracks;itrack++)
		{
			DTFlashAnimationTrack track=m_CurrentAnim.m_Tracks[itrack] as DTFlashAnimationTrack;
			
			// A track without a current frame is one whose first key lay after frame 0 at reset;
			// it is given that key once m_fTime reaches it.
			if(!track.m_CurrentFrame)
			{
				//init
				DTFlashAnimationKeyFrame keyFrame = track.m_KeyFrames[0] as DTFlashAnimationKeyFrame;
				if(m_fTime >= keyFrame.m_fTime)
				{
					track.m_iCurrentFrame=0;
					track.m_CurrentFrame=keyFrame;
					
					if(track.m_CurrentFrame.m_Events!=null && track.m_CurrentFrame.m_Events.length>0)
					{
						for(i=0;i<track.m_CurrentFrame.m_Events.length;i++)		// can have multiple events at a frame
						{
							szEvent=track.m_CurrentFrame.m_Events[i] as System.String;		// each string is delimited
							DispatchAnimEvent(szEvent);
							
							if(m_bAnimChanged)	// break out if anim was changed on an event
								return;
						}
					}
				}
				
				if(track.m_iCurrentFrame!=-1 && track.m_iCurrentFrame<track.m_KeyFrames.length-1)
				{	
					keyFrame = track.m_KeyFrames[track.m_iCurrentFrame+1] as DTFlashAnimationKeyFrame;
					track.m_NextFrame=keyFrame;
				}
			}

			// test for next frame on this track
			while(track.m_NextFrame && (m_fTime>=track.m_NextFrame.m_fTime))
			{
				// Each pass enters the next key and looks one key ahead; at the last key
				// m_NextFrame becomes null, which ends the loop and makes the Get methods hold the
				// last values.
				track.m_iCurrentFrame=track.m_iCurrentFrame+1;
				track.m_CurrentFrame=track.m_KeyFrames[track.m_iCurrentFrame] as DTFlashAnimationKeyFrame;
				if(track.m_iCurrentFrame<track.m_KeyFrames.length-1) 
					track.m_NextFrame=track.m_KeyFrames[track.m_iCurrentFrame+1] as DTFlashAnimationKeyFrame;
				else track.m_NextFrame=null;
				
				if(track.m_CurrentFrame.m_Events!=null && track.m_CurrentFrame.m_Events.length>0)
				{
					for(i=0;i<track.m_CurrentFrame.m_Events.length;i++)		// can have multiple events at a frame
					{
						szEvent=track.m_CurrentFrame.m_Events[i] as System.String;		// each string is delimited
						DispatchAnimEvent(szEvent);
						
						if(m_bAnimChanged)	// break out if anim was changed on an event
							return;
					}
				}
			}//while(next)
		}//for tracks
	}
	
	public virtual void UpdateParts() // applies current anim data to the current frame
	{
		// Rebuilt on every call so only parts claimed on this frame stay visible.
		m_ActiveParts.Clear();
		
		int numTracks=m_CurrentAnim.m_Tracks.length;
		for(int itrack=0;itrack<numTracks;itrack++)
		{
			DTFlashAnimationTrack track = m_CurrentAnim.m_Tracks[itrack] as DTFlashAnimationTrack;
			if(track.m_CurrentFrame && track.m_CurrentFrame.m_szObjectName!= string.Empty)
			{
				int iNameExtension=1;
				System.String szBaseKey=track.m_CurrentFrame.m_szObjectName;
				System.String szKey=szBaseKey;
				// Key lookup mirrors AddParts: if the base key is already taken by an earlier
				// track this frame, suffixes _2, _3 and so on are tried until an unused key or a
				// missing part is reached.
				DTFlashAnimationPart part=m_NamedParts[szKey] as DTFlashAnimationPart;
					
				while(part!=null && m_ActiveParts.ContainsKey(szKey))	// verify that another part in this track didn't use this key
				{
					szKey=szBaseKey+"_"+(++iNameExtension);
					part=m_NamedParts[szKey] as DTFlashAnimationPart;
				}
				if(part) 
				{
					if(!part.m_Transform)
					{
						// A part with no transform is skipped without being claimed, so the loop
						// at the end deactivates it.
						continue;
					}
					
					if(!part.gameObject.activeSelf)	part.gameObject.SetActive(true);
					
					m_ActiveParts[szKey]=part;
				
					if(m_bIsManaged)
					{
						// Earlier tracks get higher layers: with 3 tracks, track 0 gets 30000,
						// track 1 gets 20000 and track 2 gets 10000, spaced by DrawLayerSpread.
						int iDrawLayer=m_CurrentAnim.m_Tracks.length * DrawLayerSpread - itrack * DrawLayerSpread;		// spread drawlayers
						SetDrawLayerRecursively(part.m_Transform,iDrawLayer,0);		
					}
					else
					{
						// Unmanaged parts are layered by local z instead: with a spread of 5,
						// track 2 sits at z 10.
						float fLayerZ=itrack*m_fNonManagedSpread;
						part.m_Transform.localPosition=new UnityEngine.Vector3(part.m_Transform.localPosition.x,
																										part.m_Transform.localPosition.y,
																										fLayerZ);
					}
					
					// update position, rotation, scale
					UnityEngine.Vector2 vPos=GetPosition(track);
					float fRot=GetRotation(track);
					UnityEngine.Vector2 vScale=GetScale(track);
					float fAlpha=GetAlpha(track);
					
					// position
					float fPosX=vPos.x * (m_fFlashToUnityScale/1000.0f);
					// Flash coordinates are divided by 1000 and multiplied by
					// m_fFlashToUnityScale: with a scale of 1, x 500 becomes 0.5. Only x and y are
					// written, keeping the z chosen above.
					UnityEngine.Vector3 vLocalPos=part.m_Transform.localPosition;
					vLocalPos.x=fPosX;
					part.m_Transform.localPosition=vLocalPos;
					float fPosY=vPos.y * (m_fFlashToUnityScale/1000.0f);
					vLocalPos=part.m_Transform.localPosition;
					vLocalPos.y=fPosY;
					part.m_Transform.localPosition=vLocalPos;
					
					// rotation
					UnityEngine.Vector3 euler=new UnityEngine.Vector3(0,0,fRot);
					// Only the z angle is set, replacing any x and y rotation.
					UnityEngine.Quaternion localRotation=part.m_Transform.localRotation;
					localRotation.eulerAngles=euler;
					part.m_Transform.localRotation=localRotation;
					
					// scale
					float fScaleX=(vScale.x*1.0f);
					UnityEngine.Vector3 vLocalScale=part.m_Transform.localScale;
					vLocalScale.x=fScaleX;
					part.m_Transform.localScale=vLocalScale;
					float fScaleY=(vScale.y*1.0f);
					vLocalScale=part.m_Transform.localScale;
					vLocalScale.y=fScaleY;
					part.m_Transform.localScale=vLocalScale;
					
					SetAlphaRecursively(part,fAlpha);
				}
			}
		}
		
		// make sure any missed parts are off
		int numAllParts=m_AllNamedParts.length;
		// Every part no track claimed this frame is turned off, so parts appear only while some
		// track names them.
		for(int i=0;i<numAllParts;i++)
		{
			System.String szKey=m_AllNamedParts[i] as System.String;
			if(!(m_ActiveParts.ContainsKey(szKey)))
			{
				DTFlashAnimationPart part=m_NamedParts[szKey] as DTFlashAnimationPart;
				if(part.gameObject.activeSelf)	part.gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Sets the layer on a managed PackedSprite at this node, then walks the children. iDrawLayer
	/// is changed in place inside the loop, so each child's offset carries over to later siblings.
	/// In 2D mode a child's offset comes from its local z: z of -0.05 adds 5. Otherwise the depth
	/// is added: direct children of the part add 0, their children add 1 each.
	/// </summary>
	public virtual void SetDrawLayerRecursively(UnityEngine.Transform parent, int iDrawLayer, int iDepth)
	{
		// set draw layer of targetted sprite
		PackedSprite sprite=parent.GetComponent(typeof(PackedSprite)) as PackedSprite;
		if(sprite && sprite.managed && sprite.manager)
		{
			sprite.SetDrawLayer(iDrawLayer);
		}
		
		foreach (UnityEngine.Transform child in parent)
		{
			if(m_b2D)
			{
				iDrawLayer+=(int)UnityEngine.Mathf.Round(-1*child.localPosition.z * 100);
			}
			else iDrawLayer+=iDepth;
			
			SetDrawLayerRecursively(child, iDrawLayer, iDepth+1);
		}
	}
	
	/// <summary>
	/// Holds the current key's values when there is no next key or the next key names no object;
	/// otherwise blends linearly. Example: current key at frame 10, next at 20 and m_fTime 15 give
	/// t 0.5, the midpoint.
	/// </summary>
	public virtual UnityEngine.Vector2 GetPosition(DTFlashAnimationTrack track) // track
	{
		if(!track.m_NextFrame || track.m_NextFrame.m_szObjectName==string.Empty)
			return new UnityEngine.Vector2(track.m_CurrentFrame.m_fPosX, track.m_CurrentFrame.m_fPosY);
		
		float t=(m_fTime-track.m_CurrentFrame.m_fTime)/(track.m_NextFrame.m_fTime-track.m_CurrentFrame.m_fTime);
		
		UnityEngine.Vector2 vPos=new UnityEngine.Vector2((1-t)*track.m_CurrentFrame.m_fPosX + t*track.m_NextFrame.m_fPosX,
										(1-t)*track.m_CurrentFrame.m_fPosY + t*track.m_NextFrame.m_fPosY);
		return vPos;
	}
	
	/// <summary>
	/// Blends along the shorter way round: from 350 to 10 degrees DeltaAngle gives 20, so t 0.5
	/// yields 360 rather than 180.
	/// </summary>
	public virtual float GetRotation(DTFlashAnimationTrack track) // track
	{
		if(!track.m_NextFrame || track.m_NextFrame.m_szObjectName==string.Empty)
			return track.m_CurrentFrame.m_fRot;
		
		float t=(m_fTime-track.m_CurrentFrame.m_fTime)/(track.m_NextFrame.m_fTime-track.m_CurrentFrame.m_fTime);
		
		float fRot=track.m_CurrentFrame.m_fRot + t*UnityEngine.Mathf.DeltaAngle(track.m_CurrentFrame.m_fRot,track.m_NextFrame.m_fRot);
		
		return fRot;
	}
	
	/// <summary>
	/// Same hold-or-blend rule as GetPosition, applied to x and y scale.
	/// </summary>
	public virtual UnityEngine.Vector2 GetScale(DTFlashAnimationTrack track) // track
	{
		if(!track.m_NextFrame || track.m_NextFrame.m_szObjectName==string.Empty)
			return new UnityEngine.Vector2(track.m_CurrentFrame.m_fScaleX, track.m_CurrentFrame.m_fScaleY);
		
		float t=(m_fTime-track.m_CurrentFrame.m_fTime)/(track.m_NextFrame.m_fTime-track.m_CurrentFrame.m_fTime);
		
		UnityEngine.Vector2 vScale=new UnityEngine.Vector2((1-t)*track.m_CurrentFrame.m_fScaleX + t*track.m_NextFrame.m_fScaleX,
										(1-t)*track.m_CurrentFrame.m_fScaleY + t*track.m_NextFrame.m_fScaleY);
		return vScale;
	}
	
	/// <summary>
	/// Same hold-or-blend rule, applied to alpha; the result is passed to SetAlphaRecursively.
	/// </summary>
	public virtual float GetAlpha(DTFlashAnimationTrack track)
	{
		if(!track.m_NextFrame || track.m_NextFrame.m_szObjectName==string.Empty)
			return track.m_CurrentFrame.m_fAlpha;
		
		float t=(m_fTime-track.m_CurrentFrame.m_fTime)/(track.m_NextFrame.m_fTime-track.m_CurrentFrame.m_fTime);
		
		float fAlpha=(1-t)*track.m_CurrentFrame.m_fAlpha + t*track.m_NextFrame.m_fAlpha;
		
		return fAlpha;
	}
	
	/// <summary>
	/// One DTFlashAnimationEvent is reused for every dispatch, set up again with the event string
	/// each time.
	/// </summary>
	public virtual void DispatchAnimEvent(System.String szEvent)
	{
		m_AnimEvent.Init(Event_AnimEvent,szEvent);
		DispatchEvent(m_AnimEvent);
	}

    public virtual void SetAlphaRecursively(DTFlashAnimationPart partObject, float fAlpha)
    {

    }
}
