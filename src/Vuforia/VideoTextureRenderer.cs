/*
 * Concrete video texture renderer; all behaviour comes from VideoTextureRendererAbstractBehaviour.
 */
using UnityEngine;

namespace Vuforia
{
    public class VideoTextureRenderer : VideoTextureRendererAbstractBehaviour
    {
    }
}
