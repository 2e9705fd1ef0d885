/*
 * Moves the object in a straight line from where it stands to the point given to
 * MoveAssignBehavior over 0.7 seconds, then stops.
 */
using UnityEngine;

public class AniCoinMove : MonoBehaviour
{
	private Vector3 m_MoveAssignPoint;

	private Vector3 m_startPos;

	private float m_fMoveAssignCurTime;

	private float m_fSpeed;

	private bool m_bIsMove;

	public AniCoinMove()
	{
	}

	private void Start()
	{
		this.m_bIsMove = false;
	}

	private void Update()
	{
		if (this.m_bIsMove)
		{
			this.m_fMoveAssignCurTime += Time.deltaTime;
			// Lerp clamps t at 1, so at 0.35 s the object is halfway, and from 0.7 s it sits
			// exactly on the target, which ends the move.
			base.transform.position = Vector3.Lerp(this.m_startPos, this.m_MoveAssignPoint, this.m_fMoveAssignCurTime / 0.7f);
			if (Vector3.Distance(base.transform.position, this.m_MoveAssignPoint) == 0f)
			{
				this.m_bIsMove = false;
			}
		}
	}

	/// <summary>
	/// Calling this during a move restarts from the current position with a fresh 0.7 s.
	/// </summary>
	public void MoveAssignBehavior(Vector3 _assignPoint)
	{
		this.m_fMoveAssignCurTime = 0f;
		this.m_MoveAssignPoint = _assignPoint;
		this.m_startPos = base.transform.position;
		this.m_bIsMove = true;
	}
}
