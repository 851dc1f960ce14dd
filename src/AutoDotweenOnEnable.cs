/*
 * Keeps a DOTween animation playing only while the object is active, pausing it on disable so that
 * it resumes on enable.
 */
using MEC;
using UnityEngine;

public class AutoDotweenOnEnable : MonoBehaviour
{
	public DG.Tweening.DOTweenAnimation dot; //dotweenanimation

	void Start()
	{
		dot.DOPlay();
	}
	private void OnEnable()
	{
		dot.DOPlay();
	}
	private void OnDisable()
	{
		dot.DOPause();
	}
}
