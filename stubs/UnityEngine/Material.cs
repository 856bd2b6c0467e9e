// Stand-in for UnityEngine.Material (how a renderer draws: its tint colour).
namespace UnityEngine
{
    public class Material : Object
    {
        Color m_Color = new Color(1, 1, 1, 1);

        public Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }
    }
}
