using UnityEngine;

public class CameraMohu : MonoBehaviour
{
	public Shader blurShader;
	private Material blurMat;

	public float _fSampleDist = 1f;
	private float _fSampleStrength = 0.8f;


	// Use this for initialization
	void Start ()
	{
		blurMat = new Material (blurShader);
	}
	
	void OnRenderImage (RenderTexture source, RenderTexture destination)
	{
		// A sample distance of exactly zero turns the blur off: the scene is copied through as it is.
		if (_fSampleDist == 0) {
			Graphics.Blit (source, destination);
			return;
		}

		blurMat.SetFloat("_fSampleDist", _fSampleDist);
		blurMat.SetFloat("_fSampleStrength", _fSampleStrength);
		Graphics.Blit (source, destination, blurMat);
	}
}
