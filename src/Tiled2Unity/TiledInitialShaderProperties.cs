/*
 * On Awake, sets the material's _Color to white with InitialOpacity as its alpha.
 */
using UnityEngine;

namespace Tiled2Unity
{
    public class TiledInitialShaderProperties : MonoBehaviour
    {
        [Range(0.0f, 1.0f)]
        public float InitialOpacity = 1f;

        void Awake()
        {
            // Get our meshrenderer
            var meshRenderer = this.gameObject.GetComponent<MeshRenderer>();

            // Set initial color and opacity
            if (this.InitialOpacity != 1.0f && meshRenderer.material.HasProperty("_Color"))
            {
                // The change is skipped at full opacity or when the shader has no _Color. Reading
                // .material gives this renderer its own material copy.
                meshRenderer.material.SetColor("_Color", new Color(1f, 1f, 1f, this.InitialOpacity));
            }
        }
    }
}
