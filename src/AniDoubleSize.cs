/*
 * Shows a live camera view on a mesh. StartAni finds a named scene object, gives its
 * "Node/Camera1" camera a new screen-sized render texture, and puts that texture on the first
 * material of this object's portal mesh. Subclasses set GOName before calling the base StartAni.
 */
using UnityEngine;

public class AniDoubleSize : AniBase
{
    private const string DoubleSizeCamera="Node/Camera1";
    private const string DoubleSizeMat = "Node/EffectAnimation/set/Portalbox_test";

    protected string GOName = string.Empty;

    GameObject cameraGO;
    Camera camera1;

    Material camera1Mat;

    MeshRenderer renderMat;


    public override void StartAni()
    {
        base.StartAni();
        GameObject camera= GameObject.Find(GOName);
        camera1 = camera.transform.Find(DoubleSizeCamera).GetComponent<Camera>();
        // Releases the old texture so repeated StartAni calls don't keep the previous one
        // allocated.
        if (camera1.targetTexture != null)
        {
            camera1.targetTexture.Release();
        }
        camera1.targetTexture = new RenderTexture(Screen.width, Screen.height, 24);
        renderMat = this.transform.Find(DoubleSizeMat).GetComponent<MeshRenderer>();
        // Renderer.materials returns this renderer's own material instances, so the texture change
        // affects only this mesh.
        camera1Mat = renderMat.materials[0];
        camera1Mat.mainTexture = camera1.targetTexture;
    }


}
