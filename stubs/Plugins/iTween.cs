// Stand-in for iTween (the asset-store tweening plug-in): MoveTo along a path given in a Hashtable, with Stop/Pause/Resume; the tween is a component on the moved object and advances in its Update.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	// HomeCrabBase 的缓动字段没有视图设置，只会是默认值 easeInQuad
	public enum EaseType
	{
		easeInQuad,
	}

	public enum LoopType
	{
		none,
		loop,
		pingPong,
	}

	// 看向前方路径点的提前量（路径百分比）
	private const float LookAhead = 0.05f;

	private Hashtable mArgs;
	private Vector3[] mControl;       // Catmull-Rom 控制点（首尾各多一个）
	/// <summary>
	/// The default here is easeInQuad, while iTween's default ease is easeOutExpo.
	/// </summary>
	private EaseType mEaseType = EaseType.easeInQuad;
	private LoopType mLoopType = LoopType.none;
	private float mTime = 1f;
	private float mDelay;
	private float mRunningTime;
	private bool mStarted;
	private bool mReverse;
	private bool mIsPaused;

	/// <summary>
	/// 沿 args["path"] 的点移动 target。参数（键不分大小写）：path, time, speed（优先于 time）, delay,
	/// easetype, looptype, orienttopath, movetopath（默认 true：先从当前位置走到路径起点）, onstart（延迟结束时对 target 发送的消息）
	/// </summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		Hashtable clean = new Hashtable();
		foreach (DictionaryEntry entry in args)
		{
			clean[entry.Key.ToString().ToLower()] = entry.Value;
		}
		iTween tween = target.AddComponent<iTween>();
		tween.mArgs = clean;
		if (clean.Contains("easetype"))
		{
			tween.mEaseType = (EaseType)clean["easetype"];
		}
		if (clean.Contains("looptype"))
		{
			tween.mLoopType = (LoopType)clean["looptype"];
		}
		if (clean.Contains("time"))
		{
			tween.mTime = System.Convert.ToSingle(clean["time"]);
		}
		if (clean.Contains("delay"))
		{
			tween.mDelay = System.Convert.ToSingle(clean["delay"]);
		}
	}

	// 停止并移除 target 上的全部 iTween
	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
		{
			tween.enabled = false;
			Destroy(tween);
		}
	}

	public static void Pause(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
		{
			tween.mIsPaused = true;
		}
	}

	public static void Resume(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
		{
			tween.mIsPaused = false;
		}
	}

	void Update()
	{
		if (mIsPaused || mArgs == null)
		{
			return;
		}
		if (mDelay > 0f)
		{
			// Uses scaled time only. The "ignoretimescale" argument is not read, unlike in iTween.
			mDelay -= Time.deltaTime;
			return;
		}
		if (!mStarted)
		{
			TweenStart();
		}
		mRunningTime += Time.deltaTime;
		float percentage = mTime > 0f ? Mathf.Clamp01(mRunningTime / mTime) : 1f;
		Apply(percentage);
		if (percentage >= 1f)
		{
			TweenLoop();
		}
	}

	private void TweenStart()
	{
		mStarted = true;
		List<Vector3> points = new List<Vector3>((Vector3[])mArgs["path"]);
		bool moveToPath = !mArgs.Contains("movetopath") || (bool)mArgs["movetopath"];
		if (moveToPath && transform.position != points[0])
		{
			points.Insert(0, transform.position);
		}
		if (points.Count == 1)
		{
			points.Add(points[0]);
		}
		mControl = new Vector3[points.Count + 2];
		for (int i = 0; i < points.Count; i++)
		{
			mControl[i + 1] = points[i];
		}
		mControl[0] = points[0] + (points[0] - points[1]);
		int last = points.Count - 1;
		mControl[mControl.Length - 1] = points[last] + (points[last] - points[last - 1]);
		if (mArgs.Contains("speed"))
		{
			float speed = System.Convert.ToSingle(mArgs["speed"]);
			mTime = speed > 0f ? PathLength() / speed : 0f;
		}
		if (mArgs.Contains("onstart"))
		{
			gameObject.SendMessage((string)mArgs["onstart"], SendMessageOptions.DontRequireReceiver);
		}
	}

	private void Apply(float percentage)
	{
		float t = mReverse ? 1f - percentage : percentage;
		float eased = Ease(mEaseType, t);
		transform.position = Interp(eased);
		if (mArgs.Contains("orienttopath") && (bool)mArgs["orienttopath"])
		{
			float ahead = Ease(mEaseType, Mathf.Clamp01(mReverse ? t - LookAhead : t + LookAhead));
			Vector3 lookPos = Interp(ahead);
			if (lookPos != transform.position)
			{
				transform.LookAt(lookPos);
			}
		}
	}

	private void TweenLoop()
	{
		switch (mLoopType)
		{
			case LoopType.none:
				Destroy(this);
				mArgs = null;
				break;
			case LoopType.loop:
				mRunningTime = 0f;
				Apply(0f);
				break;
			case LoopType.pingPong:
				mRunningTime = 0f;
				mReverse = !mReverse;
				break;
		}
	}

	// 路径上百分比 t 处的点（Catmull-Rom 样条，经过每个路径点）
	private Vector3 Interp(float t)
	{
		int numSections = mControl.Length - 3;
		int currPt = Mathf.Min(Mathf.FloorToInt(t * numSections), numSections - 1);
		float u = t * numSections - currPt;
		Vector3 a = mControl[currPt];
		Vector3 b = mControl[currPt + 1];
		Vector3 c = mControl[currPt + 2];
		Vector3 d = mControl[currPt + 3];
		return 0.5f * ((-a + 3f * b - 3f * c + d) * (u * u * u) + (2f * a - 5f * b + 4f * c - d) * (u * u) + (-a + c) * u) + b;
	}

	private float PathLength()
	{
		float length = 0f;
		int samples = (mControl.Length - 3) * 20;
		Vector3 prev = Interp(0f);
		for (int i = 1; i <= samples; i++)
		{
			Vector3 p = Interp((float)i / samples);
			length += Vector3.Distance(prev, p);
			prev = p;
		}
		return length;
	}

	// 缓动：t 从 0 到 1，返回 0 到 1 之间的进度（easeInQuad）
	private static float Ease(EaseType type, float t)
	{
		// Every ease type gives t*t in this stub, whereas iTween applies the curve the type names.
		return t * t;
	}
}
