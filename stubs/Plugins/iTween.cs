// Stand-in for iTween (the asset-store tweening plug-in): MoveTo along a path given in a Hashtable, with Stop/Pause/Resume; the tween is a component on the moved object and advances in its Update.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		easeInQuad, easeOutQuad, easeInOutQuad,
		easeInCubic, easeOutCubic, easeInOutCubic,
		easeInQuart, easeOutQuart, easeInOutQuart,
		easeInQuint, easeOutQuint, easeInOutQuint,
		easeInSine, easeOutSine, easeInOutSine,
		easeInExpo, easeOutExpo, easeInOutExpo,
		easeInCirc, easeOutCirc, easeInOutCirc,
		linear, spring,
		easeInBounce, easeOutBounce, easeInOutBounce,
		easeInBack, easeOutBack, easeInOutBack,
		easeInElastic, easeOutElastic, easeInOutElastic,
		punch,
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
	private EaseType mEaseType = EaseType.easeOutExpo;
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

	// 缓动：t 从 0 到 1，返回 0 到 1 之间（回弹类可略超出）的进度
	private static float Ease(EaseType type, float t)
	{
		const float s = 1.70158f;
		float p = Mathf.PI * 2f / 0.3f;
		switch (type)
		{
			case EaseType.easeInQuad: return t * t;
			case EaseType.easeOutQuad: return 1f - (1f - t) * (1f - t);
			case EaseType.easeInOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
			case EaseType.easeInCubic: return t * t * t;
			case EaseType.easeOutCubic: return 1f - Mathf.Pow(1f - t, 3f);
			case EaseType.easeInOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - Mathf.Pow(2f - 2f * t, 3f) / 2f;
			case EaseType.easeInQuart: return Mathf.Pow(t, 4f);
			case EaseType.easeOutQuart: return 1f - Mathf.Pow(1f - t, 4f);
			case EaseType.easeInOutQuart: return t < 0.5f ? 8f * Mathf.Pow(t, 4f) : 1f - Mathf.Pow(2f - 2f * t, 4f) / 2f;
			case EaseType.easeInQuint: return Mathf.Pow(t, 5f);
			case EaseType.easeOutQuint: return 1f - Mathf.Pow(1f - t, 5f);
			case EaseType.easeInOutQuint: return t < 0.5f ? 16f * Mathf.Pow(t, 5f) : 1f - Mathf.Pow(2f - 2f * t, 5f) / 2f;
			case EaseType.easeInSine: return 1f - Mathf.Cos(t * Mathf.PI / 2f);
			case EaseType.easeOutSine: return Mathf.Sin(t * Mathf.PI / 2f);
			case EaseType.easeInOutSine: return (1f - Mathf.Cos(t * Mathf.PI)) / 2f;
			case EaseType.easeInExpo: return t <= 0f ? 0f : Mathf.Pow(2f, 10f * (t - 1f));
			case EaseType.easeOutExpo: return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
			case EaseType.easeInOutExpo:
				if (t <= 0f || t >= 1f) return t;
				return t < 0.5f ? Mathf.Pow(2f, 20f * t - 10f) / 2f : 1f - Mathf.Pow(2f, -20f * t + 10f) / 2f;
			case EaseType.easeInCirc: return 1f - Mathf.Sqrt(1f - t * t);
			case EaseType.easeOutCirc: return Mathf.Sqrt(1f - (t - 1f) * (t - 1f));
			case EaseType.easeInOutCirc:
				return t < 0.5f ? (1f - Mathf.Sqrt(1f - 4f * t * t)) / 2f : (Mathf.Sqrt(1f - Mathf.Pow(2f - 2f * t, 2f)) + 1f) / 2f;
			case EaseType.spring:
				return (Mathf.Sin(t * Mathf.PI * (0.2f + 2.5f * t * t * t)) * Mathf.Pow(1f - t, 2.2f) + t) * (1f + 1.2f * (1f - t));
			case EaseType.easeInBounce: return 1f - Bounce(1f - t);
			case EaseType.easeOutBounce: return Bounce(t);
			case EaseType.easeInOutBounce: return t < 0.5f ? (1f - Bounce(1f - 2f * t)) / 2f : (1f + Bounce(2f * t - 1f)) / 2f;
			case EaseType.easeInBack: return t * t * ((s + 1f) * t - s);
			case EaseType.easeOutBack: return 1f + (t - 1f) * (t - 1f) * ((s + 1f) * (t - 1f) + s);
			case EaseType.easeInOutBack:
				{
					float s2 = s * 1.525f;
					return t < 0.5f ? (2f * t) * (2f * t) * ((s2 + 1f) * 2f * t - s2) / 2f
						: ((2f * t - 2f) * (2f * t - 2f) * ((s2 + 1f) * (2f * t - 2f) + s2) + 2f) / 2f;
				}
			case EaseType.easeInElastic:
				if (t <= 0f || t >= 1f) return t;
				return -Mathf.Pow(2f, 10f * t - 10f) * Mathf.Sin((t - 1.075f) * p);
			case EaseType.easeOutElastic:
				if (t <= 0f || t >= 1f) return t;
				return Mathf.Pow(2f, -10f * t) * Mathf.Sin((t - 0.075f) * p) + 1f;
			case EaseType.easeInOutElastic:
				if (t <= 0f || t >= 1f) return t;
				return t < 0.5f ? -Mathf.Pow(2f, 20f * t - 10f) * Mathf.Sin((2f * t - 1.075f) * p) / 2f
					: Mathf.Pow(2f, -20f * t + 10f) * Mathf.Sin((2f * t - 1.075f) * p) / 2f + 1f;
			case EaseType.punch:
				return t <= 0f || t >= 1f ? 0f : Mathf.Pow(2f, -10f * t) * Mathf.Sin((t - 0.075f) * p);
			default:
				return t;
		}
	}

	private static float Bounce(float t)
	{
		if (t < 1f / 2.75f) return 7.5625f * t * t;
		if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
		if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
		t -= 2.625f / 2.75f;
		return 7.5625f * t * t + 0.984375f;
	}
}
