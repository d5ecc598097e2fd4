/*
 * Mirrors a string value observed on the local player into a Text label, observing only while
 * enabled; Awake wires the listener first.
 */
using AppCore;
using Common;
using UnityEngine;
using UnityEngine.UI;

public class StringPropertyLabel : MonoBehaviour
{
	[SerializeField]
	private Text _Label;

	[SerializeField]
	private StringObserver _Observer;

	private void Awake()
	{
		_Observer.Events.AddListener((string name) =>
		{
			_Label.text = name;
		});
	}

	void OnEnable()
	{
		_Observer.StartObserve(PlayerManager.Instance.MyPlayer);
	}

	void OnDisable()
	{
		_Observer.StopObserve();
	}
}
