/*
 * Turns the TouchScript tap, press and release gestures on this GameObject into parameterless
 * events, plays a click sound on press and shows the hovered sprite while the button is held.
 * Start caches the renderer and the normal sprite, so it must run before the first press.
 */
using System;
using UnityEngine;
using TouchScript.Gestures;

public delegate void TapEvent();
public delegate void ReleaseEvent();
public delegate void PressEvent();

public class Button : MonoBehaviour
{
	public Sprite hovered;

	private Sprite normal;
	private SpriteRenderer renderer;
	
	public event TapEvent OnTapEvent;
	public event ReleaseEvent OnReleaseEvent;
	public event PressEvent OnPressEvent;

	void OnEnable()
	{
		GetComponent<TapGesture>().Tapped +=     OnTap;
		GetComponent<PressGesture>().Pressed +=   OnPress;
		GetComponent<ReleaseGesture>().Released += OnRelease;
	}

	void OnDisable()
	{
		GetComponent<TapGesture>().Tapped -=     OnTap;
		GetComponent<PressGesture>().Pressed -=   OnPress;
		GetComponent<ReleaseGesture>().Released -= OnRelease;
	}
	
	public virtual void Start()
	{
		renderer = GetComponent<SpriteRenderer>();
		normal = renderer.sprite;
	}

	void Update()
	{
	}

    public virtual void OnTap(object sender, EventArgs e)
	{
		if(OnTapEvent != null)
			OnTapEvent();
	}
	
	public virtual void OnPress(object sender, EventArgs e)
    {
		SoundManager.PlaySFX("sfx-button-general");

		// Release restores the normal sprite only under this same check, so without a hovered
		// sprite the renderer is never touched.
		if(hovered != null)
			renderer.sprite = hovered;
    
		if(OnPressEvent != null)
			OnPressEvent();
	}
	
	public virtual void OnRelease(object sender, EventArgs e)
	{
		if(hovered != null)
			renderer.sprite = normal;
			
		if(OnReleaseEvent != null)	
			OnReleaseEvent();
	}
}
