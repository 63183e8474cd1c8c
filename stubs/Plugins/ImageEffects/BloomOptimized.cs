// Stand-in for Unity Standard Assets' UnityStandardAssets.ImageEffects.BloomOptimized (image effect): its settings only, nothing is drawn.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class BloomOptimized : MonoBehaviour
    {
        public float threshold = 0.25f;
        public float intensity = 0.75f;
        public float blurSize = 1f;
        public Shader fastBloomShader;
    }
}
