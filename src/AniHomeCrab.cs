/*
 * Plays a crab's clips on the Animation found three children deep; init must be called before any
 * Play method.
 */
using UnityEngine;

public class AniHomeCrab : MonoBehaviour
{

    private Animation mAnimation;

	bool mIsJump;

	public bool pIsJump
	{
		get{return mIsJump;}
	}

	public void init ()
    {
        mAnimation = transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Animation>();

        mAnimation.Play("Idle");

	}

    public void PlayIdleAni()
    {
        mAnimation.Play("Idle");
    }

    public void PlayRightAni()
    {
        mAnimation.Play("Right");
    }

	public void PlayLeftAni()
	{
		mAnimation.Play("Right");
	}

    public void PlayJumpAni()
    {
		// Skips the call when the Jump clip is still reported playing at normalized time 1 or
		// more.
		if(mAnimation.IsPlaying("Jump") && mAnimation["Jump"].normalizedTime >= 1)
			return;

        mAnimation.Play("Jump");
    }

	// Update is called once per frame
	void Update () {
	
	}
}
