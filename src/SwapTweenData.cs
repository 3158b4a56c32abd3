/*
 * Carries one swap tween's target, start position, offset, direction flags and start time;
 * Complete runs OnComplete only if one is set.
 */
using UnityEngine;

public class SwapTweenData
{
	public SwapTweenCallback OnComplete;
	public GameObject SwapTarget;
	public Vector3 SwapStartPos;
	public bool SwapForward;
	public bool SwapBackward;
	public float TweenStartTime;
	public Vector3 DeltaPos;
	public bool SwapRound;
	
	public delegate void SwapTweenCallback();
	public void Complete()
	{
		if( OnComplete != null )
			OnComplete();
	}
}
