using UnityEngine;
using System;
using System.Reflection;
#if UNITY_EDITOR
using UnityEditor;
#endif
using Parse;

/// <summary>
/// Parse initialize behaviour to allow for a local server to be used.
/// </summary>
public class ParseInitializer : ParseInitializeBehaviour {          
	[SerializeField]
	public string hostURL;
	
	public override void Awake() {
		Assembly assembly = Assembly.GetAssembly(typeof(ParseInitializeBehaviour));
		Type t = assembly.GetType("Parse.ParseClient");
		System.Reflection.PropertyInfo p = t.GetProperty("HostName", BindingFlags.Static | BindingFlags.NonPublic);
		
		Uri hostURi = new Uri(hostURL);
		p.SetValue(t, hostURi, null);
		Uri stupid = (Uri)p.GetValue(t, null);
		
		base.Awake();
	}
}
