/*
 * Builds a timeline of keyframed tracks from text data. LoadData takes an array whose first item
 * is the duration and whose later items are each one track string. It first destroys the tracks
 * and keyframes from any earlier load, then creates one DTFlashAnimationTrack per string and one
 * DTFlashAnimationKeyFrame per '|'-separated piece. Each piece is split on ',' into a time, an
 * optional pose snapshot and optional event strings.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class DTFlashAnimation : ScriptableObject
{
    public float m_fDuration;
    public UnityScript.Lang.Array m_Tracks; // type: DTFlashAnimationTrack

    public DTFlashAnimation()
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
            DTFlashAnimationTrack track = m_Tracks[i] as DTFlashAnimationTrack;
            for (j = 0; j < track.m_KeyFrames.length; j++)
            {
                DTFlashAnimationKeyFrame keyFrame = (DTFlashAnimationKeyFrame) track.m_KeyFrames[j];
                // Keyframes and tracks are ScriptableObject instances, so each is destroyed before
                // the list is cleared; without this a reload would leave the earlier instances
                // alive.
                Destroy(keyFrame);
            }
            Destroy(track);
        }
        m_Tracks.Clear();
        
        // Item zero holds the duration, so track strings start at index one.
        m_fDuration = System.Convert.ToSingle(trackDatas[0]);
        for (i = 1; i < trackDatas.length; i++)
        {
            DTFlashAnimationTrack track = (DTFlashAnimationTrack) ScriptableObject.CreateInstance(typeof(DTFlashAnimationTrack));
            string strKeys = (string) trackDatas[i];
            // Example: "0,arm,1,2,0,1,1,1|0.5,hit" gives two keyframes: a full snapshot, then a
            // time plus the event "hit".
            string[] keyDatas = strKeys.Split(new char[]{'|'});
            for (j = 0; j < keyDatas.Length; j++)
            {
                DTFlashAnimationKeyFrame keyFrame = (DTFlashAnimationKeyFrame) ScriptableObject.CreateInstance(typeof(DTFlashAnimationKeyFrame));
                string strEntries = keyDatas[j];
                string[] entries = strEntries.Split(new char[]{','});
                int entryCount = entries.Length;
                int iEntry = 0;
                // The time is always read, so a piece holding only a time gives a keyframe with an
                // empty name, zero pose values and null m_Events.
                keyFrame.m_fTime = UnityBuiltins.parseFloat(entries[iEntry++]);

                // only load additional info if abailabe 
                if( iEntry < entryCount )
                {
                    // A snapshot needs name, x, y, rotation, scale x, scale y and alpha after the
                    // time, eight fields in all; a shorter line holds only events.
                    if( entryCount>7 ) // read snapshot part if available
                    {
                        keyFrame.m_szObjectName = entries[iEntry++];
                        // "zzz_" is replaced before "z_" because the other order would turn
                        // "zzz_1" into "zzzombie_1".
                        keyFrame.m_szObjectName = keyFrame.m_szObjectName.Replace("zzz_", "zombie_"); // change old way of writing zombie_1
                        keyFrame.m_szObjectName = keyFrame.m_szObjectName.Replace("z_", "zombie_"); // change old way of writing zombie_2

                        keyFrame.m_fPosX = UnityBuiltins.parseFloat(entries[iEntry++]);
                        keyFrame.m_fPosY = UnityBuiltins.parseFloat(entries[iEntry++]);
                        keyFrame.m_fRot = UnityBuiltins.parseFloat(entries[iEntry++]);
                        keyFrame.m_fScaleX = UnityBuiltins.parseFloat(entries[iEntry++]);    
                        keyFrame.m_fScaleY = UnityBuiltins.parseFloat(entries[iEntry++]);
                        keyFrame.m_fAlpha = UnityBuiltins.parseFloat(entries[iEntry++]);
                    }

                    // read event info
                    if( iEntry<entryCount )
                    {
                        // Every field after the snapshot becomes an event string, or every field
                        // after the time when there is no snapshot; a piece of exactly eight
                        // fields leaves m_Events null.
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
