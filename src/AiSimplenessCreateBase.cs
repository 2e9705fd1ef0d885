/*
 * Throws the object on an arc toward a target at x = m_fPosX, y = 0, 5 units behind its start in
 * z. Start takes the flight time as the straight-line distance divided by speed, then solves the
 * launch velocity that reaches the target under gravity g in that time. FixedUpdate integrates the
 * motion until the object is within 0.2 of the target.
 */
using UnityEngine;

public class AiSimplenessCreateBase : PropBase
{
	public float time;

	private float speed = 5f;

	private Vector3 firstSpeed;

	private Vector3 Gravity;

	public float g = -10f;

	private float dTime;

	private float m_fPosX = 4.8f;

	private float m_fPosX2 = 3.3f;

	private Vector3 m_targetPos;

	public AiSimplenessCreateBase()
	{
	}

	
	public override void Init()
	{
		base.Init();
	}

	
	private void Start()
	{
		Vector3 position = base.transform.position;
		this.m_targetPos = new Vector3(this.m_fPosX, 0f, position.z - 5f);
		this.time = Vector3.Distance(this.m_targetPos, base.transform.position) / this.speed;
		// The −½·g·t term cancels the fall built up over the flight; from y 0 with t = 2 and g =
		// −10 the vertical speed is 0/2 + 10 = 10.
		this.firstSpeed = new Vector3((this.m_targetPos.x - base.transform.position.x) / this.time, (this.m_targetPos.y - base.transform.position.y) / this.time - 0.5f * this.g * this.time, (this.m_targetPos.z - base.transform.position.z) / this.time);
		this.Gravity = Vector3.zero;
		this.dTime = 0f;
	}

	private void FixedUpdate()
	{
		if (Vector3.Distance(this.m_targetPos, base.transform.position) >= 0.2f)
		{
			// Fall speed grows by g for every second of flight, and both moves use Translate,
			// which works in the object's local space.
			this.Gravity.y = this.g * (this.dTime += Time.deltaTime);
			base.transform.Translate(this.firstSpeed * Time.deltaTime);
			base.transform.Translate(this.Gravity * Time.deltaTime);
		}
	}
}
