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
        // The most recent Awake wins. An earlier instance is not destroyed and stays alive because
        // of DontDestroyOnLoad.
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
