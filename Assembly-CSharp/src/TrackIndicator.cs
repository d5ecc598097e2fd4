/*
 * Between StartTrack and StopTrack, each LateUpdate places a UI panel, and an optional bubble,
 * near a target transform.
 */
using UnityEngine;

public class TrackIndicator : MonoBehaviour {
	[Header("内容主体")][SerializeField]
	private RectTransform _mainTransform;

	[Header("内容主体相对目标的偏移")]
	[SerializeField]
	private float _mainTransformOffset;

	[Header("目标与内容主体之间的气泡")][SerializeField]
	private RectTransform _bubbleTransform;

	[Header("气泡相对内容主体的偏移")]
	[SerializeField]
	private float _bubbleTransformOffset;

	[Header("Debug")]
	[SerializeField]
	private Transform _target;
	private bool _doTrack;

	public void StartTrack(Transform target) {
		_target = target;
		_doTrack = true;
	}
	public void StopTrack() {
		_doTrack = false;
		_target = null;
	}

	private void DoTrack() {
		Vector3 targetPos = _target.position;
		float x = targetPos.x > 0 ? 1 : 0;//右1左0
		float y = targetPos.y > 0 ? 1 : 0;//上1下0
        // A target at positive x and y gives pivot (1,1), so the panel's top-right corner is the
        // point placed.
        _mainTransform.pivot = new Vector2(x, y);
		// The direction runs from the target toward the panel's previous position, so the panel
		// stays on its side at _mainTransformOffset. If the two positions coincide, the direction
		// is zero and the panel sits on the target.
		Vector3 dir = (_mainTransform.position - _target.position).normalized;
		Vector3 mainTransformPos = _target.position + dir * _mainTransformOffset;
		_mainTransform.position = mainTransformPos;

		if (_bubbleTransform != null) {
			_bubbleTransform.position = mainTransformPos + dir * _bubbleTransformOffset;
		}
		
	}
	
	void LateUpdate() {
		if (_doTrack) {
			DoTrack();
        }
	}
}
