using UnityEngine;

/// <summary>
/// Moves one named float on every material toward 0, reaching 0 from 1 over _duration seconds, and
/// clamps it to 0..1; SetValue jumps to a value and applies it at once.
/// </summary>
public class MaterialFader
{
	protected Material[] _materials;
	
	protected string _valueName;

	protected float _duration;
	
	protected float _value;
	
	public MaterialFader(Material[] mats, string valName, float duration)
	{
		_materials = mats;
		_valueName = valName;
		_duration = duration;
	}
	
	public void Update()
	{
		// For example, a duration of 2 removes 0.5 per second.
		_value -= 1f / _duration * Time.deltaTime;
		
		_value = Mathf.Clamp(_value, 0, 1);
		
		UpdateValue();
	}
	
	public void SetValue(float val)
	{
		_value = val;
		
		UpdateValue();
	}
	
	protected void UpdateValue()
	{
		for(int i = 0; i < _materials.Length; ++i)
		{
			_materials[i].SetFloat(_valueName, _value);
		}
	}
}
