/*
 * Builds a timeline of DTFlashAnimationTrack2 tracks from text data, following the same scheme as
 * the first format but with a wider snapshot. The first array item is the duration, and each later
 * item is one track whose keyframes are separated by '|' and whose fields are separated by ','.
 * Tracks and keyframes from an earlier load are destroyed before the new ones are created.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class DTFlashAnimation2 : ScriptableObject
{
    public float m_fDuration;
    public UnityScript.Lang.Array m_Tracks; // type: DTFlashAnimationTrack2

    public DTFlashAnimation2()
    {
        m_Tracks = new UnityScript.Lang.Array();
    }

    public virtual void LoadData(UnityScript.Lang.Array trackDatas)
    {
        int i;
        int j;
        // clear old track data
        for (i = 0; i < m_Tracks.length; i++)
        {
            DTFlashAnimationTrack2 track = m_Tracks[i] as DTFlashAnimationTrack2;
            for (j = 0; j < track.m_KeyFrames.length; j++)
            {
                DTFlashAnimationKeyFrame2 keyFrame = (DTFlashAnimationKeyFrame2) track.m_KeyFrames[j];
                Destroy(keyFrame);
            }
            Destroy(track);
        }
        // Keyframes and tracks are destroyed before the list is cleared; clearing alone would
        // leave those ScriptableObject instances alive.
        m_Tracks.Clear();
        
        m_fDuration = System.Convert.ToSingle(trackDatas[0]);
        for (i = 1; i < trackDatas.length; i++)
        {
            DTFlashAnimationTrack2 track = (DTFlashAnimationTrack2) ScriptableObject.CreateInstance(typeof(DTFlashAnimationTrack2));
            string strKeys = (string) trackDatas[i];
            // Example: "0,arm,0,0,1,2,0,1,1,1,1,1,hit" has thirteen fields, so it gives a
            // twelve-field snapshot followed by the event "hit".
            string[] keyDatas = strKeys.Split(new char[]{'|'});
            for (j = 0; j < keyDatas.Length; j++)
            {
                DTFlashAnimationKeyFrame2 keyFrame = (DTFlashAnimationKeyFrame2) ScriptableObject.CreateInstance(typeof(DTFlashAnimationKeyFrame2));
                string strEntries = keyDatas[j];
                string[] entries = strEntries.Split(new char[]{','});
                int entryCount = entries.Length;
                int iEntry = 0;
                // The time is always read; with eleven or fewer fields, everything after the time
                // is treated as events.
                keyFrame.m_fTime = UnityBuiltins.parseFloat(entries[iEntry++]);
                
                // only load additional info if abailabe 
                if( iEntry < entryCount )
                {
                    // A snapshot line holds all twelve fields; a shorter line holds only events.
                    if( entryCount>11 ) // read snapshot part if available
                    {
                        keyFrame.m_szObjectName = entries[iEntry++];
                        keyFrame.m_fTransformX = UnityBuiltins.parseFloat(entries[iEntry++]);
                        keyFrame.m_fTransformY = UnityBuiltins.parseFloat(entries[iEntry++]);
                        keyFrame.m_fPosX = UnityBuiltins.parseFloat(entries[iEntry++]);
                        keyFrame.m_fPosY = UnityBuiltins.parseFloat(entries[iEntry++]);
                        keyFrame.m_fRot = UnityBuiltins.parseFloat(entries[iEntry++]);
                        keyFrame.m_fScaleX = UnityBuiltins.parseFloat(entries[iEntry++]);    
                        keyFrame.m_fScaleY = UnityBuiltins.parseFloat(entries[iEntry++]);
                        keyFrame.m_fAlpha = UnityBuiltins.parseFloat(entries[iEntry++]);
                        keyFrame.m_fBrightness = UnityBuiltins.parseFloat(entries[iEntry++]);	
                        // Any nonzero number turns tweening on: "1" and "0.5" both give true, and
                        // only zero gives false.
                        keyFrame.m_bTween = UnityBuiltins.parseFloat(entries[iEntry++]) != 0;	
                    }
                    
                    // read event info
                    if( iEntry<entryCount )
                    {
                        // A piece of exactly twelve fields has no events left over, so m_Events
                        // stays null.
                        keyFrame.m_Events = new UnityScript.Lang.Array();
                        for( ; iEntry<entryCount; iEntry++ )
                        {
                            string szEntry = entries[iEntry];
                            keyFrame.m_Events.Add( szEntry );
                        }
                    }
                }
                
                track.m_KeyFrames.Add(keyFrame);
            }
            m_Tracks.Add(track);
        }
    }
}
