/*
 * Sends one configured analytics event each time Press is called, with parameters built from
 * paired key and value arrays.
 */
using UnityEngine;
using System.Collections.Generic;

public class OnButtonPressEvent : MonoBehaviour {

	public AdCategories.IS category;
	public AdActions.IS action;
	public AdLabels.IS label;
	public AdValues.IS value;

	public string[] paramKeys;
	public string[] paramValues;

	public void Press () {
		Dictionary<string, object> paramDictionary = new Dictionary<string, object>();

		// Key count sets the size. A key without a matching value gets null, and a repeated key
		// makes Add throw.
		for (int i = 0; i < paramKeys.Length; i++) {
			string parsedValue = null;

			if( i < paramValues.Length)
				parsedValue = paramValues[i];

			paramDictionary.Add(paramKeys[i], parsedValue);
		}

		EventBuilder.Build(category, action, label, value, paramDictionary);
	}
}
