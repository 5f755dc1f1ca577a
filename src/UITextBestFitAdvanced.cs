/*
 * Makes every best-fit Text under this object use one shared size: the smallest size best fit
 * chose among them, minus one. Update starts the sizing coroutine while it is neither finished nor
 * running. Each pass waits a second, gathers the best-fit texts and finishes only when all of them
 * report a size and a minimum was already known. It then switches best fit off and applies the
 * fixed size.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Accessibility;

using UnityEngine.UI;


public class UITextBestFitAdvanced : MonoBehaviour, IScreenChangeHandler
{

	
	private bool _checkTextSizeDone = false;
	private List<Text> _textList = new List<Text>();
	private int _minTextSize = -1;
	private bool _running = false;
	
	// Use this for initialization
	void Start ()
	{	
		
	}
	
	// Update is called once per frame
	void Update () {
		// Starts another pass each time one ends unfinished, until the sizes are set.
		if (!_checkTextSizeDone && !_running)
		{
			StartCoroutine(_TextSizeAllign());
		}
	}
	
	// Deactivation stops the coroutine, so the next Update starts it again.
	void OnDisable()
	{
		_running = false;
	}
	
	IEnumerator _TextSizeAllign()
	{
		_running = true;
		
		yield return new WaitForSeconds(1f);
		
		Text[] texts;
		
		// After the first pass only the texts already collected are checked, so texts added later
		// are not picked up.
		if (_textList.Count > 0)
		{
			texts = _textList.ToArray();
		}
		else
		{
			texts = GetComponentsInChildren<Text>();
		}
		
		
		bool finish = true;
		
		foreach (Text text in texts)
		{
			if (text.resizeTextForBestFit)
			{
				if (text.cachedTextGenerator.fontSizeUsedForBestFit > 0)
				{
					
					// The first measured text forces another pass, so the size is applied only
					// after a pass that started with a known minimum.
					if (_minTextSize == -1)
					{
						finish = false;
					}
					
					// Example: best-fit sizes 18, 14 and 16 give a minimum of 14, so 13 is
					// applied.
					_minTextSize = _minTextSize == -1 ? text.cachedTextGenerator.fontSizeUsedForBestFit : Math.Min(_minTextSize, text.cachedTextGenerator.fontSizeUsedForBestFit);
					
					if (_minTextSize > text.cachedTextGenerator.fontSizeUsedForBestFit)
					{
						finish = false;
					}
				}
				else
				{
					finish = false;
				}
				
				if (!_textList.Contains(text))
				{
					_textList.Add(text);
				}
				
			}
		}
		
		if (finish)
		{
			_checkTextSizeDone = true;
			
			Debug.Log(_minTextSize);
			
			foreach (Text text in _textList)
			{
				text.resizeTextForBestFit = false;
				text.fontSize = _minTextSize - 1;
			}
		}
		
		_running = false;
	}

	public void OnScreenSizeChanged(object message)
	{
	}
}
