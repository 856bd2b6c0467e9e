// Stand-in for UnityEngine.Renderer (draws an object with a material).
namespace UnityEngine
{
    public class Renderer : Component
    {
        Material m_SharedMaterial;
        Material m_Material;

        public Material sharedMaterial
        {
            get
            {
                if (m_SharedMaterial == null) m_SharedMaterial = new Material { name = "Default-Material" };
                return m_SharedMaterial;
            }
        }

        // The first read makes this renderer's own copy of the shared material, named "... (Instance)".
        public Material material
        {
            get
            {
                if (m_Material == null)
                {
                    Material source = sharedMaterial;
                    m_Material = (Material)Object.Instantiate(source);
                    m_Material.name = source.name + " (Instance)";
                    m_SharedMaterial = m_Material;
                }
                return m_Material;
            }
            set
            {
                m_SharedMaterial = value;
                m_Material = null;
            }
        }
    }
}
