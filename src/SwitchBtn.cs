/*
 * Drives an on/off toggle built on a Scrollbar on the same object. Releasing past the midpoint
 * turns it on, otherwise off, and a coroutine then slides the bar to the matching end. Changes
 * fire OnEvent or OffEvent, and the start state comes from a PlayerPrefs key when loadStateFrom is
 * set.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using System.Collections;
public class SwitchBtn : MonoBehaviour, IPointerUpHandler, IPointerDownHandler {

	[SerializeField]
	private RectTransform fill;
	[SerializeField]
	private float minWidht = 92f;
	[SerializeField]
	private float maxWidth = 190f;
	[SerializeField]
	private bool isOn;
	[SerializeField, Range(0,1)]
	private float transitionSpeed;
	[SerializeField]
	private string loadStateFrom;
	[SerializeField]
	private UnityEvent OnEvent;
	[SerializeField]
	private UnityEvent OffEvent;
	
	private Scrollbar scrollBar;
	private bool lastState;

	void Start()
	{
		scrollBar= GetComponent<Scrollbar>() ;
		lastState = isOn; 
		scrollBar.value=0.5f;
		// Going through 0.5 first makes the value move even when it already rests at the target
		// end.
		scrollBar.value = isOn? 1: 0;
		if(loadStateFrom.Length>0)
		{
			// A missing key reads as 0 and so as off; any stored value of 1 or more counts as on.
			stateChanged(PlayerPrefs.GetInt(loadStateFrom)>0.5f);
		}
		else
		{
			stateChanged(isOn);
		}
	}
	public void ChangeValue()
	{
			// The width is clamped to the bounds; with the defaults, value 0.3 gives 57, which is
			// raised to 92.
			float size = scrollBar.value*190f;
			size = Mathf.Clamp(size,minWidht,maxWidth);
			fill.sizeDelta = new Vector2(size,fill.sizeDelta.y);
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		if(scrollBar.value>0.5f)
		{
			if(!lastState)
			{
				stateChanged(true);
			}
		}
		else
		{
			if(lastState)
			{
				stateChanged(false);
			}
		}
		SoundController.Instance.PlaySound("Button",0f);
		StopAllCoroutines();
		StartCoroutine(Transition());
	}
	public void stateChanged(bool state)
	{
		if(state)
		{
			OnEvent.Invoke();
			lastState= state;
			scrollBar.value =1;
		}
		else
		{
			scrollBar.value=0;
			OffEvent.Invoke();
			lastState= state;
		}
	}

	IEnumerator Transition()
	{
		bool goRight = scrollBar.value>0.5f;
		float amount = goRight? transitionSpeed: -transitionSpeed;
		if(goRight)
		{
			while(scrollBar.value<1)
			{
				scrollBar.value+= amount;
					
				yield return null;
			}
		}
		else
		{
			while(scrollBar.value>0)
			{  
				scrollBar.value+= amount;
				yield return null;
			}
		}
		
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		StopAllCoroutines();

	}
}
