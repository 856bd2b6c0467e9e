using UnityEngine;


using Boo.Lang;

/// <summary>
/// Persistent object that stays across scene loads and is reached through GetInstance.
/// </summary>
[System.Serializable]
public class BasicGame : DTMonoBehaviour 
{
    private static BasicGame    m_Instance;

    /// <summary>
    /// Returns null until some instance has run Awake.
    /// </summary>
    public static BasicGame GetInstance()
    {
        return m_Instance;
    }

    public virtual void Awake()
    {
        // The first Awake wins. A copy that comes with a later load of its scene is destroyed, so
        // only one persists because of DontDestroyOnLoad.
        if (m_Instance && m_Instance != this)
        {
            Destroy(gameObject);
            return;
        }

        m_Instance = this;
        
        DontDestroyOnLoad(gameObject);
        
        Init();
    }

    public virtual void Start()
    {
    }

    public virtual void Init()
    {
    }

    public virtual void Update()
    {
    }

    /// <summary>
    /// Sound is always reported as on.
    /// </summary>
    public virtual bool IsSoundOn()
    {
        return true;
    }
}
