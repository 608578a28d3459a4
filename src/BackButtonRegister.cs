using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Hands Android's back key (Escape) to the last registered listener. It makes itself on the
/// first use of instance.
/// </summary>
public class BackButtonRegister : MonoBehaviour
{
	protected static BackButtonRegister _instance;

	protected List<IBackButtonListener> _listeners = new List<IBackButtonListener>();

	/// <summary>
	/// Whether the register exists, so that reading it makes none.
	/// </summary>
	public static bool created
	{
		get { return _instance != null; }
	}

	public static BackButtonRegister instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = new GameObject("BackButtonRegister").AddComponent<BackButtonRegister>();
			}
			return _instance;
		}
	}

	public void RegisterListener(IBackButtonListener listener)
	{
		_listeners.Add(listener);
	}

	public void UnRegisterListener(IBackButtonListener listener)
	{
		_listeners.Remove(listener);
	}

	private void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape) && _listeners.Count > 0)
		{
			_listeners[_listeners.Count - 1].OnBackButtonClicked();
		}
	}
}
